/*
 * Tests the record and crypto helpers without any form. They cover the AES class in ECB and CBC,
 * and S-record and Intel HEX decoding with conversion between the two and to binary. They also
 * cover rejection of bad input, and TargetFile_Process's segment splitting, four-byte alignment
 * and removal of areas.
 */
using System.IO;
using Common;
using Hex_Srec_process_N;
using NameSpace_BinProcess;
using TargetFile_SegProcess;
using Xunit;

namespace PGM.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// Files go to the temp folder under fixed names, so a later test replaces an earlier file
        /// of the same name.
        /// </summary>
        static string Write(string name, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void Aes128BlockMatchesFips197Vector()
        {
            byte[] key = { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            byte[] plain = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99, 0xaa, 0xbb, 0xcc, 0xdd, 0xee, 0xff };
            // The block is copied twice so that the buffer call must handle more than one block;
            // in ECB both halves of the output are then equal.
            byte[] twice = new byte[32];
            plain.CopyTo(twice, 0);
            plain.CopyTo(twice, 16);
            byte[] output = new byte[32];
            aes_context ctx = new aes_context();
            AES aes = new AES();
            // 128 is the key length in bits; mode 1 encrypts, as the expected ciphertext shows.
            aes.aes_setkey_enc(ref ctx, ref key, 128);
            aes.aes_crypt_ecb_buf(ref ctx, 1, 32, ref twice, ref output);
            Assert.Equal("69C4E0D86A7B0430D8CDB78070B4C55A69C4E0D86A7B0430D8CDB78070B4C55A", System.BitConverter.ToString(output).Replace("-", ""));
        }

        [Fact]
        public void AesDecryptionUndoesEncryption()
        {
            byte[] key = { 0x01, 0x72, 0x0C, 0x56, 0x66, 0xc7, 0xc5, 0x96, 0xc2, 0xcb, 0x05, 0xEF, 0x6F, 0xfc, 0x20, 0x11 };
            byte[] iv = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
            byte[] cipher = { 0x76, 0x49, 0xab, 0xac, 0x81, 0x19, 0xb2, 0x46, 0xce, 0xe9, 0x8e, 0x9b, 0x12, 0xe9, 0x19, 0x7d,
                              0x50, 0x86, 0xcb, 0x9b, 0x50, 0x72, 0x19, 0xee, 0x95, 0xdb, 0x11, 0x3a, 0x91, 0x76, 0x78, 0xb2 };
            // plain starts as null and is passed by ref, so aes_crypt_cbc must supply the output
            // array itself.
            byte[] plain = null;
            aes_context ctx = new aes_context();
            AES aes = new AES();
            aes.aes_setkey_dec(ref ctx, ref key, 128);
            aes.aes_crypt_cbc(ref ctx, 0, 32, ref iv, ref cipher, ref plain);
            Assert.Equal("6BC1BEE22E409F96E93D7E117393172AAE2D8A571E03AC9C9EB76FAC45AF8E51", System.BitConverter.ToString(plain).Replace("-", ""));

            // 17 bytes is not a multiple of 16, so the round trip also checks that Decrypt gives
            // back the exact length.
            byte[] text = System.Text.Encoding.ASCII.GetBytes("seventeen bytes!!");
            Assert.Equal(text, AES.Instance.Decrypt(AES.Instance.Encrypt(text, key), key));
        }

        [Fact]
        public void SrecDecodesToImageAndRoundTripsThroughIntelHexAndBin()
        {
            string srec = Write("t.srec", "S00600004844521B\nS3090000100001020304DC\nS3090000100805060708C4\nS70500000000FA\n");
            HexSrec_Process hex = new HexSrec_Process();
            FrameFormatStr[] records = null;
            byte[] data = null;
            uint count = 0;
            Assert.True(hex.MotorolaHexFormatDecode(srec, ref records, ref data, ref count, 0x1000, 0x100));
            Assert.Equal(4u, count);
            // The 4-byte gap between the two data records is filled with 0xFF in the decoded
            // image.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFF, 0xFF, 0xFF, 5, 6, 7, 8 }, data);

            // records[1] is the first data record, because the header record comes first;
            // recomputing its checksum must give the DC already in the file.
            hex.MotorolaCheckSumCal(ref records[1]);
            Assert.Equal(0xDC, records[1].CheckSum);
            hex.Motorola2Intel(ref records);
            string ihex = Path.Combine(Path.GetTempPath(), "t.hex");
            hex.WriteIntelHex(records, ihex);
            // The Intel output starts with an extended linear address record and uses CRLF line
            // endings.
            Assert.Equal(":020000040000FA\r\n:0410000001020304E2\r\n:0410080005060708CA\r\n:00000001FF\r\n", File.ReadAllText(ihex));

            hex.Intel2Motorola(ref records);
            // Converting back yields only the two data records and the end record, so the first
            // data record is now at index 0 and keeps checksum DC.
            Assert.Equal(new[] { "S3", "S3", "S7" }, System.Array.ConvertAll(records, r => r.DataType));
            Assert.Equal(0xDC, records[0].CheckSum);

            BinProcess bin = new BinProcess();
            string binPath = Path.Combine(Path.GetTempPath(), "t.bin");
            bin.Hex2Bin(ihex, binPath);
            bin.ReadBinFile(binPath);
            // The round trip through a binary file must give back the same 12 bytes, gap filler
            // included.
            Assert.Equal(data, bin.BinData);
        }

        [Fact]
        public void BadChecksumOrContentIsRejected()
        {
            HexSrec_Process hex = new HexSrec_Process();
            FrameFormatStr[] records = null;
            byte[] data = null;
            uint count = 0;
            // The checksum E3 is one off the correct E2 seen in the round-trip test, so a bad
            // checksum alone makes decoding fail.
            Assert.False(hex.IntelHexFormatDecode(Write("bad.hex", ":0410000001020304E3\n"), ref records, ref data, ref count, 0, 0x100));
            Assert.False(hex.MotorolaHexFormatDecode(Write("bad.srec", "hello\n"), ref records, ref data, ref count, 0, 0x100));
        }

        [Fact]
        public void HexSegmentsAreSplitAtGapsAndAlignedToFourBytes()
        {
            // With four-byte alignment, the 3 bytes at 0x1002 become an 8-byte segment from
            // 0x1000, and the 2 bytes at 0x2000 a 4-byte segment, padded with 0xFF; Offset is
            // where each segment starts in data.
            string path = Write("seg.hex", ":03100200010203E5\n:0220000004052F\n:00000001FF\n");
            TargetFile_Process processer = new TargetFile_Process();
            SegsInfo info = new SegsInfo();
            byte[] data = null;
            processer.set_align_byte(E_WriteALignType.E_ALIGN_4_BYTES);
            Assert.Equal(0, processer.IntelHexFormatDecode(path, ref data, info));
            Assert.Equal(new uint[] { 0x1000, 0x2000 }, info.flashAddr);
            Assert.Equal(new uint[] { 8, 4 }, info.Len);
            Assert.Equal(new uint[] { 0, 8 }, info.Offset);
            Assert.Equal(new byte[] { 0xFF, 0xFF, 1, 2, 3, 0xFF, 0xFF, 0xFF, 4, 5, 0xFF, 0xFF }, data);
            // Each CheckSum is the byte sum of its segment: five fill bytes plus 1+2+3 for the
            // first, and two fill bytes plus 4+5 for the second.
            Assert.Equal(new uint[] { 0xFF * 5 + 6, 0xFF * 2 + 9 }, info.CheckSum);
        }

        [Fact]
        public void IgnoredAreasAreRemovedFromEverySegment()
        {
            string path = Write("ignore.hex", ":0410000001020304E2\n:08200000111213141516171834\n:00000001FF\n");
            TargetFile_Process processer = new TargetFile_Process();
            SegsInfo info = new SegsInfo();
            byte[] data = null;
            Assert.Equal(0, processer.IntelHexFormatDecode(path, ref data, info));
            System.Collections.Generic.List<byte> left = new System.Collections.Generic.List<byte>(data);
            // Removing all 4 bytes at 0x1000 drops that segment; cutting 2 bytes from each end of
            // the 8 at 0x2000 leaves 4 bytes from 0x2002, and info and the list are both changed
            // in place.
            processer.RemoveData(info, left, new System.Collections.Generic.List<RemoveArea> {
                new RemoveArea(0x1000, 4), new RemoveArea(0x2000, 2), new RemoveArea(0x2006, 2) });
            Assert.Equal(new uint[] { 0x2002 }, info.flashAddr);
            Assert.Equal(new uint[] { 4 }, info.Len);
            Assert.Equal(new byte[] { 0x13, 0x14, 0x15, 0x16 }, left);
        }
    }
}
