using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/* Intel hex and Motorola S-record files as records, and the conversions between them */
namespace Hex_Srec_process_N
{
    /// <summary>
    /// One record of an Intel hex ("00".."05") or Motorola S-record ("S0".."S9") file. Address is
    /// the record's own address field, RealAddress the full address of its first data byte.
    /// </summary>
    public struct FrameFormatStr
    {
        public UInt32 Address;
        public UInt32 RealAddress;
        public string DataType;
        public UInt32 DataLenght;
        public byte[] Data;
        public byte CheckSum;
    }

    public class HexSrec_Process
    {
        /// <summary>
        /// Reads every record of an Intel hex file. data is the image of the data records from
        /// FlashAdd up to the last data byte below FlashAdd + FlashLength, gaps filled with 0xFF.
        /// False for a line that is not a record or whose checksum is wrong.
        /// </summary>
        public bool IntelHexFormatDecode(string filename, ref FrameFormatStr[] records, ref byte[] data, ref UInt32 count, UInt32 FlashAdd, UInt32 FlashLength)
        {
            List<FrameFormatStr> list = new List<FrameFormatStr>();
            UInt32 baseAddress = 0;
            try
            {
                foreach (string text in File.ReadAllLines(filename))
                {
                    string line = text.Trim();
                    if (line.Length == 0) continue;
                    if (line[0] != ':') return false;
                    byte[] bytes = HexToBytes(line.Substring(1));
                    if (bytes.Length != bytes[0] + 5 || Sum(bytes, 0, bytes.Length) != 0) return false;
                    FrameFormatStr record = new FrameFormatStr();
                    record.Address = (UInt32)(bytes[1] << 8 | bytes[2]);
                    record.DataType = bytes[3].ToString("X2");
                    record.DataLenght = bytes[0];
                    record.Data = new byte[bytes[0]];
                    Array.Copy(bytes, 4, record.Data, 0, bytes[0]);
                    record.CheckSum = bytes[bytes.Length - 1];
                    if (record.DataType == "02") baseAddress = (UInt32)(record.Data[0] << 8 | record.Data[1]) << 4;
                    if (record.DataType == "04") baseAddress = (UInt32)(record.Data[0] << 8 | record.Data[1]) << 16;
                    record.RealAddress = baseAddress + record.Address;
                    list.Add(record);
                }
            }
            catch
            {
                return false;
            }
            return Finish(list, "00", ref records, ref data, ref count, FlashAdd, FlashLength);
        }

        /// <summary>
        /// Reads every record of a Motorola S-record file, with data built as in
        /// IntelHexFormatDecode from the S1, S2 and S3 records.
        /// </summary>
        public bool MotorolaHexFormatDecode(string filename, ref FrameFormatStr[] records, ref byte[] data, ref UInt32 count, UInt32 FlashAdd, UInt32 FlashLength)
        {
            List<FrameFormatStr> list = new List<FrameFormatStr>();
            try
            {
                foreach (string text in File.ReadAllLines(filename))
                {
                    string line = text.Trim();
                    if (line.Length == 0) continue;
                    if (line[0] != 'S') return false;
                    byte[] bytes = HexToBytes(line.Substring(2));
                    int addressLength = AddressLength(line.Substring(0, 2));
                    if (bytes.Length != bytes[0] + 1 || Sum(bytes, 0, bytes.Length) != 0xFF || bytes[0] < addressLength + 1) return false;
                    FrameFormatStr record = new FrameFormatStr();
                    record.DataType = line.Substring(0, 2);
                    for (int i = 0; i < addressLength; i++) record.Address = record.Address << 8 | bytes[1 + i];
                    record.RealAddress = record.Address;
                    record.DataLenght = (UInt32)(bytes[0] - addressLength - 1);
                    record.Data = new byte[record.DataLenght];
                    Array.Copy(bytes, 1 + addressLength, record.Data, 0, record.Data.Length);
                    record.CheckSum = bytes[bytes.Length - 1];
                    list.Add(record);
                }
            }
            catch
            {
                return false;
            }
            return Finish(list, "S", ref records, ref data, ref count, FlashAdd, FlashLength);
        }

        /// <summary>
        /// Intel data records become S3 records at their full address and the end record an S7
        /// record; the address records, which S3 does not need, are dropped.
        /// </summary>
        public void Intel2Motorola(ref FrameFormatStr[] records)
        {
            List<FrameFormatStr> list = new List<FrameFormatStr>();
            foreach (FrameFormatStr record in records)
            {
                FrameFormatStr srec = record;
                if (record.DataType == "00") srec.DataType = "S3";
                else if (record.DataType == "01") srec.DataType = "S7";
                else continue;
                srec.Address = srec.RealAddress;
                MotorolaCheckSumCal(ref srec);
                list.Add(srec);
            }
            records = list.ToArray();
        }

