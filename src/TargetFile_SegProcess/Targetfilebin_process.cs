/*
 * Decodes Intel HEX or Motorola S-record text into one flat byte array plus a SegsInfo that lists
 * each contiguous address run. For each run it keeps the flash start address, the offset into the
 * array, the length and a byte sum. decode_init opens the file and resets the shared buffer and
 * lists. The per-format loop then feeds each record through decode_info, which opens a new segment
 * when addresses stop following on, and decode_data, which appends bytes and sums them. Optional
 * alignment then pads segments with 0xFF, and the buffer is copied out before the file is closed.
 * ReadData and CompareData locate an address range in that array. RemoveData cuts address ranges
 * out, trimming, splitting or dropping segments. All of them share the instance's fields, so one
 * instance handles one operation at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using Hex_Srec_process_N;

/*数据文件格式处理
 * 解码 IntelHex、Motorola S-Record 数据文件(ref byte[] dataArray)
 */
/* 记载数据段的起始，长度，及flash 地址信息 */
namespace TargetFile_SegProcess
{
    /// <summary>
    /// Write alignment of a part's flash: segments are padded to this many bytes.
    /// </summary>
    public enum E_WriteALignType
    {
        /// <summary>
        /// Default value: both decoders skip the alignment step for it, so no padding is added.
        /// </summary>
        E_ALIGN_1_BYTE,
        E_ALIGN_4_BYTES,
        E_ALIGN_16_BYTES,
    }

    /// <summary>
    /// Parallel lists indexed by segment number. Entry i of flashAddr, Offset, Len and CheckSum all
    /// describe the same segment, and every add, insert or remove in this file updates them
    /// together.
    /// </summary>
    public class SegsInfo
    {
        public List<uint> flashAddr = new List<uint>();
        /// <summary>
        /// Position of the segment's first byte in the concatenated data array. Segments follow one
        /// another, so Offset[i+1] equals Offset[i] + Len[i].
        /// </summary>
        public List<uint> Offset = new List<uint>();
        public List<uint> Len = new List<uint>();
        /// <summary>
        /// Plain sum of the segment's bytes as uint. It is not a modular checksum of the file
        /// records.
        /// </summary>
        public List<uint> CheckSum = new List<uint>();
        public List<uint> Crc16 = new List<uint>();
    }

    /* 忽略区域信息 */
    public class RemoveArea
    {
        /// <summary>
        /// Covers flashAddr through flashAddr + Len - 1 inclusive, as RemoveData computes the end
        /// address.
        /// </summary>
        public uint flashAddr;
        public uint Len;
        public RemoveArea(uint addr, uint len) { flashAddr = addr; Len = len; }
    }

    /* 对比数据信息 */
    public class CompareParam
    {
        public uint Addr;
        public byte[] Data;
        public CompareParam(uint Addr, byte[] Data)
        {
            this.Addr = Addr;
            this.Data = Data;
        }
    }

    /* 读取数据信息 */
    public class ReadParam
    {
        public uint Addr;
        public uint Len;
        public ReadParam(uint Addr, uint Len)
        {
            this.Addr = Addr;
            this.Len = Len;
        }
    }

    public class TargetFile_Process
    {
        List<Byte> lbyData;        /* 所有数据段的数据，连接在一起。去除了地址信息、校验和等冗余 */
        /// <summary>
        /// fs and HexReader are opened by decode_init and closed by decode_uninit. Between the two
        /// calls, the decode loop reads lines through HexReader.
        /// </summary>
        FileStream fs;
        StreamReader HexReader;
        /// <summary>
        /// Set to HexNumber in decode_init. Every parse of address and data text depends on that
        /// setting.
        /// </summary>
        NumberStyles number_style;
        delegate void seg_align(SegsInfo segsInfo);
        /// <summary>
        /// Maps an alignment to the routine that pads every segment for it. The constructor
        /// registers the 4-byte routine.
        /// </summary>
        Dictionary<E_WriteALignType, seg_align> seg_align_ops;
        E_WriteALignType align_byte = E_WriteALignType.E_ALIGN_1_BYTE;

