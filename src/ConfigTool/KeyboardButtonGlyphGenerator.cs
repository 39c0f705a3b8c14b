/*
 * Builds PNG images that show which key or mouse button each controller input is mapped to.
 * Generate loads fonts and template bitmaps into static fields on first use and keeps them for
 * later calls. It then has GenerateKey write a small and a large key image for each of configMap
 * entries 0–21, and copies fixed mouse and arrow-key images into slots 22–24. After that it reads
 * back some of the large key images it just saved, to build square sprites 0–3 and waggle sprites
 * 8–12, and draws text-cloud sprites 4–7. The read-back steps depend on the key images having been
 * saved to the same folder first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ConfigTool
{
   /// <summary>
   /// Every member is static, so the loaded fonts and bitmaps are shared by all calls and live
   /// until the process ends.
   /// </summary>
   class KeyboardButtonGlyphGenerator
    {
        /// <summary>
        /// The plain templates and fonts are used when the display string is exactly one character;
        /// the XW templates and _Multi fonts are used for every other length, empty included.
        /// </summary>
        private static Bitmap templateSmall;
        private static Bitmap templateSmallXW;
        private static Bitmap templateLarge;
        private static Bitmap templateLargeXW;
        private static Font displayFontSmall;
        private static Font displayFontLarge;
        private static Font displayFontSmall_Multi;
        private static Font displayFontLarge_Multi;
        private static Font displayFontCloudText;
        private static Font displayFontCloudText_Multi;

        private static Bitmap imgArrowkeysSmall;
        private static Bitmap imgArrowkeysLarge;
        private static Bitmap imgMouseSmall;
        private static Bitmap imgMouseLarge;
        private static Bitmap imgMouseSmallL;
        private static Bitmap imgMouseSmallM;
        private static Bitmap imgMouseSmallR;
        private static Bitmap imgMouseLargeL;
        private static Bitmap imgMouseLargeM;
        private static Bitmap imgMouseLargeR;
        private static Bitmap img_blankicon;
        private static Bitmap imgSprite_textcloud;

        /// <summary>
        /// Stays null until Generate runs its setup, so the drawing methods below must only be
        /// reached through Generate.
        /// </summary>
        private static StringFormat centerStringFormat = null;

        /// <summary>
        /// Pads the index to at least two digits and starts the name with a slash, so callers can
        /// append it straight to the folder path; for example, index 7 with small=true gives
        /// "/smallbtn_07.png", while 100 gives "largebtn_100".
        /// </summary>
        private static string GenerateFilename(int index, bool small)
        {
            if (small)
            {
                return "/smallbtn_" + index.ToString("00") + ".png";
            }
            else
            {
                return "/largebtn_" + index.ToString("00") + ".png";
            }
        }

        /// <summary>
        /// A one-character text is returned unchanged with its case kept. Longer text is
        /// upper-cased and shortened, and the order of the replacements matters: "Right Control
        /// Key" becomes "RIGHT CONTROL KEY", then "RIGHT CTRL" and then "R CTRL". "RIGHT BUTTON" is
        /// first cut to "R BUTTON" and only then grows to "R MOUSE BUTTON".
        /// </summary>
        private static string GetConfigMapDisplayString(ConfigMap map)
        {
            string result = map.Dlg.Text;
            if(result.Length > 1)
            {
                result = result.ToUpperInvariant();
                result = result.Replace("CONTROL", "CTRL");
                result = result.Replace(" KEY", "");
                result = result.Replace("NUM PAD", "NUMPAD"); 
                // These replacements match anywhere in the text, including inside longer words,
                // not only as whole words.
                result = result.Replace("RIGHT", "R"); 
                result = result.Replace("LEFT", "L"); 

                result = result.Replace("L BUTTON", "L MOUSE BUTTON");
                result = result.Replace("M BUTTON", "M MOUSE BUTTON");
                result = result.Replace("R BUTTON", "R MOUSE BUTTON");

                // Removes any leading or trailing spaces from the text, for example spaces that
                // surrounded " KEY" before it was removed.
                result = result.Trim();
            }
            return result;
        }
        
        /// <summary>
        /// Left, middle and right mouse buttons skip text drawing and get prebuilt small and large
        /// images written under this index. Every other key gets its shortened display string drawn
        /// centred on a fresh copy of a template.
        /// </summary>
        private static void GenerateKey(string outputPath, string glyphName, int index, ConfigMap map)
        {
            if(map.Key == Keys.LButton)
            {
                CopyKey(outputPath, imgMouseSmallL, index, true);
                CopyKey(outputPath, imgMouseLargeL, index, false);
                return;
            }
            else if (map.Key == Keys.MButton)
            {
                CopyKey(outputPath, imgMouseSmallM, index, true);
                CopyKey(outputPath, imgMouseLargeM, index, false);
                return;
            }
            else if (map.Key == Keys.RButton)
            {
                CopyKey(outputPath, imgMouseSmallR, index, true);
                CopyKey(outputPath, imgMouseLargeR, index, false);
                return;
            }

            string displayString = GetConfigMapDisplayString(map);

            // Drawing happens on a new Bitmap built from the template, so the cached template
            // stays unchanged for the next key.
            Bitmap out_small = new Bitmap((displayString.Length == 1) ? (templateSmall) : (templateSmallXW));
            Bitmap out_large = new Bitmap((displayString.Length == 1) ? (templateLarge) : (templateLargeXW));
            Font fontToUseSmall = (displayString.Length == 1) ? displayFontSmall : displayFontSmall_Multi;
            Font fontToUseLarge = (displayString.Length == 1) ? displayFontLarge : displayFontLarge_Multi;
            
            using (Graphics g = Graphics.FromImage(out_small))
            {
                // The layout box covers the full width but only the top 90% of the height, so the
                // centred text sits at 45% of the image height instead of 50%.
                g.DrawString(displayString, fontToUseSmall, Brushes.Black, new RectangleF(0, 0, out_small.Width, out_small.Height * 0.9f), centerStringFormat);
            }
            using (Graphics g = Graphics.FromImage(out_large))
            {
                g.DrawString(displayString, fontToUseLarge, Brushes.Black, new RectangleF(0, 0, out_large.Width, out_large.Height * 0.9f), centerStringFormat);
            }
            out_small.Save(outputPath + GenerateFilename(index, true), ImageFormat.Png);
            out_small.Dispose();
            out_large.Save(outputPath + GenerateFilename(index, false), ImageFormat.Png);
            out_large.Dispose();
        }

        /// <summary>
        /// Draws the display string centred in a box that runs from 10% to 89% of the cloud's width
        /// and from 5% to 92% of its height; for a 200×100 cloud the box is x=20, y=5, 158 wide and
        /// 87 tall. The output uses the sprite_NN naming.
        /// </summary>
        private static void GenerateTextCloud(string outputPath,int index, ConfigMap map)
        {
            string displayString = GetConfigMapDisplayString(map);
            Bitmap bmp = new Bitmap(imgSprite_textcloud);
            Font fontToUse = (displayString.Length == 1) ? displayFontCloudText : displayFontCloudText_Multi;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawString(displayString, fontToUse, Brushes.Black, new RectangleF(bmp.Width*0.1f, bmp.Height* 0.05f, bmp.Width * 0.79f, bmp.Height*0.87f), centerStringFormat);
            }
            bmp.Save(outputPath + "/sprite_" + index.ToString("00") + ".png", ImageFormat.Png);
            bmp.Dispose();
        }

        /// <summary>
        /// Writes the given bitmap unchanged under the sprite_NN name for the index.
        /// </summary>
        private static void GenerateSprite(string outputPath, Bitmap src, int index)
        {
            src.Save(outputPath + "/sprite_" + index.ToString("00") + ".png", ImageFormat.Png);
        }

        /// <summary>
        /// Writes an existing bitmap unchanged under the small or large key file name for the
        /// index.
        /// </summary>
        private static void CopyKey(string outputPath, Bitmap src, int index, bool small)
        {
            src.Save(outputPath + GenerateFilename(index, small), ImageFormat.Png);
        }

        /// <summary>
        /// Pads an image to a square whose side is its larger dimension and centres it without
        /// scaling; a 128×96 input becomes 128×128 with the image drawn at (0,16). The background
        /// is img_blankicon stretched to that size, and an odd size difference rounds the offset
        /// down, so 100×97 is drawn at y=1.
        /// </summary>
        private static void CopyButFixToSquareScale(string input, string output)
        {
            Bitmap loadBmp = new Bitmap(input);
            int maxDimension = Math.Max(loadBmp.Width, loadBmp.Height);
            Bitmap outBmp = new Bitmap(img_blankicon, maxDimension, maxDimension);
            using(Graphics g = Graphics.FromImage(outBmp))
            {
                int drawXPos = ((outBmp.Width - loadBmp.Width)/2);
                int drawYPos = ((outBmp.Height - loadBmp.Height) / 2);

                g.DrawImageUnscaled(loadBmp, drawXPos, drawYPos);
            }
            loadBmp.Dispose();
            outBmp.Save(output, ImageFormat.Png);
            outBmp.Dispose();
        }

        /// <summary>
        /// Puts the left image in the left half and the right image in the right half of a 256×128
        /// canvas, then scales the alpha of each half by a weight chosen from waggleIndex. Indices
        /// 0 to 4 thus fade from showing only the right image to showing only the left one.
        /// </summary>
        private static void GenerateWaggleSprite(string outputPath, string leftImgPath, string rightImgPath, int waggleIndex, int outIndex)
        {
            Bitmap leftImg = new Bitmap(leftImgPath);
            Bitmap rightImg = new Bitmap(rightImgPath);

            // The drawing rectangles and the alpha loop below are both derived from these two
            // sizes, so changing them changes the layout and the pixel range together.
            int baseImgWidth = 256;
            int baseImgHeight = 128;

            Bitmap baseOut = new Bitmap(img_blankicon, baseImgWidth, baseImgHeight);

            // This is height divided by width. An image taller than wide gives a value above 1: at
            // 1.5 it is drawn from y=-32 with height 192, so the canvas clips equal amounts from
            // the top and the bottom.
            float leftAspectRatio = ((float)leftImg.Height) / ((float)leftImg.Width);
            float rightAspectRatio= ((float)rightImg.Height) / ((float)rightImg.Width);
            
            float leftAlpha = 0.0f;
            float rightAlpha = 0.0f;
            // Index 0 hides the left half, 4 hides the right half and 2 gives each half 50%. Any
            // value outside 0–4 leaves both halves fully opaque.
            switch(waggleIndex)
            {
                case 0:
                    {
                        leftAlpha = 0.0f;
                        rightAlpha = 1.0f;
                        break;
                    }
                case 1:
                    {
                        leftAlpha = 0.2f;
                        rightAlpha = 0.8f;
                        break;
                    }
                case 2:
                    {
                        leftAlpha = 0.5f;
                        rightAlpha = 0.5f;
                        break;
                    }
                case 3:
                    {
                        leftAlpha = 0.8f;
                        rightAlpha = 0.2f;
                        break;
                    }
                case 4:
                    {
                        leftAlpha = 1.0f;
                        rightAlpha = 0.0f;
                        break;
                    }
                default:
                    {
                        leftAlpha = 1.0f;
                        rightAlpha = 1.0f;
                        break;
                    }
            }
            
            // Draw to the output sprite bitmap.
            System.Drawing.Imaging.ImageAttributes imgAttribs = new System.Drawing.Imaging.ImageAttributes();
            Graphics outgraph = Graphics.FromImage(baseOut);
            try
            {
                // Each image is drawn 128 wide and 128*aspect tall (aspect is height/width), at
                // y=(1-aspect)*64, which centres it vertically. For example, a 2:1 image gets y=32
                // and height 64.
                RectangleF leftImgRect = new RectangleF(0.0f, ((1.0f-leftAspectRatio)*(baseImgHeight/2)), baseImgWidth/2, (baseImgWidth/2) * leftAspectRatio);
                // Same placement as the left image, shifted to start at x=128.
                RectangleF rightImgRect = new RectangleF(baseImgWidth/2.0f, ((1.0f-rightAspectRatio)*(baseImgHeight/2)), baseImgWidth/2, (baseImgWidth/2) * rightAspectRatio);

                outgraph.DrawImage(leftImg, leftImgRect);
                outgraph.DrawImage(rightImg, rightImgRect);
            }
            finally
            {
                if(outgraph != null)
                    outgraph.Dispose();
            }
            // Releases the source bitmaps, which were opened from files in the output folder, once
            // they have been drawn.
            leftImg.Dispose();
            rightImg.Dispose();
            imgAttribs.Dispose();

            int i;
            int j;
            Color baseCol;
            Color nextCol;
            // Rescales only the alpha of every pixel and keeps its colour; the left-half pixel j
            // uses leftAlpha and its partner at j+128 uses rightAlpha. For example, alpha 200 with
            // weight 0.8 becomes 160, and the byte cast drops any fraction.
            for(i = 0; i < baseImgHeight; ++i)
            {
                for (j = 0; j < (baseImgWidth/2); ++j)
                {
                    baseCol = baseOut.GetPixel(j, i);
                    nextCol = baseOut.GetPixel(j + (baseImgWidth / 2), i);

                    baseOut.SetPixel(j, i, Color.FromArgb((byte)(baseCol.A * leftAlpha), baseCol));
                    baseOut.SetPixel(j + (baseImgWidth / 2), i, Color.FromArgb((byte)(nextCol.A * rightAlpha), nextCol));
                }
            }
            // This is the same sprite_NN naming as the square and text-cloud sprites, so the
            // outIndex values 8–12 keep these files apart from sprites 0–7.
            baseOut.Save(outputPath + "/sprite_" + outIndex.ToString("00") + ".png", ImageFormat.Png);
            baseOut.Dispose();
        }

        /// <summary>
        /// The setup loads each resource only while its field is still null, from paths relative to
        /// the current working directory. If any load fails, a message is shown and the method
        /// returns before writing any output. Fields loaded before the failure stay set, so a later
        /// call retries only the missing ones. configMap must hold at least 22 entries, because
        /// indices 0 to 21 are read.
        /// </summary>
        internal static void Generate(string outputPath, int numConfigMaps, ref ConfigMap[] configMap)
        {
            try
            {
                if (displayFontSmall == null)
                    displayFontSmall = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

                if (displayFontLarge == null)
                    displayFontLarge = new Font(FontFamily.GenericSansSerif, 64, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

                if (displayFontSmall_Multi == null)
                    displayFontSmall_Multi = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);

                if (displayFontLarge_Multi == null)
                    displayFontLarge_Multi = new Font(FontFamily.GenericSansSerif, 40, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);


                if (displayFontCloudText == null)
                    displayFontCloudText = new Font(FontFamily.GenericSansSerif, 54, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

                if (displayFontCloudText_Multi == null)
                    displayFontCloudText_Multi = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);

                if (templateSmall == null)
                    templateSmall = new Bitmap("data/key_templates/keyicon_template_small.png");

                if (templateSmallXW == null)
                    templateSmallXW = new Bitmap("data/key_templates/keyicon_template_small_XW.png");

                if (templateLarge == null)
                    templateLarge = new Bitmap("data/key_templates/keyicon_template_large.png");

                if (templateLargeXW == null)
                    templateLargeXW = new Bitmap("data/key_templates/keyicon_template_large_XW.png");

                if (imgArrowkeysSmall == null)
                    imgArrowkeysSmall = new Bitmap("data/key_templates/arrowkeys_small.png");

                if (imgArrowkeysLarge == null)
                    imgArrowkeysLarge = new Bitmap("data/key_templates/arrowkeys_large.png");

                if (imgMouseSmall == null)
                    imgMouseSmall = new Bitmap("data/key_templates/mouse_small.png");

                if (imgMouseLarge == null)
                    imgMouseLarge = new Bitmap("data/key_templates/mouse_large.png");

                if (imgMouseSmallL == null)
                    imgMouseSmallL = new Bitmap("data/key_templates/mouse_small_L.png");

                if (imgMouseSmallM == null)
                    imgMouseSmallM = new Bitmap("data/key_templates/mouse_small_M.png");

                if (imgMouseSmallR == null)
                    imgMouseSmallR = new Bitmap("data/key_templates/mouse_small_R.png");

                if (imgMouseLargeL == null)
                    imgMouseLargeL = new Bitmap("data/key_templates/mouse_large_L.png");

                if (imgMouseLargeM == null)
                    imgMouseLargeM = new Bitmap("data/key_templates/mouse_large_M.png");

                if (imgMouseLargeR == null)
                    imgMouseLargeR = new Bitmap("data/key_templates/mouse_large_R.png");

                if (img_blankicon == null)
                    img_blankicon = new Bitmap("data/key_templates/blankicon.png");

                if (imgSprite_textcloud == null)
                    imgSprite_textcloud = new Bitmap("data/key_templates/sprite_textcloud.png");

                // The centred format is disposed and rebuilt on every call, unlike the fonts and
                // bitmaps, which are only loaded once.
                centerStringFormat?.Dispose();
                centerStringFormat = new StringFormat();
                centerStringFormat.Alignment = StringAlignment.Center;
                centerStringFormat.LineAlignment = StringAlignment.Center;
            }
            catch
            {
                // Only the loading step is guarded; an exception thrown while writing images below
                // goes to the caller.
                MessageBox.Show("Unable to read template keyboard icons", "Error", MessageBoxButtons.OK);
                return;
            }

            // These 22 key images must be written first, because the square sprites and the waggle
            // sprites read files 12–15 and 2–3 back from disk.
            GenerateKey(outputPath, "LeftStickUp",      0, configMap[0]);
            GenerateKey(outputPath, "LeftStickDown",    1, configMap[1]);
            GenerateKey(outputPath, "LeftStickLeft",    2, configMap[2]);
            GenerateKey(outputPath, "LeftStickRight",   3, configMap[3]);
            GenerateKey(outputPath, "RightStickUp",     4, configMap[4]);
            GenerateKey(outputPath, "RightStickDown",   5, configMap[5]);
            GenerateKey(outputPath, "RightStickleft",   6, configMap[6]);
            GenerateKey(outputPath, "RightStickRight",  7, configMap[7]);
            GenerateKey(outputPath, "DPadUp",           8, configMap[8]);
            GenerateKey(outputPath, "DPadDown",         9, configMap[9]);
            GenerateKey(outputPath, "DPadLeft",         10, configMap[10]);
            GenerateKey(outputPath, "DPadRight",        11, configMap[11]);
            GenerateKey(outputPath, "A",                12, configMap[12]);
            GenerateKey(outputPath, "B",                13, configMap[13]);
            GenerateKey(outputPath, "X",                14, configMap[14]);
            GenerateKey(outputPath, "Y",                15, configMap[15]);
            GenerateKey(outputPath, "LB",               16, configMap[16]);
            GenerateKey(outputPath, "LT",               17, configMap[17]);
            GenerateKey(outputPath, "RB",               18, configMap[18]);
            GenerateKey(outputPath, "RT",               19, configMap[19]);
            GenerateKey(outputPath, "Back",             20, configMap[20]);
            GenerateKey(outputPath, "Start",            21, configMap[21]);

            // Copy a few special keys straight over.
            CopyKey(outputPath, imgMouseSmall, 22, true);
            CopyKey(outputPath, imgMouseLarge, 22, false);

            // Slots 22 and 23 both get the same whole-mouse image.
            CopyKey(outputPath, imgMouseSmall, 23, true);
            CopyKey(outputPath, imgMouseLarge, 23, false);

            CopyKey(outputPath, imgArrowkeysSmall, 24, true);
            CopyKey(outputPath, imgArrowkeysLarge, 24, false);
            
            // Generate quad sprite versions of the a, b, x, y buttons
            CopyButFixToSquareScale(outputPath + GenerateFilename(12, false), outputPath + "/sprite_" + 0.ToString("00") + ".png");
            // Each of these four calls reads the large key file written for indices 12 to 15 and
            // saves it as square sprites 0 to 3.
            CopyButFixToSquareScale(outputPath + GenerateFilename(13, false), outputPath + "/sprite_" + 1.ToString("00") + ".png");
            CopyButFixToSquareScale(outputPath + GenerateFilename(14, false), outputPath + "/sprite_" + 2.ToString("00") + ".png");
            CopyButFixToSquareScale(outputPath + GenerateFilename(15, false), outputPath + "/sprite_" + 3.ToString("00") + ".png");

            // Generate a-b-x-y button 'press key text' sprites.
            GenerateTextCloud(outputPath, 4, configMap[12]);
            // These use the same configMap entries 12–15 as the key images for those slots and
            // write sprites 4–7.
            GenerateTextCloud(outputPath, 5, configMap[13]);
            GenerateTextCloud(outputPath, 6, configMap[14]);
            GenerateTextCloud(outputPath, 7, configMap[15]);

            // Generate 'waggle' sprites for mouse
            GenerateWaggleSprite(outputPath, outputPath + GenerateFilename(2, false), outputPath + GenerateFilename(3, false), 0, 8);
            // All five waggle sprites read the large images written for indices 2 and 3; waggle
            // step k is saved as sprite 8+k.
            GenerateWaggleSprite(outputPath, outputPath + GenerateFilename(2, false), outputPath + GenerateFilename(3, false), 1, 9);
            GenerateWaggleSprite(outputPath, outputPath + GenerateFilename(2, false), outputPath + GenerateFilename(3, false), 2, 10);
            GenerateWaggleSprite(outputPath, outputPath + GenerateFilename(2, false), outputPath + GenerateFilename(3, false), 3, 11);
            GenerateWaggleSprite(outputPath, outputPath + GenerateFilename(2, false), outputPath + GenerateFilename(3, false), 4, 12);
        }
    }
}
