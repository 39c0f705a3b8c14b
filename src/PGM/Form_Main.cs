/*
 * Main window of a chip-programming tool. Form1_Load first fills the system config `s` and the
 * display texts `dis` from the XML process, labels every control and builds the MCU table; every
 * later handler indexes into `s` and reads `dis`, so it must run first. When the part-number box
 * gains focus, the entered name is resolved to an index in `s.MCUName`. That index drives the
 * memory-map labels, the per-part baud-rate list, the enables from `showSupportedFunction` and the
 * family-specific layout from `ViewsUpdateStatusByMCU`. Checkbox handlers keep the public option
 * fields such as `PGMFlag` in step with the UI, and the name-keyed dictionaries at the end hold
 * per-part write alignment, security parameters and flash ignore areas.
 */
namespace PGM {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Timers;
    using System.Windows.Forms;
    using System.Management;
    using System.Security.Cryptography;
    using System.Collections.ObjectModel;
    using CPUCfg_Param;
    using NS_Config;
    public partial class Form_Main : System.Windows.Forms.Form {

        #region Fields
        /// <summary>
        /// Upper bound used for file lengths; declared public so other forms can read it.
        /// </summary>
        public const uint FileLengthLimit = 127;

        /// <summary>
        /// Check usb is alive
        /// </summary>
        public const int WM_DEVICECHANGE = 0x0219;
        /// <summary>
        /// Windows device-broadcast event codes that arrive in wParam with WM_DEVICECHANGE; arrival
        /// and remove-complete are the ones that signal a USB device appearing or going away.
        /// </summary>
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_CONFIGCHANGECANCELED = 0x0019;
        public const int DBT_CONFIGCHANGED = 0x0018;
        public const int DBT_CUSTOMEVENT = 0x8006;
        public const int DBT_DEVICEQUERYREMOVE = 0x8001;
        public const int DBT_DEVICEQUERYREMOVEFAILED = 0x8002;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVICEREMOVEPENDING = 0x8003;
        public const int DBT_DEVICETYPESPECIFIC = 0x8005;
        public const int DBT_DEVNODES_CHANGED = 0x0007;
        public const int DBT_QUERYCHANGECONFIG = 0x0017;
        public const int DBT_USERDEFINED = 0xFFFF;

        /// <summary>
        /// Declared as uint because 0x80000000 is larger than int.MaxValue; the remaining access
        /// and share flags fit in int.
        /// </summary>
        public const uint GENERIC_READ = 0x80000000;
        public const int GENERIC_WRITE = 0x40000000;
        public const int FILE_SHARE_READ = 0x00000001;
        public const int FILE_SHARE_WRITE = 0x00000002;
        /// <summary>
        /// Control codes passed to DeviceIoControl to lock, dismount, eject or toggle removal of a
        /// storage volume; the handle for them comes from CreateFile.
        /// </summary>
        private const int FSCTL_LOCK_VOLUME = 0x00090018;
        private const int FSCTL_DISMOUNT_VOLUME = 0x00090020;
        public const int IOCTL_STORAGE_EJECT_MEDIA = 0x002D4808;
        private const int IOCTL_STORAGE_MEDIA_REMOVAL = 0x002D4804;