        /// <summary>
        /// The constructor only sets up the empty buffer and the alignment table. Nothing is read
        /// until a decode call.
        /// </summary>
        public TargetFile_Process()
        {
            lbyData = new List<byte>();
            seg_align_ops = new Dictionary<E_WriteALignType, seg_align> {
                { E_WriteALignType.E_ALIGN_4_BYTES, seg_align_4_bytes },
            };
        }

        /// <summary>
        /// Stored and applied at the end of the next IntelHexFormatDecode or
        /// MotorolaHexFormatDecode call. Data already decoded is not re-padded.
        /// </summary>
        public void set_align_byte(E_WriteALignType align_byte)
        {
            this.align_byte = align_byte;
        }

        /// <summary>
        /// Opens the file for reading with FileShare.ReadWrite, so another process may keep it open
        /// for writing. It also empties the byte buffer and four of the segment lists. It always
        /// returns 0; a missing file throws instead.
        /// </summary>
        int decode_init(string filename, SegsInfo info)
        {
            fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            HexReader = new StreamReader(fs);
            lbyData.Clear();

            info.flashAddr.Clear();
            info.Offset.Clear();
            info.Len.Clear();
            info.CheckSum.Clear();
            number_style = NumberStyles.HexNumber;

            return 0;
        }

        int decode_uninit()
        {
            HexReader.Close();
            HexReader.Dispose();
            fs.Close();
            fs.Dispose();

            return 0;
        }

        /// <summary>
        /// Turns a string of hex digit pairs into bytes, appends them to lbyData and adds each one
        /// to the checksum of segment nItemIdx. For example, "1A2B" appends 0x1A and 0x2B and adds
        /// 0x45.
        /// </summary>
        void decode_data(string HexChar, SegsInfo info, int nItemIdx)
        {
            byte byTmpData = 0;

            for (int i = 0; i < HexChar.Length; i += 2)
            {
                // The pair is parsed as Int16 and then narrowed to byte. Two hex digits never
                // exceed 0xFF, so no value is lost.
                byTmpData = (byte)Int16.Parse(HexChar.Substring(i, 2), number_style);
                lbyData.Add(byTmpData);
                info.CheckSum[nItemIdx] += byTmpData;
            }
        }

        /// <summary>
        /// Opens segment nItemIdx at curAddr and closes the previous one. Its Len is not known
        /// until a gap appears, and the last segment's Len is added by the caller after the loop.
        /// Example: records at 0x100 and 0x110 (16 bytes each), then one at 0x200. At 0x200, Len[0]
        /// becomes 0x110 + 0x10 - 0x100 = 0x20, and Offset[1] becomes 0 + 0x20.
        /// </summary>
        void decode_info(UInt32 curAddr, UInt32 prevAddr, UInt32 preLen, SegsInfo info, int nItemIdx)
        {
            info.flashAddr.Add(curAddr);
            info.CheckSum.Add(0);

            if (nItemIdx == 0)
                info.Offset.Add(0);
            else
            {
                info.Len.Add(prevAddr + preLen - info.flashAddr[nItemIdx - 1]);
                info.Offset.Add(info.Offset[nItemIdx - 1] + info.Len[nItemIdx - 1]);
            }
        }

        /// <summary>
        /// 获取当前行HexChar的长度，包括S0,S1,S2,S3.
        /// </summary>
        /// <param name="type">0,1,2,3</param>
        /// <returns>-1 is error, No support</returns>
        int srec_get_charaddrlen(uint type)
        {
            // Returns the number of hex characters in the address field: 4 for S1, 6 for S2, 8 for
            // S3. Any other type, S0 included, falls to default and returns -1, so the caller
            // skips that record.
            int len = 4;

            switch (type)
            {
                case 1:  //S1
                    len = 4;
                    break;
                case 2:  //S2
                    len = 6;
                    break;
                case 3:  //S3
                    len = 8;
                    break;
                default:
                    len = -1;
                    break;
            }

            return len;
        }

        /// <summary>
        /// Shifts the Offset of every segment from start_index to the end down by rm_len, after
        /// that many bytes were removed in front of them.
        /// </summary>
        void seg_offset_dec(SegsInfo segsInfo, int start_index, uint rm_len)
        {
            int remain_cnt = segsInfo.flashAddr.Count() - start_index;

            for (int i = 0; i < remain_cnt; i++)
                segsInfo.Offset[start_index + i] -= rm_len;
        }

