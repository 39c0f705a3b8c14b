using System;
using System.IO;
using Hex_Srec_process_N;

/* Binary image files */
namespace NameSpace_BinProcess
{
    public class BinProcess
    {
        /// <summary>
        /// The bytes of the file last read by ReadBinFile.
        /// </summary>
        public byte[] BinData = new byte[0];

        public void ReadBinFile(string path)
        {
            BinData = File.ReadAllBytes(path);
        }

        /// <summary>
        /// Writes length bytes of data from offset, replacing the file; a missing folder is
        /// created first.
        /// </summary>
        public void WriteBinFile(byte[] data, int offset, int length, string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (folder != string.Empty) Directory.CreateDirectory(folder);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(data, offset, length);
            }
        }

        /// <summary>
        /// Writes the image of an Intel hex file from its lowest to its highest data address, gaps
        /// filled with 0xFF.
        /// </summary>
        public void Hex2Bin(string hexPath, string binPath)
        {
            HexSrec_Process hex = new HexSrec_Process();
            FrameFormatStr[] records = new FrameFormatStr[0];
            byte[] image = new byte[0];
            UInt32 count = 0;
            if (!hex.IntelHexFormatDecode(hexPath, ref records, ref image, ref count, 0, 0))
                throw new InvalidDataException(hexPath);
            UInt32 start = UInt32.MaxValue;
            foreach (FrameFormatStr record in records)
            {
                if (record.DataType == "00") start = Math.Min(start, record.RealAddress);
            }
            if (start == UInt32.MaxValue) start = 0;
            hex.IntelHexFormatDecode(hexPath, ref records, ref image, ref count, start, UInt32.MaxValue - start);
            WriteBinFile(image, 0, image.Length, binPath);
        }
    }
}
