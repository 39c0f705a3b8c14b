using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Hex_Srec_process_N;
using PGM.Properties;
using PGM.TELVITO_Programmer;

namespace PGM
{
    public partial class Form_Main : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is placed; the hidden OTP box shares
        /// cb_WriteLock's position.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Main));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_WriteLock = new System.Windows.Forms.Button();
            this.ListBox_MCUName = new System.Windows.Forms.ListBox();
            this.panel_duplex_mode = new System.Windows.Forms.Panel();
            this.radiobtn_full_duplex = new System.Windows.Forms.RadioButton();
            this.radiobtn_half_duplex = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_file_encrypt_pwd = new System.Windows.Forms.Panel();
            this.Label_Keys = new System.Windows.Forms.Label();
            this.TextBox_Keys = new System.Windows.Forms.TextBox();
            this.panel_mcu1_encrypt_pwd = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel_target_file_path = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.CheckBox_PowerSupply = new System.Windows.Forms.CheckBox();
            this.CheckBox_Reset = new System.Windows.Forms.CheckBox();
            this.checkBox_ChipErase = new System.Windows.Forms.CheckBox();
            this.checkBox_PageErase = new System.Windows.Forms.CheckBox();
            this.checkBox_Program = new System.Windows.Forms.CheckBox();
            this.CheckBox_Encryption = new System.Windows.Forms.CheckBox();
            this.CheckBox_MCUEncryption = new System.Windows.Forms.CheckBox();
            this.checkBox_mcu_encrypt1 = new System.Windows.Forms.CheckBox();
            this.checkBox_mcu_encrypt2 = new System.Windows.Forms.CheckBox();
            this.button_PCROP2 = new System.Windows.Forms.Button();
            this.checkBox_mcu_encrypt3 = new System.Windows.Forms.CheckBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.CheckBox_OTP = new System.Windows.Forms.CheckBox();
            this.TextBox_Counts = new System.Windows.Forms.TextBox();
            this.CheckBox_Counts = new System.Windows.Forms.CheckBox();
            this.ComboBox_Baudrate = new System.Windows.Forms.ComboBox();
            this.TextBox_XTAL = new System.Windows.Forms.TextBox();
            this.TextBox_PartNo = new System.Windows.Forms.TextBox();
            this.Label_XTAL = new System.Windows.Forms.Label();
            this.Label_Baudrate = new System.Windows.Forms.Label();
            this.Label_PartNo = new System.Windows.Forms.Label();
            this.cb_WriteLock = new System.Windows.Forms.CheckBox();
            this.Label_TargetHexFile = new System.Windows.Forms.Label();
            this.TextBox_TargetHexFile = new System.Windows.Forms.TextBox();
            this.PictureBox_TargetHexFile = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox_user = new System.Windows.Forms.CheckBox();
            this.checkBox_speed = new System.Windows.Forms.CheckBox();
            this.textBox_Customized = new System.Windows.Forms.TextBox();
            this.checkBox_Customized = new System.Windows.Forms.CheckBox();
            this.Label_Table_FlashValue = new System.Windows.Forms.Label();
            this.Label_Table_Flash = new System.Windows.Forms.Label();
            this.Label_Table_SRAMValue = new System.Windows.Forms.Label();
            this.Label_Table_SRAM = new System.Windows.Forms.Label();
            this.Label_Table_XTALValue = new System.Windows.Forms.Label();
            this.Label_Table_XTAL = new System.Windows.Forms.Label();
            this.Label_Table_SeriesValue = new System.Windows.Forms.Label();
            this.Label_Table_Series = new System.Windows.Forms.Label();
            this.Label_Table_PartNoValue = new System.Windows.Forms.Label();
            this.Label_Table_PartNo = new System.Windows.Forms.Label();
            this.Label_MCUInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.LinkLabel_Web = new System.Windows.Forms.LinkLabel();
            this.Label_Version_Value = new System.Windows.Forms.Label();
            this.Label_Version = new System.Windows.Forms.Label();
            this.Button_OK = new System.Windows.Forms.Button();
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.checkBox_cfgName = new System.Windows.Forms.CheckBox();
            this.textBox_CfgNameStr = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Status_ItemText = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.TextBox_Sum = new System.Windows.Forms.TextBox();
            this.TextBox_SumEE = new System.Windows.Forms.TextBox();
            this.TextBox_BinAddr2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Label_TargetBinFile = new System.Windows.Forms.Label();
            this.TextBox_TargetHexFile2 = new System.Windows.Forms.TextBox();
            this.PictureBox_TargetHexFile2 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.CheckBox_BB = new System.Windows.Forms.CheckBox();
            this.Button_Option = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panel_duplex_mode.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel_file_encrypt_pwd.SuspendLayout();
            this.panel_mcu1_encrypt_pwd.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_TargetHexFile)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_TargetHexFile2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();

            this.groupBox1.Controls.Add(this.btn_WriteLock);
            this.groupBox1.Controls.Add(this.ListBox_MCUName);
            this.groupBox1.Controls.Add(this.panel_duplex_mode);
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.pictureBox3);
            this.groupBox1.Controls.Add(this.CheckBox_OTP);
            this.groupBox1.Controls.Add(this.TextBox_Counts);
            this.groupBox1.Controls.Add(this.CheckBox_Counts);
            this.groupBox1.Controls.Add(this.ComboBox_Baudrate);
            this.groupBox1.Controls.Add(this.TextBox_XTAL);
            this.groupBox1.Controls.Add(this.TextBox_PartNo);
            this.groupBox1.Controls.Add(this.Label_XTAL);
            this.groupBox1.Controls.Add(this.Label_Baudrate);
            this.groupBox1.Controls.Add(this.Label_PartNo);
            this.groupBox1.Controls.Add(this.cb_WriteLock);
            this.groupBox1.Location = new System.Drawing.Point(6, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(335, 299);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;

            this.btn_WriteLock.Location = new System.Drawing.Point(5, 161);
            this.btn_WriteLock.Name = "btn_WriteLock";
            this.btn_WriteLock.Size = new System.Drawing.Size(158-11, 25);
            this.btn_WriteLock.TabIndex = 8;
            this.btn_WriteLock.Text = "选项字节设置";
            this.btn_WriteLock.UseVisualStyleBackColor = true;
            this.btn_WriteLock.Click += new System.EventHandler(this.btn_WriteLock_Click);

            this.ListBox_MCUName.FormattingEnabled = true;
            this.ListBox_MCUName.ItemHeight = 12;
            this.ListBox_MCUName.Location = new System.Drawing.Point(5, 55);
            this.ListBox_MCUName.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.ListBox_MCUName.Name = "ListBox_MCUName";
            this.ListBox_MCUName.Size = new System.Drawing.Size(144, 76);
            this.ListBox_MCUName.TabIndex = 5;
            this.ListBox_MCUName.Visible = false;
            this.ListBox_MCUName.Click += new System.EventHandler(this.ListBox_MCUName_Click);
            this.ListBox_MCUName.DrawItem += new DrawItemEventHandler(this.ListBox_MCUName_DrawItem);
            this.ListBox_MCUName.MouseMove += new MouseEventHandler(this.ListBox_MCUName_Move);
            
            this.panel_duplex_mode.Controls.Add(this.radiobtn_full_duplex);
            this.panel_duplex_mode.Controls.Add(this.radiobtn_half_duplex);
            this.panel_duplex_mode.Location = new System.Drawing.Point(3, 115);
            this.panel_duplex_mode.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel_duplex_mode.Name = "panel_duplex_mode";
            this.panel_duplex_mode.Size = new System.Drawing.Size(146, 77);
            this.panel_duplex_mode.TabIndex = 12;

            this.radiobtn_full_duplex.AutoSize = true;
            this.radiobtn_full_duplex.Location = new System.Drawing.Point(2, 24);
            this.radiobtn_full_duplex.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radiobtn_full_duplex.Name = "radiobtn_full_duplex";
            this.radiobtn_full_duplex.Size = new System.Drawing.Size(89, 16);
            this.radiobtn_full_duplex.TabIndex = 1;
            this.radiobtn_full_duplex.Text = "USART全双工";
            this.radiobtn_full_duplex.UseVisualStyleBackColor = true;
            this.radiobtn_half_duplex.AutoSize = true;
            this.radiobtn_half_duplex.Checked = true;
            this.radiobtn_half_duplex.Location = new System.Drawing.Point(2, 4);
            this.radiobtn_half_duplex.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.radiobtn_half_duplex.Name = "radiobtn_half_duplex";
            this.radiobtn_half_duplex.Size = new System.Drawing.Size(89, 16);
            this.radiobtn_half_duplex.TabIndex = 0;
            this.radiobtn_half_duplex.TabStop = true;
            this.radiobtn_half_duplex.Text = "USART半双工";
            this.radiobtn_half_duplex.UseVisualStyleBackColor = true;

            this.flowLayoutPanel2.Controls.Add(this.panel_file_encrypt_pwd);
            this.flowLayoutPanel2.Controls.Add(this.panel_mcu1_encrypt_pwd);
            this.flowLayoutPanel2.Controls.Add(this.panel_target_file_path);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(4, 198);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(314, 93);
            this.flowLayoutPanel2.TabIndex = 12;

            this.panel_file_encrypt_pwd.Controls.Add(this.Label_Keys);
            this.panel_file_encrypt_pwd.Controls.Add(this.TextBox_Keys);
            this.panel_file_encrypt_pwd.Location = new System.Drawing.Point(2, 3);
            this.panel_file_encrypt_pwd.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel_file_encrypt_pwd.Name = "panel_file_encrypt_pwd";
            this.panel_file_encrypt_pwd.Size = new System.Drawing.Size(311, 27);
            this.panel_file_encrypt_pwd.TabIndex = 0;
            this.Label_Keys.AutoSize = true;
            this.Label_Keys.Location = new System.Drawing.Point(3,8);
            this.Label_Keys.Name = "Label_Keys";
            this.Label_Keys.Size = new System.Drawing.Size(77, 12);
            this.Label_Keys.TabIndex = 0;
            this.Label_Keys.Text = "文件加密密钥";
            this.TextBox_Keys.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TextBox_Keys.Location = new System.Drawing.Point(101, 3);
            this.TextBox_Keys.MaxLength = 16;
            this.TextBox_Keys.Name = "TextBox_Keys";
            this.TextBox_Keys.Size = new System.Drawing.Size(185, 21);
            this.TextBox_Keys.TabIndex = 1;
            this.TextBox_Keys.TextChanged += new System.EventHandler(this.TextBox_Keys_TextChanged);

            this.panel_mcu1_encrypt_pwd.Controls.Add(this.label2);
            this.panel_mcu1_encrypt_pwd.Controls.Add( this.textBox1);
            this.panel_mcu1_encrypt_pwd.Location = new System.Drawing.Point(2, 36);
            this.panel_mcu1_encrypt_pwd.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel_mcu1_encrypt_pwd.Name = "panel_mcu1_encrypt_pwd";
            this.panel_mcu1_encrypt_pwd.Size = new System.Drawing.Size(311, 27);
            this.panel_mcu1_encrypt_pwd.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "读保护1密钥";
            this.textBox1.Enabled = false;
            this.textBox1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox1.Location = new System.Drawing.Point(101, 3);
            this.textBox1.MaxLength = 12;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(185, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);

            this.panel_target_file_path.Location = new System.Drawing.Point(2, 69);
            this.panel_target_file_path.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel_target_file_path.Name = "panel_target_file_path";
            this.panel_target_file_path.Size = new System.Drawing.Size(311, 27);
            this.panel_target_file_path.TabIndex = 0;

            this.flowLayoutPanel1.Controls.Add(this.CheckBox_PowerSupply);
            this.flowLayoutPanel1.Controls.Add(this.CheckBox_Reset);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_ChipErase);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_PageErase);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_Program);
            this.flowLayoutPanel1.Controls.Add(this.CheckBox_Encryption);
            this.flowLayoutPanel1.Controls.Add(this.CheckBox_MCUEncryption);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_mcu_encrypt1);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_mcu_encrypt2);
            this.flowLayoutPanel1.Controls.Add(this.button_PCROP2);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_mcu_encrypt3);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(164, 69);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(166, 120);
            this.flowLayoutPanel1.TabIndex = 11;

            this.CheckBox_PowerSupply.AutoSize = true;
            this.CheckBox_PowerSupply.Location = new System.Drawing.Point(3, 3);
            this.CheckBox_PowerSupply.Name = "CheckBox_PowerSupply";
            this.CheckBox_PowerSupply.Size = new System.Drawing.Size(66, 16);
            this.CheckBox_PowerSupply.TabIndex = 3;
            this.CheckBox_PowerSupply.Text = "供电(0)";
            this.CheckBox_PowerSupply.UseVisualStyleBackColor = true;
            this.CheckBox_PowerSupply.CheckedChanged += new System.EventHandler(this.CheckBox_PowerSupply_CheckedChanged);
            
            this.CheckBox_Reset.AutoSize = true;
            this.CheckBox_Reset.Location = new System.Drawing.Point(3, 25);
            this.CheckBox_Reset.Name = "CheckBox_Reset";
            this.CheckBox_Reset.Size = new System.Drawing.Size(48, 16);
            this.CheckBox_Reset.TabIndex = 3;
            this.CheckBox_Reset.Text = "复位";
            this.CheckBox_Reset.UseVisualStyleBackColor = true;
            
            this.checkBox_ChipErase.AutoSize = true;
            this.checkBox_ChipErase.Checked = true;
            this.checkBox_ChipErase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_ChipErase.Location = new System.Drawing.Point(3, 47);
            this.checkBox_ChipErase.Name = "checkBox_ChipErase";
            this.checkBox_ChipErase.Size = new System.Drawing.Size(60, 16);
            this.checkBox_ChipErase.TabIndex = 6;
            this.checkBox_ChipErase.Text = "片擦除";
            this.checkBox_ChipErase.UseVisualStyleBackColor = true;
            this.checkBox_ChipErase.CheckedChanged += new System.EventHandler(this.checkBox_ChipErase_CheckedChanged);
            
            this.checkBox_PageErase.AutoSize = true;
            this.checkBox_PageErase.Location = new System.Drawing.Point(3, 69);
            this.checkBox_PageErase.Name = "checkBox_PageErase";
            this.checkBox_PageErase.Size = new System.Drawing.Size(60, 16);
            this.checkBox_PageErase.TabIndex = 7;
            this.checkBox_PageErase.Text = "页擦除";
            this.checkBox_PageErase.UseVisualStyleBackColor = true;
            this.checkBox_PageErase.CheckedChanged += new System.EventHandler(this.checkBox_PageErase_CheckedChanged);

            this.checkBox_Program.AutoSize = true;
            this.checkBox_Program.Checked = true;
            this.checkBox_Program.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Program.Enabled = false;
            this.checkBox_Program.Location = new System.Drawing.Point(3, 91);
            this.checkBox_Program.Name = "checkBox_Program";
            this.checkBox_Program.Size = new System.Drawing.Size(48, 16);
            this.checkBox_Program.TabIndex = 14;
            this.checkBox_Program.Text = "烧写";
            this.checkBox_Program.UseVisualStyleBackColor = true;
            this.checkBox_Program.Visible = false;
            this.checkBox_Program.CheckedChanged += new System.EventHandler(this.checkBox_Program_CheckedChanged);

            this.CheckBox_Encryption.AutoSize = true;
            this.CheckBox_Encryption.Location = new System.Drawing.Point(75, 3);
            this.CheckBox_Encryption.Name = "CheckBox_Encryption";
            this.CheckBox_Encryption.Size = new System.Drawing.Size(72, 16);
            this.CheckBox_Encryption.TabIndex = 3;
            this.CheckBox_Encryption.Text = "文件加密";
            this.CheckBox_Encryption.UseVisualStyleBackColor = true;
            this.CheckBox_Encryption.CheckedChanged += new System.EventHandler(this.CheckBox_Encryption_CheckedChanged);
            
            this.CheckBox_MCUEncryption.AutoSize = true;
            this.CheckBox_MCUEncryption.Location = new System.Drawing.Point(75, 25);
            this.CheckBox_MCUEncryption.Name = "CheckBox_MCUEncryption";
            this.CheckBox_MCUEncryption.Size = new System.Drawing.Size(72, 16);
            this.CheckBox_MCUEncryption.TabIndex = 3;
            this.CheckBox_MCUEncryption.Text = "芯片加密";
            this.CheckBox_MCUEncryption.UseVisualStyleBackColor = true;
            this.CheckBox_MCUEncryption.CheckedChanged += new System.EventHandler(this.CheckBox_MCUEncryption_CheckedChanged);
            this.CheckBox_MCUEncryption.Click += new System.EventHandler(this.CheckBox_MCUEncryption_Click);
            this.CheckBox_MCUEncryption.MouseClick += new MouseEventHandler(this.CheckBox_MCUEncryption_MouseClick);
            this.CheckBox_MCUEncryption.MouseDown += new MouseEventHandler(this.CheckBox_MCUEncryption_MouseDown);
            this.checkBox_mcu_encrypt1.AutoSize = true;
            this.checkBox_mcu_encrypt1.Location = new System.Drawing.Point(75, 47);
            this.checkBox_mcu_encrypt1.Name = "checkBox_mcu_encrypt1";
            this.checkBox_mcu_encrypt1.Size = new System.Drawing.Size(66, 16);
            this.checkBox_mcu_encrypt1.TabIndex = 3;
            this.checkBox_mcu_encrypt1.Text = "读保护1";
            this.checkBox_mcu_encrypt1.UseVisualStyleBackColor = true;
            this.checkBox_mcu_encrypt1.CheckedChanged += new System.EventHandler(this.checkBox_mcu_encrypt1_CheckedChanged);
            
            this.checkBox_mcu_encrypt2.AutoSize = true;
            this.checkBox_mcu_encrypt2.Location = new System.Drawing.Point(75, 69);
            this.checkBox_mcu_encrypt2.Name = "checkBox_mcu_encrypt2";
            this.checkBox_mcu_encrypt2.Size = new System.Drawing.Size(66, 16);
            this.checkBox_mcu_encrypt2.TabIndex = 3;
            this.checkBox_mcu_encrypt2.Text = "读保护2";
            this.checkBox_mcu_encrypt2.UseVisualStyleBackColor = true;
            this.checkBox_mcu_encrypt2.CheckedChanged += new System.EventHandler(this.checkBox_mcu_encrypt2_CheckedChanged);

            this.button_PCROP2.Enabled = false;
            this.button_PCROP2.Location = new System.Drawing.Point(75, 91);
            this.button_PCROP2.Name = "button_PCROP2";
            this.button_PCROP2.Size = new System.Drawing.Size(75, 23);
            this.button_PCROP2.TabIndex = 15;
            this.button_PCROP2.Text = "PCROP";
            this.button_PCROP2.UseVisualStyleBackColor = true;
            this.button_PCROP2.Visible = false;
            this.button_PCROP2.Click += new System.EventHandler(this.button_PCROP2_Click);
            
            this.checkBox_mcu_encrypt3.AutoSize = true;
            this.checkBox_mcu_encrypt3.Location = new System.Drawing.Point(156, 3);
            this.checkBox_mcu_encrypt3.Name = "checkBox_mcu_encrypt3";
            this.checkBox_mcu_encrypt3.Size = new System.Drawing.Size(60, 16);
            this.checkBox_mcu_encrypt3.TabIndex = 13;
            this.checkBox_mcu_encrypt3.Text = "写保护";
            this.checkBox_mcu_encrypt3.UseVisualStyleBackColor = true;
            this.checkBox_mcu_encrypt3.CheckedChanged += new System.EventHandler(this.checkBox_mcu_encrypt3_CheckedChanged);
            
            this.pictureBox3.Image = PGM.Properties.Resources.pulldown;
            this.pictureBox3.Location = new System.Drawing.Point(138, 39);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(15, 15);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 10;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox_MCUSelection_Click);
            
            this.CheckBox_OTP.Enabled = false;
            this.CheckBox_OTP.Location = new System.Drawing.Point(7, 119);
            this.CheckBox_OTP.Name = "CheckBox_OTP";
            this.CheckBox_OTP.Size = new System.Drawing.Size(158-11, 25);
            this.CheckBox_OTP.TabIndex = 9;
            this.CheckBox_OTP.Text = "OTP烧录";
            this.CheckBox_OTP.UseVisualStyleBackColor = true;
            this.CheckBox_OTP.Visible = false;
            this.CheckBox_OTP.Click += new System.EventHandler(this.CheckBox_OTP_CheckedChanged);
            
            this.TextBox_Counts.Location = new System.Drawing.Point(248, 35);
            this.TextBox_Counts.MaxLength = 10;
            this.TextBox_Counts.Name = "TextBox_Counts";
            this.TextBox_Counts.Size = new System.Drawing.Size(59, 21);
            this.TextBox_Counts.TabIndex = 1;
            this.TextBox_Counts.TextChanged += new System.EventHandler(this.TextBox_Counts_TextChanged);
            
            this.CheckBox_Counts.AutoSize = true;
            this.CheckBox_Counts.Location = new System.Drawing.Point(250, 17);
            this.CheckBox_Counts.Name = "CheckBox_Counts";
            this.CheckBox_Counts.Size = new System.Drawing.Size(60, 16);
            this.CheckBox_Counts.TabIndex = 3;
            this.CheckBox_Counts.Text = "Counts";
            this.CheckBox_Counts.UseVisualStyleBackColor = true;
            this.CheckBox_Counts.CheckedChanged += new System.EventHandler(this.CheckBox_Counts_CheckedChanged);
            
            this.ComboBox_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox_Baudrate.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ComboBox_Baudrate.FormattingEnabled = true;
            this.ComboBox_Baudrate.Location = new System.Drawing.Point(7, 87);
            this.ComboBox_Baudrate.Name = "ComboBox_Baudrate";
            this.ComboBox_Baudrate.Size = new System.Drawing.Size(144, 20);
            this.ComboBox_Baudrate.TabIndex = 2;
            this.ComboBox_Baudrate.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Baudrate_SelectedIndexChanged);
            
            this.TextBox_XTAL.Location = new System.Drawing.Point(171, 35);
            this.TextBox_XTAL.MaxLength = 2;
            this.TextBox_XTAL.Name = "TextBox_XTAL";
            this.TextBox_XTAL.Size = new System.Drawing.Size(59, 21);
            this.TextBox_XTAL.TabIndex = 1;
            this.TextBox_XTAL.TextChanged += new System.EventHandler(this.TextBox_XTAL_TextChanged);
            
            this.TextBox_PartNo.Location = new System.Drawing.Point(5, 35);
            this.TextBox_PartNo.Name = "TextBox_PartNo";
            this.TextBox_PartNo.Size = new System.Drawing.Size(132, 21);
            this.TextBox_PartNo.TabIndex = 1;
            this.TextBox_PartNo.TextChanged += new System.EventHandler(this.TextBox_PartNo_TextChanged);
            this.TextBox_PartNo.Enter += new System.EventHandler(this.TextBox_PartNo_Enter);
            this.TextBox_PartNo.KeyUp += new KeyEventHandler(this.TextBox_PartNo_KeyUp);
            
            this.Label_XTAL.AutoSize = true;
            this.Label_XTAL.Location = new System.Drawing.Point(171, 17);
            this.Label_XTAL.Name = "Label_XTAL";
            this.Label_XTAL.Size = new System.Drawing.Size(59, 12);
            this.Label_XTAL.TabIndex = 0;
            this.Label_XTAL.Text = "XTAL(MHz)";
            
            this.Label_Baudrate.AutoSize = true;
            this.Label_Baudrate.Location = new System.Drawing.Point(6, 69);
            this.Label_Baudrate.Name = "Label_Baudrate";
            this.Label_Baudrate.Size = new System.Drawing.Size(83, 12);
            this.Label_Baudrate.TabIndex = 0;
            this.Label_Baudrate.Text = "Baudrate(bps)";
            
            this.Label_PartNo.AutoSize = true;
            this.Label_PartNo.Location = new System.Drawing.Point(6, 17);
            this.Label_PartNo.Name = "Label_PartNo";
            this.Label_PartNo.Size = new System.Drawing.Size(53, 12);
            this.Label_PartNo.TabIndex = 0;
            this.Label_PartNo.Text = "Part No.";
            
            this.cb_WriteLock.AutoSize = true;
            this.cb_WriteLock.Location = new System.Drawing.Point(7, 119);
            this.cb_WriteLock.Name = "cb_WriteLock";
            this.cb_WriteLock.Size = new System.Drawing.Size(120, 16);
            this.cb_WriteLock.TabIndex = 9;
            this.cb_WriteLock.Text = "编程时写选项字节";
            this.cb_WriteLock.UseVisualStyleBackColor = true;
            this.cb_WriteLock.CheckedChanged += new System.EventHandler(this.cb_WriteLock_CheckedChanged);

            this.Label_TargetHexFile.AutoSize = true;
            this.Label_TargetHexFile.Location = new System.Drawing.Point(8, 25);
            this.Label_TargetHexFile.Name = "Label_TargetHexFile";
            this.Label_TargetHexFile.Size = new System.Drawing.Size(83, 12);
            this.Label_TargetHexFile.TabIndex = 0;
            this.Label_TargetHexFile.Text = "Target File#1";
            
            this.TextBox_TargetHexFile.Location = new System.Drawing.Point(104, 21);
            this.TextBox_TargetHexFile.Name = "TextBox_TargetHexFile";
            this.TextBox_TargetHexFile.Size = new System.Drawing.Size(185, 21);
            this.TextBox_TargetHexFile.TabIndex = 1;
            this.TextBox_TargetHexFile.TextChanged += new System.EventHandler(this.TextBox_TargetHexFile_TextChanged);

            this.PictureBox_TargetHexFile.Image = PGM.Properties.Resources.Folder;
            this.PictureBox_TargetHexFile.Location = new System.Drawing.Point(292, 21);
            this.PictureBox_TargetHexFile.Name = "PictureBox_TargetHexFile";
            this.PictureBox_TargetHexFile.Size = new System.Drawing.Size(22, 21);
            this.PictureBox_TargetHexFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox_TargetHexFile.TabIndex = 4;
            this.PictureBox_TargetHexFile.TabStop = false;
            this.PictureBox_TargetHexFile.Click += new System.EventHandler(this.PictureBox_TargetHexFile_Click);

            this.groupBox2.Controls.Add(this.checkBox_user);
            this.groupBox2.Controls.Add(this.checkBox_speed);
            this.groupBox2.Controls.Add(this.textBox_Customized);
            this.groupBox2.Controls.Add(this.checkBox_Customized);
            this.groupBox2.Controls.Add(this.Label_Table_FlashValue);
            this.groupBox2.Controls.Add(this.Label_Table_Flash);
            this.groupBox2.Controls.Add(this.Label_Table_SRAMValue);
            this.groupBox2.Controls.Add(this.Label_Table_SRAM);
            this.groupBox2.Controls.Add(this.Label_Table_XTALValue);
            this.groupBox2.Controls.Add(this.Label_Table_XTAL);
            this.groupBox2.Controls.Add(this.Label_Table_SeriesValue);
            this.groupBox2.Controls.Add(this.Label_Table_Series);
            this.groupBox2.Controls.Add(this.Label_Table_PartNoValue);
            this.groupBox2.Controls.Add(this.Label_Table_PartNo);
            this.groupBox2.Controls.Add(this.Label_MCUInfo);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Location = new System.Drawing.Point(356, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(291, 240);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;

            this.checkBox_user.AutoSize = true;
            this.checkBox_user.Location = new System.Drawing.Point(43, 218);
            this.checkBox_user.Name = "checkBox_user";
            this.checkBox_user.Size = new System.Drawing.Size(72, 16);
            this.checkBox_user.TabIndex = 8;
            this.checkBox_user.Text = "手动模式";
            this.checkBox_user.UseVisualStyleBackColor = true;
            this.checkBox_user.CheckedChanged += new System.EventHandler(this.checkBox_user_CheckedChanged);
            
            this.checkBox_speed.AutoSize = true;
            this.checkBox_speed.Location = new System.Drawing.Point(147, 218);
            this.checkBox_speed.Name = "checkBox_speed";
            this.checkBox_speed.Size = new System.Drawing.Size(72, 16);
            this.checkBox_speed.TabIndex = 7;
            this.checkBox_speed.Text = "低速模式";
            this.checkBox_speed.UseVisualStyleBackColor = true;
            
            this.textBox_Customized.Location = new System.Drawing.Point(8, 183);
            this.textBox_Customized.Name = "textBox_Customized";
            this.textBox_Customized.Size = new System.Drawing.Size(277, 21);
            this.textBox_Customized.TabIndex = 6;
            this.textBox_Customized.TextChanged += new System.EventHandler(this.textBox_Customized_TextChanged);
            
            this.checkBox_Customized.AutoSize = true;
            this.checkBox_Customized.Location = new System.Drawing.Point(8, 159);
            this.checkBox_Customized.Name = "checkBox_Customized";
            this.checkBox_Customized.Size = new System.Drawing.Size(72, 16);
            this.checkBox_Customized.TabIndex = 4;
            this.checkBox_Customized.Text = "定制参数";
            this.checkBox_Customized.UseVisualStyleBackColor = true;
            this.checkBox_Customized.CheckedChanged += new System.EventHandler(this.checkBox_Customized_CheckedChanged);

            this.Label_Table_FlashValue.AutoSize = true;
            this.Label_Table_FlashValue.BackColor = Color.White;
            this.Label_Table_FlashValue.Location = new System.Drawing.Point(107, 132);
            this.Label_Table_FlashValue.Name = "Label_Table_FlashValue";
            this.Label_Table_FlashValue.Size = new System.Drawing.Size(0, 12);
            this.Label_Table_FlashValue.TabIndex = 0;
            
            this.Label_Table_Flash.AutoSize = true;
            this.Label_Table_Flash.BackColor = Color.White;
            this.Label_Table_Flash.Location = new System.Drawing.Point(20, 132);
            this.Label_Table_Flash.Name = "Label_Table_Flash";
            this.Label_Table_Flash.Size = new System.Drawing.Size(35, 12);
            this.Label_Table_Flash.TabIndex = 0;
            this.Label_Table_Flash.Text = "Flash";
            
            this.Label_Table_SRAMValue.AutoSize = true;
            this.Label_Table_SRAMValue.BackColor = Color.White;
            this.Label_Table_SRAMValue.Location = new System.Drawing.Point(107, 107);
            this.Label_Table_SRAMValue.Name = "Label_Table_SRAMValue";
            this.Label_Table_SRAMValue.Size = new System.Drawing.Size(0, 12);
            this.Label_Table_SRAMValue.TabIndex = 0;
            
            this.Label_Table_SRAM.AutoSize = true;
            this.Label_Table_SRAM.BackColor = Color.White;
            this.Label_Table_SRAM.Location = new System.Drawing.Point(20, 107);
            this.Label_Table_SRAM.Name = "Label_Table_SRAM";
            this.Label_Table_SRAM.Size = new System.Drawing.Size(29, 12);
            this.Label_Table_SRAM.TabIndex = 0;
            this.Label_Table_SRAM.Text = "SRAM";
            
            this.Label_Table_XTALValue.AutoSize = true;
            this.Label_Table_XTALValue.BackColor = Color.White;
            this.Label_Table_XTALValue.Location = new System.Drawing.Point(107, 83);
            this.Label_Table_XTALValue.Name = "Label_Table_XTALValue";
            this.Label_Table_XTALValue.Size = new System.Drawing.Size(0, 12);
            this.Label_Table_XTALValue.TabIndex = 0;
            
            this.Label_Table_XTAL.AutoSize = true;
            this.Label_Table_XTAL.BackColor = Color.White;
            this.Label_Table_XTAL.Location = new System.Drawing.Point(20, 81);
            this.Label_Table_XTAL.Name = "Label_Table_XTAL";
            this.Label_Table_XTAL.Size = new System.Drawing.Size(29, 12);
            this.Label_Table_XTAL.TabIndex = 0;
            this.Label_Table_XTAL.Text = "XTAL";
            
            this.Label_Table_SeriesValue.AutoSize = true;
            this.Label_Table_SeriesValue.BackColor = Color.White;
            this.Label_Table_SeriesValue.Location = new System.Drawing.Point(107, 59);
            this.Label_Table_SeriesValue.Name = "Label_Table_SeriesValue";
            this.Label_Table_SeriesValue.Size = new System.Drawing.Size(0, 12);
            this.Label_Table_SeriesValue.TabIndex = 0;
            
            this.Label_Table_Series.AutoSize = true;
            this.Label_Table_Series.BackColor = Color.White;
            this.Label_Table_Series.Location = new System.Drawing.Point(20, 57);
            this.Label_Table_Series.Name = "Label_Table_Series";
            this.Label_Table_Series.Size = new System.Drawing.Size(41, 12);
            this.Label_Table_Series.TabIndex = 0;
            this.Label_Table_Series.Text = "Series";
            
            this.Label_Table_PartNoValue.AutoSize = true;
            this.Label_Table_PartNoValue.BackColor = Color.White;
            this.Label_Table_PartNoValue.Location = new System.Drawing.Point(107, 35);
            this.Label_Table_PartNoValue.Name = "Label_Table_PartNoValue";
            this.Label_Table_PartNoValue.Size = new System.Drawing.Size(0, 12);
            this.Label_Table_PartNoValue.TabIndex = 0;
            
            this.Label_Table_PartNo.AutoSize = true;
            this.Label_Table_PartNo.BackColor = Color.White;
            this.Label_Table_PartNo.Location = new System.Drawing.Point(20, 35);
            this.Label_Table_PartNo.Name = "Label_Table_PartNo";
            this.Label_Table_PartNo.Size = new System.Drawing.Size(53, 12);
            this.Label_Table_PartNo.TabIndex = 0;
            this.Label_Table_PartNo.Text = "Part No.";
            
            this.Label_MCUInfo.AutoSize = true;
            this.Label_MCUInfo.Location = new System.Drawing.Point(6, 13);
            this.Label_MCUInfo.Name = "Label_MCUInfo";
            this.Label_MCUInfo.Size = new System.Drawing.Size(59, 12);
            this.Label_MCUInfo.TabIndex = 0;
            this.Label_MCUInfo.Text = "MCU Info.";
            
            this.pictureBox1.Image = PGM.Properties.Resources.TABEL2;
            this.pictureBox1.Location = new System.Drawing.Point(8, 28);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(277, 127);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;

            this.LinkLabel_Web.AutoSize = true;
            this.LinkLabel_Web.Location = new System.Drawing.Point(528, 448);
            this.LinkLabel_Web.Name = "LinkLabel_Web";
            this.LinkLabel_Web.Size = new System.Drawing.Size(95, 12);
            this.LinkLabel_Web.TabIndex = 9;
            this.LinkLabel_Web.TabStop = true;
            this.LinkLabel_Web.Text = "www.telvito.example";
            this.LinkLabel_Web.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel_Web_LinkClicked);
            
            this.Label_Version_Value.AutoSize = true;
            this.Label_Version_Value.Location = new System.Drawing.Point(576, 432);
            this.Label_Version_Value.Name = "Label_Version_Value";
            this.Label_Version_Value.Size = new System.Drawing.Size(35, 12);
            this.Label_Version_Value.TabIndex = 8;
            this.Label_Version_Value.Text = "1.2.0";

            this.Label_Version.AutoSize = true;
            this.Label_Version.Location = new System.Drawing.Point(527, 432);
            this.Label_Version.Name = "Label_Version";
            this.Label_Version.Size = new System.Drawing.Size(53, 12);
            this.Label_Version.TabIndex = 8;
            this.Label_Version.Text = "Version:";
            
            this.Button_OK.Location = new System.Drawing.Point(338, 418);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new System.Drawing.Size(99, 47);
            this.Button_OK.TabIndex = 5;
            this.Button_OK.Text = "OK";
            this.Button_OK.UseVisualStyleBackColor = true;
            this.Button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            
            this.OpenFileDialog.FileName = "openFileDialog1";
            
            this.checkBox_cfgName.AutoSize = true;
            this.checkBox_cfgName.Location = new System.Drawing.Point(8, 90);
            this.checkBox_cfgName.Name = "checkBox_cfgName";
            this.checkBox_cfgName.Size = new System.Drawing.Size(60, 16);
            this.checkBox_cfgName.TabIndex = 3;
            this.checkBox_cfgName.Text = "带屏版";
            this.checkBox_cfgName.UseVisualStyleBackColor = true;
            this.checkBox_cfgName.CheckedChanged += new System.EventHandler(this.CheckBox_CfgName_CheckedChanged);
            
            this.textBox_CfgNameStr.Location = new System.Drawing.Point(98, 112);
            this.textBox_CfgNameStr.MaxLength = 64;
            this.textBox_CfgNameStr.Name = "textBox_CfgNameStr";
            this.textBox_CfgNameStr.Size = new System.Drawing.Size(213, 21);
            this.textBox_CfgNameStr.TabIndex = 1;
            this.textBox_CfgNameStr.TextChanged += new System.EventHandler(this.TextBox_CfgNameStr_TextChanged);
            
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 115);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "配置文件名";
            
            this.statusStrip1.AllowMerge = false;
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Highlight;
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status_ItemText});
            this.statusStrip1.Location = new System.Drawing.Point(0, 469);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.statusStrip1.Size = new System.Drawing.Size(659, 25);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            this.Status_ItemText.ForeColor = Color.White; 
            this.Status_ItemText.Name = "Status_ItemText";
            this.Status_ItemText.Size = new System.Drawing.Size(202, 20);
            this.Status_ItemText.Text = "欢迎使用Programmer Config Tool";

            this.groupBox3.Controls.Add(this.TextBox_Sum);
            this.groupBox3.Controls.Add(this.TextBox_SumEE);
            this.groupBox3.Controls.Add(this.TextBox_BinAddr2);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.Label_TargetBinFile);
            this.groupBox3.Controls.Add(this.TextBox_TargetHexFile2);
            this.groupBox3.Controls.Add(this.PictureBox_TargetHexFile2);
            this.groupBox3.Controls.Add(this.textBox_CfgNameStr);
            this.groupBox3.Controls.Add(this.Label_TargetHexFile);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.checkBox_cfgName);
            this.groupBox3.Controls.Add(this.TextBox_TargetHexFile);
            this.groupBox3.Controls.Add(this.PictureBox_TargetHexFile);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(6, 302);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.groupBox3.Size = new System.Drawing.Size(635, 144);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;

            this.TextBox_Sum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBox_Sum.Location = new System.Drawing.Point(98, 57);
            this.TextBox_Sum.Name = "TextBox_Sum";
            this.TextBox_Sum.ReadOnly = true;
            this.TextBox_Sum.Size = new System.Drawing.Size(114, 14);
            this.TextBox_Sum.TabIndex = 14;
            this.TextBox_Sum.TabStop = false;
            this.TextBox_SumEE.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBox_SumEE.Location = new System.Drawing.Point(393, 75);
            this.TextBox_SumEE.Name = "TextBox_SumEE";
            this.TextBox_SumEE.ReadOnly = true;
            this.TextBox_SumEE.Size = new System.Drawing.Size(114, 14);
            this.TextBox_SumEE.TabIndex = 27;
            this.TextBox_SumEE.TabStop = false;
           
            this.TextBox_BinAddr2.Location = new System.Drawing.Point(421, 50);
            this.TextBox_BinAddr2.MaxLength = 10;
            this.TextBox_BinAddr2.Name = "TextBox_BinAddr2";
            this.TextBox_BinAddr2.Size = new System.Drawing.Size(94, 21);
            this.TextBox_BinAddr2.TabIndex = 26;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(323, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 12);
            this.label7.TabIndex = 25;
            this.label7.Text = "文件起始地址：0x";
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(323, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 24;
            this.label5.Text = "CheckSum#2:";

            this.Label_TargetBinFile.AutoSize = true;
            this.Label_TargetBinFile.Location = new System.Drawing.Point(323, 24);
            this.Label_TargetBinFile.Name = "Label_TargetBinFile";
            this.Label_TargetBinFile.Size = new System.Drawing.Size(83, 12);
            this.Label_TargetBinFile.TabIndex = 21;
            this.Label_TargetBinFile.Text = "Target File#2";

            this.TextBox_TargetHexFile2.Location = new System.Drawing.Point(418, 20);
            this.TextBox_TargetHexFile2.Name = "TextBox_TargetHexFile2";
            this.TextBox_TargetHexFile2.Size = new System.Drawing.Size(185, 21);
            this.TextBox_TargetHexFile2.TabIndex = 22;

            this.PictureBox_TargetHexFile2.Image = PGM.Properties.Resources.Folder;
            this.PictureBox_TargetHexFile2.Location = new System.Drawing.Point(605, 20);
            this.PictureBox_TargetHexFile2.Name = "PictureBox_TargetHexFile2";
            this.PictureBox_TargetHexFile2.Size = new System.Drawing.Size(22, 21);
            this.PictureBox_TargetHexFile2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox_TargetHexFile2.TabIndex = 23;
            this.PictureBox_TargetHexFile2.TabStop = false;
            this.PictureBox_TargetHexFile2.Click += new System.EventHandler(this.PictureBox_TargetHexFile2_Click);
            
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "CheckSum#1:";

            this.pictureBox2.Image = PGM.Properties.Resources.logo1;
            this.pictureBox2.Location = new System.Drawing.Point(454, 418);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(68, 47);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;

            this.CheckBox_BB.AutoSize = true;
            this.CheckBox_BB.Location = new System.Drawing.Point(503, 257);
            this.CheckBox_BB.Name = "CheckBox_BB";
            this.CheckBox_BB.Size = new System.Drawing.Size(108, 16);
            this.CheckBox_BB.TabIndex = 12;
            this.CheckBox_BB.Text = "蜂鸣器提示使能";
            this.CheckBox_BB.UseVisualStyleBackColor = true;
            this.CheckBox_BB.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);

            this.Button_Option.Location = new System.Drawing.Point(399, 250);
            this.Button_Option.Name = "Button_Option";
            this.Button_Option.Size = new System.Drawing.Size(75, 23);
            this.Button_Option.TabIndex = 13;
            this.Button_Option.Text = "其他选项";
            this.Button_Option.UseVisualStyleBackColor = true;
            this.Button_Option.Click += new System.EventHandler(Button_Option_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 494);
            this.Controls.Add(this.Button_Option);
            this.Controls.Add(this.CheckBox_BB);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.Label_Version_Value);
            this.Controls.Add(this.LinkLabel_Web);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Label_Version);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.Button_OK);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form_Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TELVITO Programmer Config Tool 2";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_duplex_mode.ResumeLayout(false);
            this.panel_duplex_mode.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panel_file_encrypt_pwd.ResumeLayout(false);
            this.panel_file_encrypt_pwd.PerformLayout();
            this.panel_mcu1_encrypt_pwd.ResumeLayout(false);
            this.panel_mcu1_encrypt_pwd.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_TargetHexFile)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox_TargetHexFile2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
