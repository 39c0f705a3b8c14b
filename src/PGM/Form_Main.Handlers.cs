/*
 * Handles the main form's user-interface events and the file and device helpers behind them. USB
 * flash disks are found through WMI by walking each Win32_DiskDrive to its partitions and then to
 * its logical disks. Opened volumes can be locked, dismounted, kept from removal or ejected
 * through DeviceIoControl. Firmware files in Intel hex, Motorola S-record or raw binary form are
 * decoded into the shared TargetHexData buffer and the segsInfo table, which holds one flash
 * address, length, buffer offset and byte-sum checksum per segment; an extra binary file can be
 * appended as a further segment. The other handlers validate text boxes, keep related check boxes
 * consistent, filter the part-number list and open the protection dialog that suits the selected
 * MCU. Results are reported in a status bar that turns red for errors and blue for information.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using Hex_Srec_process_N;
using System.Text.RegularExpressions;
using System.IO;

#pragma warning disable IDE1006
#pragma warning disable RCS1213
#pragma warning disable RCS1036  // Remove unnecessary blank line.
#pragma warning disable RCS1021  // Convert lambda expression body to expression body.
#pragma warning disable RCS1037  // Remove trailing white-space.
#pragma warning disable RCS1003  // Add/remove braces.
//状态栏文字，不放debug，放平时过程的信息。编程器连接后的重置回来.
namespace PGM
{
    public partial class Form_Main : Form
    {
        /// <summary>
        /// Sends the lock-volume control code through DeviceIoControl and retries up to 10 times
        /// with a 500 ms pause between attempts, so a volume that stays busy gives false after
        /// about five seconds. The first attempt that succeeds returns true at once.
        /// </summary>
        bool LockVolume(IntPtr handle)
        {
            uint dwBytesReturned = 0;
            int nTryCount = 0;

            for (nTryCount = 0; nTryCount < 10; nTryCount++)
            {
                if (DeviceIoControl(handle, FSCTL_LOCK_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out dwBytesReturned, IntPtr.Zero))
                    return true;
                Thread.Sleep(500);
            }
            return false;
        }
        /// <summary>
        /// Sends the media-removal control code with a one-byte input buffer: 1 asks the device to
        /// refuse removal and 0 allows it again. Returns the DeviceIoControl result directly, with
        /// no retry.
        /// </summary>
        bool PreventRemovalOfVolume(IntPtr handle, bool prevent)
        {
            byte[] inBuffer = new byte[1];
            inBuffer[0] = prevent ? (byte)1 : (byte)0;
            uint dwBytesReturned;
            return DeviceIoControl(handle, IOCTL_STORAGE_MEDIA_REMOVAL, inBuffer, 1, IntPtr.Zero, 0, out dwBytesReturned, IntPtr.Zero);

        }
        /// <summary>
        /// Issues the dismount-volume control code once and returns whether DeviceIoControl
        /// succeeded.
        /// </summary>
        bool DismountVolume(IntPtr handle)
        {
            uint dwBytesReturned;
            return DeviceIoControl(handle, FSCTL_DISMOUNT_VOLUME, IntPtr.Zero, 0, IntPtr.Zero, 0, out dwBytesReturned, IntPtr.Zero);
        }
        /// <summary>
        /// Issues the eject-media control code once and returns whether DeviceIoControl succeeded.
        /// </summary>
        bool AutoEjectVolume(IntPtr handle)
        {
            uint dwBytesReturned;
            return DeviceIoControl(handle, IOCTL_STORAGE_EJECT_MEDIA, IntPtr.Zero, 0, IntPtr.Zero, 0, out dwBytesReturned, IntPtr.Zero);
        }


        /// <summary>
        /// Walks every disk that WMI reports, skips any whose InterfaceType is not USB, follows
        /// disk to partition to logical disk, and collects the logical disk Name (a drive letter
        /// such as "E:") when the disk Model equals one fixed model string. A disk with two
        /// matching partitions adds two names. Any exception during the walk shows a no-device
        /// warning and returns the names gathered up to that point, which may be an empty list.
        /// </summary>
        public List<string> __GetLongmaiDisk(ManagementClass mgtCls)
        {
            List<string> diskStr = new List<string>();
            try
            {
                // GetInstances starts the WMI enumeration of the class that the caller created.
                ManagementObjectCollection moc = mgtCls.GetInstances();
                if (moc == null)
                {
                    return diskStr;
                }
                foreach (ManagementObject disk in moc)
                {
                    if (disk.Properties["InterfaceType"].Value.ToString() != "USB")
                    {
                        continue;
                    }
                    //Associate physical disk partitions, (logical disk (if you have a logical partition))
                    //Disk -> Partition (note the case of P and the case of p)
                    //出现磁盘、分区的管理器对象集合（当你有多个磁盘，多个分区的情况下）
                    ManagementObjectCollection diskPartitions = disk.GetRelated("Win32_DiskPartition");
                    foreach (ManagementObject diskPartition in diskPartitions)
                    {
                        //Partition --> Logic disk //Partition -> Logical Disk
                        //出现逻辑磁盘对象集合=》
                        ManagementObjectCollection logicalDisks = diskPartition.GetRelated("Win32_LogicalDisk");
                        foreach (ManagementObject logicalDisk in logicalDisks)
                        {
                            // The model is read from the physical disk, so every logical disk on
                            // one matching drive passes this test.
                            string model = disk["Model"].ToString();
                            if (model.Equals("HDSC MCU  SPI Flash Disk USB Device"))
                            {
                                diskStr.Add(logicalDisk.Properties["Name"].Value.ToString());//"Name" //用户可用的磁盘名
                            }
                        }

                    }
                }
            }
            catch
            {
                MessageBox.Show(dis.Error_NoDevice, dis.WarningInformationText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return diskStr;
            }
            return diskStr;
        }
        /// <summary>
        /// Creates the Win32_DiskDrive management class and hands it to __GetLongmaiDisk. When the
        /// class cannot be created, an empty list is returned and no message is shown.
        /// </summary>
        public List<string> GetLongmaiDisk()
        {
            List<string> diskStr = new List<string>();
            ManagementClass mgtCls = null;
            try
            {
                mgtCls = new ManagementClass("Win32_DiskDrive");//Get all disks
            }
            catch
            {
                return diskStr;
            }
            if (mgtCls == null)
            {
                return diskStr;
            }
            else
            {
                return this.__GetLongmaiDisk(mgtCls);
            }
        }
        /// <summary>
        /// Does the same WMI walk as __GetLongmaiDisk but matches a different fixed model string.
        /// Only the creation of the management class is guarded here; exceptions thrown while
        /// enumerating disks, partitions or logical disks are not caught and reach the caller.
        /// </summary>
        public List<string> GetLongmaiDisk2()
        {
            List<string> diskStr = new List<string>();
            ManagementClass mgtCls = null;
            try
            {
                mgtCls = new ManagementClass("Win32_DiskDrive");//Get all disks
            }
            catch
            {
                return diskStr;
            }

            if (mgtCls == null)
            {
                return diskStr;
            }
            else
            {
                ManagementObjectCollection moc = mgtCls.GetInstances();

                foreach (ManagementObject disk in moc)
                {
                    if (disk.Properties["InterfaceType"].Value.ToString() != "USB")
                    {
                        continue;
                    }
                    //Associate physical disk partitions, (logical disk (if you have a logical partition))
                    //Disk -> Partition (note the case of P and the case of p)
                    //出现磁盘、分区的管理器对象集合（当你有多个磁盘，多个分区的情况下）
                    ManagementObjectCollection diskPartitions = disk.GetRelated("Win32_DiskPartition");
                    foreach (ManagementObject diskPartition in diskPartitions)
                    {
                        //Partition --> Logic disk //Partition -> Logical Disk
                        //出现逻辑磁盘对象集合=》
                        ManagementObjectCollection logicalDisks = diskPartition.GetRelated("Win32_LogicalDisk");
                        foreach (ManagementObject logicalDisk in logicalDisks)
                        {
                            string model = disk["Model"].ToString();
                            if (model.Equals("XHSC MCU  SPI Flash Disk USB Device"))
                            {//Judging, "Compatible versions of Model" ,  "Model" is a local attribute of Win32_DiskDrive
                                diskStr.Add(logicalDisk.Properties["Name"].Value.ToString());//"Name" //用户可用的磁盘名
                            }
                        }
                    }
                }
                return diskStr;
            }
        }
        /// <summary>
        /// Older single-buffer loader that fills HexFileRecord, HexData and RecordCount. Returns 0
        /// on success and 1 after a hex or S-record decode fails, with a format-error message
        /// already in the status bar. An unrecognised format string returns 0 without loading
        /// anything.
        /// </summary>
        private byte GetHexFile(string filename, UInt32 FlashAdd, UInt32 FlashLength, string hexformat) //Read the Hex file, modify the RAM code to modify the standard format file, and assign the Data member of dhex to the subsequent operation
        {
            if (hexformat == "hex")
            {
                // FlashAdd and FlashLength are passed through to the decoder along with the
                // records, data and count, which it fills by reference.
                if (!this.HexProcess_obj.IntelHexFormatDecode(filename, ref HexFileRecord, ref HexData, ref RecordCount, FlashAdd, FlashLength))
                {
                    this.Alert(dis.FileFormatError);
                    return 1;
                }
            }
            else if (hexformat == "srec")
            {
                if (!this.HexProcess_obj.MotorolaHexFormatDecode(filename, ref HexFileRecord, ref HexData, ref RecordCount, FlashAdd, FlashLength))
                {
                    this.Alert(dis.FileFormatError);
                    return 1;
                }
            }
            else if (hexformat == "bin")
            {
                // A binary file has no address records, so its bytes are taken as they are.
                BinProcess_obj.ReadBinFile(filename);
                HexData = new Byte[BinProcess_obj.BinData.Length];  //bin file array
                HexData = BinProcess_obj.BinData;

            }
            return 0;
        }



        /// <summary>
        /// Builds the segment table for the firmware file plus an optional extra binary file and
        /// leaves all segment bytes joined in TargetHexData. Returns 1 when both file names are
        /// empty or when decoding fails, and 0 otherwise. Callers read segment data at
        /// segsInfo.Offset[i] for segsInfo.Len[i] bytes and write it to segsInfo.flashAddr[i].
        /// </summary>
        private byte GetHexFile_TO_SEGS(string filename, string addBinFile, UInt32 FlashAdd, UInt32 FlashLength, string hexformat)
        {
            //Clear the structure member, the function is initialized, get the segment information in the file
            this.segsInfo.CheckSum.Clear();
            // All four lists are cleared together so that index i refers to the same segment in
            // each of them.
            this.segsInfo.flashAddr.Clear();
            this.segsInfo.Len.Clear();
            this.segsInfo.Offset.Clear();

            // With neither file given there is no segment to build, and the table is left empty.
            if (filename == string.Empty && addBinFile == string.Empty)
                return 1;

            //alignByte.
            if (mcu_align_type.ContainsKey(TextBox_PartNo.Text))
                this.file_processer.set_align_byte(mcu_align_type[TextBox_PartNo.Text]);
            else
                this.file_processer.set_align_byte(TargetFile_SegProcess.E_WriteALignType.E_ALIGN_1_BYTE);

            // The write alignment must be set before decoding, because the hex and S-record
            // decoders in file_processer run with the value set here. Part numbers missing from
            // mcu_align_type fall back to 1-byte alignment.
            if (filename != string.Empty)  //Determine whether firmware files are selected
            {
                if (hexformat == "hex")
                {
                    // The decoder fills TargetHexData and appends one entry per address segment to
                    // segsInfo. A nonzero result means the file was rejected.
                    if (this.file_processer.IntelHexFormatDecode(filename, ref TargetHexData, this.segsInfo) != 0)
                    {
                        this.Alert(dis.FileFormatError);
                        return 1;
                    }
                }
                else if (hexformat == "srec")
                {
                    if (this.file_processer.MotorolaHexFormatDecode(filename, ref TargetHexData, this.segsInfo) != 0)
                    {
                        this.Alert(dis.FileFormatError);
                        return 1;
                    }
                }
                else if (hexformat == "bin")//bin File check if hex is a bin file
                {
                    // Cleared again so that the binary file forms exactly one segment at index 0.
                    this.segsInfo.flashAddr.Clear();//Clear the structure member, the function is initialized, get the segment information in the file
                    this.segsInfo.Offset.Clear();
                    this.segsInfo.Len.Clear();
                    this.segsInfo.CheckSum.Clear();

                    BinProcess_obj.ReadBinFile(filename);

                    //64M的align_byte为 4B.
                    if (mcu_align_type.ContainsKey(TextBox_PartNo.Text) &&
                        mcu_align_type[TextBox_PartNo.Text] != TargetFile_SegProcess.E_WriteALignType.E_ALIGN_1_BYTE)
                    {
                        // Only parts with an alignment wider than one byte get padding. Example: a
                        // 6-byte file gives paddedLength = 6 + 4 - 2 = 8, with two 0xFF bytes at
                        // the end; a 12-byte file is already aligned and is used unchanged.
                        if (BinProcess_obj.BinData.Length % 4 != 0) //If the tailing data is not 4 bytes, the remaining data is 0xff
                        {
                            Int32 paddedLength = BinProcess_obj.BinData.Length + 4 - BinProcess_obj.BinData.Length % 4;
                            TargetHexData = new Byte[paddedLength];  //bin file array

                            BinProcess_obj.BinData.CopyTo(TargetHexData, 0);
                            for (int i = 0; i < (4 - BinProcess_obj.BinData.Length % 4); i++)
                            {
                                TargetHexData[BinProcess_obj.BinData.Length + i] = 0xff;
                            }
                        }
                        else
                        {
                            TargetHexData = new Byte[BinProcess_obj.BinData.Length];  //bin file array
                            TargetHexData = BinProcess_obj.BinData;
                        }
                    }
                    else
                    {
                       TargetHexData = new Byte[BinProcess_obj.BinData.Length];  //bin file array
                       TargetHexData = BinProcess_obj.BinData;
                    }

                    // A binary image has no addresses of its own, so it is recorded as one segment
                    // at flash address 0 and buffer offset 0, its length counting any padding.
                    this.segsInfo.flashAddr.Add(0);
                    this.segsInfo.Len.Add((UInt32)TargetHexData.Count());
                    this.segsInfo.Offset.Add(0);
                    this.segsInfo.CheckSum.Add(0);
                    // The checksum is the plain sum of all bytes, padding included. Example: bytes
                    // 0x01, 0xFF, 0x10 give 0x110.
                    for (UInt32 i = 0; i < TargetHexData.Length; i++)
                    {
                        this.segsInfo.CheckSum[0] += TargetHexData[i];
                    }
                }
            }


            //Append the additional bin file as its own segment
            if (addBinFile != string.Empty)
            {
                // The extra binary file is always padded to a multiple of 4 bytes, whatever
                // alignment the part uses.
                int paddedLength = 0;
                byte[] paddedBin = new byte[1];
                // ReadBinFile replaces BinProcess_obj.BinData. The firmware bytes needed later are
                // already held in TargetHexData at this point.
                BinProcess_obj.ReadBinFile(addBinFile);
                if (BinProcess_obj.BinData.Length % 4 != 0)
                {
                    paddedLength = BinProcess_obj.BinData.Length + 4 - BinProcess_obj.BinData.Length % 4;
                    paddedBin = new Byte[paddedLength];  //bin file array

                    BinProcess_obj.BinData.CopyTo(paddedBin, 0);
                    for (int i = 0; i < (4 - BinProcess_obj.BinData.Length % 4); i++)
                    {
                        paddedBin[this.BinProcess_obj.BinData.Length + i] = 0xff;
                    }
                }
                else
                {
                    // The bytes are copied into a new array here rather than shared, so paddedBin
                    // never refers to the reader's buffer.
                    paddedLength = BinProcess_obj.BinData.Length;
                    paddedBin = new Byte[paddedLength];  //bin file array
                    BinProcess_obj.BinData.CopyTo(paddedBin, 0);
                }
                // The new segment is placed directly after the current buffer contents. Example:
                // with 0x1000 bytes of firmware and a 10-byte extra file, the extra segment gets
                // Offset 0x1000, Len 12 and flash address FlashAdd, and the joined buffer is
                // 0x100C bytes long.
                byte[] TargetHexDataTemp = new Byte[paddedBin.Length + TargetHexData.Length];
                this.segsInfo.flashAddr.Add(FlashAdd);
                this.segsInfo.Len.Add((UInt32)paddedBin.Length);
                // The offset is the buffer length before the two parts are joined, which is where
                // paddedBin is copied two lines below.
                this.segsInfo.Offset.Add((UInt32)TargetHexData.Length);
                this.segsInfo.CheckSum.Add(0);

                // The firmware bytes are copied first and the extra file second, so the offsets of
                // earlier segments stay valid.
                TargetHexData.CopyTo(TargetHexDataTemp, 0);
                paddedBin.CopyTo(TargetHexDataTemp, TargetHexData.Length);

                TargetHexData = new Byte[paddedBin.Length + TargetHexData.Length];
                TargetHexData = TargetHexDataTemp;

                //校验和的计算
                for (UInt32 i = 0; i < paddedLength; i++)
                {
                    // Index Count - 1 is the segment added just above. The sum runs to
                    // paddedLength, so the 0xFF padding bytes are part of the checksum.
                    this.segsInfo.CheckSum[this.segsInfo.flashAddr.Count - 1] += paddedBin[i];
                }
            }
            // Success. The segment table and TargetHexData now describe the same bytes.
            return 0;
        }

        /// <summary>
        /// Single-file version used when a target file is chosen. It clears the segment table, sets
        /// the write alignment for the selected part and decodes the file by format. Returns 1
        /// after a decode failure, with a status message already shown, and 0 otherwise, including
        /// for an unknown format, which leaves the table empty.
        /// </summary>
        private byte GetHexFile_TO_SEGS(string filename, UInt32 FlashAdd, UInt32 FlashLength, string hexformat)
        {
            //Clear the structure member, the function is initialized, get the segment information in the file
            this.segsInfo.CheckSum.Clear();
            this.segsInfo.flashAddr.Clear();
            this.segsInfo.Len.Clear();
            this.segsInfo.Offset.Clear();
            //alignByte
            if (mcu_align_type.ContainsKey(TextBox_PartNo.Text))
                this.file_processer.set_align_byte(mcu_align_type[TextBox_PartNo.Text]);
            else
                this.file_processer.set_align_byte(TargetFile_SegProcess.E_WriteALignType.E_ALIGN_1_BYTE);


            //对hex文件进行操作
            if (hexformat == "hex")
            {
                // On failure the segment table may already hold entries that the decoder added
                // before it stopped.
                if (this.file_processer.IntelHexFormatDecode(filename, ref TargetHexData, this.segsInfo) != 0)
                {
                    this.Alert(dis.FileFormatError);
                    return 1;
                }
            }
            else if (hexformat == "srec")
            {
                if (this.file_processer.MotorolaHexFormatDecode(filename, ref TargetHexData, this.segsInfo) != 0)
                {
                    this.Alert(dis.FileFormatError);
                    return 1;
                }
            }
            else if (hexformat == "bin")//bin文件 如果hex是bin文件
            {
                // In this version a binary file is used unpadded, whatever the alignment type, and
                // becomes a single segment at flash address 0.
                this.BinProcess_obj.ReadBinFile(filename);
                TargetHexData = new Byte[BinProcess_obj.BinData.Length];  //bin file array
                TargetHexData = BinProcess_obj.BinData;
                this.segsInfo.flashAddr.Add(0);
                this.segsInfo.Len.Add((UInt32)TargetHexData.Count());
                this.segsInfo.Offset.Add(0);
                this.segsInfo.CheckSum.Add(0);
                // The segment checksum is the byte sum of the whole file.
                for (UInt32 i = 0; i < TargetHexData.Length; i++)
                {
                    this.segsInfo.CheckSum[0] += TargetHexData[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Loads a binary file into HexData and returns the sum of its bytes through checksum,
        /// which is reset to 0 first. An empty file gives a checksum of 0. The size is computed but
        /// only used to bound the loop.
        /// </summary>
        private void GetRamCodeInfo(string path, ref UInt32 checksum) //获取RAM文件信息（size，checksum）
        {
            int size = 0;
            checksum = 0;
            BinProcess_obj.ReadBinFile(path);
            HexData = new Byte[BinProcess_obj.BinData.Length];  //Bin file bytes
            HexData = BinProcess_obj.BinData;

            size = HexData.Length;
            for (UInt32 i = 0; i < size; i++)
            {
                checksum += HexData[i];
            }
        }




        /// <summary>
        /// Writes each string as one line, creating the target folder when needed and overwriting
        /// any existing file, and returns false if any step throws. A call with an empty array
        /// leaves an empty file.
        /// </summary>
        bool Writeini(string[] sdata, int offset, int lenght, string path)
        {
            try
            {
                string directory = Path.GetDirectoryName(path);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // FileMode.Create truncates an existing file, so the result holds only the lines
                // written here.
                FileStream Fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(Fs);
                // The offsets Button_OK computes count two characters per line end.
                sw.NewLine = "\r\n";
                for (int i = 0; i < sdata.Length; i++)
                {
                    sw.WriteLine(sdata[i]);
                }
                // The writer is closed before the stream so that buffered text is flushed into the
                // file.
                sw.Close();
                Fs.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void CheckBox_MCUEncryption_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void CheckBox_MCUEncryption_Click(object sender, EventArgs e)
        {


        }


        private void CheckBox_MCUEncryption_MouseClick(object sender, MouseEventArgs e)
        {

        }

        // When encryption is enabled, ask whether MCU encryption should be cancelled
        private void CheckBox_MCUEncryption_MouseDown(object sender, MouseEventArgs e)
        {
            // The question is asked only while both general encryption and MCU encryption are
            // checked. Answering No leaves MCU encryption unchanged.
            if (CheckBox_Encryption.Checked)
            {
                if (CheckBox_MCUEncryption.Checked)
                {
                    DialogResult MsgBoxResult = MessageBox.Show(dis.CancelMCUEncryption, dis.WarningInformationText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (MsgBoxResult == DialogResult.Yes)
                    {
                        CheckBox_MCUEncryption.Checked = false;
                    }
                }
            }
        }


        private void LinkLabel_Web_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the address held in the display resources with the system's default handler.
            System.Diagnostics.Process.Start(dis.WebURL);
        }

        private void ComboBox_Baudrate_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Requires a key of at least 2 characters, each in the range 32 to 127. An empty box or a
        /// short key only shows a warning and keeps the text. A character outside the range clears
        /// the whole box, which raises this handler again and then reports the empty key.
        /// </summary>
        private void TextBox_Keys_TextChanged(object sender, EventArgs e)
        {
            if (TextBox_Keys.Text == "")
            {
                TextBox_Keys.Focus();
                Alert(dis.ParameterErr + dis.KeysEmpty);
            }
            else
            {
                // The character array is kept in the shared cha field, which other handlers also
                // overwrite.
                cha = TextBox_Keys.Text.ToCharArray();//Character array
                if (cha.Length < 2)
                {
                    TextBox_Keys.Focus();
                    Alert(dis.ParameterErr + dis.Hint_ValidKeyLength);
                }
                else
                {
                    for (int i = 0; i < cha.Length; i++)
                    {

                        if (cha[i] < 32 || cha[i] > 127)
                        {
                            TextBox_Keys.Text = "";
                            TextBox_Keys.Focus();
                            Alert(dis.ParameterErr + dis.Hint_ValidKey);
                            return;
                        }
                        // Clears any earlier warning once characters pass the check.
                        Information("");
                    }
                }
            }

        }



        /// <summary>
        /// The name box can be edited only while its check box is ticked. The hint is shown on
        /// every change.
        /// </summary>
        private void CheckBox_CfgName_CheckedChanged(object sender, EventArgs e)
        {
            Information(dis.Hint_CfgOLED);
            if (checkBox_cfgName.Checked == true)
            {
                textBox_CfgNameStr.Enabled = true;
            }
            else
            {
                textBox_CfgNameStr.Enabled = false;
            }
        }
        /// <summary>
        /// Accepts a configuration name only when every character is in the range 32 to 127, the
        /// name passes IsValidFileName and it is shorter than 119 characters. A bad character
        /// clears the box; the other two failures keep the text and show a warning.
        /// </summary>
        private void TextBox_CfgNameStr_TextChanged(object sender, EventArgs e)
        {
            Information(dis.Hint_CfgOLED);
            cha = textBox_CfgNameStr.Text.ToCharArray();//Character array
            for (int i = 0; i < cha.Length; i++)
            {

                if (cha[i] < 32 || cha[i] > 127)
                {
                    textBox_CfgNameStr.Text = "";
                    textBox_CfgNameStr.Focus();
                    Alert(dis.Hint_ValidFileName);
                    return;
                }
            }
            if (IsValidFileName(textBox_CfgNameStr.Text) == false)
            {
                textBox_CfgNameStr.Focus();
                Alert(dis.ParameterErr + dis.Error_InvalidFileName);
            }

            else if (textBox_CfgNameStr.Text.Length >= 119)
            {
                textBox_CfgNameStr.Focus();
                Alert(dis.ParameterErr + dis.Error_FileNameLength);
            }
        }

        /// <summary>
        /// Returns false when the regex finds a problem. The first alternative matches reserved
        /// device names such as CON, NUL, COM1 or LPT9, with or without an extension, or a name
        /// made only of dots. The second matches any control character, zero-width character or one
        /// of \ ? * : " ; | / &lt; &gt;. Case is ignored, so "con.txt" is rejected as well.
        /// </summary>
        bool IsValidFileName(string expression)
        {
            Regex r = new Regex(@"(^(PRN|AUX|NUL|CON|COM[1-9]|LPT[1-9]|(\.+)$)(\..*)?$)|(([\u200C\u200B\x00-\x1f\\?*:""\u200C\u200B;\u200C\u200B|/<>])+)", RegexOptions.IgnoreCase);/*定义一个Regex对象实例*/
            if (r.IsMatch(expression))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Error style: a red status bar with the message.
        /// </summary>
        private void Alert(string message)//Error status bar prompt
        {
            statusStrip1.BackColor = Color.FromArgb(255, 255, 33, 42);
            Status_ItemText.Text = message;
        }
        /// <summary>
        /// Information style: a blue status bar. Callers pass "" to clear an earlier error and
        /// restore the normal colour.
        /// </summary>
        public void Information(string message)//OK status bar prompt
        {
            statusStrip1.BackColor = Color.FromArgb(255, 0, 122, 204);
            Status_ItemText.Text = message;
        }

        /// <summary>
        /// Validates the count value text and prompts on error.
        /// </summary>
        /// <returns>
        /// Return true if the count value text verification is passed. 
        /// Return false if the count value text verification fails. 
        /// </returns>
        private bool count_text_validation()
        {
            // An empty box fails at once, before any parse is attempted.
            if (TextBox_Counts.Text == "")
            {
                TextBox_Counts.Focus();
                Alert(dis.ParameterErr + dis.CountsEmpty);
                return false;
            }
            else
            {
                try
                {
                    // Convert.ToUInt32 with base 10 throws on letters, signs it cannot accept,
                    // values above 4294967295 and negative numbers, and every such case goes to
                    // the same message.
                    CountsValue = Convert.ToUInt32(TextBox_Counts.Text, 10);
                }
                catch
                {
                    Alert(dis.ParameterErr + "Input count value parameter type error(Only numbers, range：1 - " + countTimes.ToString() + ")!");
                    TextBox_Counts.Focus();
                    return false;
                }
                // CountsValue keeps the parsed number even when it is outside the range. Valid
                // values run from 1 to countTimes inclusive, so with countTimes 1000 the text
                // "1000" passes and "1001" or "0" fails.
                if (CountsValue > countTimes)
                {
                    Alert(dis.ParameterErr + dis.CountsOverFlow);
                    TextBox_Counts.Focus();
                    return false;

                }
                else if (CountsValue == 0)
                {
                    Alert(dis.ParameterErr + "Input count value parameter type error(Only numbers, range：1 - " + countTimes.ToString() + ")!");
                    TextBox_Counts.Focus();
                    return false;
                }
            }
            Information("");
            return true;
        }

        /// <summary>
        /// Validates on every keystroke. The return value is not used here, and the status bar
        /// carries the result.
        /// </summary>
        private void TextBox_Counts_TextChanged(object sender, EventArgs e)
        {
            ////////////////判断输入的字符合法性
            count_text_validation();
        }
        private void CheckBox_OTP_CheckedChanged(object sender, EventArgs e)
        {
            // While OTP is selected the first two MCU encryption options cannot be changed. Their
            // checked state is left as it is.
            if (CheckBox_OTP.Checked == true)
            {
                checkBox_mcu_encrypt1.Enabled = false;
                checkBox_mcu_encrypt2.Enabled = false;
            }
            else
            {
                checkBox_mcu_encrypt1.Enabled = true;
                checkBox_mcu_encrypt2.Enabled = true;
            }
        }
        /// <summary>
        /// Select download file trigger function. 
        /// If the selected file is available, the start address and download length text box selected index is also updated at the same time. 
        /// </summary>
        private void TextBox_TargetHexFile_TextChanged(object sender, EventArgs e)
        {
            // Clearing the box does nothing, so the segment table from the last file stays in
            // place.
            if (TextBox_TargetHexFile.Text == string.Empty)
                return;

            ////////////////判断后缀名，根据后缀名决定以hex方式打开还是二进制方式打开 
            //Determine the hex/srec/bin format by suffix and parse it.
            string extension = Path.GetExtension(TextBox_TargetHexFile.Text); //Get suffix

            // The extension comparison is case-sensitive, so ".HEX" or ".Bin" falls through to the
            // return below and the file is not loaded. A name with no extension is ignored.
            if (string.IsNullOrEmpty(extension))
            {

            }
            else
            {
                if (extension == ".hex")
                {
                    hexformat = "hex";
                }
                else if (extension == ".srec")
                {
                    hexformat = "srec";
                }
                else if (extension == ".bin") //bin文件
                {
                    hexformat = "bin";
                }
                else
                {
                    return;
                }

                // Address and length are passed as 0. The views are refreshed only after the file
                // decodes, so a failed file leaves them showing the previous state.
                if (GetHexFile_TO_SEGS(TextBox_TargetHexFile.Text, 0, 0, hexformat) == 1)//Call firmware data acquisition and processing functions
                {
                    Alert(dis.FileFormatError);
                    TextBox_TargetHexFile.Focus();
                }
                else
                    this.Security_v2_UpdateViews_By_TargetFile();
            }
        }

        private void ListBox_MCUName_Move(object sender, MouseEventArgs e)
        {
            // Moving the mouse selects the item under the pointer. Outside any item IndexFromPoint
            // returns -1, which clears the selection.
            ListBox listBox = sender as ListBox;
            listBox.SelectedIndex = listBox.IndexFromPoint(e.Location);
        }

        private void TextBox_PartNo_KeyUp(object sender, KeyEventArgs e)
        {
            // Rebinds the TextBox_PartNo field to the control that raised the event.
            TextBox_PartNo = sender as TextBox;
            if (TextBox_PartNo.Text.Length == 0)
            {
                hideResults();
            }
            else
            {
                // Up and Left move the suggestion highlight toward the top, and Down and Right
                // toward the bottom, each stopping at the ends of the list.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
                {
                    if (ListBox_MCUName.SelectedIndex > 0)
                        ListBox_MCUName.SelectedIndex--;
                }
                else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
                {
                    if (ListBox_MCUName.SelectedIndex < ListBox_MCUName.Items.Count - 1)
                        ListBox_MCUName.SelectedIndex++;
                }
                else if (e.KeyCode == Keys.Return)
                {
                    // Return copies the highlighted suggestion into the box when one is selected,
                    // then hides the list and shows the details for whatever text is in the box.
                    if (ListBox_MCUName.SelectedIndex >= 0)
                    {
                        TextBox_PartNo.Text = ListBox_MCUName.Items[ListBox_MCUName.SelectedIndex].ToString();
                    }
                    ListBox_MCUName.Visible = false;
                    ShowSelectedInfo();
                }
                else
                {
                    if (TextBox_PartNo.Text != "")
                    {
                        // Any other key rebuilds the suggestion list from scratch using a
                        // case-insensitive substring match, so typing "l04" lists every part name
                        // that contains "L04".
                        ListBox_MCUName.Items.Clear();
                        if (TextBox_PartNo.Text.Length == 0)
                        {
                            hideResults();
                            ClearLabel();
                            return;
                        }
                        foreach (var cd in (TextBox_PartNo.AutoCompleteCustomSource))
                        {
                            if (cd.ToString().ToUpper().Contains(TextBox_PartNo.Text.ToUpper()))
                            {
                                ListBox_MCUName.Items.Add(cd);
                                ListBox_MCUName.Visible = true;
                            }
                        }
                        // The first match is highlighted so that Return can take it without an
                        // arrow key.
                        if (ListBox_MCUName.Items.Count > 0)
                        {
                            ListBox_MCUName.SelectedIndex = 0;
                        }
                    }
                }
                // Moves the caret to the end of the text, so keys that change the text do not
                // leave it in the middle.
                TextBox_PartNo.Select(TextBox_PartNo.Text.Length, 1);

            }

        }
        /// <summary>
        /// Fills the four detail labels for the typed part number. An unknown part, for which
        /// GetPartNameNumber returns ushort.MaxValue, clears them. A part that has a number but
        /// whose name is not found in s.MCUName, compared without regard to case, only shows an
        /// error.
        /// </summary>
        private void ShowSelectedInfo()
        {
            UInt16 MCUNumber = GetPartNameNumber(TextBox_PartNo.Text);
            if (MCUNumber != ushort.MaxValue)
            {
                bool IsFind = false;
                for (UInt16 i = 0; i < this.s.MCUName.Length; i++)
                {
                    if (this.s.MCUName[i].ToUpper() == TextBox_PartNo.Text.ToUpper())
                    {
                        IsFind = true;
                        break;
                    }
                }
                if (IsFind == false)
                {
                    this.Alert(dis.ParameterErr + dis.MCUNotFind);
                    TextBox_PartNo.Focus();
                }
                else
                {
                    Information("");
                    Label_Table_PartNoValue.Text = TextBox_PartNo.Text;
                    Label_Table_SeriesValue.Text = s.Series[MCUNumber];
                    // The end address is start + length - 1. Example: RAMAdd 0x20000000 with
                    // RAMLength 8192 shows "0x20000000-0x20001FFF(8KB)".
                    Label_Table_SRAMValue.Text = "0x" + Convert.ToString(s.RAMAdd[MCUNumber], 16).ToUpper().PadLeft(8, '0') + "-0x" + Convert.ToString((s.RAMAdd[MCUNumber] + s.RAMLength[MCUNumber] - 1), 16).ToUpper().PadLeft(8, '0') + "(" + Convert.ToString((s.RAMLength[MCUNumber] / 1024), 10) + "KB)";
                    // Flash size is PageCount * PageSize. Example: 128 pages of 512 bytes at
                    // address 0 gives 65536 bytes, shown as "0x00000000-0x0000FFFF(64KB)".
                    Label_Table_FlashValue.Text = "0x" + Convert.ToString(s.FlashAddress[MCUNumber], 16).ToUpper().PadLeft(8, '0') + "-0x" + Convert.ToString((s.FlashAddress[MCUNumber] + s.PageCount[MCUNumber] * s.PageSize[MCUNumber] - 1), 16).ToUpper().PadLeft(8, '0') + "(" + Convert.ToString((s.PageCount[MCUNumber] * s.PageSize[MCUNumber] / 1024), 10) + "KB)";
                }
            }
            else
            {
                Label_Table_PartNoValue.Text = "";
                Label_Table_SeriesValue.Text = "";
                Label_Table_SRAMValue.Text = "";
                Label_Table_FlashValue.Text = "";
            }
        }

        private void ListBox_MCUName_Click(object sender, EventArgs e)
        {
            ListBox listBox = sender as ListBox;
            // Takes the clicked entry into the part-number box, which fires
            // TextBox_PartNo_TextChanged before the details are shown.
            TextBox_PartNo.Text = ListBox_MCUName.Text;
            ShowSelectedInfo();
            listBox.Visible = false;
            TextBox_PartNo.Select(TextBox_PartNo.Text.Length, 1);

        }

        private void ListBox_MCUName_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws the owner-drawn list item: background, the dotted focus frame for the selected
            // item, then the text in the item's own colour and bounds.
            e.DrawBackground();
            //选中的表项有虚线的包围框
            e.DrawFocusRectangle();
            //绘制文本
            //DrawString方法有多种重载形式
            e.Graphics.DrawString(ListBox_MCUName.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds);
        }

        /// <summary>
        /// Any change of part number clears the detail labels and resets both OTP lock
        /// configuration values to 0, so lock settings chosen for one part do not carry over to
        /// another.
        /// </summary>
        private void TextBox_PartNo_TextChanged(object sender, EventArgs e)
        {
            ClearLabel();
            TextBox_PartNo_Enter(sender, e);
            OTPLockConfig = 0;
            OTPLockConfig050 = 0;
        }
        private void checkBox_Customized_CheckedChanged(object sender, EventArgs e)
        {
            // The warning is shown on every change. Unticking the box clears it again and disables
            // the text box.
            Information(dis.Warn_Customized);
            if (checkBox_Customized.Checked == true)
            {
                textBox_Customized.Enabled = true;
            }
            else
            {
                Information("");
                textBox_Customized.Enabled = false;
            }
        }
        /// <summary>
        /// Checks a ';'-separated list of values. Empty items are dropped, so "1;;2" has two items.
        /// An item made only of decimal digits, with an optional leading minus, must fit in UInt32.
        /// Any other item must end in hex digits and parse as hexadecimal. ProcessResult becomes
        /// true only when every item passes. Example: "10;0x1F" passes, because base-16 parsing
        /// accepts a 0x prefix, while "-5" or "ZZ" sets it false.
        /// </summary>
        private void textBox_Customized_TextChanged(object sender, EventArgs e)
        {
            Information(dis.Warn_Customized);
            customizedValues = textBox_Customized.Text.Split(';').Where(s => !string.IsNullOrEmpty(s)).ToArray();
            if (textBox_Customized.Text == null)
                return;
            foreach (var item in customizedValues)
            {
                if (Regex.IsMatch(item, "^-?\\d+$"))
                {
                    try
                    {
                        Convert.ToUInt32(item);
                    }
                    catch (Exception)
                    {
                        Alert(dis.Error_Customized);
                        ProcessResult = false;
                        return;
                    }
                }
                else if (Regex.IsMatch(item, "[A-Fa-f0-9]+$"))
                {
                    try
                    {
                        Convert.ToUInt32(item, 16);
                    }
                    catch (Exception)
                    {
                        Alert(dis.Error_Customized);
                        ProcessResult = false;
                        return;
                    }
                }
                else
                {
                    Alert(dis.Error_Customized);
                    ProcessResult = false;
                    return;
                }
            }
            ProcessResult = true;
        }

        private void checkBox_ChipErase_CheckedChanged(object sender, EventArgs e)
        {
            // A disabled box is always forced to unchecked.
            if (checkBox_ChipErase.Enabled == false)
            {
                checkBox_ChipErase.Checked = false;
                return;
            }

            // Chip erase and page erase are kept exclusive. Unticking one ticks the other unless
            // checkBox_user is ticked, in which case neither needs to be ticked. Setting the other
            // box raises its own handler, but that handler only clears this box, which is already
            // in the state it sets, so the chain stops there.
            if (checkBox_ChipErase.Checked == true)
            {
                checkBox_PageErase.Checked = false;
            }
            else
            {
                if (!checkBox_user.Checked)
                    checkBox_PageErase.Checked = true;
            }
        }


        private void checkBox_PageErase_CheckedChanged(object sender, EventArgs e)
        {
            // A disabled box is always forced to unchecked.
            if (checkBox_PageErase.Enabled == false)
            {
                checkBox_PageErase.Checked = false;

                return;
            }

            // Mirror of checkBox_ChipErase_CheckedChanged: ticking page erase clears chip erase,
            // and unticking it ticks chip erase again unless checkBox_user is ticked.
            if (checkBox_PageErase.Checked == true)
            {
                checkBox_ChipErase.Checked = false;
            }
            else
            {
                if (!checkBox_user.Checked)
                    checkBox_ChipErase.Checked = true;
            }

        }

        private void pictureBox_MCUSelection_Click(object sender, EventArgs e)
        {
            // Lists every known part name without filtering. The list is made visible only when at
            // least one name exists.
            ListBox_MCUName.Items.Clear();
            foreach (var cd in (TextBox_PartNo.AutoCompleteCustomSource))
            {
                ListBox_MCUName.Items.Add(cd);
                ListBox_MCUName.Visible = true;
            }
        }


        /// <summary>
        /// Opens the protection dialog that fits the selected part: an OTP dialog (the two-field
        /// version when OTP2 applies), a PCROP dialog (the second version for M056_C and M036_A),
        /// or else the write-protect dialog. Each dialog is looked up in Application.OpenForms by
        /// name, so a second click focuses the open window instead of creating another one.
        /// </summary>
        private void btn_WriteLock_Click(object sender, EventArgs e)
        {
            if (TextBox_PartNo.Text == "")
            {
                Alert(dis.ParameterErr + dis.SelectTargetMCUEmpty);
                return;
            }
            UInt16 MCUNumber = GetPartNameNumber(TextBox_PartNo.Text);
            if (MCUNumber != ushort.MaxValue)
            {
                // OTP support is checked before PCROP support, so a part that supports both gets
                // the OTP dialog.
                if (OTP_Is_CurMcuSupport()) /* two more options: OTP PCROP  */
                {
                    if (OTP2_Is_CurMcuSupport()) /* two fields: lock_info, lock_info50. */
                    {
                        Form openForm = Application.OpenForms["Form_OTPLock2"];
                        if (openForm == null)
                        {
                            otpform2 = new Form_OTPLock2();
                            otpform2.GetForm(this);
                            otpform2.Show();
                        }
                        else
                        {
                            otpform2.Focus();
                        }
                    }
                    else
                    {
                        Form openForm = Application.OpenForms["Form_OTPLock"];
                        if (openForm == null)
                        {
                            otpform = new Form_OTPLock();
                            otpform.GetForm(this);
                            otpform.Show();
                        }
                        else
                        {
                            otpform.Focus();
                        }
                    }

                }
                else if (PCROP_Is_CurMcuSupport())  /* another field , M035_C,.*/
                {
                    if (Is_Seleted(E_MCU_TYPE.M056_C) || Is_Seleted(E_MCU_TYPE.M036_A))  /* PCROP2 type */
                    {
                        Form openForm = Application.OpenForms["Form_PCROP2"];
                        if (openForm == null)
                        {
                            pcropform2 = new Form_PCROP2();
                            pcropform2.GetForm(this);
                            pcropform2.Show();
                        }
                        else
                        {
                            pcropform2.Focus();
                        }
                    }
                    else
                    {
                        Form openForm = Application.OpenForms["Form_PCROP"];
                        if (openForm == null)
                        {
                            pcropform = new Form_PCROP();
                            pcropform.GetForm(this);
                            pcropform.Show();
                        }
                        else
                        {
                            pcropform.Focus();
                        }
                    }

                }
                else // write protect: page number from WPPageNum or DisOrderPageNum.
                {
                    // rangeValue is the page count divided by 8, taken from DisOrderPageNum when
                    // disorder is supported and otherwise from WriteLockPageNum. Example: 256
                    // pages give 32.
                    if (Security_v2_Is_DisorderSupport())
                    {
                        rangeValue = s.DisOrderPageNum[MCUNumber] / 8;
                    }
                    else
                        rangeValue = s.WriteLockPageNum[MCUNumber] / 8;

                    Form openForm = Application.OpenForms["Form_WriteLock"];
                    if (openForm == null)
                    {
                        writelockform = new Form_WriteLock();
                        writelockform.GetForm(this);
                        writelockform.Show();
                    }
                    else
                    {
                        writelockform.Focus();
                    }
                }
            }
            else
            {
                Information(dis.Hint_MCUSelection);
            }
        }

        private void cb_WriteLock_CheckedChanged(object sender, EventArgs e)
        {
            // Without a part number the box is unticked again, which raises this handler once more
            // and repeats the same error.
            if (TextBox_PartNo.Text == "")
            {
                Alert(dis.ErrorInformationText + dis.SelectTargetMCUEmpty);
                cb_WriteLock.Checked = false;
                return;
            }

            Information("");
            if (cb_WriteLock.Checked == true)
            {
                // For OTP2 parts, ticking the box enables OTP lock and the configuration button.
                // Unticking changes neither setting here.
                if (OTP2_Is_CurMcuSupport())
                {
                    bOTPLockEn = true;  //add OTP2 Lock Enable.
                    btn_WriteLock.Enabled = true;
                }
                else
                {
                    // A value of 0 means no pages have been configured, so the default hint is
                    // shown. Otherwise the value is shown as lowercase hex padded to 8 digits, for
                    // example 0xff as ":0x000000ff".
                    if (WriteLockConfig == 0)
                    {
                        Information(dis.Hint_DefaultNumber);
                    }
                    else
                    {
                        if (Security_v2_Is_DisorderSupport())
                            Information(dis.Hint_Disorder + ":0x" + Convert.ToString(DisOrderConfig, 16).PadLeft(8, '0'));
                        else
                            Information(dis.Hint_WPVal + ":0x" + Convert.ToString(WriteLockConfig, 16).PadLeft(8, '0'));
                    }
                }
            }
        }




        private void checkBox_mcu_encrypt1_CheckedChanged(object sender, EventArgs e)
        {
            // The level-1 password view is refreshed on every change, before the exclusive rule
            // below is applied.
            Security_v2_Views_txtLv1PWD_update();
            if (checkBox_mcu_encrypt1.Checked)
            {
                // For the listed families the three encryption levels are exclusive, so ticking
                // one unticks the others. For other parts several levels can be ticked together.
                if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050())
                {
                    checkBox_mcu_encrypt2.Checked = false;
                    checkBox_mcu_encrypt3.Checked = false;
                }
            }
        }

        private void checkBox_mcu_encrypt2_CheckedChanged(object sender, EventArgs e)
        {
            // Same as checkBox_mcu_encrypt1_CheckedChanged with the roles of boxes 1 and 2
            // swapped.
            Security_v2_Views_txtLv1PWD_update();
            if (checkBox_mcu_encrypt2.Checked)
            {
                if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050())
                {
                    checkBox_mcu_encrypt1.Checked = false;
                    checkBox_mcu_encrypt3.Checked = false;
                }
            }
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            int keyChar = e.KeyChar;
            // Only printable ASCII from 0x20 to 0x7E and Backspace (0x08) reach the text box.
            // Marking the event handled drops the key, including Enter and Tab.
            if ((keyChar < 0x20 || keyChar > 0x7e) && e.KeyChar != 0x08)
            {
                e.Handled = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox_mcu_encrypt3_CheckedChanged(object sender, EventArgs e)
        {
            // For the listed families, ticking level 3 unticks levels 1 and 2. Unlike the other
            // two handlers, this one does not refresh the password view.
            if (Is_F002() || Is_F018() || Is_F027() || Is_L034() || Is_L045() || Is_L048() || Is_L050())
            {
                if (checkBox_mcu_encrypt3.Checked)
                {
                    checkBox_mcu_encrypt1.Checked = false;
                    checkBox_mcu_encrypt2.Checked = false;
                }
            }
        }

        private void PictureBox_TargetHexFile2_Click_1(object sender, EventArgs e)
        {

        }

        private void checkBox_user_CheckedChanged(object sender, EventArgs e)
        {
            // The program option is shown and enabled only while checkBox_user is ticked. Its
            // checked state is left as it is when hidden.
            if (checkBox_user.Checked)
            {
                checkBox_Program.Enabled = true;
                checkBox_Program.Visible = true;
            }
            else
            {
                checkBox_Program.Enabled = false;
                checkBox_Program.Visible = false;
            }
        }
    }
}
