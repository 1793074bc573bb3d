using System;
using System.IO;
using System.Text;

namespace ChaseWord
{
    /// <summary>Finds the encoding a text file was written in.</summary>
    public static class Cw_File_Encode
    {
        /// <summary>
        /// A byte-order mark decides first; without one, valid UTF-8 is UTF-8 (kept without a mark
        /// when saved), else the first code page whose double-byte rules all bytes above 0x7F fit:
        /// GB2312, Big5, Shift_JIS, then GBK. Null when none fits.
        /// </summary>
        public static Encoding GetFileEncoding(string fileName)
        {
            byte[] b = File.ReadAllBytes(fileName);
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8;
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode;
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetCharCount(b);
                return new UTF8Encoding(false);
            }
            catch (DecoderFallbackException) { }

            if (Fits(b, c => false, c => c >= 0xA1 && c <= 0xF7, c => c >= 0xA1 && c <= 0xFE))
                return Encoding.GetEncoding("gb2312");
            if (Fits(b, c => false, c => c >= 0xA1 && c <= 0xF9, c => (c >= 0x40 && c <= 0x7E) || (c >= 0xA1 && c <= 0xFE)))
                return Encoding.GetEncoding("big5");
            if (Fits(b, c => c >= 0xA1 && c <= 0xDF, c => (c >= 0x81 && c <= 0x9F) || (c >= 0xE0 && c <= 0xFC),
                    c => c >= 0x40 && c <= 0xFC && c != 0x7F))
                return Encoding.GetEncoding("shift_jis");
            if (Fits(b, c => false, c => c >= 0x81 && c <= 0xFE, c => c >= 0x40 && c <= 0xFE && c != 0x7F))
                return Encoding.GetEncoding("gbk");
            return null;
        }

        /// <summary>True when every byte above 0x7F is a single-byte character or a lead byte followed by a trail byte.</summary>
        private static bool Fits(byte[] b, Func<byte, bool> single, Func<byte, bool> lead, Func<byte, bool> trail)
        {
            for (int i = 0; i < b.Length; i++)
            {
                if (b[i] < 0x80 || single(b[i])) continue;
                if (!lead(b[i]) || i + 1 >= b.Length || !trail(b[i + 1])) return false;
                i++;
            }
            return true;
        }
    }
}