        /// <summary>
        /// Mirror of seg_offset_dec: shifts later segments' offsets up after bytes were inserted in
        /// front of them.
        /// </summary>
        void seg_offset_inc(SegsInfo segsInfo, int start_index, int modify_len)
        {
            int remain_cnt = segsInfo.flashAddr.Count() - start_index;

            for (int i = 0; i < remain_cnt; i++)
                segsInfo.Offset[start_index + i] += (uint)modify_len;
        }

        /// <summary>
        /// Widens every segment to 4-byte boundaries at both ends by inserting 0xFF bytes, and adds
        /// 0xFF for each inserted byte to its checksum. Example: a segment at 0x1002 with Len 5
        /// gets 2 bytes at the head (Len 7) and 1 at the tail (Len 8), and then starts at 0x1000.
        /// </summary>
        void seg_align_4_bytes(SegsInfo segsInfo)
        {
            var seg_cnt = segsInfo.flashAddr.Count();
            uint pre_len_for_addr_unalign;
            uint len_for_tail_unalign = 0;

            for (int i = 0; i < seg_cnt; i++)
            {
                pre_len_for_addr_unalign = segsInfo.flashAddr[i] % 4;

                /* 内部调整长度 */
                segsInfo.Len[i] += pre_len_for_addr_unalign;

                /* 尾部调整长度 */
                if (segsInfo.Len[i] % 4 != 0)
                    len_for_tail_unalign = (4 - (segsInfo.Len[i]) % 4);
                else
                    len_for_tail_unalign = 0;
                segsInfo.Len[i] += len_for_tail_unalign;

                /* 插入填充数据 */
                if (pre_len_for_addr_unalign != 0)
                {
                    // Rounds the start address down to the 4-byte boundary the head padding now
                    // begins at.
                    segsInfo.flashAddr[i] = segsInfo.flashAddr[i] / 4 * 4;
                    byte[] insert = Enumerable.Repeat((byte)0xff, (int)pre_len_for_addr_unalign).ToArray();
                    // Head padding goes in at the segment's own offset. Later segments are shifted
                    // right away, so their offsets stay valid for the tail step and later
                    // iterations.
                    lbyData.InsertRange((int)segsInfo.Offset[i], insert);
                    segsInfo.CheckSum[i] += pre_len_for_addr_unalign * 0xff;
                    seg_offset_inc(segsInfo, i + 1, (int)pre_len_for_addr_unalign);
                }

                if (len_for_tail_unalign != 0)
                {
                    byte[] insert = Enumerable.Repeat((byte)0xff, (int)len_for_tail_unalign).ToArray();
                    // Len already includes the head and tail padding, so Offset + Len - tail is
                    // just past the segment's original last byte. In the example, Offset + 8 - 1 =
                    // Offset + 7.
                    var insert_index = segsInfo.Offset[i] + segsInfo.Len[i] - len_for_tail_unalign;
                    lbyData.InsertRange((int)insert_index, insert);
                    segsInfo.CheckSum[i] += len_for_tail_unalign * 0xff;
                    seg_offset_inc(segsInfo, i + 1, (int)len_for_tail_unalign);
                }
            }
        }

        /// <summary>
        /// Removes the inclusive address range start..end of segment index from the byte buffer and
        /// returns how many bytes went. Example: a segment at 0x1000 with Offset 32, range
        /// 0x1004..0x1007, removes 4 bytes from position 36. The caller must fix the segment lists.
        /// </summary>
        UInt32 seg_data_rm(ref SegsInfo segsInfo, UInt32 start, UInt32 end, UInt32 index)
        {
            int it = (int)index;
            UInt32 rm_len = end - start + 1;
            int rm_index = (int)(segsInfo.Offset[it] + (start - segsInfo.flashAddr[it]));
            lbyData.RemoveRange(rm_index, (int)rm_len);

            return rm_len;
        }

