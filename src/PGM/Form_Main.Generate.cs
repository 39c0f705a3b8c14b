/*
 * Handles the OK button, which turns the form's settings into a programmer package. It first
 * checks every input: part number, crystal frequency, count, config name, AES key, target files
 * and the second file's load address. It then loads the target file into TargetHexData and
 * segsInfo, removes any security-flash ranges for the part and checks the flash limit. If
 * encryption is on, it pads each segment to 16 bytes and AES-encrypts the image. It rebuilds
 * PGMKEY.bin from the programmer firmware, writes an INI-style config, fixes its offsets in a
 * second pass once the text length is known, appends the RAM code and target binaries, and copies
 * the result to a detected disk.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Management;
using NameSpace_BinProcess;
using Common;
using Hex_Srec_process_N;
using System.Collections.Generic;

namespace PGM {
    public partial class Form_Main : System.Windows.Forms.Form {
        /**************************************************************************************************/
        /*
         *函数介绍：    OK按钮单击响应函数，程序最重要按钮
         *
         *输入参数：    1、启动对象
         *              2、启动事件对象
         *
         *返回值  ：    无
         */
        /**************************************************************************************************/
        private void Button_OK_Click(object sender, EventArgs e) {
            /***********************************************************/
            UInt32 binAddr2 = 0;
            // Every later relative path ("temp/", "UserData/", "RamCode/", "OTP/") resolves
            // against the current directory, so workdir must be set before any file access.
            Environment.CurrentDirectory = workdir;
            // The programmer firmware path is captured once here. It is used both for the
            // readability check when encryption is on and for the later GetHexFile call.
            string pgmFilePath = PGMhexfile;
            // This upper-cased copy is compared later against upper-case literals to pick the
            // parts that also carry an upper UART RAM code block.
            string mcu_model = TextBox_PartNo.Text.ToUpper();
            // If GetPartNameNumber throws, its exception is swallowed and index stays 0, which
            // selects the first entry of every s.* table; only a returned ushort.MaxValue is
            // rejected.
            UInt16 index = 0;

            if (TextBox_PartNo.Text == "") {
                TextBox_PartNo.Focus();
                Alert(dis.SelectTargetMCUEmpty);
                return;
            }
            try {
                index = this.GetPartNameNumber(TextBox_PartNo.Text);
            } catch { }
            if (index == ushort.MaxValue) {
                TextBox_PartNo.Text = "";
                TextBox_PartNo.Focus();
                Alert(dis.ParameterErr + "MCU model error!");
                return;
            }
            bool IsValid = false;

            // This is a second, case-insensitive check that the typed part appears in s.MCUName.
            // It is independent of the index lookup above, so both must succeed.
            for (ushort i1 = 0; i1 < s.MCUName.Length; i1++) {
                IsValid = s.MCUName[i1].ToUpper() == TextBox_PartNo.Text.ToUpper();
                if (IsValid) break;
            }
            if (!IsValid) {
                Alert(dis.ParameterErr + "MCU model error");
                TextBox_PartNo.Focus();
                return;
            }

            Information("");
            // The part lookup is repeated only when a crystal value was entered; an empty XTAL box
            // aborts before any table is read.
            if ((TextBox_XTAL.Text.Length) != 0) {
                try {
                    index = this.GetPartNameNumber(TextBox_PartNo.Text);
                } catch { }
            } else {
                Alert(dis.ParameterErr + " Please enter XTAL frequency!");//请输入外部晶振频率值！
                TextBox_XTAL.Text = "";
                return;
            }
            // The label is updated before parsing, so it shows the raw text even when the parse
            // below fails.
            Label_Table_XTALValue.Text = TextBox_XTAL.Text + " MHz";
            try {
                // Base-10 UInt16 parsing throws on letters, signs and values above 65535, and each
                // of these lands in the catch. For example, "8" gives 8.
                XTALvalue = Convert.ToUInt16(TextBox_XTAL.Text, 10);
            } catch {
                Alert(dis.ParameterErr + "Input XTML parameter type error (only digits)!");
                TextBox_XTAL.Focus();
                return;
            }
            // A value of 0 is let through even when it is below the part's minimum. With a range
            // of 4 to 32, "0" passes but "40" is rejected.
            if ((XTALvalue < s.MinXTAL[index]) || (XTALvalue > s.MaxXTAL[index])) {
                if (XTALvalue != 0) {
                    Alert(dis.ParameterErr + "XTAL frequency out of range（" + s.MinXTAL[index].ToString() + " - " + s.MaxXTAL[index].ToString() + ") MHz");
                    TextBox_XTAL.Focus();
                    return;
                }
            }


            Information("");
            if (CheckBox_Counts.Checked) {
                if (!count_text_validation()) return;
            }
            if (checkBox_cfgName.Checked) {
                if (textBox_CfgNameStr.Text == "") { textBox_CfgNameStr.Focus(); Alert(dis.ProcessError + "Please press Target filename!"); return;/*请输入Target filename！*/}
                // cha is a form field reused as scratch space for both the config name and the key
                // checks.
                cha = textBox_CfgNameStr.Text.ToCharArray();

                // Names longer than 128 characters are rejected before the file-name character
                // check runs.
                if (cha.Length > 128) {
                    Alert(dis.ProcessError + "The length of the configuration file name cannot exceed 20！");//配置文件名的长度不能超过20！
                    textBox_CfgNameStr.Focus();
                    return;
                }
                if (!IsValidFileName(textBox_CfgNameStr.Text)) {
                    textBox_CfgNameStr.Focus();
                    Alert(dis.ParameterErr + dis.Error_InvalidFileName);
                    return;
                }

            }
            if (CheckBox_Encryption.Checked) {
                if (TextBox_Keys.Text == "") { TextBox_Keys.Focus(); Alert(dis.ParameterErr + dis.KeysEmpty); return; /*请输入密钥！*/}
                cha = TextBox_Keys.Text.ToCharArray();
                for (int i1 = 0; i1 < cha.Length; i1++) {
                    // Any character below 0x20 or above 127 clears the key box and aborts, so only
                    // the printable ASCII range plus 127 is accepted.
                    if ((cha[i1] < 0x20) || (cha[i1] > 127)) {
                        TextBox_Keys.Text = "";
                        TextBox_Keys.Focus();
                        Alert(dis.ParameterErr + dis.Hint_ValidKey);/*无效的密钥，必须为大小写字母、数字、字符的47的组合!*/
                        return;
                    }
                }
                try {
                    // The ASCII key bytes are copied into a fresh 16-byte buffer, so a shorter key
                    // is padded with zero bytes ("abc" becomes 61 62 63 followed by 13 zeros). A
                    // key longer than 16 bytes makes Array.Copy throw, which ends in the
                    // conversion error.
                    byte[] bytArray = Encoding.ASCII.GetBytes(TextBox_Keys.Text);
                    KeysValue = new byte[16];
                    Array.Copy(bytArray, 0, KeysValue, 0, bytArray.Length);
                } catch {
                    Alert(dis.ParameterErr + "Error in key conversion, please re-enter！");//密钥转换错误，请重新输入！
                    TextBox_Keys.Focus();
                    return;
                }
                try {
                    // The reader is opened and closed only to prove the programmer firmware file
                    // can be opened before encryption work starts.
                    StreamReader sr = new StreamReader(pgmFilePath);//打开HEX文件
                    sr.Close();
                } catch {
                    Alert(dis.ParameterErr + dis.URLError);
                    return;
                }
            }
            if (BtnOK_Is_EncryptLv1ParamOK() == false) return;
            if (BtnOK_Is_DisorderParamOK() == false) return;
            // In user-data-only mode the target becomes OTP/DUMMY.bin. Only its folder "OTP" is
            // checked here; the file itself is opened by the readability check below.
            if ((checkBox_Program.Checked == false) && (checkBox_user.Checked == true)) {
                string relativePath1 = "OTP/DUMMY.bin";
                string folderPath1 = Path.GetDirectoryName(relativePath1);
                if (!Directory.Exists(folderPath1)) {
                    Alert(dis.ParameterErr + "(" + dis.URLError + ")");
                    return;
                }
                TextBox_TargetHexFile.Text = Path.GetFullPath(relativePath1);
            }
            // At least one of the two target files must be given. Each one that is given must open
            // for reading.
            if ((TextBox_TargetHexFile.Text == "") && (TextBox_TargetHexFile2.Text == "")) {
                TextBox_TargetHexFile.Focus();
                Alert(dis.ParameterErr + dis.SelectHexFileEmpty);
                return;
            }

            if (TextBox_TargetHexFile.Text != "") {
                try {
                    StreamReader sr = new StreamReader(TextBox_TargetHexFile.Text);//打开HEX文件
                    sr.Close();
                } catch {
                    TextBox_TargetHexFile.Focus();
                    Alert(dis.ParameterErr + "(" + dis.URLError + ")");
                    return;
                }
            }
            if (TextBox_TargetHexFile2.Text != "") {
                try {
                    StreamReader sr = new StreamReader(TextBox_TargetHexFile2.Text);//打开HEX文件
                    sr.Close();
                } catch {
                    TextBox_TargetHexFile2.Focus();
                    Alert(dis.ParameterErr + "(" + dis.URLError + ")");
                    return;
                }
            }

            // A second target file needs a load address. If the address box is disabled, the
            // address is forced to 0 instead of being parsed.
            if (TextBox_TargetHexFile2.Text != String.Empty) {
                if (TextBox_BinAddr2.Text == String.Empty) {
                    Alert(dis.ParameterErr + "No additional file loading address entered！");
                    return;
                }

                if (TextBox_BinAddr2.Enabled) {
                    try {
                        // The address is read as hex, so "3000C00" gives 0x03000C00. A parse
                        // failure or an unopenable second file falls into the catch below, which
                        // shows the exception message.
                        binAddr2 = Convert.ToUInt32(TextBox_BinAddr2.Text, 16);
                        FileStream hexstream2 = new FileStream(TextBox_TargetHexFile2.Text, System.IO.FileMode.Open);
                        UInt32 hexstreaml2 = (UInt32)hexstream2.Length;      //获取HEX文件Stream长度
                        hexstream2.Close();

                        // For the "NA" part, an address from 0x03000C00 to 0x03000FFB (0x03000C00
                        // + 1024 - 5) counts as OTP. The user is asked, and a Yes opens the OTP
                        // lock dialog built with argument 3 and sets bOTPLockEn, which later adds
                        // the [OTPLOCK] section.
                        if ((TextBox_PartNo.Text.ToUpper() == "NA") && (binAddr2 >= 0x03000C00) && (binAddr2 <= (0x03000C00 + 1024 - 5))) {
                            DialogResult result = MessageBox.Show(dis.Hint_OtpRange, dis.WarningInformationText, MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes) {
                                // If an OTP lock form is already open, it is focused rather than a
                                // second one being created.
                                var frm = Application.OpenForms["Form_OTPLock"];
                                if (frm == null) {
                                    otpform = new Form_OTPLock(3);
                                    otpform.GetForm(this);
                                    otpform.ShowDialog();
                                }
                                else {
                                    otpform.Focus();
                                }
                                bOTPLockEn = true;
                            } else {
                                bOTPLockEn = false;
                            }
                        }

                        // For these four part names the OTP window is the full 1024 bytes, from
                        // 0x03000C00 to 0x03000FFF. The same dialog is then used without a
                        // constructor argument.
                        if (((TextBox_PartNo.Text.ToUpper() == ("HC32F448xAxx/HC32A448xAxx".ToUpper())) ||
                            (TextBox_PartNo.Text.ToUpper() == ("HC32F448xCxx/HC32A448xCxx".ToUpper())) ||
                            (TextBox_PartNo.Text.ToUpper() == ("HC32F441xAxx/HC32A441xAxx".ToUpper())) ||
                            (TextBox_PartNo.Text.ToUpper() == ("HC32F441xCxx/HC32A441xCxx".ToUpper())))
                            && (binAddr2 >= 0x03000C00) && (binAddr2 <= (0x03000C00 + 1024 - 1)))
                        {
                            DialogResult result = MessageBox.Show(dis.Hint_OtpRange, dis.WarningInformationText, MessageBoxButtons.YesNo);
                            if (result == DialogResult.Yes) {
                                var frm = Application.OpenForms["Form_OTPLock"];
                                if (frm == null) {
                                    otpform = new Form_OTPLock();
                                    otpform.GetForm(this);
                                    otpform.ShowDialog();
                                }
                                else {
                                    otpform.Focus();
                                }
                                bOTPLockEn = true;
                            }
                            else {
                                bOTPLockEn = false;
                            }
                        }
                    }
                    catch (Exception ex) {
                        Console.WriteLine(ex.Message);
                        Alert(dis.ParameterErr + ex.Message);
                        TextBox_BinAddr2.Focus();
                        return;
                    }
                }
                else {
                    binAddr2 = 0;
                }
            }
            Byte hexstate;
            // The later steps read TargetHexData and segsInfo after this call, so it must run
            // before any padding, encryption or config building. A return of 1 means the file
            // format was rejected.
            hexstate = GetHexFile_TO_SEGS(TextBox_TargetHexFile.Text, TextBox_TargetHexFile2.Text, binAddr2, 0, hexformat);
            if (hexstate == 1) { Alert(dis.FileFormatError); TextBox_TargetHexFile.Focus(); return; }

            if (TextBox_PartNo.Text != String.Empty) {
                // Parts listed in the ignore dictionary have those ranges stripped from the image.
                // The array is wrapped in a List because RemoveData works on a list, and the
                // result is converted back.
                if (this.mcu_security_flash_ignore_dictionary.ContainsKey(TextBox_PartNo.Text))
                {
                    List<byte> targetData = new List<byte>(TargetHexData);
                    file_processer.RemoveData(segsInfo, targetData, this.mcu_security_flash_ignore_dictionary[TextBox_PartNo.Text]);
                    TargetHexData = targetData.ToArray();
                }
            }

            // The highest allowed address is FlashAddress + PageSize * PageCount - 1; for example,
            // 0 + 512 * 256 - 1 shows as 0x1ffff. On failure only the alert runs and the whole
            // generation in the else branch is skipped.
            if (is_exceed_flash_area(index)) { Alert(dis.FileFormatError + "(Programming range exceeds maximum flash address：0x" + Convert.ToString(s.FlashAddress[index] + s.PageSize[index] * s.PageCount[index] - 1, 16) + ")"); }
            else {

                // customized_buff is filled only when Customized is checked. It is read again only
                // under that same check, when the [CUSTOMIZED] section is written.
                UInt32[] customized_buff = null;

                if(checkBox_Customized.Checked) {
                    if (!scrollnumber_init_params(ref customized_buff)) return;
                }

                BinProcess objBin = new BinProcess();
                string binfilename = "";
                int targetdatalength = TargetHexData.Length;
                if (CheckBox_Encryption.Checked) {
                    byte[] BinDataTail = new byte[16];
                    byte[] AesEncode;
                    aes_context aes_ctx;
                    aes_ctx = new aes_context();
                    AES aes_obj = new AES();
                    int targetsegnum = segsInfo.flashAddr.Count;

                    // Each segment whose length is not a multiple of 16 adds its shortfall to the
                    // total; a 100-byte segment adds 12 and becomes 112 bytes. This rounding lets
                    // AES-ECB work on whole 16-byte blocks.
                    for (int i1 = 0; i1 < targetsegnum; i1++) { if (segsInfo.Len[i1] % 16 != 0) targetdatalength += (16 - (Int32)segsInfo.Len[i1] % 16); }
                    
                    // The image is rebuilt only if at least one segment needed padding; otherwise
                    // the data is encrypted as it stands.
                    if (!(targetdatalength == TargetHexData.Length)) {
                        AesEncode = new byte[targetdatalength];

                        // The padded buffer starts as all 0xFF, so padding bytes match the value
                        // that the checksum adjustment below assumes.
                        for (int i1 = 0; i1 < AesEncode.Length; i1++) {AesEncode[i1] = 0xFF;}

                        UInt32 capacity = s.PageSize[index] * s.PageCount[index];

                        for (int i1 = 0; i1 < targetsegnum; i1++)
                        {
                            // The original offset must be saved before segsInfo.Offset is
                            // overwritten, because the copy below reads the source at its unpadded
                            // position.
                            UInt32 sourceOffset = segsInfo.Offset[i1];
                            UInt32 padLength = segsInfo.Len[i1] % 16 != 0 ? 16 - (segsInfo.Len[i1] % 16) : 0;
                            // Offsets are repacked back to back using the already padded previous
                            // length. With segment 0 at 100 bytes padded to 112, segment 1 now
                            // starts at 112.
                            segsInfo.Offset[i1] = (i1 == 0) ? 0 : (segsInfo.Len[i1 - 1] + segsInfo.Offset[i1 - 1]);
                            segsInfo.Len[i1] += padLength;
                                
                            // addlen is how far the padded segment end (flashAddr + Len) goes past
                            // the flash size. Only padding bytes below that limit are added to the
                            // checksum as 0xFF each: with 12 padding bytes and 4 over the limit it
                            // adds 8 * 0xFF, and otherwise 12 * 0xFF.
                            Int32 addlen = (Int32)(segsInfo.flashAddr[i1] + segsInfo.Len[i1] - capacity);
                            if (addlen > 0) {
                                segsInfo.CheckSum[i1] += (UInt32)((Int32)padLength - addlen) * 0xFF;
                            } else {
                                segsInfo.CheckSum[i1] += padLength * 0xFF;
                            }
                            // Only the real segment bytes are copied, so the trailing padLength
                            // bytes of each padded segment keep their 0xFF fill.
                            Array.Copy(TargetHexData, sourceOffset, AesEncode, segsInfo.Offset[i1], segsInfo.Len[i1] - padLength);
                        }

                        TargetHexData = new byte[AesEncode.Length];
                        Array.Copy(AesEncode, 0, TargetHexData, 0, AesEncode.Length);
                    }


                    Array.Copy(KeysValue, 0, BinDataTail, 0, 16);
                    AesEncode = new byte[TargetHexData.Length];
                    // The 16-byte key is set up as a 128-bit key (16 * 8 bits). The whole image
                    // then goes through ECB in one call, and the output buffer replaces
                    // TargetHexData.
                    aes_obj.aes_setkey_enc(ref aes_ctx, ref KeysValue, (UInt32)(KeysValue.Length * 8));//(byte[] key, int keysize)
                    aes_obj.aes_crypt_ecb_buf(ref aes_ctx, 1, (UInt32)TargetHexData.Length, ref TargetHexData, ref AesEncode);
                    TargetHexData = AesEncode;
                }
                // The image is written to a temp bin named after the config name or after the
                // part. binfilename remembers it for the final concatenation, before the temp
                // folder is deleted at the end.
                if (checkBox_cfgName.Checked) {
                    objBin.WriteBinFile(TargetHexData, 0, TargetHexData.Length, "temp/" + textBox_CfgNameStr.Text + ".bin");
                    binfilename = "temp/" + textBox_CfgNameStr.Text + ".bin";
                }
                else {
                    objBin.WriteBinFile(TargetHexData, 0, TargetHexData.Length, "temp/" + TextBox_PartNo.Text.ToUpper() + "_MAIN.bin");
                    binfilename = "temp/" + TextBox_PartNo.Text.ToUpper() + "_MAIN.bin";
                }
                // This loads the programmer firmware, which the later code reads as HexFileRecord
                // and HexData. On a format failure the user picks a new file and format, and the
                // method returns, so OK must be pressed again.
                hexstate = GetHexFile(pgmFilePath, s.PGMMCUFlashAdd, s.PGMMCUFlashLength, PGMhexformat);
                if (hexstate == 1) {
                    Alert(dis.FileFormatError + dis.URLError);
                    OpenFileDialog.Filter = "Hex(*.hex)|*.hex|Srec(*.srec)|*.srec|Bin(*.bin)|*.bin";
                    OpenFileDialog.FileName = "";

                    DialogResult Result = OpenFileDialog.ShowDialog();
                    if (Result == DialogResult.OK) {
                        PGMhexfile = OpenFileDialog.FileName;
                    }
                    // FilterIndex is 1-based and follows the filter string order (1 hex, 2 srec, 3
                    // bin). It is read even if the dialog was cancelled, so the format can change
                    // without the path changing.
                    if (OpenFileDialog.FilterIndex == 1) {
                        PGMhexformat = "hex";
                    }
                    else if (OpenFileDialog.FilterIndex == 2) {
                        PGMhexformat = "srec";
                    }
                    else if (OpenFileDialog.FilterIndex == 3) {
                        PGMhexformat = "bin";
                    }
                    return;
                }
              

                // Two spare slots are allocated so that a key record and a count record can be
                // inserted before the final record.
                Hex_Srec_process_N.FrameFormatStr[] pgmRecords = new Hex_Srec_process_N.FrameFormatStr[HexFileRecord.Length + 2];

                // For hex and bin firmware the records are only converted to Motorola form. The
                // PGMKEY rebuild below runs only for srec firmware.
                if (PGMhexformat == "hex") {
                    HexProcess_obj.Intel2Motorola(ref HexFileRecord);
                }
                else if (PGMhexformat == "bin") {
                    HexProcess_obj.Bin2Hex(HexData, ref HexFileRecord);
                    HexProcess_obj.Intel2Motorola(ref HexFileRecord);
                }
                else//srec
                {
                    UInt32 i1 = 0;
                    UInt32 j1 = 0;
                    // Every record except the last is copied. The last one is held back and
                    // re-appended after the inserted records.
                    for (i1 = 0, j1 = 0; i1 < HexFileRecord.Length - 1; i1++) {
                        pgmRecords[j1] = HexFileRecord[i1];
                        j1++;
                    }
                    UInt32 address_num = 0;
                    for (UInt32 i2 = 0; i2 < HexFileRecord.Length; i2++) {
                        if ((HexFileRecord[i2].DataType == "S1") || (HexFileRecord[i2].DataType == "S2") || (HexFileRecord[i2].DataType == "S3")) {
                            if (address_num < HexFileRecord[i2].Address)
                                address_num = HexFileRecord[i2].Address + (UInt32)HexFileRecord[i2].Data.Length - 1;
                        }
                    }
                    // Without Security V2, a 16-byte S3 key record is placed directly after the
                    // firmware image, at PGMMCUFlashAdd + HexData.Length.
                    if (!Security_V2_Is_CurMcuSupport()) {
                        pgmRecords[j1].Address = s.PGMMCUFlashAdd + (UInt32)HexData.Length;
                        pgmRecords[j1].DataType = "S3";
                        pgmRecords[j1].RealAddress = s.PGMMCUFlashAdd + (UInt32)HexData.Length;
                        pgmRecords[j1].DataLenght = 16;
                        pgmRecords[j1].Data = new Byte[16];
                        // When encryption is off, the key written into the image is 16 zero bytes;
                        // otherwise it is the key entered by the user.
                        if (CheckBox_Encryption.Checked == false)//加密钥匙在这儿写入硬件
                            KeysValue = new Byte[16];
                        Array.Copy(KeysValue, 0, pgmRecords[j1].Data, 0, 16);
                        HexProcess_obj.MotorolaCheckSumCal(ref pgmRecords[j1]);

                        j1++;
                        // The count record sits 0x20 after the key record. With counting on, the
                        // count is stored little-endian in its first four bytes, so 1000 (0x3E8)
                        // becomes E8 03 00 00 followed by zeros. With counting off, all 16 bytes
                        // are 0xFF.
                        pgmRecords[j1].Address = s.PGMMCUFlashAdd + (UInt32)HexData.Length + 0x20;
                        pgmRecords[j1].DataType = "S3";
                        pgmRecords[j1].RealAddress = s.PGMMCUFlashAdd + (UInt32)HexData.Length + 0x20;
                        pgmRecords[j1].DataLenght = 16;
                        pgmRecords[j1].Data = new byte[16];
                        if (CheckBox_Counts.Checked) {
                            pgmRecords[j1].Data[0] = (byte)Convert.ToUInt32(TextBox_Counts.Text, 10);
                            pgmRecords[j1].Data[1] = (byte)(Convert.ToUInt32(TextBox_Counts.Text, 10) >> 8);
                            pgmRecords[j1].Data[2] = (byte)(Convert.ToUInt32(TextBox_Counts.Text, 10) >> 16);
                            pgmRecords[j1].Data[3] = (byte)(Convert.ToUInt32(TextBox_Counts.Text, 10) >> 24);
                        }
                        else {
                            for (int i3 = 0; i3 < pgmRecords[j1].Data.Length; i3++) {
                                pgmRecords[j1].Data[i3] = 0xff;
                            }
                        }
                        HexProcess_obj.MotorolaCheckSumCal(ref pgmRecords[j1]);
                    }
                    // After the key and count records the final record takes the last slot. With
                    // Security V2 no records were inserted, so it lands one slot earlier and the
                    // last slot stays as allocated.
                    j1++;
                    pgmRecords[j1] = HexFileRecord[HexFileRecord.Length - 1];

                    HexFileRecord = new Hex_Srec_process_N.FrameFormatStr[pgmRecords.Length];
                    HexFileRecord = pgmRecords;

                    // The records are converted back to Intel form, written as PGMKEY.hex,
                    // flattened to PGMKEY.bin and read back. The temporary hex is then deleted,
                    // and HexData becomes the flattened bytes.
                    HexProcess_obj.Motorola2Intel(ref pgmRecords);
                    HexProcess_obj.WriteIntelHex(pgmRecords, "UserData/PGMKEY.hex");
                    objBin.Hex2Bin("UserData/PGMKEY.hex", "UserData/PGMKEY.bin");
                    objBin.ReadBinFile("UserData/PGMKEY.bin");

                    if (File.Exists("UserData/PGMKEY.hex")) {
                        File.Delete("UserData/PGMKEY.hex");
                    }
                    HexData = new byte[objBin.BinData.Length];
                    HexData = objBin.BinData;

                    int add2len = 0;
                    byte[] add2bin = null;
                    // Parts with Security V2 get a firmware-side security block appended after the
                    // flattened image, ahead of the checksum.
                    if(Security_V2_Is_CurMcuSupport()) {
                        add2bin = Security_v2_InFW_Get();
                        add2len = add2bin.Length;
                    }
                    // The layout is the image bytes, then the optional security block, then a
                    // 4-byte checksum.
                    byte[] pgmKeyBin = new byte[HexData.Length + add2len + 4];
                    for (i1 = 0; i1 < HexData.Length; i1++) {
                        pgmKeyBin[i1] = HexData[i1];
                    }
                    if (Security_V2_Is_CurMcuSupport()) {
                        Array.Copy(add2bin, 0, pgmKeyBin, HexData.Length, add2len);
                    }

                    // binCheckSum is the plain byte sum of everything except the last four bytes.
                    // BitConverter stores it in machine byte order, low byte first on
                    // little-endian hosts, so bytes 01 02 03 give 06 00 00 00.
                    binCheckSum = 0;

                    for (i1 = 0; i1 < (pgmKeyBin.Length - 4); i1++) {
                        binCheckSum += pgmKeyBin[i1];
                    }
                    byte[] chk = BitConverter.GetBytes(binCheckSum);
                    pgmKeyBin[HexData.Length + add2len] = chk[0];
                    pgmKeyBin[HexData.Length + add2len + 1] = chk[1];
                    pgmKeyBin[HexData.Length + add2len + 2] = chk[2];
                    pgmKeyBin[HexData.Length + add2len + 3] = chk[3];

                    // This overwrites the PGMKEY.bin produced by Hex2Bin with the version that
                    // includes the security block and checksum.
                    objBin.WriteBinFile(pgmKeyBin, 0, pgmKeyBin.Length, "UserData/PGMKEY.bin");
                }
                // The config is built as a list of text lines. The indexes returned by Add for the
                // offset lines are kept, so those lines can be rewritten once the total text
                // length is known.
                ArrayList config_ini_txt = new ArrayList();
                config_ini_txt.Add("[MCU]");
                //MCU
                if ((TextBox_PartNo.Text.ToUpper() == "HC32A460XEXX/HC32F460XEXX/HC32F45XEXX".ToUpper()) || (TextBox_PartNo.Text.ToUpper() == "HC32F460XCXX".ToUpper())) {
                    config_ini_txt.Add("Name=HC32F460XEXX");
                }
                else if (TextBox_PartNo.Text.ToUpper() == "HCWB392".ToUpper()) {
                    config_ini_txt.Add("Name=HC32F460XEXX");
                }
                else if (TextBox_PartNo.Text.ToUpper() == "HC32A136X8/HC32L136X8/HC32L130X8".ToUpper()) {
                    config_ini_txt.Add("Name=HC32L136X8/HC32L130X8");
                }
                else if (TextBox_PartNo.Text.ToUpper() == "HC32A4A0xI/HC32F4A0xI/HC32F4A2xI".ToUpper()) {
                    config_ini_txt.Add("Name=HC32F4A0");
                }
                else if (TextBox_PartNo.Text.ToUpper() == "HC32F4A0xG".ToUpper()) {
                    config_ini_txt.Add("Name=HC32F4A0");
                }
                else if (TextBox_PartNo.Text.ToUpper() == "HC32F467xG".ToUpper()) {
                    config_ini_txt.Add("Name=HC32F4A0");
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32F448xCxx/HC32A448xCxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32F448xCxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32F448xAxx/HC32A448xAxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32F448xAxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32M441xCxx/HC32A441xCxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32M441xCxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32M441xAxx/HC32A441xAxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32M441xAxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32F4A8xIxx/HC32A4A8xIxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32F4A8xIxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32F4A8xGxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32F4A8xGxx".ToUpper());
                }
                else if (TextBox_PartNo.Text.ToUpper() == ("HC32F052xAxx / HC32A052xAxx".ToUpper())) {
                    config_ini_txt.Add("Name=" + "HC32F052xAxx".ToUpper());
                }
                else {
                    config_ini_txt.Add("Name=" + TextBox_PartNo.Text.ToUpper());
                }
                // A trailing '+' in the series name becomes 'P', so "F4+" is written as "F4P".
                if (s.Series[index].ToCharArray()[s.Series[index].Length - 1] == '+') {
                    char[] seriesChars = s.Series[index].ToCharArray();
                    seriesChars[s.Series[index].Length - 1] = 'P';
                    string seriesName = new string(seriesChars);
                    config_ini_txt.Add("Series=" + seriesName);
                    }
                    else {
                    config_ini_txt.Add("Series=" + s.Series[index]);

                }
                
                config_ini_txt.Add("Type=" + Convert.ToString(s.Type[index]));
                // The crystal value is converted from MHz to Hz, so 8 becomes 8000000.
                config_ini_txt.Add("Xtal=" + (Convert.ToUInt32(TextBox_XTAL.Text, 10) * 1000000).ToString());
                config_ini_txt.Add("BaudRate=" + ComboBox_Baudrate.Items[ComboBox_Baudrate.SelectedIndex]?.ToString());//波特率
                // Addresses and sizes are written as 8 hex digits. This fixed width keeps line
                // lengths stable when offset lines are rewritten later.
                config_ini_txt.Add("RamCodeBaseAddr=0x" + Convert.ToString(s.RAMAdd[index], 16).PadLeft(8, '0'));
                config_ini_txt.Add("RamCodeLength=0x" + Convert.ToString(s.RAMLength[index], 16).PadLeft(8, '0'));
                config_ini_txt.Add("PacketLength=0x" + Convert.ToString(s.PacketLength[index], 16).PadLeft(8, '0'));
                config_ini_txt.Add("[MCUFLASH]");//MCU FLASH
                config_ini_txt.Add("MainStartAddr=0x" + Convert.ToString(s.FlashAddress[index], 16).PadLeft(8, '0'));
                config_ini_txt.Add("McuFlashSize=0x" + Convert.ToString((s.PageCount[index] * s.PageSize[index]), 16).PadLeft(8, '0'));
                config_ini_txt.Add("PageSize=0x" + Convert.ToString(s.PageSize[index], 16).PadLeft(8, '0'));
                // Only the file name of the main target is recorded; if there is no main target,
                // "default.hex" is used.
                string mainString = Path.GetFileName(TextBox_TargetHexFile.Text);
                if (mainString == String.Empty) config_ini_txt.Add("MainFileName=default.hex");
                else config_ini_txt.Add("MainFileName=" + mainString);
                config_ini_txt.Add("[CONFIGURATION]");
                if (CheckBox_PowerSupply.Checked) {
                    if (Option_Power_LV == 1) config_ini_txt.Add("TargetPower=ON_1");
                    else if (Option_Power_LV == 2) config_ini_txt.Add("TargetPower=ON_2");
                    else config_ini_txt.Add("TargetPower=ON");
                }
                else {
                    config_ini_txt.Add("TargetPower=OFF");
                }
                if (CheckBox_Encryption.Checked) {
                    config_ini_txt.Add("AESEncrypt=ON");
                }
                else {
                    config_ini_txt.Add("AESEncrypt=OFF");
                }
                if (CheckBox_Reset.Checked) {
                    config_ini_txt.Add("Reset=ON");
                }
                else {
                    config_ini_txt.Add("Reset=OFF");
                }
                if (CheckBox_BB.Checked) {
                    config_ini_txt.Add("Beeping=ON");
                }
                else {
                    config_ini_txt.Add("Beeping=OFF");
                }
                // The setting is inverted: a checked box writes Speeding=OFF.
                if (checkBox_speed.Checked) {
                    config_ini_txt.Add("Speeding=OFF");
                }
                else {
                    config_ini_txt.Add("Speeding=ON");
                }
                // There are three security schemes. Security V2 parts get Lv1/Lv2 and, where
                // supported, Lv3 and DisOrder. The listed parts get Lv1 to Lv3. All other parts
                // get MCUEncrypt and WriteLock.
                if (Security_V2_Is_CurMcuSupport()) {
                    if (checkBox_mcu_encrypt1.Checked) {
                        config_ini_txt.Add("MCUEncryptLv1=ON");
                    }
                    else {
                        config_ini_txt.Add("MCUEncryptLv1=OFF");
                    }
                    if (checkBox_mcu_encrypt2.Checked) {
                        config_ini_txt.Add("MCUEncryptLv2=ON");
                    }
                    else {
                        config_ini_txt.Add("MCUEncryptLv2=OFF");
                    }
                    if (Security_V3_Is_CurMcuSupport()) {
                        if (checkBox_mcu_encrypt3.Checked) {
                            config_ini_txt.Add("MCUEncryptLv3=ON");
                        }
                        else {
                            config_ini_txt.Add("MCUEncryptLv3=OFF");
                        }
                    }
                    if (Security_v2_Is_DisorderSupport()) {
                        if (cb_WriteLock.Checked)
                            config_ini_txt.Add("DisOrder=ON");
                        else
                            config_ini_txt.Add("DisOrder=OFF");
                    }
                }
                else if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050()) {
                    if (checkBox_mcu_encrypt1.Checked) {
                        config_ini_txt.Add("MCUEncryptLv1=ON");
                    }
                    else {
                        config_ini_txt.Add("MCUEncryptLv1=OFF");
                    }
                    if (checkBox_mcu_encrypt2.Checked) {
                        config_ini_txt.Add("MCUEncryptLv2=ON");
                        // The Lv1 line was already written from the box's earlier state, so
                        // clearing the other boxes here changes only the form, not this config.
                        checkBox_mcu_encrypt1.Checked = false;
                        checkBox_mcu_encrypt3.Checked = false;
                    }
                    else {
                        config_ini_txt.Add("MCUEncryptLv2=OFF");
                    }
                    if (Security_V3_Is_CurMcuSupport()) {
                        if (checkBox_mcu_encrypt3.Checked) {
                            config_ini_txt.Add("MCUEncryptLv3=ON");
                            checkBox_mcu_encrypt1.Checked = false;
                            checkBox_mcu_encrypt2.Checked = false;
                        }
                        else {
                            config_ini_txt.Add("MCUEncryptLv3=OFF");
                        }
                    }
                }
                else
                {
                    if (CheckBox_MCUEncryption.Checked) {
                        config_ini_txt.Add("MCUEncrypt=ON");
                    } else {
                        config_ini_txt.Add("MCUEncrypt=OFF");
                    }

                     if(cb_WriteLock.Checked) {
                        config_ini_txt.Add("WriteLock=ON");
                    } else {
                        config_ini_txt.Add("WriteLock=OFF");
                    }
                   
                }
                if (OTP_Is_CurMcuSupport()) {
                    if (CheckBox_OTP.Checked) {
                        config_ini_txt.Add("OTP=ON");
                    }
                    else {
                        config_ini_txt.Add("OTP=OFF");
                    }
                }
                if (checkBox_Program.Checked) {
                    config_ini_txt.Add("Program=ON");
                }
                else {
                    config_ini_txt.Add("Program=OFF");
                }
                if (checkBox_Customized.Checked) {
                    config_ini_txt.Add("Customized=ON");
                }
                else {
                    config_ini_txt.Add("Customized=OFF");
                }

                // Without user data, PageErase is just ON or OFF. With user data, page erase plus
                // program gives ON, and program alone gives OFF+ (or OFF if chip erase is
                // checked). Page erase without program gives ON-, and neither gives OFF- when chip
                // erase is checked; otherwise generation stops.
                if (checkBox_user.Checked == false) {
                    if (checkBox_PageErase.Checked) {
                        config_ini_txt.Add("PageErase=ON");
                    }
                    else {
                        config_ini_txt.Add("PageErase=OFF");
                    }
                }
                else {
                    if (checkBox_PageErase.Checked && checkBox_Program.Checked) {
                        config_ini_txt.Add("PageErase=ON");
                    }
                    else if (checkBox_PageErase.Checked == false && checkBox_Program.Checked == true) {
                        if (checkBox_ChipErase.Checked == false) {
                            config_ini_txt.Add("PageErase=OFF+");
                        }
                        else if (checkBox_ChipErase.Checked == true) {
                            config_ini_txt.Add("PageErase=OFF");
                        }
                    }
                    else if (checkBox_PageErase.Checked && checkBox_Program.Checked == false) {
                        config_ini_txt.Add("PageErase=ON-");
                    }
                    else if ((checkBox_PageErase.Checked == false) && (checkBox_Program.Checked == false)) {
                        if (checkBox_ChipErase.Checked == false) {
                            Alert("No Flash Operastion!!!!");
                            return;
                        }
                        else {
                            config_ini_txt.Add("PageErase=OFF-");
                        }

                    }
                    else {
                        Alert("No Flash Operastion!!!!");
                        return;
                    }
                }
                
                // Only the listed MCU types get duplex parameters, and HalfDuplex follows the
                // half-duplex radio button.
                if (Is_Seleted(E_MCU_TYPE.M012) || Is_Seleted(E_MCU_TYPE.M041) ||
                    Is_Seleted(E_MCU_TYPE.M013) || Is_Seleted(E_MCU_TYPE.M017) ||
                    Is_Seleted(E_MCU_TYPE.M023) || Is_Seleted(E_MCU_TYPE.M021_E) ||
                    Is_Seleted(E_MCU_TYPE.M021_C) || Is_Seleted(E_MCU_TYPE.M026)||
                    Is_Seleted(E_MCU_TYPE.F042_A) || Is_Seleted(E_MCU_TYPE.F042_C) ||
                    Is_Seleted(E_MCU_TYPE.F039_A) || Is_Seleted(E_MCU_TYPE.F039_C) ||
                    Is_Seleted(E_MCU_TYPE.L045) || Is_Seleted(E_MCU_TYPE.F049_A) ||
                    Is_Seleted(E_MCU_TYPE.F049_C) || Is_Seleted(E_MCU_TYPE.F049_E) || 
                    Is_Seleted(E_MCU_TYPE.M036_A)) {
                    config_ini_txt.Add("DuplexParam=ON");
                    if(radiobtn_half_duplex.Checked) {
                        config_ini_txt.Add("HalfDuplex=ON");
                    } else {
                        config_ini_txt.Add("HalfDuplex=OFF");
                    }
                }

                config_ini_txt.Add("[UARTRAMCODE]");
                //UART RamCode
                string uart_ramcode_path = "RamCode/" + s.RamCodeVersion[index].ToString() + "/uart_ramcode.bin";
                // The RAM code files are taken from a folder named after the part's RAM code
                // version.
                String uart_ramcode_upper_path = "RamCode/" + s.RamCodeVersion[index].ToString() + "/uart_ramcode_upper.bin";
                string swd_ramcode_path = "RamCode/" + s.RamCodeVersion[index].ToString() + "/swd_ramcode.bin";
                // GetRamCodeInfo updates uartCheckSum through the ref argument. The FileOffset
                // written here uses the old baseOffset as a placeholder and is replaced after the
                // text length is measured.
                GetRamCodeInfo(uart_ramcode_path, ref uartCheckSum);
                int uartOffsetLine = config_ini_txt.Add("FileOffset=0x" + Convert.ToString(baseOffset, 16).PadLeft(8, '0'));

                // The length recorded for the RAM code block is HexData.Length, the size of the
                // rebuilt programmer image.
                config_ini_txt.Add("FileLength=0x" + Convert.ToString(HexData.Length, 16).PadLeft(8, '0'));
                config_ini_txt.Add("CheckSum=0x" + Convert.ToString(uartCheckSum, 16).PadLeft(8, '0'));

                int upperOffsetLine = 0;
                // Only these three exact upper-cased models get an upper UART RAM code block. Its
                // offset is also a placeholder until the second pass.
                if ((mcu_model == "HC32A136X8/HC32L136X8/HC32L130X8") || (mcu_model == "HC32F030X8") || (mcu_model == "HC32M112E8PH")) {
                    GetRamCodeInfo(uart_ramcode_upper_path, ref uartCheckSum);
                    upperOffsetLine = config_ini_txt.Add("UpperFileOffset=0x" + Convert.ToString(upperOffset, 16).PadLeft(8, '0'));//UPPER

                    config_ini_txt.Add("UpperFileLength=0x" + Convert.ToString(HexData.Length, 16).PadLeft(8, '0'));
                        config_ini_txt.Add("UpperCheckSum=0x" + Convert.ToString(uartCheckSum, 16).PadLeft(8, '0'));
                    }
                    config_ini_txt.Add("[SWDRAMCODE]");
                    //SWD RamCode
                    GetRamCodeInfo(swd_ramcode_path, ref swdCheckSum);
                     // The SWD offset is another placeholder, computed as baseOffset +
                     // HexData.Length.
                     UInt32 offset = Convert.ToUInt32(baseOffset + HexData.Length);
                    int swdOffsetLine = config_ini_txt.Add("FileOffset=0x" + Convert.ToString(offset, 16).PadLeft(8, '0'));

                    config_ini_txt.Add("FileLength=0x" + Convert.ToString(HexData.Length, 16).PadLeft(8, '0'));
                    config_ini_txt.Add("CheckSum=0x" + Convert.ToString(swdCheckSum, 16).PadLeft(8, '0'));
                config_ini_txt.Add("[TARGETFILE]");
                //TargetFile
                UInt32 tmpChkSum = 0;
                UInt32 tmpChkSum2 = 0;

                // With a second-file address given, segments at other addresses (when a main file
                // exists) are summed into the main total. The segment at that address instead sets
                // the second total; it is assigned, not added. Without that address, every segment
                // goes into the main total.
                for (int i1 = 0; i1 < segsInfo.flashAddr.Count; i1++)
                {
                    if (TextBox_BinAddr2.Text != String.Empty)
                    {
                        if (segsInfo.flashAddr[i1] != Convert.ToUInt32(TextBox_BinAddr2.Text, 16) && TextBox_TargetHexFile.Text != String.Empty)
                            tmpChkSum += segsInfo.CheckSum[i1];
                        else
                            tmpChkSum2 = segsInfo.CheckSum[i1];
                    }
                    else
                        tmpChkSum += segsInfo.CheckSum[i1];
                }
                int segOffsetLine = config_ini_txt.Add("SegNum=0x" + Convert.ToString(segsInfo.flashAddr.Count, 16).PadLeft(8, '0')) + 2;
                for (int i1 = 0; i1 < segsInfo.flashAddr.Count; i1++)
                {
                    config_ini_txt.Add("WriteAdr=0x" + Convert.ToString(segsInfo.flashAddr[i1], 16).PadLeft(8, '0'));
                    config_ini_txt.Add("FileOffset=0x" + Convert.ToString(segsInfo.Offset[i1], 16).PadLeft(8, '0'));
                    config_ini_txt.Add("FileLength=0x" + Convert.ToString(segsInfo.Len[i1], 16).PadLeft(8, '0'));
                    config_ini_txt.Add("CheckSum=0x" + Convert.ToString(segsInfo.CheckSum[i1], 16).PadLeft(8, '0'));
                }
                TextBox_Sum.Text = "0x" + Convert.ToString(tmpChkSum, 16);//TargetHexData
                TextBox_SumEE.Text = "0x" + Convert.ToString(tmpChkSum2, 16);//TargetSpEE
                // The [WRITELOCK] section is added only when write lock is enabled and checked and
                // the part does not support OTP2.
                if (cb_WriteLock.Enabled)
                    if (cb_WriteLock.Checked) {
                    if (!OTP2_Is_CurMcuSupport()) {
                        config_ini_txt.Add("[WRITELOCK]");
                        config_ini_txt.Add("ValidBit=" + Convert.ToString(s.WriteLockPageNum[index]));
                        config_ini_txt.Add("LockConfig=0x" + Convert.ToString(WriteLockConfig, 16).PadLeft(8, '0'));
                        config_ini_txt.Add("LockAdr=0x" + Convert.ToString(s.WriteLockAddr[index], 16).PadLeft(8, '0'));
                    }
                }
                // The [OTPLOCK] section is added either when the OTP box is enabled and checked,
                // or when the user accepted an OTP-range warning above.
                if ((CheckBox_OTP.Enabled && CheckBox_OTP.Checked) || bOTPLockEn) {
                    config_ini_txt.Add("[OTPLOCK]");
                    config_ini_txt.Add("LockConfig=0x" + Convert.ToString(OTPLockConfig, 16).PadLeft(8, '0'));
                }
                if (OTPLockConfig050 != 0 || PCROPConfig050 != 0) {
                    config_ini_txt.Add("[PCROP]");
                    // << binds tighter than |, so the start value fills the low 16 bits and the
                    // end value the upper bits: 0x3 and 0x5 give 0x50003, written without zero
                    // padding.
                    config_ini_txt.Add("PCROPConfig=0x" + Convert.ToString(OTPLockConfig050 | PCROPConfig050 << 16, 16));
                }
                if (PCROP056Enable) {
                    config_ini_txt.Add("[PCROP]");
                    config_ini_txt.Add("PCROPConfig=0x" + Convert.ToString(PCROPStartSec056 | PCROPEndSec056 << 16, 16));
                }
                if (checkBox_Customized.Checked) {
                    config_ini_txt.Add("[CUSTOMIZED]");
                    // The custom parameters are written as Param1, Param2 and so on, each as 8
                    // upper-case hex digits.
                    for (int i1 = 0; i1 < customized_buff.Length; i1++) config_ini_txt.Add(string.Format("Param{0}=0x", i1 + 1) + customized_buff[i1].ToString("X8"));
                }

                config_ini_txt.Add("[END]");

                // The second pass measures the config text: each line's length plus 2 for its line
                // ending. Lines of 10, 20 and 5 characters give 41. The offset lines use fixed
                // 8-digit values, so rewriting them does not change this total.
                baseOffset = 0;
                for (int i1 = 0; i1 < config_ini_txt.Count; i1++) {
                    baseOffset += Convert.ToUInt32(config_ini_txt[i1].ToString().Length + 2);
                }

                // The security blob is written between the text and the RAM code, so its length
                // moves every binary offset.
                if (Security_V2_Is_CurMcuSupport()) {
                    baseOffset += Security_v2_InConfig_GetLen();
                }
                if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050()) {
                    baseOffset += Security_v2_InConfig_GetLen();
                }

                // The UART block now starts right after the text and any security blob.
                config_ini_txt[uartOffsetLine] = "FileOffset=0x" + Convert.ToString(baseOffset, 16).PadLeft(8, '0');
                GetRamCodeInfo(uart_ramcode_path, ref uartCheckSum);

                // Blocks follow one another at HexData.Length intervals: UART, then upper UART if
                // present, then SWD. Each rewrite replaces the placeholder line whose index was
                // saved earlier.
                if ((mcu_model == "HC32A136X8/HC32L136X8/HC32L130X8") || (mcu_model == "HC32F030X8") || (mcu_model == "HC32M112E8PH")) {
                        upperOffset = Convert.ToUInt32(baseOffset + HexData.Length);
                        config_ini_txt[upperOffsetLine] = "UpperFileOffset=0x" + Convert.ToString(upperOffset, 16).PadLeft(8, '0');
                        GetRamCodeInfo(uart_ramcode_upper_path, ref uartCheckSum);
                    offset = Convert.ToUInt32(upperOffset + HexData.Length);
                    config_ini_txt[swdOffsetLine] = "FileOffset=0x" + Convert.ToString(offset, 16).PadLeft(8, '0');
                        GetRamCodeInfo(swd_ramcode_path, ref swdCheckSum);
                    } else {
                        offset = Convert.ToUInt32(baseOffset + HexData.Length);
                        config_ini_txt[swdOffsetLine] = "FileOffset=0x" + Convert.ToString(offset, 16).PadLeft(8, '0');
                        GetRamCodeInfo(swd_ramcode_path, ref swdCheckSum);
                    }


                    // Target segments follow the SWD block. With an SWD offset of 0x1200,
                    // HexData.Length of 0x800 and a segment offset of 0x70, the segment's
                    // FileOffset becomes 0x1A70.
                    for (int i1 = 0; i1 < segsInfo.flashAddr.Count; i1++) { config_ini_txt[segOffsetLine + i1 * 4] = "FileOffset=0x" + Convert.ToString(segsInfo.Offset[i1] + offset + HexData.Length, 16).PadLeft(8, '0'); }

                    string newFile = "";
                // The text config is written first; newFile is then opened in Append mode so the
                // binaries land after the text.
                if (checkBox_cfgName.Checked) {
                    Writeini((string[])config_ini_txt.ToArray(typeof(string)), 0, config_ini_txt.Count, "UserData/" + textBox_CfgNameStr.Text + ".config");
                    newFile = "UserData/" + textBox_CfgNameStr.Text + ".config";
                }
                else {
                    Writeini((string[])config_ini_txt.ToArray(typeof(string)), 0, config_ini_txt.Count, "UserData/pgm.config");
                    newFile = "UserData/pgm.config";
                }


                // The blocks are appended in the order that the offsets assumed: security blob,
                // UART, upper UART, SWD, then the target bin. The using blocks close every stream
                // even if a copy fails.
                if ((mcu_model == "HC32A136X8/HC32L136X8/HC32L130X8") || (mcu_model == "HC32F030X8") || (mcu_model == "HC32M112E8PH")) {
                        using (Stream uartRamCode = File.OpenRead(uart_ramcode_path)) {
                        using (Stream upperRamCode = File.OpenRead(uart_ramcode_upper_path)) {

                        using (Stream swdRamCode = File.OpenRead(swd_ramcode_path)) {
                            using (Stream targetBin = File.OpenRead(binfilename)) {
                                using (Stream destination = new FileStream(newFile,
                                    FileMode.Append, FileAccess.Write, FileShare.None)) {
                                        if(Security_V2_Is_CurMcuSupport()) {
                                            byte[] add = Security_v2_InConfig_Get();

                                            for (int i1 = 0; i1 < add.Length; i1++) {
                                                destination.WriteByte(add[i1]);
                                            }
                                        }
                                    uartRamCode.CopyTo(destination);
                                    upperRamCode.CopyTo(destination);
                                    swdRamCode.CopyTo(destination);
                                    targetBin.CopyTo(destination);
                                    }
                                }
                            }
                        }
                        }
                    } else {
                        using (Stream uartRamCode = File.OpenRead(uart_ramcode_path)) {

                        using (Stream swdRamCode = File.OpenRead(swd_ramcode_path)) {
                            using (Stream targetBin = File.OpenRead(binfilename)) {
                                using (Stream destination = new FileStream(newFile,
                                    FileMode.Append, FileAccess.Write, FileShare.None)) {
                                        if (Security_V2_Is_CurMcuSupport()) {
                                            byte[] add = Security_v2_InConfig_Get();

                                            for (int i1 = 0; i1 < add.Length; i1++) {
                                                destination.WriteByte(add[i1]);
                                            }
                                        }
                                    // In this branch the listed parts also get the security blob
                                    // written, matching the extra length added to baseOffset for
                                    // them.
                                    if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050()) {
                                            byte[] add = Security_v2_InConfig_Get();

                                            for (int i1 = 0; i1 < add.Length; i1++) {
                                                destination.WriteByte(add[i1]);
                                            }
                                        }
                                    uartRamCode.CopyTo(destination);
                                    swdRamCode.CopyTo(destination);
                                    targetBin.CopyTo(destination);
                                    }
                                }
                            }
                        }
                    }
                    // The temp folder is removed with its contents, including the target bin, once
                    // it has been copied into the config.
                    if (Directory.Exists("temp")) {
                    DirectoryInfo temp_dir = new DirectoryInfo("temp");
                    temp_dir.Delete(true);
                }
                string configPath = "";
                string configFileName = "";
                if (checkBox_cfgName.Checked) {
                    configPath = "UserData/" + textBox_CfgNameStr.Text + ".config";
                    configFileName = textBox_CfgNameStr.Text + ".config";
                }
                else {
                    configPath = "UserData/pgm.config";
                    configFileName = "pgm.config";
                }

                // Only the first disk in the returned list is used, and nothing is copied if the
                // list is empty.
                List<String> hostdisk = GetLongmaiDisk();
                if (hostdisk.Count != 0) {
                    if (Option_Clr_File) {
                        // If clearing is enabled and the user clicks OK, only the files at the
                        // disk's top level are deleted; subfolders are left alone.
                        DialogResult result = MessageBox.Show(dis.Hint_ClrFile, "Warning", MessageBoxButtons.OKCancel);
                        if (result == DialogResult.OK) {
                            if (Directory.Exists(hostdisk[0])) {
                                DirectoryInfo Clr_dir = new DirectoryInfo(hostdisk[0]);
                                foreach (FileInfo NextFile in Clr_dir.GetFiles()) {
                                    NextFile.Delete();
                                }
                            }
                        }
                    }
                    // Any existing file is deleted first, because File.Copy without an overwrite
                    // flag throws when the destination already exists.
                    if (File.Exists(hostdisk[0] + "//" + configFileName)) {
                        File.Delete(hostdisk[0] + "//" + configFileName);
                    }
                    // The modal message is shown before copying, so copying waits until the user
                    // closes it.
                    MessageBox.Show(dis.Hint_CopyFile);
                    File.Copy(configPath, hostdisk[0] + "//" + configFileName);
                    if (File.Exists(hostdisk[0] + "//PGMKEY.bin")) {
                        File.Delete(hostdisk[0] + "//PGMKEY.bin");
                    }
                    File.Copy("UserData/PGMKEY.bin", hostdisk[0] + "//PGMKEY.bin");
                }
                // Success is reported only on the generation path, after the config and PGMKEY
                // copies have finished.
                Information(dis.ProcessSuccessful);
            }
        }
    }
}