        private ObservableCollection<BaudRate> myBaudRateList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label Label_XTAL;
        private System.Windows.Forms.Label Label_PartNo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox ComboBox_Baudrate;
        private System.Windows.Forms.TextBox TextBox_Counts;
        private System.Windows.Forms.TextBox TextBox_XTAL;
        private System.Windows.Forms.CheckBox CheckBox_Counts;
        private System.Windows.Forms.Label Label_Baudrate;
        private System.Windows.Forms.CheckBox CheckBox_PowerSupply;
        private System.Windows.Forms.CheckBox CheckBox_Encryption;
        private System.Windows.Forms.TextBox TextBox_TargetHexFile;
        private System.Windows.Forms.TextBox TextBox_Keys;
        private System.Windows.Forms.Label Label_TargetHexFile;
        private System.Windows.Forms.Label Label_Keys;
        private System.Windows.Forms.Label Label_MCUInfo;
        private System.Windows.Forms.Button Button_OK;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label Label_Table_PartNo;
        private System.Windows.Forms.Label Label_Table_Flash;
        private System.Windows.Forms.Label Label_Table_SRAM;
        private System.Windows.Forms.Label Label_Table_XTAL;
        private System.Windows.Forms.Label Label_Table_Series;
        private System.Windows.Forms.Label Label_Table_SRAMValue;
        private System.Windows.Forms.Label Label_Table_XTALValue;
        private System.Windows.Forms.Label Label_Table_SeriesValue;
        private System.Windows.Forms.Label Label_Table_PartNoValue;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog;
        private System.Windows.Forms.CheckBox CheckBox_MCUEncryption;
        private System.Windows.Forms.CheckBox CheckBox_Reset;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.LinkLabel LinkLabel_Web;
        private System.Windows.Forms.Label Label_Version_Value;
        private System.Windows.Forms.Label Label_Version;
        private System.Windows.Forms.CheckBox checkBox_cfgName;
        private System.Windows.Forms.TextBox textBox_CfgNameStr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel Status_ItemText;
        private System.Windows.Forms.Label Label_Table_FlashValue;
        private System.Windows.Forms.PictureBox PictureBox_TargetHexFile;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox_Customized;
        private System.Windows.Forms.CheckBox checkBox_Customized;
        private System.Windows.Forms.CheckBox checkBox_PageErase;
        private System.Windows.Forms.CheckBox checkBox_ChipErase;
        private System.Windows.Forms.Button btn_WriteLock;
        private System.Windows.Forms.CheckBox cb_WriteLock;
        private System.Windows.Forms.PictureBox pictureBox3;
        public System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.TextBox TextBox_PartNo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBox_mcu_encrypt1;
        private System.Windows.Forms.CheckBox checkBox_mcu_encrypt2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panel_file_encrypt_pwd;
        private System.Windows.Forms.Panel panel_mcu1_encrypt_pwd;
        private System.Windows.Forms.Panel panel_target_file_path;
        private System.Windows.Forms.ListBox ListBox_MCUName;
        private System.Windows.Forms.Panel panel_duplex_mode;
        private System.Windows.Forms.RadioButton radiobtn_full_duplex;
        private System.Windows.Forms.RadioButton radiobtn_half_duplex;
        private System.Windows.Forms.CheckBox checkBox_mcu_encrypt3;
        private System.Windows.Forms.CheckBox CheckBox_OTP;
        private System.Windows.Forms.CheckBox CheckBox_BB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TextBox_Sum;
        private System.Windows.Forms.CheckBox checkBox_speed;
        private System.Windows.Forms.TextBox TextBox_BinAddr2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label Label_TargetBinFile;
        private System.Windows.Forms.TextBox TextBox_TargetHexFile2;
        private System.Windows.Forms.PictureBox PictureBox_TargetHexFile2;
        private System.Windows.Forms.TextBox TextBox_SumEE;
        private System.Windows.Forms.CheckBox checkBox_Program;
        private System.Windows.Forms.CheckBox checkBox_user;
        private System.Windows.Forms.Button Button_Option;
        private System.Windows.Forms.Button button_PCROP2;

        /// <summary>
        /// Win32 SendMessage with the string parameter marshalled as a UTF-16 pointer; SetHintText
        /// uses it to send a message carrying text to a control handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string IParam);

        /// <summary>
        /// SetLastError is true, so after a failed call Marshal.GetLastWin32Error reports the
        /// reason.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesireAccess, uint dwShareMode, IntPtr SecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// Overload taking a raw pointer as the input buffer, for control codes that need no input
        /// (pass IntPtr.Zero and size 0).
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Overload taking a managed byte array as the input buffer, so a caller can pass data
        /// directly without pinning it by hand; nInBufferSize must not exceed the array length.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, byte[] lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        private char[] cha = new char[0];
        private string[] customizedValues = new string[0];
        /// <summary>
        /// Key bytes kept apart from KeysValue; nothing in this class assigns it.
        /// </summary>
        private byte[] M010KeysValue;
        /// <summary>
        /// Initial run count; left at this value unless a count is entered elsewhere.
        /// </summary>
        private uint countTimes = uint.MaxValue - 1;
        public bool condition = false;
        /// <summary>
        /// True while either the counts box or the file-encryption box is ticked; both checkbox
        /// handlers recompute it as the OR of the two.
        /// </summary>
        public bool PGMFlag = false;
        public bool ProcessResult = false;
        public int rangeValue = 0;
        private string workdir = Environment.CurrentDirectory;
        /// <summary>
        /// Write-lock configuration word; it starts as all ones while the disorder, OTP and PCROP
        /// words start as zero.
        /// </summary>
        public uint WriteLockConfig = 0xFFFFFFFF;
        public uint DisOrderConfig = 0x00000000;
        public uint OTPLockConfig = 0x00000000;
        public uint OTPLockConfig050 = 0x00000000;
        public uint PCROPConfig050 = 0x00000000;

        /// <summary>
        /// PCROP settings for the M056 path: an enable flag plus start and end sectors.
        /// </summary>
        public bool PCROP056Enable = false;
        public uint PCROPStartSec056 = 0x00000000;
        public uint PCROPEndSec056 = 0x00000000;


        /// <summary>
        /// Power and delay levels for the option form; showSupportedFunction resets Option_Power_LV
        /// to 0 on every part change.
        /// </summary>
        public int Option_Power_LV = 0;
        public int Option_PowerOn_DelayLV = 0;
        public int Option_PowerOff_DelayLV = 0;
        public bool Option_Clr_File = false;
        /// <summary>
        /// Power mode copied from s.PowerMod for the selected part in showSupportedFunction.
        /// </summary>
        public uint Mcu_Power_Mode = 0;