        /// <summary>
        /// Drops a whole segment: its bytes, its entries in all four lists, and Len[it] from every
        /// later offset.
        /// </summary>
        void seg_rm(ref SegsInfo segsInfo, UInt32 index)
        {
            int it = (int)index;
            var rm_len = segsInfo.Len[it];
            lbyData.RemoveRange((int)segsInfo.Offset[it], (int)rm_len);
            // Offsets are shifted while index it+1 still names the segment after the one being
            // removed.
            seg_offset_dec(segsInfo, it + 1, rm_len);
            segsInfo.flashAddr.RemoveAt(it);
            segsInfo.Len.RemoveAt(it);
            segsInfo.Offset.RemoveAt(it);
            segsInfo.CheckSum.RemoveAt(it);
        }

        /// <summary>
        /// Cuts start..end out of the inside of a segment, leaving a left part and a new right
        /// segment at end+1. Example: a segment at 0x1000, Len 0x20, Offset 0, range
        /// 0x1008..0x100F. The left part keeps Len 8; the new segment starts at 0x1010 with Len
        /// 0x10 and Offset 8.
        /// </summary>
        bool seg_rm_mid(ref SegsInfo segsInfo, UInt32 start, UInt32 end, UInt32 index)
        {
            int it = (int)index;
            uint rm_len = seg_data_rm(ref segsInfo, start, end, index);
            // Later segments are shifted before the new right part is inserted, so the shift does
            // not touch it.
            seg_offset_dec(segsInfo, it + 1, rm_len);

            var diff_len = start - segsInfo.flashAddr[it];
            int insert_index = it + 1;
            segsInfo.flashAddr.Insert(insert_index, end + 1);
            // Len[it] still holds the original length here, so this is the original end minus
            // end+1. Len[it] is shortened afterwards, and both checksums are recomputed from the
            // buffer.
            segsInfo.Len.Insert(insert_index, segsInfo.flashAddr[it] + segsInfo.Len[it] - segsInfo.flashAddr[insert_index]);
            // The removed middle bytes are gone, so the right part's bytes now follow directly
            // after the left part's diff_len bytes.
            segsInfo.Offset.Insert(insert_index, segsInfo.Offset[it] + diff_len);
            segsInfo.CheckSum.Insert(insert_index, 0);
            for (int i = 0; i < segsInfo.Len[insert_index]; i++) segsInfo.CheckSum[insert_index] += lbyData[(int)(segsInfo.Offset[insert_index] + i)];
            segsInfo.Len[it] = diff_len;
            segsInfo.CheckSum[it] = 0;
            for (int i = 0; i < segsInfo.Len[it]; i++) segsInfo.CheckSum[it] += lbyData[(int)(segsInfo.Offset[it] + i)];

            return true;
        }

        /// <summary>
        /// Trims start..end off the front of a segment. Its Offset stays the same because the
        /// removed bytes sat at its start; only its start address moves to end+1.
        /// </summary>
        bool seg_rm_left(ref SegsInfo segsInfo, UInt32 start, UInt32 end, UInt32 index)
        {
            int it = (int)index;
            uint rm_len = seg_data_rm(ref segsInfo, start, end, index);
            seg_offset_dec(segsInfo, it + 1, rm_len);

            segsInfo.Len[it] -= rm_len;
            segsInfo.flashAddr[it] = end + 1;
            segsInfo.CheckSum[it] = 0;
            for (int i = 0; i < segsInfo.Len[it]; i++) segsInfo.CheckSum[it] += lbyData[(int)(segsInfo.Offset[it] + i)];

            return true;
        }

        /// <summary>
        /// Trims start..end off the end of a segment. Its start address and Offset are unchanged,
        /// and its checksum is recomputed over the shorter length.
        /// </summary>
        bool seg_rm_right(SegsInfo segsInfo, UInt32 start, UInt32 end, UInt32 index)
        {
            int it = (int)index;
            uint rm_len = seg_data_rm(ref segsInfo, start, end, index);
            seg_offset_dec(segsInfo, it + 1, rm_len);

            segsInfo.Len[it] -= rm_len;
            segsInfo.CheckSum[it] = 0;
            for (int i = 0; i < segsInfo.Len[it]; i++) segsInfo.CheckSum[it] += lbyData[(int)(segsInfo.Offset[it] + i)];

            return true;
        }

