/*
 * Handles target-file selection and input checks for the main form. The two picture-box click
 * handlers open a file dialog and show the chosen path. They warn when the file name is too long,
 * set the format from the dialog's filter index, parse the file through GetHexFile_TO_SEGS, and
 * refresh the security views when the parse succeeds. The BtnOK_Is_* checks decide whether the OK
 * action may proceed given the encryption and disorder settings. The scroll-number helpers parse
 * three customized values and check the address for alignment, flash range, overlap with code
 * segments and overlap with ignore areas. segsInfo is shared state whose flashAddr, Len, Offset
 * and CheckSum lists are read by the same index.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NS_Config;
using System.Xml.Linq;
using System.Drawing.Drawing2D;
using PGM;
using System.Management;

namespace PGM
{
    public partial class Form_Main : Form
    {
        private void PictureBox_TargetHexFile_Click(object sender, EventArgs e)
        {
            // The filter order fixes the FilterIndex values read below: 1 is hex, 2 is srec, 3 is
            // bin.
            OpenFileDialog.Filter = "Hex(*.hex)|*.hex|Srec(*.srec)|*.srec|Bin(*.bin)|*.bin";
            OpenFileDialog.FileName = "";
            DialogResult result = OpenFileDialog.ShowDialog();
            byte status;

            if (result == DialogResult.OK)
            {
                if (OpenFileDialog.FileName == string.Empty)
                {
                    return;
                }

                TextBox_TargetHexFile.Text = OpenFileDialog.FileName;
                string filename = Path.GetFileName(TextBox_TargetHexFile.Text);
                // A name that is too long only raises an alert; the method goes on to parse the
                // file.
                if (filename.Length >= FileLengthLimit)
                {
                    Alert(dis.Error_FileNameLength);
                }
                else
                {
                    Information("");
                }
            }

            // FileName was cleared before ShowDialog, so an empty name here means nothing was
            // chosen; this stops the cancel path, which skips the block above.
            if (OpenFileDialog.FileName == string.Empty)
            {
                return;
            }

            // A FilterIndex outside 1 to 3 leaves hexformat at its previous value.
            if (OpenFileDialog.FilterIndex == 1)
            {
                hexformat = "hex";
            }
            else if (OpenFileDialog.FilterIndex == 2)
            {
                hexformat = "srec";
            }
            else if (OpenFileDialog.FilterIndex == 3)
            {
                hexformat = "bin";
            }

            // A status of 1 marks a format error; any other status counts as success and refreshes
            // the security views.
            status = GetHexFile_TO_SEGS(TextBox_TargetHexFile.Text, 0, 0, hexformat);
            if (status == 1) //hex格式错误
            {
                Alert(dis.FileFormatError);
                TextBox_TargetHexFile.Focus();
            }
            else
            {
                Security_v2_UpdateViews_By_TargetFile();
            }
        }

        private void PictureBox_TargetHexFile2_Click(object sender, EventArgs e)
        {
            OpenFileDialog.Filter = "Bin(*.bin)|*.bin";
            OpenFileDialog.FileName = "";
            DialogResult result = OpenFileDialog.ShowDialog();
            byte status;

            if (result == DialogResult.OK)
            {
                if (OpenFileDialog.FileName == string.Empty)
                {
                    return;
                }

                TextBox_TargetHexFile2.Text = OpenFileDialog.FileName;
                string filename = Path.GetFileName(TextBox_TargetHexFile2.Text);
                if (filename.Length >= FileLengthLimit)
                {
                    Alert(dis.Error_FileNameLength);
                }
                else
                {
                    Information("");
                }
            }

            if (OpenFileDialog.FileName == string.Empty)
            {
                return;
            }

            // This dialog has a single filter, so index 1 is the bin case; the alert in the else
            // branch does not return, and the parse below still runs with the current hexformat2.
            if (OpenFileDialog.FilterIndex == 1)
            {
                hexformat2 = "bin";
            }
            else
            {
                Alert(dis.Error_InvalidFileName);
            }

            status = GetHexFile_TO_SEGS(TextBox_TargetHexFile2.Text, 0, 0, hexformat2);
            if (status == 1) //hex格式错误
            {
                Alert(dis.FileFormatError);
                TextBox_TargetHexFile2.Focus();
            }
            else
            {
                Security_v2_UpdateViews_By_TargetFile();
            }
        }
        /// <summary>
        /// Returns false only when level-1 encryption is checked, the MCU supports security v2, and
        /// key preparation returns a negative value; every other combination passes.
        /// </summary>
        public bool BtnOK_Is_EncryptLv1ParamOK()
        {
            if (this.checkBox_mcu_encrypt1.Checked)
            {
                if (Security_V2_Is_CurMcuSupport())
                {
                    if (Security_v2_Encrypt1_PrepareKeys() < 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// When the write lock is checked and disorder is supported, at least one of the two
        /// encryption boxes must also be checked.
        /// </summary>
        public bool BtnOK_Is_DisorderParamOK()
        {
            if (this.cb_WriteLock.Checked)
            {
                if (Security_v2_Is_DisorderSupport())
                {
                    if (!checkBox_mcu_encrypt1.Checked && !this.checkBox_mcu_encrypt2.Checked)
                    {
                        Alert(dis.ParameterErr + dis.Error_DISOrderErr);
                        return false;
                    }
                }
            }
            return true;
        }

        private bool is_exceed_flash_area(ushort index)
        {
            int seg_count = this.segsInfo.flashAddr.Count();

            // The parts listed in these branches skip the bounds test and always report no
            // overflow.
            if (this.Is_F002() || this.Is_F027() || this.Is_L034() || this.Is_L045() || this.Is_L048() || this.Is_L050() || Is_C044() || this.Is_M056())
            {
                return false;
            }
            else if (Is_F018())
            {
                return false;
            }
            else if (this.Is_F010() || this.Is_F020() || this.Is_F032() || this.Is_F037() || this.Is_F049() || this.Is_M036())
            {
                return false;
            }

            for (int i = 0; i < seg_count; i++)
            {
                // A segment overflows when its end (start plus length) passes the flash base plus
                // page size times page count for part index. Example: base 0x08000000, 512-byte
                // pages, 64 pages gives an end of 0x08008000; a segment at 0x08007F00 of length
                // 0x200 ends at 0x08008100, so this returns true.
                if (this.segsInfo.flashAddr[i] + this.segsInfo.Len[i] > this.s.FlashAddress[index] + this.s.PageSize[index] * this.s.PageCount[index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 合法性检查，检查滚动参数地址是否越界
        /// </summary>
        private bool scrollnumber_is_outof_flasharea(uint addr)
        {
            // The label text holds the range start as 10 characters, then one separator character,
            // then the inclusive end as 10 characters.
            string area_from = this.Label_Table_FlashValue.Text.Substring(0, 10);
            string area_end = this.Label_Table_FlashValue.Text.Substring(11, 10);

            // Returns true when addr lies inside the range with room for 4 bytes. Example: with a
            // range of 0x08000000 to 0x0800FFFF, the highest accepted address is 0x0800FFFC.
            if (addr >= Convert.ToInt32(area_from, 16) && addr <= (Convert.ToInt32(area_end, 16) + 1 - 4))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 滚动参数地址与代码区有重叠
        /// </summary>
        private bool scrollnumber_is_addr_overlap(uint addr)
        {
            for (int i = 0; i < this.segsInfo.flashAddr.Count; i++)
            {
                // Each segment covers the half-open interval from its start up to start plus Len.
                if ((addr >= this.segsInfo.flashAddr[i]) && (addr < (this.segsInfo.flashAddr[i] + this.segsInfo.Len[i])))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 要求滚动区参数地址必须要字对齐
        /// </summary>
        private bool scrollnumber_check_address_word_align(uint[] sn_params)
        {
            // Parts missing from the dictionary pass. Only the address, sn_params[0], is tested.
            if (this.mcu_align_type.ContainsKey(this.TextBox_PartNo.Text))
            {
                if ((this.mcu_align_type[this.TextBox_PartNo.Text] == TargetFile_SegProcess.E_WriteALignType.E_ALIGN_4_BYTES) && ((sn_params[0] % 4) != 0)) //4字节对齐
                {
                    return false;
                }
                if ((this.mcu_align_type[this.TextBox_PartNo.Text] == TargetFile_SegProcess.E_WriteALignType.E_ALIGN_16_BYTES) && ((sn_params[0] % 16) != 0)) //16字节对齐
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 添加滚动区参数地址的 擦除信息，用于Merge
        /// </summary>
        private void scrollnumber_add_page_erase_info(uint[] sn_params)
        {
            //手动添加的
            //flashAddr 打断一定要进行字对齐！
            this.segsInfo.flashAddr.Add(sn_params[0]);
            // Offset and CheckSum get 0xFFFFFFFF so that all four lists keep equal lengths for the
            // shared index.
            this.segsInfo.Len.Add(4);
            this.segsInfo.Offset.Add(0xFFFFFFFF);
            this.segsInfo.CheckSum.Add(0xFFFFFFFF);
        }

        private bool scrollnumber_init_params(ref uint[] sn_params)
        {
            // A fresh three-element array is assigned before any check, so the caller receives it
            // even when a check fails.
            sn_params = new uint[3];
            if (customizedValues.Count() != 3)
            {
                Alert(dis.Error_Customized);
                return false;
            }

            if (!ProcessResult)
            {
                Alert(dis.Error_Customized);
                return false;
            }

            // The decimal pattern is tried first, so "10" parses as ten, not 0x10; only values
            // that contain hex letters reach the base-16 branch.
            for (int i = 1; i <= customizedValues.Count(); i++)
            {
                if (Regex.IsMatch(customizedValues[i - 1], @"^-?\d+$"))
                {
                    sn_params[i - 1] = Convert.ToUInt32(this.customizedValues[i - 1]);  //string 转 uint
                }
                else if (Regex.IsMatch(customizedValues[i - 1], @"[A-Fa-f0-9]+$"))
                {
                    sn_params[i - 1] = Convert.ToUInt32(this.customizedValues[i - 1], 16);
                }
                else
                {
                    sn_params[i - 1] = Convert.ToUInt32(customizedValues[i - 1]);
                }
            }

            // The checks run in this order: alignment, flash range, overlap with code (a warning
            // only), then overlap with ignore areas.
            if (!this.scrollnumber_check_address_word_align(sn_params))
            {
                Alert(this.TextBox_PartNo.Text + "Scrolling address requires word alignment");
                return false;
            }

            if (!this.scrollnumber_is_outof_flasharea(sn_params[0]))
            {
                Alert("The roll code address is not within the flash range");
                return false;
            }

            if (this.scrollnumber_is_addr_overlap(sn_params[0]))
            {
                // Overlap with the code segments only shows a warning; validation continues.
                MessageBox.Show("The roll code address overlaps with the code address. Please confirm that the roll code address has been reserved！", this.dis.WarningInformationText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //检查代码打断区与滚动区是否重叠
            if (this.mcu_security_flash_ignore_dictionary.ContainsKey(this.TextBox_PartNo.Text))
            {
                uint hs1, he1;
                uint hs2 = sn_params[0];
                // BitConverter.GetBytes of a uint yields 4 bytes, so he2 is the inclusive last
                // byte. Example: hs2 0x08001000 gives he2 0x08001003.
                uint he2 = hs2 + (uint)BitConverter.GetBytes(sn_params[1]).Length - 1;

                for (int i = 0; i < this.mcu_security_flash_ignore_dictionary[this.TextBox_PartNo.Text].Count; i++)
                {
                    hs1 = this.mcu_security_flash_ignore_dictionary[this.TextBox_PartNo.Text][i].flashAddr;
                    // he1 is start plus Len, one past the area's last byte, while he2 above is
                    // inclusive.
                    he1 = this.mcu_security_flash_ignore_dictionary[this.TextBox_PartNo.Text][i].flashAddr + this.mcu_security_flash_ignore_dictionary[this.TextBox_PartNo.Text][i].Len;
                    // Overlap is reported on equal endpoints, on a span that straddles either
                    // boundary, or on a span strictly inside the area. Example: an area at
                    // 0x08002000 with Len 0x100 gives 0x08002000 to 0x08002100; address 0x08002010
                    // (end 0x08002013) lies inside and is rejected.
                    if (hs2 == hs1 || (hs2 == he1) || he2 == hs1 || he2 == he1
                    || (hs2 < hs1 && he2 > hs1) || (hs2 < he1 && he2 > he1) || (hs2 > hs1 && he2 < he1))
                    {
                        Alert("(0x" + hs1.ToString("X") + "~0x" + he1.ToString("X") + ") overlap！");
                        return false;
                    }

                }
            }
            return true;
        }
    }
}