        /// <summary>
        /// Holds the per-part configuration arrays. Each array is indexed by the value
        /// GetPartNameNumber returns, so they must all be the same length as MCUName.
        /// </summary>
        private NS_Config.SystemConfig s = new NS_Config.SystemConfig();
        /// <summary>
        /// Localised UI strings, also filled in Form1_Load; every Text assignment in this class
        /// reads from it.
        /// </summary>
        private NS_Config.DisplayText dis = new NS_Config.DisplayText();
        private NS_Config.XMLProcess xmlProcess = new NS_Config.XMLProcess();
        private NameSpace_BinProcess.BinProcess BinProcess_obj = new NameSpace_BinProcess.BinProcess();
        private NS_Config.BaudRateConfig baudRateConfig = new NS_Config.BaudRateConfig();
        /// <summary>
        /// Secondary dialogs; they stay null until opened.
        /// </summary>
        private Form_WriteLock writelockform = null;
        private Form_OTPLock otpform = null;
        private Form_OTPLock2 otpform2 = null;
        private Form_PCROP pcropform = null;
        private Form_PCROP2 pcropform2 = null;
        private Form_Option optionform = null;
        private bool bOTPLockEn = false;
        private ushort XTALvalue = 0;
        private uint CountsValue = 0;
        /// <summary>
        /// Sixteen-byte key buffer for file encryption.
        /// </summary>
        private byte[] KeysValue = new byte[16];
        /// <summary>
        /// One-byte placeholder until real binary data is loaded.
        /// </summary>
        private byte[] BinData = new byte[1];
        private uint baseOffset = 0;
        private uint upperOffset = 0;
        private uint binCheckSum = 0;
        private uint uartCheckSum = 0;
        private uint swdCheckSum = 0;
        private Hex_Srec_process_N.HexSrec_Process HexProcess_obj = new Hex_Srec_process_N.HexSrec_Process();
        /// <summary>
        /// Format tag for the target file; it starts empty and is passed to GetHexFile_TO_SEGS when
        /// the part changes.
        /// </summary>
        private string hexformat = "";
        private string hexformat2 = "";
        public string PGMhexformat = "srec";
        /// <summary>
        /// Relative path, resolved against the process working directory, to the programmer image
        /// loaded in the format named by PGMhexformat.
        /// </summary>
        private string PGMhexfile = ".\\PGMFile\\cm_pgm_universal.srec";
        private uint RecordCount = 0;
        private TargetFile_SegProcess.TargetFile_Process file_processer = new TargetFile_SegProcess.TargetFile_Process();
        private TargetFile_SegProcess.SegsInfo segsInfo = new TargetFile_SegProcess.SegsInfo();
        private System.ComponentModel.IContainer components = null;


        #endregion
        /// <summary>
        /// InitializeComponent creates every control field above; until it runs they are all null,
        /// so no handler may fire before the constructor returns.
        /// </summary>
        public Form_Main() {
            InitializeComponent();
        }

        /// <summary>
        /// Sends message 0x1501 to the control's handle with the text as the string parameter;
        /// Form1_Load uses it to give two text boxes hint text from `dis`. The control's handle is
        /// created by the Handle access if it does not exist yet.
        /// </summary>
        public static void SetHintText(System.Windows.Forms.Control control, string text) {
            SendMessage(control.Handle, 0x1501, 0, text);
        }

