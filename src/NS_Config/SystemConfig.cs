/*
 * Holds chip configuration as public arrays plus four single-value addresses, with no logic beyond
 * pass-through properties. Nothing here allocates the arrays or checks their lengths against
 * MCUNumber, so each array stays null and each scalar stays zero until a caller assigns it.
 * Callers must keep the arrays' indexes consistent with each other themselves.
 */
using System;

namespace NS_Config
{
    public class SystemConfig
    {
        // 单片机型号枚举
        public string[] MCUName;
        // MCU Flash地址
        public uint[] FlashAddress;
        // MCU Flash Bytes
        public uint[] PageCount;
        // MCU Flash Bytes
        public uint[] PageSize;
        // MCU文件格式
        public string[] BinFile;
        // 加载RAM地址
        public uint[] RAMAdd;
        // 加载RAM长度DownLoad
        public uint[] RAMLength;
        // CR定制声明区域MCU地址
        public uint[] MainCR;
        // CR微调区域MCU地址
        public uint[] CRTrimmingAdd;
        // CR微调区域长度
        public uint[] CRTrimmingLength;
        // UID MCU ADD
        public uint[] UIDAdd;
        // 晶振频率范围
        public uint[] MinXTAL;
        /// <summary>
        /// Paired with MinXTAL above; nothing here checks that a minimum does not exceed its
        /// maximum.
        /// </summary>
        public uint[] MaxXTAL;
        // Ram Code Version地址
        public uint[] RamCodeVersion;
        // UID Length
        public byte[] UIDLength;
        // Serial Number
        public string[] UID;
        // User Area
        public string[] UserArea;

        public string[] Series;
        public string[] Type;

        /// <summary>
        /// UInt16 caps each packet length at 65535.
        /// </summary>
        public UInt16[] PacketLength;
        // 单片机型号数量
        private uint mMCUNumber;
        // 芯片是否加密
        private bool[] mWriteLockEn;
        // Chip Erase
        private bool[] mChipEraseEn;
        // Page Erase
        private bool[] mPageEraseEn;
        // MCU区域是否加密
        private bool[] mChipLockEn;
        // Power
        private bool[] mPowerEn;
        // Reset
        private bool[] mResetEn;
        // 序列号
        private bool[] mSerialNumberEn;
        //  OTP烧写固件的MCU Flash的开始地址
        private uint mPGMMCUFlashAdd;
        //  OTP烧写固件的MCU Flash的长度
        private uint mPGMMCUFlashLength;
        //  OTP烧写固件的MCU Flash加密状态的地址
        private uint mPGMMCULockAdd;
        // OTP 烧录固件中烧录次数的地址
        private uint mCountsAdd;

        /// <summary>
        /// The page-number arrays are UInt16 while the matching address arrays are uint, so page
        /// counts stop at 65535 while addresses span the full 32-bit range.
        /// </summary>
        public UInt16[] WriteLockPageNum;
        public uint[] WriteLockAddr;
        public uint[] DisOrderWriteAddr;
        public UInt16[] DisOrderPageNum;

        /// <summary>
        /// Each property reads and writes its private field directly. The array getters return the
        /// stored array itself, not a copy, so changing an element through a getter changes what
        /// every other reader sees.
        /// </summary>
        public uint MCUNumber { get => mMCUNumber; set => mMCUNumber = value; }
        public bool[] WriteLockEn { get => mWriteLockEn; set => mWriteLockEn = value; }
        public bool[] ChipEraseEn { get => mChipEraseEn; set => mChipEraseEn = value; }
        public bool[] PageEraseEn { get => mPageEraseEn; set => mPageEraseEn = value; }
        public bool[] ChipLockEn { get => mChipLockEn; set => mChipLockEn = value; }
        public bool[] PowerEn { get => mPowerEn; set => mPowerEn = value; }
        public bool[] ResetEn { get => mResetEn; set => mResetEn = value; }
        public bool[] SerialNumberEn { get => mSerialNumberEn; set => mSerialNumberEn = value; }
        /// <summary>
        /// These four hold a single value each rather than one per array entry.
        /// </summary>
        public uint PGMMCUFlashAdd { get => mPGMMCUFlashAdd; set => mPGMMCUFlashAdd = value; }
        public uint PGMMCUFlashLength { get => mPGMMCUFlashLength; set => mPGMMCUFlashLength = value; }
        public uint PGMMCULockAdd { get => mPGMMCULockAdd; set => mPGMMCULockAdd = value; }
        public uint CountsAdd { get => mCountsAdd; set => mCountsAdd = value; }
    }
}