        /// <summary>
        /// Decode Intel HEX format file (*.hex)
        /// </summary>
        /// <param name="filename">file path</param>
        /// <returns>0 on success, 1 on content in another format</returns>
        public int IntelHexFormatDecode(string filename, ref byte[] dataArray, SegsInfo info)
        {
            // Content that is not Intel records throws while it is read: that is a format error.
            try { return IntelDecode(filename, ref dataArray, info); }
            catch (Exception) { fs?.Close(); return 1; }
        }

        /// <summary>
        /// Reads Intel HEX records line by line into the shared buffer and segment lists, then pads
        /// and copies them out. It assumes each line is at least 9 characters; shorter text throws
        /// and the wrapper reports 1.
        /// </summary>
        int IntelDecode(string filename, ref byte[] dataArray, SegsInfo info)
        {
            UInt32 ExtendedLinearAddress = 0;
            UInt32 ExtendedSegmentAddress = 0;
            UInt32 PreviousAddress = 0;
            UInt32 LoadOffset = 0;
            Byte length = 0;
            Byte Prelength = 0;
            int DataSegments = 0;
            int res = 0;

            if ((res = decode_init(filename, info)) != 0)
                return res;

            while (true)
            {
                // A line include START,LENGTH,RECTYP,DATA,CHECK in every.
                string line = HexReader.ReadLine();
                if (line == null) break;

                // End-of-file record
                if (line.Substring(1, 8) == "00000001")
                    break;

                if (line.Substring(0, 1) != ":")
                    continue;

                // hex-file extended segment address (only for 8086 type mcu)
                if (line.Substring(8, 1) == "2")
                {
                    // The data field is text without the leading 9 characters and the 2-digit
                    // checksum. The segment value is multiplied by 16: "1000" gives 0x10000.
                    ExtendedSegmentAddress = UInt32.Parse(line.Substring(9, line.Length - 11), number_style) << 4;
                    continue;
                }

                // hex-file extend linear address (only for 386 type mcu)
                if (line.Substring(8, 1) == "4")
                {
                    // The upper 16 address bits: "0001" gives 0x10000. It adds to every later data
                    // record's 16-bit address.
                    ExtendedLinearAddress = UInt32.Parse(line.Substring(9, line.Length - 11), number_style) << 16;
                    continue;
                }

                //Record type is data
                if (line.Substring(8, 1) == "0" || line.Substring(8, 1) == "1")
                {
                    LoadOffset = UInt32.Parse(line.Substring(3, 4), number_style);
                    LoadOffset += (ExtendedSegmentAddress + ExtendedLinearAddress);

                    // A new segment starts with the first data record or whenever this address
                    // does not follow the previous record's end. Otherwise the bytes extend the
                    // current segment.
                    if (DataSegments == 0 || PreviousAddress + length != LoadOffset)
                    {
                        decode_info(LoadOffset, PreviousAddress, length, info, DataSegments);
                        DataSegments++;
                    }

                    string datas = line.Substring(9, line.Length - 11);
                    decode_data(datas, info, DataSegments - 1);

                    // The record's byte count, read from the data text, is kept to close the
                    // segment later and to test the next record for contiguity.
                    Prelength = (byte)(datas.Length / 2);
                    PreviousAddress = LoadOffset;
                    length = Prelength;
                }
            }

            // Closes the last segment. A file with no data records leaves flashAddr empty, so
            // Last() throws and the wrapper returns 1.
            info.Len.Add(LoadOffset + Prelength - info.flashAddr.Last());

            if (align_byte != E_WriteALignType.E_ALIGN_1_BYTE)
                seg_align_ops[align_byte](info);

            // Copies the buffer out after alignment, so the caller's array includes any padding.
            dataArray = lbyData.ToArray();
            decode_uninit();

            return 0;
        }

        /// <summary>
        /// Decode Motorola HEX format file (*.mot)
        /// </summary>
        /// <param name="filename">file path</param>
        /// <returns>0 on success, 1 on content in another format</returns>
        public int MotorolaHexFormatDecode(string filename, ref byte[] dataArray, SegsInfo info)
        {
            // Content that is not Motorola records throws while it is read: that is a format error.
            try { return MotorolaDecode(filename, ref dataArray, info); }
            catch (Exception) { fs?.Close(); return 1; }
        }