        /// <summary>
        /// Reshapes the UI for the selected MCU family. Each b-flag is true when any of its listed
        /// variants is selected. The encryption controls are chosen so that CheckBox_MCUEncryption
        /// is visible exactly when checkBox_mcu_encrypt1 is not, because its condition is the
        /// negation of the same list. The level-1 and level-2 boxes share one list, and level 3
        /// uses a narrower one.
        /// </summary>
        private void ViewsUpdateStatusByMCU() {
            bool bM010 = Is_Seleted(E_MCU_TYPE.M010_C) || Is_Seleted(E_MCU_TYPE.M010_E) || Is_Seleted(E_MCU_TYPE.M010_D391) || Is_Seleted(E_MCU_TYPE.M010_B392);
            bool bM020 = Is_Seleted(E_MCU_TYPE.M020) || Is_Seleted(E_MCU_TYPE.M020_L) || Is_Seleted(E_MCU_TYPE.M020_L2) || Is_Seleted(E_MCU_TYPE.M032_A)
                || Is_Seleted(E_MCU_TYPE.M032_C) || Is_Seleted(E_MCU_TYPE.M032_L) || Is_Seleted(E_MCU_TYPE.M032_L2);
            bool bM021 = Is_Seleted(E_MCU_TYPE.M021_E) || Is_Seleted(E_MCU_TYPE.M021_C);
            bool bM012 = Is_Seleted(E_MCU_TYPE.M012);
            bool bM041 = Is_Seleted(E_MCU_TYPE.M041);
            bool bM013 = Is_Seleted(E_MCU_TYPE.M013);
            bool bM001 = Is_Seleted(E_MCU_TYPE.M001_A) || Is_Seleted(E_MCU_TYPE.M001_8);
            bool bM002 = Is_Seleted(E_MCU_TYPE.M002_A) || Is_Seleted(E_MCU_TYPE.M002_8);
            bool bF018 = Is_Seleted(E_MCU_TYPE.F018_A);
            bool bF002 = Is_Seleted(E_MCU_TYPE.F002);
            bool bM017 = Is_Seleted(E_MCU_TYPE.M017);
            bool bM023 = Is_Seleted(E_MCU_TYPE.M023);
            bool bM026 = Is_Seleted(E_MCU_TYPE.M026);
            bool bF027 = Is_Seleted(E_MCU_TYPE.F027_A) || Is_Seleted(E_MCU_TYPE.F027_8);
            bool bL034 = Is_Seleted(E_MCU_TYPE.L034_A) || Is_Seleted(E_MCU_TYPE.L034_C);
            bool bF039 = Is_Seleted(E_MCU_TYPE.F039_A) || Is_Seleted(E_MCU_TYPE.F039_C);
            bool bF042 = Is_Seleted(E_MCU_TYPE.F042_A) || Is_Seleted(E_MCU_TYPE.F042_C);
            bool bF037 = Is_Seleted(E_MCU_TYPE.F037_I) || Is_Seleted(E_MCU_TYPE.F037_G);
            bool bF049 = Is_Seleted(E_MCU_TYPE.F049_A) || Is_Seleted(E_MCU_TYPE.F049_C) || Is_Seleted(E_MCU_TYPE.F049_E);
            bool bM036 = Is_Seleted(E_MCU_TYPE.M036_A);
            bool bL045 = Is_Seleted(E_MCU_TYPE.L045);
            bool bL048 = Is_Seleted(E_MCU_TYPE.L048);
            bool bL050 = Is_Seleted(E_MCU_TYPE.L050);
            bool bC044 = Is_Seleted(E_MCU_TYPE.C044_A) || Is_Seleted(E_MCU_TYPE.C044_C);
            bool bM056 = Is_Seleted(E_MCU_TYPE.M056_C);

            // The first two read-protection levels appear for every family in this list. For
            // example, with only M010 selected, levels 1 and 2 and the level-1 password panel
            // show, while level 3 and the single MCU-encryption box are hidden.
            checkBox_mcu_encrypt1.Visible = bM010 || bM012 || bM041 || bM013 || bM020 || bF002 || bM017 || bM023 || bM021 || bF018 || bM026 || bF027 || bL034 || bF039 || bF042 || bF037 || bL045 || bL048 || bL050 || bC044 || bM056 || bF049 || bM036;
            checkBox_mcu_encrypt2.Visible = bM010 || bM012 || bM041 || bM013 || bM020 || bF002 || bM017 || bM023 || bM021 || bF018 || bM026 || bF027 || bL034 || bF039 || bF042 || bF037 || bL045 || bL048 || bL050 || bC044 || bM056 || bF049 || bM036;
            checkBox_mcu_encrypt3.Visible = bM020 || bF002 || bM021 || bF018 || bF027 || bM026 || bL034 || bF039 || bF042 || bF037 || bL045 || bL048 || bL050 || bC044 || bF049;
            panel_mcu1_encrypt_pwd.Visible = bM010 || bM012 || bM041 || bM013 || bM020 || bM017 || bM023 || bM021 || bM026 || bF039 || bF042 || bF037 || bC044 || bM056 || bF049 || bM036;
            CheckBox_MCUEncryption.Visible = !(bM010 || bM012 || bM041 || bM013 || bM020 || bF002 || bM017 || bM023 || bM021 || bF018 || bM026 || bF027 || bL034 || bF039 || bF042 || bF037 || bL045 || bL048 || bL050 || bC044 || bM056 || bF049 || bM036);

            // The duplex panel appears only for these families; the next branch decides what its
            // two radio buttons mean.
            panel_duplex_mode.Visible = bM012 || bM041 || bM013 || bM017 || bM023 || bM021 || bM026 || bF039 || bF042 || bL045 || bF049 || bM036;

            // For M021, F039 and F049 the two buttons select the UART or IIC interface instead of
            // full or half duplex, and the first one is forced on. Other families keep whatever
            // button was already checked.
            if (bM021 || bF039 || bF049) {
                radiobtn_full_duplex.Text = dis.UARTMode;
                radiobtn_half_duplex.Text = dis.IICMode;
                radiobtn_full_duplex.Checked = true;
            } else {
                radiobtn_full_duplex.Text = dis.UARTDuplex;
                radiobtn_half_duplex.Text = dis.UARTHalfDuplex;
            }

            // Only the first matching branch applies. Disorder support wins over PCROP, PCROP over
            // the M020 OTP lock, and the plain write lock is the fallback. This runs after
            // showSupportedFunction, so these enables override the ones it set from the config
            // table. The write-lock box is shown first, since only the PCROP and M020 branches
            // hide it.
            cb_WriteLock.Visible = true;
            if (Security_v2_Is_DisorderSupport()) {
                btn_WriteLock.Text = dis.EncryptArea;
                cb_WriteLock.Text = dis.EncryptDisorder;
            } else if (PCROP_Is_CurMcuSupport()) {
                btn_WriteLock.Text = dis.PCROP;
                cb_WriteLock.Enabled = false;
                cb_WriteLock.Visible = false;
            } else if (bM020) {
                btn_WriteLock.Text = dis.OTPLockArea;
                cb_WriteLock.Text = dis.OTPLock;
                btn_WriteLock.Enabled = false;
                cb_WriteLock.Visible = false;
            } else {
                btn_WriteLock.Text = dis.WriteLockArea;
                cb_WriteLock.Text = dis.WriteLock;
            }

            // These families relabel the third level as read-protect level 3 instead of write
            // protection. The label is only set here and in Form1_Load, so switching to another
            // family keeps this text until the form reloads.
            if (bF002 || bF018 || bF027 || bL034 || bL045 || bL048 || bL050) {
                checkBox_mcu_encrypt3.Text = dis.RDLV3;
            }

            // The XTAL value is reset only when a part name is present, so an empty part box
            // leaves the XTAL text untouched.
            if (TextBox_PartNo.Text != "") {
                TextBox_XTAL.Text = (bM001 || bM002) ? ("") : ("0");    //12M32M144M体系无外置时钟源，XTAL文本框清空。
            }
            TextBox_XTAL.Enabled = bM001 || bM002;         //XTAL 可输入 ，防止有些共阴版本无法进入PGM模式

            // M056 relabels the target binary row as a data file. Only Form1_Load sets the default
            // label.
            if (bM056) {
                Label_TargetBinFile.Text = dis.TargetDataFile;
            }
        }

