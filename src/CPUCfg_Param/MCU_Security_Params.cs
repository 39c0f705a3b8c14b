using TargetFile_SegProcess;

/* Where a part family's target image holds its security settings */
namespace CPUCfg_Param
{
    /// <summary>
    /// Read protect level 1 and 2 and disorder are on when the image holds the marker word at
    /// their address; Encrypt is the level 1 key text and DisorderArea the disorder area word.
    /// A null entry is a setting the family does not have. Each address lies in the family's
    /// ignore list in Form_Main, so the settings are written to the configuration, not the flash.
    /// </summary>
    public abstract class MCU_Security_Params
    {
        protected static readonly byte[] Marker = { 0x5A, 0xA5, 0x5A, 0xA5 };
        public CompareParam ReadProtectLv1;
        public CompareParam ReadProtectLv2;
        public CompareParam Disorder;
        public ReadParam Encrypt;
        public ReadParam DisorderArea;
    }

    /// <summary>
    /// M010 family: level 1 marker and key at 0x7FFE0, level 2 marker at 0x0317FFE0, disorder
    /// marker and area at 0x410.
    /// </summary>
    public class Security_Param_010 : MCU_Security_Params
    {
        public Security_Param_010()
        {
            ReadProtectLv1 = new CompareParam(0x0007FFE0, Marker);
            Encrypt = new ReadParam(0x0007FFE4, 12);
            ReadProtectLv2 = new CompareParam(0x0317FFE0, Marker);
            Disorder = new CompareParam(0x00000410, Marker);
            DisorderArea = new ReadParam(0x00000414, 4);
        }
    }

    /// <summary>
    /// M012 family: level 1 marker, level 1 key and level 2 marker in the 20 bytes at 0xC8.
    /// </summary>
    public class Security_Param_012 : MCU_Security_Params
    {
        public Security_Param_012()
        {
            ReadProtectLv1 = new CompareParam(0x000000C8, Marker);
            Encrypt = new ReadParam(0x000000CC, 12);
            ReadProtectLv2 = new CompareParam(0x000000D8, Marker);
        }
    }

    /// <summary>
    /// M017 family: level 1 and level 2 markers in the 8 bytes at 0x248; it has no key.
    /// </summary>
    public class Security_Param_017 : MCU_Security_Params
    {
        public Security_Param_017()
        {
            ReadProtectLv1 = new CompareParam(0x00000248, Marker);
            ReadProtectLv2 = new CompareParam(0x0000024C, Marker);
        }
    }
}