        /// <summary>
        /// S1, S2 and S3 records become Intel data records, each preceded by an extended linear
        /// address record where the upper 16 address bits change; S7, S8 and S9 become the end
        /// record. The header and count records have no Intel form and are dropped.
        /// </summary>
        public void Motorola2Intel(ref FrameFormatStr[] records)
        {
            List<FrameFormatStr> list = new List<FrameFormatStr>();
            UInt32 upper = UInt32.MaxValue;
            foreach (FrameFormatStr record in records)
            {
                if (record.DataType == "S1" || record.DataType == "S2" || record.DataType == "S3")
                {
                    if (record.RealAddress >> 16 != upper)
                    {
                        upper = record.RealAddress >> 16;
                        list.Add(IntelRecord("04", 0, upper << 16, new byte[] { (byte)(upper >> 8), (byte)upper }));
                    }
                    list.Add(IntelRecord("00", record.RealAddress & 0xFFFF, record.RealAddress, record.Data));
                }
                else if (record.DataType == "S7" || record.DataType == "S8" || record.DataType == "S9")
                {
                    list.Add(IntelRecord("01", 0, 0, new byte[0]));
                }
            }
            records = list.ToArray();
        }

        /// <summary>
        /// Intel records of 16 bytes each for a binary image that starts at address 0.
        /// </summary>
        public void Bin2Hex(byte[] data, ref FrameFormatStr[] records)
        {
            List<FrameFormatStr> list = new List<FrameFormatStr>();
            for (int i = 0; i < data.Length; i += 16)
            {
                if (i % 0x10000 == 0) list.Add(IntelRecord("04", 0, (UInt32)i, new byte[] { (byte)(i >> 24), (byte)(i >> 16) }));
                byte[] chunk = new byte[Math.Min(16, data.Length - i)];
                Array.Copy(data, i, chunk, 0, chunk.Length);
                list.Add(IntelRecord("00", (UInt32)i & 0xFFFF, (UInt32)i, chunk));
            }
            list.Add(IntelRecord("01", 0, 0, new byte[0]));
            records = list.ToArray();
        }

        /// <summary>
        /// S-record checksum: the ones' complement of the byte sum of the count, address and data
        /// bytes.
        /// </summary>
        public void MotorolaCheckSumCal(ref FrameFormatStr record)
        {
            byte[] bytes = SrecBytes(record);
            record.CheckSum = (byte)~Sum(bytes, 0, bytes.Length - 1);
        }

        public void WriteIntelHex(FrameFormatStr[] records, string path)
        {
            StringBuilder text = new StringBuilder();
            foreach (FrameFormatStr record in records)
            {
                byte[] bytes = new byte[record.Data.Length + 5];
                bytes[0] = (byte)record.Data.Length;
                bytes[1] = (byte)(record.Address >> 8);
                bytes[2] = (byte)record.Address;
                bytes[3] = Convert.ToByte(record.DataType, 16);
                record.Data.CopyTo(bytes, 4);
                bytes[bytes.Length - 1] = (byte)-Sum(bytes, 0, bytes.Length - 1);
                text.Append(':').Append(BitConverter.ToString(bytes).Replace("-", "")).Append("\r\n");
            }
            File.WriteAllText(path, text.ToString());
        }

        private static bool Finish(List<FrameFormatStr> list, string dataType, ref FrameFormatStr[] records, ref byte[] data, ref UInt32 count, UInt32 FlashAdd, UInt32 FlashLength)
        {
            UInt64 end = FlashAdd;
            UInt64 limit = (UInt64)FlashAdd + FlashLength;
            foreach (FrameFormatStr record in list)
            {
                if (IsData(record, dataType) && record.RealAddress >= FlashAdd && record.RealAddress < limit)
                    end = Math.Max(end, Math.Min(limit, (UInt64)record.RealAddress + record.DataLenght));
            }
            data = new byte[end - FlashAdd];
            for (int i = 0; i < data.Length; i++) data[i] = 0xFF;
            foreach (FrameFormatStr record in list)
            {
                for (UInt32 i = 0; IsData(record, dataType) && i < record.Data.Length; i++)
                {
                    UInt64 address = (UInt64)record.RealAddress + i;
                    if (address >= FlashAdd && address < end) data[address - FlashAdd] = record.Data[i];
                }
            }
            records = list.ToArray();
            count = (UInt32)records.Length;
            return true;
        }

        private static bool IsData(FrameFormatStr record, string dataType)
        {
            return dataType == "00" ? record.DataType == "00" : (record.DataType == "S1" || record.DataType == "S2" || record.DataType == "S3");
        }

        private static FrameFormatStr IntelRecord(string type, UInt32 address, UInt32 realAddress, byte[] data)
        {
            FrameFormatStr record = new FrameFormatStr();
            record.DataType = type;
            record.Address = address;
            record.RealAddress = realAddress;
            record.DataLenght = (UInt32)data.Length;
            record.Data = data;
            return record;
        }

        /// <summary>
        /// Count, address and data bytes of an S-record, with a last byte left for the checksum.
        /// </summary>
        private static byte[] SrecBytes(FrameFormatStr record)
        {
            int addressLength = AddressLength(record.DataType);
            byte[] bytes = new byte[record.Data.Length + addressLength + 2];
            bytes[0] = (byte)(bytes.Length - 1);
            for (int i = 0; i < addressLength; i++) bytes[addressLength - i] = (byte)(record.Address >> (8 * i));
            record.Data.CopyTo(bytes, 1 + addressLength);
            return bytes;
        }

        private static int AddressLength(string type)
        {
            switch (type)
            {
                case "S2": case "S6": case "S8": return 3;
                case "S3": case "S7": return 4;
                default: return 2;
            }
        }

        private static byte[] HexToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }

        private static byte Sum(byte[] bytes, int start, int length)
        {
            byte sum = 0;
            for (int i = start; i < start + length; i++) sum += bytes[i];
            return sum;
        }
    }
}
