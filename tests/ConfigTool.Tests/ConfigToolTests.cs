/*
 * Tests read the shipped localisation table and settings from the test binaries' folder. They
 * check lookups by language and text id, the naming of keys and the refusal of the Windows key.
 * They also save one remapped key, reload it, and check the glyph images written beside the
 * settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ConfigTool.Tests
{
    public class ConfigToolTests
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void LocalisationReadsTheShippedTable()
        {
            var loc = new Localisation(File.ReadAllText(Path.Combine(Dir, "data", "localisation.csv")));
            loc.Language = LANGUAGE.LANG_GERMAN;
            Assert.Equal("Abbrechen", loc.GetString(LANGUAGE_ID.LID_OPTION_CANCEL));
            loc.Language = LANGUAGE.LANG_RUSSIAN;
            Assert.Equal("Левый Ctrl", loc.GetString(LANGUAGE_ID.LID_OPTION_LCONTROLKEY));
        }

        [Fact]
        public void KeysAreNamedAndWindowsKeyIsRefused()
        {
            var loc = new Localisation(File.ReadAllText(Path.Combine(Dir, "data", "localisation.csv")));
            var map = new ConfigMap(new Button(), loc);
            map.Key = Keys.A;
            Assert.Equal("A", map.Dlg.Text);
            map.Key = Keys.OemSemicolon;
            Assert.Equal(";", map.Dlg.Text);
            map.Key = Keys.Space;
            Assert.Equal("Space", map.Dlg.Text);
            map.Key = Keys.LWin;
            // The LWin assignment does not stick: Key reads back as Space, the value set just
            // before.
            Assert.Equal(Keys.Space, map.Key);
        }

        [Fact]
        public void SaveKeepsSettingsAndWritesGlyphs()
        {
            // The current directory is set first and the old settings file is deleted, so the
            // first Form1 starts without saved settings and the second reads only what Save wrote.
            Environment.CurrentDirectory = Dir;
            File.Delete(Form1.SettingsFile);
            using (var form = new Form1(LANGUAGE.LANG_ENGLISH))
            {
                form.m_ConfigMaps[(int)INPUT_CONFIG_BUTTON.ICB_A].Key = Keys.F;
                form.Save();
            }
            // Only the start of the InputMap line is checked; the remapped key itself is checked
            // by reloading in a new Form1.
            Assert.Contains("InputMap=87,83,65,68,", File.ReadAllText(Form1.SettingsFile));
            using (var form = new Form1(LANGUAGE.LANG_ENGLISH))
                Assert.Equal(Keys.F, form.m_ConfigMaps[(int)INPUT_CONFIG_BUTTON.ICB_A].Key);
            // Glyph names use two digits: 00 to 24 for both button sizes and 00 to 12 for sprites.
            for (int i = 0; i <= 24; i++)
            {
                Assert.True(File.Exists(Path.Combine(Form1.GlyphFolder, "smallbtn_" + i.ToString("00") + ".png")));
                Assert.True(File.Exists(Path.Combine(Form1.GlyphFolder, "largebtn_" + i.ToString("00") + ".png")));
            }
            for (int i = 0; i <= 12; i++)
                Assert.True(File.Exists(Path.Combine(Form1.GlyphFolder, "sprite_" + i.ToString("00") + ".png")));
        }
    }
}
