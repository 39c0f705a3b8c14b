/*
 * Each test builds a fresh Form_Main and reaches its private controls, fields and event handlers
 * by reflection. It then checks either the status text or the pgm.config file that Button_OK_Click
 * writes. ChoosePart and Generate replay the user's steps: type part of a name, pick it from the
 * list, set the target file and crystal, and press OK. Dialog tests open a dialog through its
 * button, tick boxes or set values, press the dialog's OK, and then generate to find the chosen
 * section in the config. xUnit runs the constructor and Dispose around each test, so no form
 * outlives its test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PGM.Tests
{
    /// <summary>
    /// Drives Form_Main as the user does, from the test folder that holds the shipped config data.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Non-public members are included because the form's controls and handlers under test are
        /// private.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly Form_Main main;

        public MainFormTests()
        {
            // Relative paths such as UserData/pgm.config and config resolve against the assembly's
            // folder only after this line.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(MainFormTests).Assembly.Location);
            // Deleting the previous output lets Generate tell a written config from none, since it
            // returns null when the file is absent.
            File.Delete("UserData/pgm.config");
            main = new Form_Main();
            // Show raises Load, so the form is set up before any test step.
            main.Show();
        }

        public void Dispose()
        {
            // OpenForms is copied to an array first because each Close removes a form from the
            // collection during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
            main.Dispose();
        }

        /// <summary>
        /// If the name is not a field of Form_Main, GetField returns null and the call fails with a
        /// null reference, so a renamed member surfaces here.
        /// </summary>
        T Get<T>(string name) { return (T)typeof(Form_Main).GetField(name, Any).GetValue(main); }
        void Set(string name, object value) { typeof(Form_Main).GetField(name, Any).SetValue(main, value); }
        /// <summary>
        /// Invoke wraps any exception thrown by the handler in a TargetInvocationException.
        /// </summary>
        object Call(string name, params object[] args) { return typeof(Form_Main).GetMethod(name, Any).Invoke(main, args); }
        string Status { get { return Get<ToolStripStatusLabel>("Status_ItemText").Text; } }
        string Text(string control) { return Get<Control>(control).Text; }

        /// <summary>
        /// Key-up with an ordinary key lets the form refill ListBox_MCUName from the typed text,
        /// and the click handler then takes the selected entry. If name is not in the list, IndexOf
        /// gives -1 and no entry is selected.
        /// </summary>
        void ChoosePart(string typed, string name)
        {
            TextBox part = Get<TextBox>("TextBox_PartNo");
            ListBox list = Get<ListBox>("ListBox_MCUName");
            part.Text = typed;
            Call("TextBox_PartNo_KeyUp", part, new KeyEventArgs(Keys.D0));
            list.SelectedIndex = list.Items.IndexOf(name);
            Call("ListBox_MCUName_Click", list, EventArgs.Empty);
        }

        /// <summary>
        /// Writes hexText as the target file, sets the hex format and the crystal box to 8, then
        /// presses OK. It returns the config text, or null when no file was written.
        /// </summary>
        string Generate(string hexText)
        {
            File.WriteAllText("UserData/target.hex", hexText);
            Get<TextBox>("TextBox_TargetHexFile").Text = Path.GetFullPath("UserData/target.hex");
            Set("hexformat", "hex");
            Get<TextBox>("TextBox_XTAL").Text = "8";
            Call("Button_OK_Click", null, EventArgs.Empty);
            // ASCII keeps one character per byte, so string offsets in the tests are also file
            // offsets.
            return File.Exists("UserData/pgm.config") ? Encoding.ASCII.GetString(File.ReadAllBytes("UserData/pgm.config")) : null;
        }

        /// <summary>
        /// The encryption test expects the data of these records, in order, to be the 32 bytes 0 to
        /// 31.
        /// </summary>
        const string TwoBlocks = ":10000000000102030405060708090A0B0C0D0E0F78\n:10100000101112131415161718191A1B1C1D1E1F58\n:00000001FF\n";

        [Fact]
        public void StartShowsTextsInTheChosenLanguage()
        {
            Assert.Equal("Part No.", Text("Label_PartNo"));
            Assert.Equal(6, Get<ComboBox>("ComboBox_Baudrate").Items.Count);
            // The saved language is read by the next Form_Main. The finally block restores "1" so
            // that this choice does not carry over into other tests.
            new NS_Config.XMLProcess().SaveLanguage("0");
            try
            {
                using (Form_Main chinese = new Form_Main())
                {
                    // This second form is never shown, so its load handler is invoked directly
                    // before the label is read.
                    typeof(Form_Main).GetMethod("Form1_Load", Any).Invoke(chinese, new object[] { null, EventArgs.Empty });
                    Assert.Equal("型号", ((Control)typeof(Form_Main).GetField("Label_PartNo", Any).GetValue(chinese)).Text);
                }
            }
            finally { new NS_Config.XMLProcess().SaveLanguage("1"); }
        }

        [Fact]
        public void ChoosingAPartShowsItsOwnInformationAndUnknownNamesNone()
        {
            ChoosePart("15xx", "HC32L15xxA");
            Assert.Equal("HC32L15xxA", Text("TextBox_PartNo"));
            string flashL15 = Text("Label_Table_FlashValue");
            Assert.StartsWith("0x00000000-0x0001FFFF", flashL15);
            string[] baudL15 = Get<ComboBox>("ComboBox_Baudrate").Items.Cast<object>().Select(o => o.ToString()).ToArray();

            ChoosePart("4A0", "HC32F4A0xG");
            // A different part must change both the flash range and the baud list, so each display
            // is refilled from the part's own data.
            Assert.NotEqual(flashL15, Text("Label_Table_FlashValue"));
            Assert.NotEqual(baudL15, Get<ComboBox>("ComboBox_Baudrate").Items.Cast<object>().Select(o => o.ToString()).ToArray());

            TextBox part = Get<TextBox>("TextBox_PartNo");
            part.Text = "NOSUCHPART";
            Call("TextBox_PartNo_KeyUp", part, new KeyEventArgs(Keys.D0));
            // An unknown name empties the list, and ShowSelectedInfo with nothing selected blanks
            // the flash label.
            Assert.Empty(Get<ListBox>("ListBox_MCUName").Items);
            Call("ShowSelectedInfo");
            Assert.Equal("", Text("Label_Table_FlashValue"));

            part.Text = "15xx";
            Call("TextBox_PartNo_KeyUp", part, new KeyEventArgs(Keys.D0));
            // With no entry selected, Return leaves the typed text as it is instead of replacing
            // it with a part name.
            Get<ListBox>("ListBox_MCUName").SelectedIndex = -1;
            Call("TextBox_PartNo_KeyUp", part, new KeyEventArgs(Keys.Return));
            Assert.Equal("15xx", Text("TextBox_PartNo"));

            // cb_WriteLock visibility follows the part: it is hidden for HC32L031x8xx and shown
            // again for HC32L15xxA.
            ChoosePart("HC32L031x8xx", "HC32L031x8xx");
            Assert.False(Get<CheckBox>("cb_WriteLock").Visible);
            ChoosePart("15xx", "HC32L15xxA");
            Assert.True(Get<CheckBox>("cb_WriteLock").Visible);
        }

        [Fact]
        public void LevelOneKeyIsReadFromTheTargetImage()
        {
            ChoosePart("460xC", "HC32F460xCxx");
            File.WriteAllText("UserData/keyed.hex", ":020000040007F3\n:10FFE0005AA55AA5616263000000000000000000ED\n:00000001FF\n");
            // Setting the target path alone, with no OK press, must be enough for the form to read
            // the key from the image, tick checkBox_mcu_encrypt1 and show the key text.
            Get<TextBox>("TextBox_TargetHexFile").Text = Path.GetFullPath("UserData/keyed.hex");
            Assert.True(Get<CheckBox>("checkBox_mcu_encrypt1").Checked);
            Assert.Equal("abc", Text("textBox1"));
        }

        [Fact]
        public void PartDataSavesReportFailureAndKeepTheConfigFile()
        {
            NS_Config.XMLProcess x = new NS_Config.XMLProcess();
            // Saves at index 9999 must report failure with 1; writing the first UID back unchanged
            // at index 0 must return 0.
            Assert.Equal(1, x.SaveUserArea("00", 9999));
            Assert.Equal(1, x.SaveUID("00", 9999));
            Assert.Equal(0, x.SaveUID(Get<NS_Config.SystemConfig>("s").UID[0], 0));
            // After these saves only MCU Config.xml may match MCU* in config, so a failed save
            // leaves no extra file behind.
            Assert.Equal(new[] { "MCU Config.xml" }, Directory.GetFiles("config", "MCU*").Select(Path.GetFileName));
        }

        [Fact]
        public void OkWritesConfigWithSegmentsRamCodesAndEncryptedTarget()
        {
            ChoosePart("15xx", "HC32L15xxA");
            Get<CheckBox>("CheckBox_Counts").Checked = true;
            Get<TextBox>("TextBox_Counts").Text = "100";
            Get<CheckBox>("CheckBox_Encryption").Checked = true;
            Get<TextBox>("TextBox_Keys").Text = "0123456789abcdef";
            string config = Generate(TwoBlocks);

            Assert.Equal(Get<NS_Config.DisplayText>("dis").ProcessSuccessful, Status);
            // The part name is written in upper case.
            Assert.StartsWith("[MCU]\r\nName=HC32L15XXA\r\n", config);
            Assert.Contains("AESEncrypt=ON\r\n", config);
            // The two records become two segments, the first at 0 and the second at 0x1000.
            Assert.Contains("SegNum=0x00000002\r\nWriteAdr=0x00000000\r\n", config);
            Assert.Contains("WriteAdr=0x00001000\r\n", config);
            // end is the offset just past the [END] line; 7 is the length of "[END]\r\n".
            int end = config.IndexOf("[END]\r\n") + 7;
            // After [END] come two 256-byte blocks and then the 32 image bytes. The first
            // segment's FileOffset, in lower-case hex, points past those 512 bytes: if end were
            // 0x300 it would read 0x00000500.
            Assert.Equal(256 + 256 + 32, config.Length - end);
            Assert.Contains("WriteAdr=0x00000000\r\nFileOffset=0x" + (end + 512).ToString("x8"), config);

            // The expected ciphertext is AES ECB without padding over bytes 0 to 31, using the 16
            // ASCII bytes of the key box: two blocks.
            byte[] plain = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = Encoding.ASCII.GetBytes("0123456789abcdef");
                byte[] expected = aes.CreateEncryptor().TransformFinalBlock(plain, 0, 32);
                Assert.Equal(expected, File.ReadAllBytes("UserData/pgm.config").Skip(end + 512).ToArray());
            }
            Assert.True(File.Exists("UserData/PGMKEY.bin"));
        }

        [Fact]
        public void CheckedMistakesAlertAndWriteNothing()
        {
            NS_Config.DisplayText dis = Get<NS_Config.DisplayText>("dis");
            // With no part chosen, OK stops with SelectTargetMCUEmpty.
            Generate(TwoBlocks);
            Assert.Equal(dis.SelectTargetMCUEmpty, Status);

            ChoosePart("15xx", "HC32L15xxA");
            Get<CheckBox>("CheckBox_Encryption").Checked = true;
            // With encryption ticked and no keys, OK writes nothing, so the file deleted by the
            // constructor is still absent and Generate returns null.
            Assert.Null(Generate(TwoBlocks));
            Assert.Equal(dis.ParameterErr + dis.KeysEmpty, Status);

            Get<CheckBox>("CheckBox_Encryption").Checked = false;
            // ZZ is not hexadecimal, so the target is rejected as FileFormatError and again no
            // config is written.
            Assert.Null(Generate(":10000000ZZ0102030405060708090A0B0C0D0E0F78\n:00000001FF\n"));
            Assert.Equal(dis.FileFormatError, Status);
        }

        /// <summary>
        /// Clicks the opening button twice. The second click must find the dialog already in
        /// OpenForms rather than open another, and the count checks this.
        /// </summary>
        Form OpenDialog(string button, string name)
        {
            Call(button, null, EventArgs.Empty);
            Form dialog = Application.OpenForms[name];
            Call(button, null, EventArgs.Empty);
            Assert.Equal(1, Application.OpenForms.Cast<Form>().Count(f => f.Name == name));
            return dialog;
        }

        /// <summary>
        /// Leaves boxes 0 and 2 of every tick group ticked and the others clear, then presses OK.
        /// </summary>
        static void TickTwoAndOk(Form dialog)
        {
            // The first child of each group holds that group's tick boxes. Ticking checkBox_0 and
            // checkBox_2 sets bits 0 and 2, which is 0x5 in the written config. Find(...)[0]
            // throws if the dialog has no such control.
            foreach (Control group in dialog.Controls.Find("flowLayoutPanel_Groups", true)[0].Controls)
                foreach (CheckBox box in group.Controls[0].Controls.OfType<CheckBox>())
                    box.Checked = box.Name == "checkBox_0" || box.Name == "checkBox_2";
            ((Button)dialog.Controls.Find("button_OK", true)[0]).PerformClick();
        }

        /// <summary>
        /// Each row pairs a part with the dialog its lock button opens and the section that ticking
        /// boxes 0 and 2 must produce; for HC32L031x8xx that section reads 0x50000 rather than 0x5.
        /// </summary>
        [Theory]
        [InlineData("HC32L15xxA", "Form_WriteLock", "[WRITELOCK]\r\nValidBit=256\r\nLockConfig=0x00000005")]
        [InlineData("HC32F4A0xG", "Form_OTPLock2", "[OTPLOCK]\r\nLockConfig=0x00000005\r\n[PCROP]\r\nPCROPConfig=0x5")]
        [InlineData("HC32L031x8xx", "Form_PCROP", "[PCROP]\r\nPCROPConfig=0x50000")]
        public void LockDialogOkIsWrittenIntoConfig(string name, string dialog, string section)
        {
            NS_Config.DisplayText dis = Get<NS_Config.DisplayText>("dis");
            // Before any part is chosen, the lock button only shows the parameter alert.
            Call("btn_WriteLock_Click", null, EventArgs.Empty);
            Assert.Equal(dis.ParameterErr + dis.SelectTargetMCUEmpty, Status);
            ChoosePart(name, name);
            TickTwoAndOk(OpenDialog("btn_WriteLock_Click", dialog));
            Get<CheckBox>("cb_WriteLock").Checked = true;
            Assert.Contains(section + "\r\n", Generate(TwoBlocks));
        }

        [Fact]
        public void SecondFileInOtpRangeAsksForOtpLockAndWritesIt()
        {
            ChoosePart("448xA", "HC32F448xAxx/HC32A448xAxx");
            File.WriteAllBytes("UserData/otp.bin", new byte[16]);
            Get<TextBox>("TextBox_TargetHexFile2").Text = Path.GetFullPath("UserData/otp.bin");
            Get<TextBox>("TextBox_BinAddr2").Text = "03000C00";
            // Button_OK_Click blocks inside a modal dialog. The Tick of a WinForms Timer still
            // runs on this thread while the modal loop pumps messages, so the timer answers. It
            // ticks boxes 0 and 2 in Form_OTPLock and sets Yes on any other modal form.
            using (Timer answer = new Timer { Interval = 100 })
            {
                answer.Tick += (o, e) =>
                {
                    foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        if (modal.Name == "Form_OTPLock") TickTwoAndOk(modal); else modal.DialogResult = DialogResult.Yes;
                };
                answer.Start();
                Assert.Contains("[OTPLOCK]\r\nLockConfig=0x00000005\r\n", Generate(TwoBlocks));
            }
        }

        [Fact]
        public void Pcrop2DialogIsWrittenIntoConfig()
        {
            ChoosePart("M458", "HC32M458xxCxx");
            Form pcrop = OpenDialog("button_PCROP2_Click", "Form_PCROP2");
            ((CheckBox)pcrop.Controls.Find("checkBox_Enable", true)[0]).Checked = true;
            ((NumericUpDown)pcrop.Controls.Find("numericUpDown_StartSec", true)[0]).Value = 2;
            ((NumericUpDown)pcrop.Controls.Find("numericUpDown_EndSec", true)[0]).Value = 9;
            ((Button)pcrop.Controls.Find("button_OK", true)[0]).PerformClick();
            // PCROP on, with start sector 2 and end sector 9, must read 0x90002, which equals 9 <<
            // 16 | 2.
            Assert.Contains("[PCROP]\r\nPCROPConfig=0x90002\r\n", Generate(TwoBlocks));
        }

        [Fact]
        public void OptionPowerLevelIsWrittenIntoConfig()
        {
            ChoosePart("15xx", "HC32L15xxA");
            Form option = OpenDialog("Button_Option_Click", "Form_Option");
            ((ComboBox)option.Controls.Find("comboBox_PowerLV", true)[0]).SelectedIndex = 2;
            ((Button)option.Controls.Find("button_OK", true)[0]).PerformClick();
            Get<CheckBox>("CheckBox_PowerSupply").Checked = true;
            // Level 2 chosen in the Option dialog appears as ON_2 once CheckBox_PowerSupply is
            // ticked, in the same form as the status text.
            Assert.Contains("TargetPower=ON_2\r\n", Generate(TwoBlocks));
        }
    }
}