        /// <summary>
        /// Startup sequence. The config and texts load first because everything below reads `s` and
        /// `dis`. Then the controls are labelled, the input boxes are disabled until their
        /// checkboxes are ticked, and the MCU table is built. ViewsUpdateStatusByMCU runs last so
        /// the initial layout matches the current selection.
        /// </summary>
        private void Form1_Load(System.Object sender, System.EventArgs e) {
            xmlProcess.GetSystemConfig(ref s);
            xmlProcess.GetText(ref dis);
            System.Windows.Forms.AutoCompleteStringCollection acsc = new System.Windows.Forms.AutoCompleteStringCollection();
            // Every configured MCU name becomes a completion entry except the two removed right
            // after. With AutoCompleteMode None the text box shows no suggestions of its own, and
            // the results list box starts hidden.
            acsc.AddRange(s.MCUName);
            acsc.Remove("HC32M423");
            acsc.Remove("HC32F160");
            TextBox_PartNo.AutoCompleteCustomSource = acsc;
            TextBox_PartNo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            TextBox_PartNo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            ListBox_MCUName.Visible = false;
            Label_Baudrate.Text = dis.Baudrate;
            Label_Keys.Text = dis.Keys;
            Label_MCUInfo.Text = dis.MCUInformation;
            Label_PartNo.Text = dis.PartNo;
            checkBox_Customized.Text = dis.Customized;
            cb_WriteLock.Text = dis.WriteLock;
            Label_Table_PartNo.Text = dis.PartNo;
            Label_Table_Series.Text = dis.Series;
            Label_TargetHexFile.Text = dis.TargetHexFile;
            Label_TargetBinFile.Text = dis.TargetBinFile;
            CheckBox_Counts.Text = dis.Counts;
            CheckBox_Encryption.Text = dis.Encryption;
            CheckBox_MCUEncryption.Text = dis.MCUEncryption;
            CheckBox_PowerSupply.Text = dis.PowerSupply;
            CheckBox_Reset.Text = dis.Reset;
            Button_OK.Text = dis.OK;
            Label_Version.Text = dis.Version;
            Label_Version_Value.Text = dis.VersionValue;
            LinkLabel_Web.Text = dis.WebURL;
            checkBox_ChipErase.Text = dis.ChipErase;
            checkBox_PageErase.Text = dis.PageErase;
            btn_WriteLock.Text = dis.OptionByte;
            CheckBox_BB.Text = dis.Beep;
            checkBox_cfgName.Text = dis.Screen;

            checkBox_mcu_encrypt1.Text = dis.RDLV1;
            checkBox_mcu_encrypt2.Text = dis.RDLV2;
            checkBox_mcu_encrypt3.Text = dis.WPLV;
            CheckBox_OTP.Text = dis.OTPProg;
            checkBox_speed.Text = dis.LowSpeed;
            label1.Text = dis.CFGName;
            label2.Text = dis.RDLV1Keys;
            label7.Text = dis.FileStartAddr;
            Status_ItemText.Text = dis.Start;

            TextBox_Counts.Enabled = false;
            TextBox_Keys.Enabled = false;
            textBox_CfgNameStr.Enabled = false;
            textBox_Customized.Enabled = false;
            // When the text file supplies baud-rate items, they replace the designer list and the
            // fifth entry is selected, so the configured list must hold at least five. With no
            // items, the designer list is kept.
            if (dis.Items > 0) {
                ComboBox_Baudrate.Items.Clear();
                for (int i = 0; i < dis.Items; i++) {
                    ComboBox_Baudrate.Items.Add(dis.Item[i]);
                }

                ComboBox_Baudrate.SelectedIndex = 4;
            }
            SetHintText(textBox_CfgNameStr, dis.Hint_FileName);
            SetHintText(textBox_Customized, dis.Hint_Customized);

            Init_Mcu_Table();
            ViewsUpdateStatusByMCU();
            // Mono paints the table picture over the table's labels.
            if (Type.GetType("Mono.Runtime") != null) pictureBox1.Visible = false;
        }
        /// <summary>
        /// Case-insensitive substring search over s.MCUName that returns the first index whose name
        /// contains the input. For example, with entries "ABC12" and "ABC1" and input "abc1", it
        /// returns 0, because "ABC12" contains "ABC1". ushort.MaxValue means no match. An empty
        /// input matches index 0 whenever the list is non-empty.
        /// </summary>
        public ushort GetPartNameNumber(String PartName) {
            for (ushort i = 0; i < s.MCUName.Length; i++) {
                if (s.MCUName[i].ToUpper().Contains(PartName.ToUpper())) {
                    return i;
                }
            }
            return ushort.MaxValue;
        }


