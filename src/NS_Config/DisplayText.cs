using System;

namespace NS_Config
{
    /// <summary>
    /// Holds every user-facing string as a settable property so one instance can be filled per
    /// language; LanguageSelect only records which language was loaded, the text itself lives in
    /// the other properties.
    /// </summary>
    public class DisplayText
    {
        // 语言选择 true：中文  false：英文
        public bool LanguageSelect { get; set; }

        // 定制声明
        public string Customized { get; set; }
        // 单片机型号
        public string PartNo { get; set; }
        // 晶振频率选择
        public string XTAL { get; set; }
        // 波特率选择
        public string Baudrate { get; set; }
        // 选择Counts的值
        public string Counts { get; set; }
        // 选择芯片的加密方式
        public string Encryption { get; set; }
        // 选择芯片MCU 区域的加密方式
        public string MCUEncryption { get; set; }
        // 电源供应
        public string PowerSupply { get; set; }
        // 复位
        public string Reset { get; set; }      
        // 按键选择
        public string Keys { get; set; }
        // OTP 烧录文件配置
        public string PGMHexFile { get; set; }
        // OTP 期望信息配置
        public string TargetHexFile { get; set; }
        // MCU信息设置
        public string MCUInformation { get; set; }
        // 产品类别
        public string Series { get; set; }
        /// <summary>
        /// Product type label shown beside Series; kept separate so the two can be chosen
        /// independently.
        /// </summary>
        public string Type { get; set; }
        // 控件列表条数
        public ushort Items { get; set; }
        // 控件列表
        public string[] Item { get; set; }
        // 确认字符
        public string OK { get; set; }
        // 快捷选择，版本信息
        public string Version { get; set; }
        /// <summary>
        /// Version is the caption and VersionValue the text shown next to it, so both must be set
        /// together.
        /// </summary>
        public string VersionValue { get; set; }
        // 标题网页链接
        public string WebURL { get; set; }

        // 下载过程
        // Page Erase
        public string PageErase { get; set; }
        // Chip Erase
        public string ChipErase { get; set; }
        // 写保护
        public string WriteLock { get; set; }
        // 选择进行写保护的区域以及地址 
        public string WriteLockArea { get; set; }
        // 加密
        public string Encrypt { get; set; }
        // 乱序
        public string EncryptDisorder { get; set; }
        // 选择进行乱序加密的区域以及操作
        public string EncryptArea { get; set; }
        // Enable Write Lock
        public string WriteLockEn { get; set; }     

        // 警告
        // 烧录弹出进度不完成，测量后弹出此警告后点击 OK，芯片可以
        // 烧录成功。
        // 烧录关闭软件后重启，不用重启没有连接设备，此时烧录成功。
        public string ProcessSuccessful { get; set; }
        // Caution
        public string WarningInformationText { get; set; }
        // Cancel MCU Area Encrypt Function
        public string CancelMCUEncryption { get; set; }

        // 错误
        // Select PGM.HexFile Correlation Hint
        public string Hint_FileName { get; set; }
        // 定制声明的提示
        public string Hint_Customized { get; set; }
        /// <summary>
        /// Warn_Customized and Error_Customized belong with Hint_Customized, each giving a
        /// different severity of message for the customized declaration.
        /// </summary>
        public string Warn_Customized { get; set; }
        /// <summary>
        /// Keep this text in step with the Customized caption so the error names the same field the
        /// user sees.
        /// </summary>
        public string Error_Customized { get; set; }
        // Serial number must be 92 bit ！("xxxxxxxx yyyyyyyy zzzzzzzz")
        public string Hint_ValidKeyLength { get; set; }
        // Valid key! For example：f6:33:c8:97:43:ba:8:aa:d2:60:61:21:9
        //                    3:36:4f:a3:64
        public string Hint_ValidKey { get; set; }
        // Not Supported OLED Area
        public string Hint_CfgOLED { get; set; }
        // Hint File Name
        public string Hint_ValidFileName { get; set; }
        // MCU Selection Hint
        public string Hint_MCUSelection { get; set; }
        // Hint Valid Number
        public string Hint_ValidNumber { get; set; }
        // Hint Default Number
        public string Hint_DefaultNumber { get; set; }
        /// <summary>
        /// Caption used for error dialogs, paired with WarningInformationText for warnings; the
        /// messages below supply the body text.
        /// </summary>
        public string ErrorInformationText { get; set; }
        // In order to process correctly, please select which MCU you 
        // want to verify first！
        public string SelectTargetMCUEmpty { get; set; }
        // In order to process corrrectly, please select what frequncy 
        // you will use first！
        public string SelectFrequencyEmpty { get; set; }
        // In order to process correctly, please select the Hex file 
        // first！
        public string SelectHexFileEmpty { get; set; }
        // URL Error
        public string URLError { get; set; }
        // File Format Error
        public string FileFormatError { get; set; }
        // Counts cannot be empty!
        public string CountsEmpty { get; set; }
        // Keys cannot be empty!
        public string KeysEmpty { get; set; }
        // There is some error during the process, Please check the 
        // connection and try again!
        public string ProcessError { get; set; }
        // The counts input by you is larger than max value,Please check 
        // it! 
        public string CountsOverFlow { get; set; }
        // xxx MCU not Found, Please Check!
        public string MCUNotFind { get; set; }
        // Parameter error
        public string ParameterErr { get; set; }
        // file name cannot inlcudes some valid character ([\\/:*?"<>|])
        public string Error_InvalidFileName { get; set; }
        // file name require less than 14 character.
        public string Error_FileNameLength { get; set; }
        // Invalid number
        public string Error_InvalidNumber { get; set; }

    }
}