        /// <summary>
        /// Same flow as IntelDecode for S-records. Each record carries its full address, so there
        /// is no extended-address state. Records other than S1 to S3 are skipped.
        /// </summary>
        int MotorolaDecode(string filename, ref byte[] dataArray, SegsInfo info)
        {
            UInt32 PreviousAddress = 0;
            UInt32 LoadOffset = 0;
            Byte length = 0;
            Byte Prelength = 0;
            int DataSegments = 0;
            int res = 0;
            int chAddrLen = 4;

            if ((res = decode_init(filename, info)) != 0)
                return res;

            while (true)
            {
                string line = HexReader.ReadLine();
                if (line == null)
                    break;

                // First char mush be 'S'
                if (line.Substring(0, 1) != "S")
                    continue;

                // Line type is data.begin with ( S1 ~ S3 )
                uint lineType = UInt32.Parse(line.Substring(1, 1), number_style);
                if ((chAddrLen = srec_get_charaddrlen(lineType)) < 0)
                {
                    /* Not supported, ommited */
                    continue;
                }

                // The address follows 'S', the type digit and the two-digit byte count, so it
                // starts at character 4.
                LoadOffset = UInt32.Parse(line.Substring(4, chAddrLen), number_style);

                if (DataSegments == 0 || PreviousAddress + length != LoadOffset)
                {
                    decode_info(LoadOffset, PreviousAddress, length, info, DataSegments);
                    DataSegments++;
                }

                // The data field runs from after the address to before the 2-digit checksum. For
                // an S1 line of 42 characters, Substring(8, 42 - 4 - 6) takes 32 characters, which
                // is 16 bytes.
                string datas = line.Substring(4 + chAddrLen, line.Length - chAddrLen - 6);
                decode_data(datas, info, DataSegments - 1);

                Prelength = (byte)(datas.Length / 2);
                PreviousAddress = LoadOffset;
                length = Prelength;
            }

            info.Len.Add(LoadOffset + Prelength - info.flashAddr.Last());

            if(align_byte != E_WriteALignType.E_ALIGN_1_BYTE)
                seg_align_ops[align_byte](info);

            dataArray = lbyData.ToArray();
            decode_uninit();

            return 0;
        }

        /// <summary>
        /// Returns true only when the whole range fits inside a single segment and the bytes there
        /// equal checkParam.Data. A range that crosses into the next segment, or lies outside all
        /// segments, returns false.
        /// </summary>
        public bool CompareData(CompareParam checkParam, ref byte[] segsData, SegsInfo segsInfo)
        {
            if (checkParam == null)
                return false;

            /* 判断输入条件 */
            var seg_cnt = segsInfo.flashAddr.Count();
            bool inRange = false;
            bool res = false;
            int i;
            for (i = 0; i < seg_cnt; i++)
            {
                if ((checkParam.Addr >= segsInfo.flashAddr[i]) &&
                    ((checkParam.Addr + checkParam.Data.Length) <= (segsInfo.flashAddr[i] + segsInfo.Len[i])))
                {
                    inRange = true;
                    break;
                }
            }

            if (!inRange) return res;

            byte[] tmp = new byte[checkParam.Data.Length];
            var addr_relative = checkParam.Addr - segsInfo.flashAddr[i];
            // The source index is the segment's Offset plus the distance from its start address.
            Array.Copy(segsData, (segsInfo.Offset[i] + addr_relative), tmp, 0, checkParam.Data.Length);

            if (tmp.SequenceEqual(checkParam.Data))
                res = true;

            return res;
        }

