using System.Collections.Generic;
using System.IO;

namespace IxtaDex.GB2312
{
    /// <summary>
    /// Encodes text to GB2312 bytes, which the phone's own encodings do not offer. The table
    /// gb2312.bin holds, for each code from A1A1 to F7FE in order (94 codes a row), the UTF-16
    /// character of that code, or 0 where GB2312 has none. It is read once from the assembly.
    /// </summary>
    public class GB2312Encoding
    {
        private const string TableName = "IxtaDex.GB2312.gb2312.bin";
        private const int FirstByte = 0xA1;
        private const int RowLength = 94;

        private static readonly object tableLock = new object();
        private static Dictionary<char, int> codes;

        /// <summary>
        /// One byte for each ASCII character, the two GB2312 bytes for each character that GB2312
        /// holds, and '?' for any other.
        /// </summary>
        public byte[] GetBytes(string s)
        {
            Dictionary<char, int> table = Codes();
            List<byte> bytes = new List<byte>(s.Length * 2);
            foreach (char c in s)
            {
                int code;
                if (c < 0x80)
                {
                    bytes.Add((byte)c);
                }
                else if (table.TryGetValue(c, out code))
                {
                    bytes.Add((byte)(code >> 8));
                    bytes.Add((byte)(code & 0xFF));
                }
                else
                {
                    bytes.Add((byte)'?');
                }
            }
            return bytes.ToArray();
        }

        private static Dictionary<char, int> Codes()
        {
            lock (tableLock)
            {
                if (codes == null)
                {
                    codes = ReadTable();
                }
                return codes;
            }
        }

        private static Dictionary<char, int> ReadTable()
        {
            Dictionary<char, int> table = new Dictionary<char, int>();
            using (Stream stream = typeof(GB2312Encoding).Assembly.GetManifestResourceStream(TableName))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                int cells = (int)(stream.Length / 2);
                for (int i = 0; i < cells; i++)
                {
                    char c = (char)reader.ReadUInt16();
                    if (c != 0)
                    {
                        table[c] = (FirstByte + i / RowLength) << 8 | (FirstByte + i % RowLength);
                    }
                }
            }
            return table;
        }
    }
}