        /// <summary>
        /// Runs when the part-number box gains focus. It resolves the typed name and refreshes the
        /// whole UI for that part in this order: feature enables, memory labels, baud list,
        /// XTAL-based encryption enable, family layout, then a re-parse of the target file. An
        /// unknown or empty name leaves everything as it was.
        /// </summary>
        private void TextBox_PartNo_Enter(System.Object sender, System.EventArgs e) {
            if (TextBox_PartNo.Text != "") {
                ushort PartNumber = GetPartNameNumber(TextBox_PartNo.Text);
                if (PartNumber != ushort.MaxValue) {
                    showSupportedFunction(PartNumber);
                    Label_Table_PartNoValue.Text = TextBox_PartNo.Text;
                    Label_Table_SeriesValue.Text = s.Series[PartNumber];
                    // The SRAM range is start to start+length-1 in eight-digit hex, with the size
                    // in whole KB. For example, start 0x20000000 and length 0x8000 give
                    // "0x20000000-0x20007FFF(32KB)". The division truncates, so 1536 bytes shows
                    // as 1KB.
                    Label_Table_SRAMValue.Text = "0x" + Convert.ToString(s.RAMAdd[PartNumber], 16).ToUpper().PadLeft(8, '0') + "-0x" + Convert.ToString(s.RAMAdd[PartNumber] + s.RAMLength[PartNumber] - 1, 16).ToUpper().PadLeft(8, '0') + "(" + Convert.ToString(s.RAMLength[PartNumber] / 1024, 10) + "KB)";
                    // The flash size is page count times page size. For example, 64 pages of 512
                    // bytes at address 0 give "0x00000000-0x00007FFF(32KB)".
                    Label_Table_FlashValue.Text = "0x" + Convert.ToString(s.FlashAddress[PartNumber], 16).ToUpper().PadLeft(8, '0') + "-0x" + Convert.ToString(s.FlashAddress[PartNumber] + s.PageCount[PartNumber] * s.PageSize[PartNumber] - 1, 16).ToUpper().PadLeft(8, '0') + "(" + Convert.ToString(s.PageCount[PartNumber] * s.PageSize[PartNumber] / 1024, 10) + "KB)";
                    try {
                        // The part's own baud list replaces the combo items and its last
                        // (highest-index) value is selected. Any exception from the lookup or
                        // indexing is swallowed, so the previous state of the list stays unless
                        // Clear has already run.
                        myBaudRateList = new ObservableCollection<BaudRate>(baudRateConfig.GetBaudRateByName(TextBox_PartNo.Text));
                        ComboBox_Baudrate.Items.Clear();
                        for (int i = 0; i < myBaudRateList[0].BaudRateValues.Count; i++) {
                            ComboBox_Baudrate.Items.Add(myBaudRateList[0].BaudRateValues[i]);
                        }
                        ComboBox_Baudrate.SelectedIndex = myBaudRateList[0].BaudRateValues.Count - 1;
                    } catch {
                    }
                    if (TextBox_XTAL.Text.Length != 0) {//用户正在改变某MCU型号的applyfrequency

                        ushort xtal = Convert.ToUInt16(TextBox_XTAL.Text, 10);
                        // Index 0 or 1 with an XTAL of 0 disables and clears MCU encryption. The
                        // check uses table positions, not names, so reordering the configuration
                        // changes which parts it affects.
                        if ((PartNumber == 0 || PartNumber == 1) && xtal == 0) {
                            CheckBox_MCUEncryption.Enabled = false;
                            CheckBox_MCUEncryption.Checked = false;
                        } else {
                            CheckBox_MCUEncryption.Enabled = true;
                        }
                    }
                    ViewsUpdateStatusByMCU();
                    // Re-parses the target file now that the part, and so its layout, has changed.
                    // A result of 1 is treated as a format error, but an empty path returns
                    // without an alert. The security views update only after a parse that does not
                    // return 1.
                    byte returnResult = GetHexFile_TO_SEGS(TextBox_TargetHexFile.Text, 0, 0, hexformat);
                    if (returnResult == 1) {
                        if (TextBox_TargetHexFile.Text == string.Empty) return;
                        Alert(dis.FileFormatError);
                        TextBox_TargetHexFile.Focus();
                        return;
                    }
                    Security_v2_UpdateViews_By_TargetFile();
                }
            }

        }