        /// <summary>
        /// Returns a copy of Len bytes at Addr when the range fits inside one segment, and null
        /// otherwise. A zero Len inside a segment gives an empty array.
        /// </summary>
        public byte[] ReadData(ReadParam getParam, ref byte[] segsData, SegsInfo segsInfo)
        {
            if (getParam == null)
                return null;

            /* 判断输入条件 */
            var seg_cnt = segsInfo.flashAddr.Count();
            bool inRange = false;
            int i;
            for (i = 0; i < seg_cnt; i++)
            {
                if ((getParam.Addr >= segsInfo.flashAddr[i]) &&
                    ((getParam.Addr + getParam.Len) <= (segsInfo.flashAddr[i] + segsInfo.Len[i])))
                {
                    inRange = true;
                    break;
                }
            }

            if (!inRange) return null;

            byte[] getData = new byte[getParam.Len];
            var addr_relative = getParam.Addr - segsInfo.flashAddr[i];
            Array.Copy(segsData, (segsInfo.Offset[i] + addr_relative), getData, 0, getData.Length);

            return getData;
        }

        /// <summary>
        /// Remove the data that lies in the ignored areas
        /// </summary>
        /// <param name="segsInfo">segments information</param>
        /// <param name="segData">segments data</param>
        /// <param name="ignorArea">ignored areas</param>
        public void RemoveData(SegsInfo segsInfo, List<Byte> segData, List<RemoveArea> ignorArea)
        {
            // Cuts every ignored area out of the decoded data and updates segsInfo in place.
            // segData is the caller's list, so its bytes are removed directly and no new array is
            // returned.
            var seg_cnt = segsInfo.flashAddr.Count();
            var ignor_cnt = ignorArea.Count();
            UInt32 IgnorStartAddr, IgnorEndAddr, SegsStartAddr, SegsEndAddr;

            // The removal helpers all work on lbyData, so pointing it at the caller's list is what
            // makes them edit that list.
            lbyData = segData;

            // Count is read on every pass because segments are removed or split inside the loop.
            // After each change the segment now at i (what is left of it, or the one that moved
            // into its place) is checked again against every area; the right part of a split is
            // checked on the next pass.
            for (int i = 0; i < segsInfo.flashAddr.Count(); i++)
            {
                for (int j = 0; j < ignor_cnt; j++)
                {
                    // The end addresses are inclusive. An area at 0x100 with Len 0x10 ends at
                    // 0x10F.
                    IgnorEndAddr = ignorArea[j].flashAddr + ignorArea[j].Len - 1;
                    IgnorStartAddr = ignorArea[j].flashAddr;
                    SegsStartAddr = segsInfo.flashAddr[i];
                    SegsEndAddr = segsInfo.flashAddr[i] + segsInfo.Len[i] - 1;

                    /* 不重叠 */
                    if ((IgnorEndAddr < SegsStartAddr) || (IgnorStartAddr > SegsEndAddr))
                        continue;

                    // With the non-overlapping case gone, these four branches cover every overlap;
                    // each handles one area and starts segment i again.
                    if ((SegsStartAddr >= IgnorStartAddr) && (SegsEndAddr <= IgnorEndAddr)) /* 全部被忽略，删除segs */
                    {
                        seg_rm(ref segsInfo, (uint)i);
                        i--;
                        break;
                    }
                    else if ((SegsStartAddr >= IgnorStartAddr) && (SegsEndAddr > IgnorEndAddr))    /* IgnorArea在前，Segs在后，重叠 */
                    {
                        seg_rm_left(ref segsInfo, SegsStartAddr, IgnorEndAddr, (uint)i);
                        i--;
                        break;
                    }
                    else if ((SegsStartAddr < IgnorStartAddr) && (SegsEndAddr > IgnorEndAddr))    /* SegsStart在前，IgnorArea在中间，重叠 */
                    {
                        // Example: segment 0x1000..0x101F and area 0x1008..0x100F. The segment
                        // splits into 0x1000..0x1007 and 0x1010..0x101F, and the right part is
                        // checked on the next pass.
                        seg_rm_mid(ref segsInfo, IgnorStartAddr, IgnorEndAddr, (uint)i);
                        i--;
                        break;
                    }
                    else if ((SegsStartAddr < IgnorStartAddr) && (SegsEndAddr <= IgnorEndAddr))    /* SegsStart在前，IgnorArea在后，重叠 */
                    {
                        seg_rm_right(segsInfo, IgnorStartAddr, SegsEndAddr, (uint)i);
                        i--;
                        break;
                    }
                }
            }
        }
    }
}
