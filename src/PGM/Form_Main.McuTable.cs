/*
 * Maps each chip-family enum value to a part-number display string, then decides which family is
 * selected by comparing the part-number text box against that string. The feature queries
 * (security v2 and v3, OTP, OTP2, PCROP, disorder) and the per-family Is_ helpers are all ORs of
 * that single comparison. The security v2 code works in two directions. Forward, it checks the
 * level-1 key typed in textBox1 and packs checkbox states and keys into two marshaled byte
 * layouts. In reverse, it reads protection settings out of the loaded target image and sets the
 * controls from them. Init_Mcu_Table must run before any query, and
 * Security_v2_Encrypt1_PrepareKeys must succeed before Security_v2_InFW_Get copies the level-1
 * key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Hex_Srec_process_N;
using System.Runtime.InteropServices;

using System.Security.Cryptography;
using System.Security.AccessControl;

using TargetFile_SegProcess;
using CPUCfg_Param;

namespace PGM
{
    public partial class Form_Main : Form
    { 

        /// <summary>
        /// Values are numbered in order from 0, so MAX ends up as 46, one past the last real
        /// family. Init_Mcu_Table registers no name for M006 or MAX, so Is_Seleted reports false
        /// for both.
        /// </summary>
        public enum E_MCU_TYPE
        {
            M001_A=0,           //L15x_128K,L15x_96K,L15x_64K   
            M001_8,             //L15x_48K,L15x_32K
            M002_A,             //L146,L140,MC146
            M002_8,             //L146,L140,MC146
            M006,               //F07Z,F07Y
            M010_E,             //M10,M45
            M010_C,             //M30
            M010_B392,          //HCWB392
            M010_D391,          //HC32D391
            M012,               //F120
            M013,               //M120
            M020,              //M20 HC32F4A0xI  HC32A4A0xI  HC32F4A2xI
            M020_L,            //M20 QFP
            M020_L2,           //M20    HC32F4A0xG
            M032_A,            //M32_A HC32A448xAxx/HC32F448xAxx
            M032_C,            //M32_C HC32A448xCxx/HC32F448xCxx
            M032_L,            //M32_L LQFP
            M032_L2,//M32_L2 BGA    
            M021_E,            //M21 HC32F472xExx /A
            M021_C,             //M21 HC32F472xCxx /A
            F002,
            M017,
            M023,
            F018_A,
            M026,
            F027_A,
            F027_8,
            L034_A,
            L034_C,
            F039_A,
            F039_C,
            M041,   //HC32F115x8
            F042_A,      //HC32F155xxAxx
            F042_C,      //HC32F155xxCxx
            F037_I,
            F037_G,
            L045,   //HC32L126  HC32L121  
            L048,   //HC32L021
            L050,   //HC32L031
            C044_A, //HC32K116xAxx
            C044_C, //HC32K118xCxx
            M056_C, //HC32M458xxCxx
            F049_A, //HC32F557/558 AxxA   
            F049_C, //HC32F557/558 CxxC
            F049_E, //HC32F557/558 Exx
            M036_A,
            MAX,
        }

        #region public val

        /// <summary>
        /// These start as one-element arrays rather than null. TargetHexData is passed by ref to
        /// file_processer when the controls are rebuilt from the target image.
        /// </summary>
        public static byte[] HexData = new byte[1];
        public static byte[] TargetHexData = new byte[1];
        public static FrameFormatStr[] HexFileRecord = new FrameFormatStr[1];

        #endregion
        #region private val
        /// <summary>
        /// Per-family lists of RemoveArea entries. The m010 list has three entries, m012 and m017
        /// have one each, and m020, m026, m032 and m021 are empty.
        /// </summary>
        private static List<RemoveArea> mcu_security_m010_ignore = new List<RemoveArea>() { new RemoveArea(1040, 16), new RemoveArea(524256, 32), new RemoveArea(51904480, 32) };
        private static List<RemoveArea> mcu_security_m020_ignore = new List<RemoveArea>() { };
        private static List<RemoveArea> mcu_security_m026_ignore = new List<RemoveArea>() { };
        private static List<RemoveArea> mcu_security_m032_ignore = new List<RemoveArea>() { };
        private static List<RemoveArea> mcu_security_m021_ignore = new List<RemoveArea>() { };
        private static List<RemoveArea> mcu_security_m012_ignore = new List<RemoveArea>() { new RemoveArea(200, 20) };
        private static List<RemoveArea> mcu_security_m017_ignore = new List<RemoveArea>() { new RemoveArea(584, 8) };


        /// <summary>
        /// Registers the part-number string that Is_Seleted compares against for each family. The
        /// match is an exact, case-sensitive comparison with TextBox_PartNo.Text, so each string
        /// must equal the text the UI puts in that box.
        /// </summary>
        public void Init_Mcu_Table()
        {
            m_dic_name.Add(E_MCU_TYPE.F002, "HC32F002");

            m_dic_name.Add(E_MCU_TYPE.M020, "HC32A4A0xI/HC32F4A0xI/HC32F4A2xI");
            m_dic_name.Add(E_MCU_TYPE.M020_L2, "HC32F4A0xG");
            m_dic_name.Add(E_MCU_TYPE.M020_L, "HC32F467xG");
            m_dic_name.Add(E_MCU_TYPE.M032_A, "HC32F448xAxx/HC32A448xAxx");
            m_dic_name.Add(E_MCU_TYPE.M032_C, "HC32F448xCxx/HC32A448xCxx");
            m_dic_name.Add(E_MCU_TYPE.M032_L, "HC32M441xAxx/HC32A441xAxx");
            m_dic_name.Add(E_MCU_TYPE.M032_L2, "HC32M441xCxx/HC32A441xCxx");
            m_dic_name.Add(E_MCU_TYPE.M021_C, "HC32F472xCxx/HC32A472xCxx");
            m_dic_name.Add(E_MCU_TYPE.M021_E, "HC32F472xExx/HC32A472xExx");
            m_dic_name.Add(E_MCU_TYPE.M010_E, "HC32A460xExx/HC32F460xExx/HC32F45xExx");
            m_dic_name.Add(E_MCU_TYPE.M010_C, "HC32F460xCxx");
            m_dic_name.Add(E_MCU_TYPE.M010_B392, "HCWB392");
            m_dic_name.Add(E_MCU_TYPE.M010_D391, "HC32D391");
            m_dic_name.Add(E_MCU_TYPE.M012, "HC32F120");
            m_dic_name.Add(E_MCU_TYPE.M013, "HC32M120");
            m_dic_name.Add(E_MCU_TYPE.M001_A, "HC32L15xxA");
            m_dic_name.Add(E_MCU_TYPE.M001_8, "HC32L15xx8");
            m_dic_name.Add(E_MCU_TYPE.M002_A, "HC32F146xA/HC32M140xA");
            m_dic_name.Add(E_MCU_TYPE.M002_8, "HC32F146x8/HC32M140x8");
            m_dic_name.Add(E_MCU_TYPE.M017, "HC32M423");
            m_dic_name.Add(E_MCU_TYPE.M023, "HC32F160");
            m_dic_name.Add(E_MCU_TYPE.F018_A, "HC32F420xAxx");
            m_dic_name.Add(E_MCU_TYPE.M026, "HC32F165");
            m_dic_name.Add(E_MCU_TYPE.F027_A, "HC32F052xAxx/HC32A052xAxx");
            m_dic_name.Add(E_MCU_TYPE.F027_8, "HC32F052x8xx");
            m_dic_name.Add(E_MCU_TYPE.L034_A, "HC32L18xxAxx/HC32L16xxAxx");
            m_dic_name.Add(E_MCU_TYPE.L034_C, "HC32L18xxCxx/HC32L16xxCxx");
            m_dic_name.Add(E_MCU_TYPE.F039_A, "HC32F334xx8xx");
            m_dic_name.Add(E_MCU_TYPE.F039_C, "HC32F334xxAxx");
            m_dic_name.Add(E_MCU_TYPE.M041, "HC32F115x8");
            m_dic_name.Add(E_MCU_TYPE.F042_A, "HC32F155xxAxx");
            m_dic_name.Add(E_MCU_TYPE.F042_C, "HC32F155xxCxx");
            m_dic_name.Add(E_MCU_TYPE.F037_I, "HC32F4A8xIxx/HC32A4A8xIxx");
            m_dic_name.Add(E_MCU_TYPE.F037_G, "HC32F4A8xGxx");
            m_dic_name.Add(E_MCU_TYPE.L045, "HC32L121xAxx/HC32L126xAxx");
            m_dic_name.Add(E_MCU_TYPE.L048, "HC32L021x8xx");
            m_dic_name.Add(E_MCU_TYPE.L050, "HC32L031x8xx");
            m_dic_name.Add(E_MCU_TYPE.C044_A, "HC32K116xAxx");
            m_dic_name.Add(E_MCU_TYPE.C044_C, "HC32K118xCxx");
            m_dic_name.Add(E_MCU_TYPE.M056_C, "HC32M458xxCxx");
            m_dic_name.Add(E_MCU_TYPE.F049_A, "HC32F558xxAxx");
            m_dic_name.Add(E_MCU_TYPE.F049_C, "HC32F558xxCxx");
            m_dic_name.Add(E_MCU_TYPE.F049_E, "HC32F558xxExx");
            m_dic_name.Add(E_MCU_TYPE.M036_A, "HC32M413xAxx");

        }

        /// <summary>
        /// Returns false for any type with no registered name. Otherwise it returns true only when
        /// the text box holds exactly that type's string. For example, with the M010_C string in
        /// the box, Is_Seleted(M010_C) and Is_F010() are true, while Is_Seleted(M010_E) is false.
        /// </summary>
        public bool Is_Seleted(E_MCU_TYPE type)
        {
            if (!m_dic_name.ContainsKey(type))
                return false;

            for (int i = 0; i < m_dic_name.Count; i++)
            {
                if (TextBox_PartNo.Text.Equals(m_dic_name[type]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True for the M010, M020, M032, M021, M012, M013, M017, M023, M026, M041, F039, F042,
        /// F037, C044, M056, F049 and M036 entries. F002, F018, F027, L034, L045, L048, L050, M001,
        /// M002 and M006 are not included.
        /// </summary>
        public bool Security_V2_Is_CurMcuSupport()
        {
            if (Is_Seleted(E_MCU_TYPE.M010_E) ||
                Is_Seleted(E_MCU_TYPE.M010_C) ||
                Is_Seleted(E_MCU_TYPE.M020) ||
                Is_Seleted(E_MCU_TYPE.M020_L) ||
                Is_Seleted(E_MCU_TYPE.M020_L2) ||
                Is_Seleted(E_MCU_TYPE.M032_A) ||
                Is_Seleted(E_MCU_TYPE.M032_C) ||
                Is_Seleted(E_MCU_TYPE.M032_L) ||
                Is_Seleted(E_MCU_TYPE.M032_L2) ||
                Is_Seleted(E_MCU_TYPE.M021_E) ||
                Is_Seleted(E_MCU_TYPE.M021_C) ||


                Is_Seleted(E_MCU_TYPE.M010_B392) ||
                Is_Seleted(E_MCU_TYPE.M010_D391) ||
                Is_Seleted(E_MCU_TYPE.M012) ||
                Is_Seleted(E_MCU_TYPE.M041) ||
                Is_Seleted(E_MCU_TYPE.M013) ||
                Is_Seleted(E_MCU_TYPE.M017) ||
                Is_Seleted(E_MCU_TYPE.M023) ||
                Is_Seleted(E_MCU_TYPE.M026) ||
                Is_Seleted(E_MCU_TYPE.F039_A) ||
                Is_Seleted(E_MCU_TYPE.F039_C) ||
                Is_Seleted(E_MCU_TYPE.F042_A) ||
                Is_Seleted(E_MCU_TYPE.F042_C) ||
                Is_Seleted(E_MCU_TYPE.F037_I) || Is_Seleted(E_MCU_TYPE.F037_G) ||
                Is_Seleted(E_MCU_TYPE.C044_A) || Is_Seleted(E_MCU_TYPE.C044_C) ||
                Is_Seleted(E_MCU_TYPE.M056_C) ||
                Is_Seleted(E_MCU_TYPE.F049_A) || Is_Seleted(E_MCU_TYPE.F049_C) || Is_Seleted(E_MCU_TYPE.F049_E) ||
                Is_Seleted(E_MCU_TYPE.M036_A)
              )
                return true;

            return false;
        }

        /// <summary>
        /// Each Is_ helper below groups the size or package variants of one family, so callers need
        /// not list every enum member.
        /// </summary>
        public bool Is_F002()
        {
            return Is_Seleted(E_MCU_TYPE.F002);
        }

        public bool Is_F018()
        {
            return Is_Seleted(E_MCU_TYPE.F018_A);
        }

        public bool Is_F027()
        {
            return Is_Seleted(E_MCU_TYPE.F027_8) || Is_Seleted(E_MCU_TYPE.F027_A);
        }
        public bool Is_L034()
        {
            return Is_Seleted(E_MCU_TYPE.L034_A) || Is_Seleted(E_MCU_TYPE.L034_C);
        }
        public bool Is_L045()
        {
            return Is_Seleted(E_MCU_TYPE.L045);
        }
        public bool Is_L048()
        {
            return Is_Seleted(E_MCU_TYPE.L048);
        }
        public bool Is_L050()
        {
            return Is_Seleted(E_MCU_TYPE.L050);
        }
        public bool Is_C044()
        {
            return Is_Seleted(E_MCU_TYPE.C044_A) || Is_Seleted(E_MCU_TYPE.C044_C);
        }

        public bool Is_F010()
        {
            return Is_Seleted(E_MCU_TYPE.M010_E) ||
                Is_Seleted(E_MCU_TYPE.M010_C) ||
                Is_Seleted(E_MCU_TYPE.M010_B392) ||
                Is_Seleted(E_MCU_TYPE.M010_D391);
        }

        public bool Is_F020()
        {
            return Is_Seleted(E_MCU_TYPE.M020) ||
                Is_Seleted(E_MCU_TYPE.M020_L) ||
                Is_Seleted(E_MCU_TYPE.M020_L2);
        }

        public bool Is_F037()
        {
            return Is_Seleted(E_MCU_TYPE.F037_G) || Is_Seleted(E_MCU_TYPE.F037_I);
        }

        public bool Is_F049()
        {
            return Is_Seleted(E_MCU_TYPE.F049_A) || Is_Seleted(E_MCU_TYPE.F049_C) || Is_Seleted(E_MCU_TYPE.F049_E);
        }

        public bool Is_M036()
        {
            return Is_Seleted(E_MCU_TYPE.M036_A);
        }

        /// <summary>
        /// Only the A and C variants count here. The L and L2 variants of the same family are not
        /// included.
        /// </summary>
        public bool Is_F032()
        {
            return Is_Seleted(E_MCU_TYPE.M032_A) || Is_Seleted(E_MCU_TYPE.M032_C);
        }

        public bool Is_M056()
        {
            return Is_Seleted(E_MCU_TYPE.M056_C);
        }

        /// <summary>
        /// The F049_E case sits in its own else-if branch, but the result is the same as if it were
        /// part of the main OR. The M010 family is not in this set.
        /// </summary>
        public bool OTP_Is_CurMcuSupport()
        {
            if (Is_Seleted(E_MCU_TYPE.M020) ||
                Is_Seleted(E_MCU_TYPE.M020_L) ||
                Is_Seleted(E_MCU_TYPE.M020_L2) ||
                Is_Seleted(E_MCU_TYPE.M032_A) ||
                Is_Seleted(E_MCU_TYPE.M032_C) ||
                Is_Seleted(E_MCU_TYPE.M032_L) ||
                Is_Seleted(E_MCU_TYPE.M032_L2) ||
                Is_Seleted(E_MCU_TYPE.M021_E) ||
                Is_Seleted(E_MCU_TYPE.M021_C) ||
                Is_Seleted(E_MCU_TYPE.F039_A) ||
                Is_Seleted(E_MCU_TYPE.F039_C) ||
                Is_Seleted(E_MCU_TYPE.F037_G) || Is_Seleted(E_MCU_TYPE.F037_I) ||
                Is_Seleted(E_MCU_TYPE.F049_A) || Is_Seleted(E_MCU_TYPE.F049_C)
             )
                return true;

            else if (Is_Seleted(E_MCU_TYPE.F049_E))
                return true;


            return false;
        }

        /// <summary>
        /// Narrower than OTP_Is_CurMcuSupport: only the three M020 variants qualify.
        /// </summary>
        public bool OTP2_Is_CurMcuSupport()
        {
            if (Is_Seleted(E_MCU_TYPE.M020) ||
                Is_Seleted(E_MCU_TYPE.M020_L)
              )
                return true;
            else
                if (Is_Seleted(E_MCU_TYPE.M020_L2))
                return true;

            return false;
        }

        /// <summary>
        /// Only the L050 and M056_C entries report PCROP support.
        /// </summary>
        public bool PCROP_Is_CurMcuSupport()
        {
            if (Is_Seleted(E_MCU_TYPE.L050) || Is_Seleted(E_MCU_TYPE.M056_C))
                return true;
            return false;
        }


        /// <summary>
        /// Unlike the v2 list, this set includes F002, F018, F027, L034, L045, L048 and L050. It
        /// excludes the M010 family and M012, M013, M017, M023, M026 and M041.
        /// </summary>
        public bool Security_V3_Is_CurMcuSupport()
        {
            if (Is_Seleted(E_MCU_TYPE.M020) ||
                Is_Seleted(E_MCU_TYPE.M020_L) ||
                Is_Seleted(E_MCU_TYPE.M020_L2) ||
                Is_Seleted(E_MCU_TYPE.M032_A) ||
                Is_Seleted(E_MCU_TYPE.M032_L) ||
                Is_Seleted(E_MCU_TYPE.M032_L2) ||
                Is_Seleted(E_MCU_TYPE.M032_C) ||
                Is_Seleted(E_MCU_TYPE.F002) ||
                Is_Seleted(E_MCU_TYPE.M021_E) ||
                Is_Seleted(E_MCU_TYPE.M021_C) ||
                Is_Seleted(E_MCU_TYPE.F018_A) ||
                Is_Seleted(E_MCU_TYPE.F027_A) || Is_Seleted(E_MCU_TYPE.F027_8) ||
                Is_Seleted(E_MCU_TYPE.L034_A) || Is_Seleted(E_MCU_TYPE.L034_C) ||
                Is_Seleted(E_MCU_TYPE.F039_A) ||
                Is_Seleted(E_MCU_TYPE.F039_C) ||
                Is_Seleted(E_MCU_TYPE.F037_I) || Is_Seleted(E_MCU_TYPE.F037_G) ||
                Is_Seleted(E_MCU_TYPE.L045) || Is_Seleted(E_MCU_TYPE.L048) || Is_Seleted(E_MCU_TYPE.L050) ||
                Is_Seleted(E_MCU_TYPE.C044_A) || Is_Seleted(E_MCU_TYPE.C044_C) ||
                Is_Seleted(E_MCU_TYPE.F049_A) || Is_Seleted(E_MCU_TYPE.F049_C)
             )
                return true;
            else if (Is_Seleted(E_MCU_TYPE.F049_E))
                return true;
            return false;
        }




        /// <summary>
        /// Disorder support is limited to the four M010 variants. B392 is tested separately, but
        /// the result is the same as if it were in the first condition.
        /// </summary>
        public bool Security_v2_Is_DisorderSupport()
        {

            if (Is_Seleted(E_MCU_TYPE.M010_E) ||
                Is_Seleted(E_MCU_TYPE.M010_C) ||
                Is_Seleted(E_MCU_TYPE.M010_D391)
            )
                return true;

            if (Is_Seleted(E_MCU_TYPE.M010_B392))
                return true;


            return false;
        }

        // UI

        public void Security_v2_Views_txtLv1PWD_update()
        {

            // textBox1 holds the level-1 key, so it is editable only while level-1 encryption is
            // checked.
            if (checkBox_mcu_encrypt1.Checked)
            {
                textBox1.Enabled = true;
            }
            else
            {
                textBox1.Enabled = false;

            }
        }

        /// <summary>
        /// Checks the level-1 key and packs it into M010KeysValue. Returns 16 on success and -1
        /// after showing an alert on any error.
        /// </summary>
        private int Security_v2_Encrypt1_PrepareKeys()
        {

            // An empty key is rejected before any buffer is built, so M010KeysValue keeps its
            // previous contents.
            if (textBox1.Text == "")
            {
                textBox1.Focus();
                Alert(dis.ParameterErr + dis.KeysEmpty);
                return -1;
            }

            this.cha = textBox1.Text.ToCharArray();
            for (int j = 0; j < this.cha.Length; j++)
            {
                // Accepts only codes 32 through 127, so control characters and all non-ASCII text
                // are refused. Code 127 passes because the test is a strict greater-than. On
                // rejection the box is cleared so the user must retype the whole key.
                if (this.cha[j] < ' ' || this.cha[j] > 127)
                {
                    textBox1.Text = "";
                    textBox1.Focus();
                    Alert(dis.ParameterErr + dis.Hint_ValidKey);
                    return -1;
                }
            }


            try
            {
                // The key is copied into a fresh 16-byte buffer whose unused tail stays zero. For
                // example, "abc" becomes 0x61 0x62 0x63 followed by 13 zero bytes.
                byte[] asciiBytes = Encoding.ASCII.GetBytes(textBox1.Text);
                M010KeysValue = new byte[16];
                // A key longer than 16 characters makes Array.Copy throw, and the catch turns that
                // into an alert. M010KeysValue has already been replaced by the new all-zero
                // 16-byte array at that point.
                Array.Copy(asciiBytes, 0, M010KeysValue, 0, asciiBytes.Length);
            }
            catch
            {
                Alert(dis.ParameterErr + dis.Error_KeyErr);
                textBox1.Focus();
                return -1;
            }

            // Always 16 on success, because the buffer size is fixed regardless of the key length.
            return M010KeysValue.Length;
        }


        #endregion
        #region M010 isp block
        /// <summary>
        /// Five one-byte flags marshaled in declaration order, so Marshal.SizeOf gives 5. Each flag
        /// is 0 or 1 as set by Security_v2_InConfig_Get.
        /// </summary>
        private struct Security_v2_InConfig
        {
            public byte bFileAESEncrypt;
            public byte bMCUEncrypt;
            public byte bMCUEncryptLv1;
            public byte bMCUEncryptLv2;
            public byte bDisorder;
        };

        /// <summary>
        /// Sequential layout with the default Ansi char set, so each char array element marshals as
        /// one byte. That gives 16 key bytes, a 4-byte Count at offset 16, 12 level-1 key bytes at
        /// offset 20 and a 4-byte EncryptDisorderArea at offset 32, for 36 bytes in total.
        /// </summary>
        private struct Security_v2_InFW
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public char[] strAESKeys;

            public UInt32 Count;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public char[] strMCUEncryptLv1Keys;     //写加密级别1密钥（不足12位补0）

            public UInt32 EncryptDisorderArea;
        };


        /// <summary>
        /// The length comes from the marshaled layout rather than the managed size, so it matches
        /// the byte array produced by Security_v2_InFW_Get.
        /// </summary>
        private int Security_v2_InFW_GetLen()
        {
            return Marshal.SizeOf(typeof(Security_v2_InFW));
        }


        /// <summary>
        /// Builds the firmware parameter block from the current checkbox states. Each option left
        /// unchecked leaves its field at its default value.
        /// </summary>
        private byte[] Security_v2_InFW_Get()
        {

            Security_v2_InFW stru = new Security_v2_InFW();
            int len = Security_v2_InFW_GetLen();

            if (CheckBox_Encryption.Checked)
            {
                stru.strAESKeys = new char[16];
                // Copies exactly 16 entries, so KeysValue must already hold at least 16 values
                // whenever file encryption is checked.
                Array.Copy(KeysValue, stru.strAESKeys, 16);
            }

            if (checkBox_mcu_encrypt1.Checked)
            {
                stru.strMCUEncryptLv1Keys = new char[12];
                // Only the first 12 of the 16 prepared key bytes reach the block, so characters 13
                // to 16 of a longer key are dropped. A key of 12 characters or fewer carries its
                // zero padding from PrepareKeys.
                Array.Copy(M010KeysValue, stru.strMCUEncryptLv1Keys, 12);
            }




            if (cb_WriteLock.Checked)
            {
                // DisOrderConfig is the value read back from the target image, or whatever was set
                // before.
                stru.EncryptDisorderArea = DisOrderConfig;
            }

            if (CheckBox_Counts.Checked)
            {
                // Parsed as base-10. Text that is not a valid unsigned 32-bit number makes
                // Convert.ToUInt32 throw here, and the exception is not caught in this method.
                stru.Count = Convert.ToUInt32(TextBox_Counts.Text, 10);
            }

            // Marshals the struct into unmanaged memory, copies it back as a managed byte array,
            // then frees the buffer. Passing false to StructureToPtr is correct here because the
            // freshly allocated buffer holds no earlier structure to release.
            IntPtr buffer = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(stru, buffer, false);
            byte[] bytes = new byte[len];
            Marshal.Copy(buffer, bytes, 0, len);
            Marshal.FreeHGlobal(buffer);

            return bytes;
        }

        private UInt32 Security_v2_InConfig_GetLen()
        {
            return (UInt32)Marshal.SizeOf(typeof(Security_v2_InConfig));
        }

        /// <summary>
        /// Does nothing unless the part number has an entry in mcu_security_dictionary. Otherwise
        /// it sets the level-1, level-2 and disorder controls from the patterns found in
        /// TargetHexData across segsInfo.
        /// </summary>
        private void Security_v2_UpdateViews_By_TargetFile()
        {
            if (!mcu_security_dictionary.ContainsKey(this.TextBox_PartNo.Text))
                return;

            MCU_Security_Params mcu_security_params = mcu_security_dictionary[this.TextBox_PartNo.Text];

            //Read
            this.checkBox_mcu_encrypt1.Checked = file_processer.CompareData(mcu_security_params.ReadProtectLv1, ref TargetHexData, segsInfo);

            // When the level-1 pattern is present, the stored key is read back, decoded with
            // Encoding.Default into textBox1, and passed through PrepareKeys. That keeps
            // M010KeysValue consistent with the text box, or clears the box and alerts if the
            // bytes fail the character check.
            if (checkBox_mcu_encrypt1.Checked)
            {
                byte[] arr = file_processer.ReadData(mcu_security_params.Encrypt, ref TargetHexData, segsInfo);
                if (arr != null)
                {
                    this.textBox1.Text = System.Text.Encoding.Default.GetString(arr);
                    this.Security_v2_Encrypt1_PrepareKeys();
                }
            }


            this.checkBox_mcu_encrypt2.Checked = file_processer.CompareData(mcu_security_params.ReadProtectLv2, ref TargetHexData, segsInfo);

            // The checkbox is cleared first and then set to the final disorder result at the end
            // of the method.
            this.cb_WriteLock.Checked = false;
            //Disorder
            bool flag_disorder = file_processer.CompareData(mcu_security_params.Disorder, ref TargetHexData, segsInfo);
            if (flag_disorder)
            {
                byte[] read_data = file_processer.ReadData(mcu_security_params.DisorderArea, ref TargetHexData, segsInfo);
                if (read_data != null)
                {
                    // Only the first two bytes are used, in the machine's byte order through
                    // BitConverter. On a little-endian host, 0x03 0x00 gives 3. If no area data is
                    // read, DisOrderConfig keeps its earlier value.
                    this.DisOrderConfig = BitConverter.ToUInt16(read_data, 0);
                }
            }
            this.cb_WriteLock.Checked = flag_disorder;
        }

        /// <summary>
        /// Turns each relevant checkbox into a 0 or 1 flag in the five-byte config block, packed
        /// the same way as the firmware block.
        /// </summary>
        private byte[] Security_v2_InConfig_Get()
        {


            Security_v2_InConfig stru = new Security_v2_InConfig();
            int len = Marshal.SizeOf(stru);

            if (CheckBox_Encryption.Checked)
            {
                stru.bFileAESEncrypt = 1;
            }

            if (CheckBox_MCUEncryption.Checked)
            {
                stru.bMCUEncrypt = 1;
            }

            if (checkBox_mcu_encrypt1.Checked)
            {
                stru.bMCUEncryptLv1 = 1;
            }
            if (checkBox_mcu_encrypt2.Checked)
            {
                stru.bMCUEncryptLv2 = 1;
            }
            // Both checkBox_mcu_encrypt3 and cb_WriteLock set the same bDisorder flag, so either
            // one being checked is enough.
            if (checkBox_mcu_encrypt3.Checked)
            {
                stru.bDisorder = 1;
            }

            if (cb_WriteLock.Checked)
            {
                stru.bDisorder = 1;
            }


            // Same marshal-copy-free sequence as Security_v2_InFW_Get, producing exactly
            // Marshal.SizeOf(stru) bytes, which is 5.
            IntPtr buffer = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(stru, buffer, false);
            byte[] bytes = new byte[len];
            Marshal.Copy(buffer, bytes, 0, len);
            Marshal.FreeHGlobal(buffer);

            return bytes;
        }
    }
        #endregion
}