        private void ClearLabel() {
            Label_Table_PartNoValue.Text = "";
            Label_Table_SeriesValue.Text = "";
            Label_Table_SRAMValue.Text = "";
            Label_Table_FlashValue.Text = "";
        }
        /// <summary>
        /// Copies the per-part capability flags from the config table into the controls' Enabled
        /// states. The write-lock checkbox and the button both follow WriteLockEn. It also clears
        /// the power-supply tick and resets the power level, so a new part never inherits the
        /// previous part's power setting.
        /// </summary>
        private void showSupportedFunction(ushort mcuIndex) {
            cb_WriteLock.Enabled = s.WriteLockEn[mcuIndex];//写保护基本功能
            checkBox_ChipErase.Enabled = s.ChipEraseEn[mcuIndex];
            checkBox_PageErase.Enabled = s.PageEraseEn[mcuIndex];
            CheckBox_MCUEncryption.Enabled = s.ChipLockEn[mcuIndex];
            CheckBox_PowerSupply.Enabled = s.PowerEn[mcuIndex];
            CheckBox_Reset.Enabled = s.ResetEn[mcuIndex];
            checkBox_Customized.Enabled = s.SerialNumberEn[mcuIndex];
            btn_WriteLock.Enabled = s.WriteLockEn[mcuIndex];
            Mcu_Power_Mode = s.PowerMod[mcuIndex];
            CheckBox_PowerSupply.Checked = false;                           //变换MCU型号后，需要去掉电源需求
            Option_Power_LV = 0;
        }

        /// <summary>
        /// Hides the part-name results list.
        /// </summary>
        private void hideResults() {
            ListBox_MCUName.Visible = false;
        }

        /// <summary>
        /// Validates the XTAL text against the selected part's MinXTAL..MaxXTAL range and mirrors
        /// it into the table label. A missing part name alerts and clears the box; a name that
        /// resolves to no index alerts and stops.
        /// </summary>
        private void TextBox_XTAL_TextChanged(System.Object sender, System.EventArgs e) {
            ushort PartNumber = 0;
            if (TextBox_PartNo.Text.Length != 0) {
                try {
                    PartNumber = GetPartNameNumber(TextBox_PartNo.Text);
                    if (PartNumber == ushort.MaxValue) {
                        Alert(dis.ParameterErr + "The chip does not exist, please reselect the MCU model!");
                        return;
                    }
                } catch {
                }
            } else {
                Alert(dis.ParameterErr + "Please select the MCU model first!");
                TextBox_XTAL.Text = "";
                return;
            }
            Label_Table_XTALValue.Text = TextBox_XTAL.Text + " MHz";
            // An empty box skips parsing, so XTALvalue keeps its previous value for the range
            // check below. Non-numeric text alerts and stops.
            if (TextBox_XTAL.Text != string.Empty) {
                try {
                    XTALvalue = Convert.ToUInt16(TextBox_XTAL.Text, 10);
                } catch {
                    Alert(dis.ParameterErr + "Input parameter type error (numeric only)!");
                    TextBox_XTAL.Focus();
                    return;
                }
            }
            // Zero is always accepted. For example, with a range of 4-24, the value 25 alerts
            // while 0 and 12 pass. On a pass, the status text is cleared and the same index-0/1
            // XTAL-zero rule as on focus entry sets the MCU-encryption enable.
            if ((XTALvalue < (s.MinXTAL[PartNumber]) || XTALvalue > (s.MaxXTAL[PartNumber])) && XTALvalue != 0) {
                Alert(dis.ParameterErr + dis.XtalOutofRange + "（" + (s.MinXTAL[PartNumber]).ToString() + " - " + (s.MaxXTAL[PartNumber]).ToString() + ") MHz");
                TextBox_XTAL.Focus();                    //将光标移到TextBox_XTAL上
            } else {
                Information("");
                if ((PartNumber == 0 || PartNumber == 1) && XTALvalue == 0) {
                    CheckBox_MCUEncryption.Enabled = false;
                    CheckBox_MCUEncryption.Checked = false;
                } else {
                    CheckBox_MCUEncryption.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Enables the count box while ticked. Unticking clears PGMFlag only if file encryption is
        /// also off.
        /// </summary>
        private void CheckBox_Counts_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (CheckBox_Counts.Checked) {
                TextBox_Counts.Enabled = true;
                PGMFlag = true;
            } else {
                TextBox_Counts.Enabled = false;
                if (!CheckBox_Encryption.Checked) {
                    PGMFlag = false;
                } else {
                    PGMFlag = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the counts handler for the key box. Ticking file encryption on a part outside
        /// the Security V2 path also ticks MCU encryption, provided that box is enabled, so an
        /// encrypted file is paired with a locked chip.
        /// </summary>
        private void CheckBox_Encryption_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (CheckBox_Encryption.Checked) {
                TextBox_Keys.Enabled = true;
                PGMFlag = true;
                if (!Security_V2_Is_CurMcuSupport() && CheckBox_MCUEncryption.Enabled) CheckBox_MCUEncryption.Checked = true;
            } else {
                TextBox_Keys.Enabled = false;
                if (!CheckBox_Counts.Checked) {
                    PGMFlag = false;
                } else {
                    PGMFlag = true;
                }
            }
        }

        /// <summary>
        /// Map from MCU type to name; it starts empty and is not filled anywhere in this class.
        /// </summary>
        private System.Collections.Generic.Dictionary<E_MCU_TYPE, string> m_dic_name
            = new System.Collections.Generic.Dictionary<E_MCU_TYPE, string>();
        /// <summary>
        /// Parts whose flash writes use 4-byte alignment. Keys must match a full config name,
        /// including the slash-joined variants, not a substring.
        /// </summary>
        private Dictionary<string, TargetFile_SegProcess.E_WriteALignType> mcu_align_type = new Dictionary<string, TargetFile_SegProcess.E_WriteALignType>() {
            { "HC32A460xExx/HC32F460xExx/HC32F45xExx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F460xCxx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HCWB392",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32A4A0xI/HC32F4A0xI/HC32F4A2xI",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F4A0xG",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F467xG",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F165",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F448",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32D391",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32M423",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F472xCxx/HC32A472xCxx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F472xExx/HC32A472xExx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F4A8xIxx/HC32A4A8xIxx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
            { "HC32F4A8xGxx",TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES },
        };

        /// <summary>
        /// Per-part security parameter objects. Each entry creates its own instance, so parts that
        /// share a parameter type do not share state.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, MCU_Security_Params> mcu_security_dictionary = new System.Collections.Generic.Dictionary<string, MCU_Security_Params>() {
            {  "HC32A460xExx/HC32F460xExx/HC32F45xExx", new Security_Param_010() },
            {  "HC32F460xCxx", new Security_Param_010() },
            {  "HCWB392",      new Security_Param_010() },
            {  "HC32D391",      new Security_Param_010() },
            {  "HC32F120",      new Security_Param_012() },
            {  "HC32M120",      new Security_Param_012() },
            {  "HC32M423",      new Security_Param_017() },
        };
        /// <summary>
        /// Flash regions to skip per part when handling security. The lists referenced here must be
        /// static members, because an instance field initializer cannot read instance state. Keys
        /// that name the same list share one List object, so changing it affects every part that
        /// uses it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, List<TargetFile_SegProcess.RemoveArea>> mcu_security_flash_ignore_dictionary = new System.Collections.Generic.Dictionary<string, List<TargetFile_SegProcess.RemoveArea>>(){
            {  "HC32A460xExx/HC32F460xExx/HC32F45xExx",   mcu_security_m010_ignore },
            {  "HC32F460xCxx",                          mcu_security_m010_ignore },
            {  "HCWB392",                               mcu_security_m010_ignore },
            {  "HC32A4A0xI/HC32F4A0xI/HC32F4A2xI",      mcu_security_m020_ignore },
            {  "HC32F4A0xG",                            mcu_security_m020_ignore },
            {  "HC32F467xG",                            mcu_security_m020_ignore },
            {  "HC32D391",                              mcu_security_m010_ignore },
            {  "HC32F120",                              mcu_security_m012_ignore },
            {  "HC32M120",                              mcu_security_m012_ignore },
            {  "HC32M423",                              mcu_security_m017_ignore },
            {  "HC32F472xCxx/HC32A472xCxx",             mcu_security_m021_ignore },
            {  "HC32F472xExx/HC32A472xExx",             mcu_security_m021_ignore },
        };

    }
}
