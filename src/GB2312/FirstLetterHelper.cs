/*
 * Returns an uppercase initial for a single character by encoding it with GB2312Encoding and
 * testing the resulting code against fixed ranges. A one-byte result is treated as a letter and
 * returned uppercased. Otherwise the first two bytes are combined into one number and compared
 * against contiguous ranges in ascending order, one per letter from A to Z with no I, U or V. A
 * code that falls in no range returns "#".
 */
namespace IxtaDex.GB2312
{
    public class FirstLetterHelper
    {
        /// <summary>
        /// 得到一个汉字的拼音第一个字母，如果是一个英文字母则直接返回大写字母
        /// </summary>
        /// <param name="CnChar">单个汉字</param>
        /// <returns>单个大写字母</returns>
        public static string GetCharSpellCode(string CnChar)
        {
            long iCnChar;
            // A new encoder is created on each call; nothing is cached between calls.
            GB2312Encoding enc=new GB2312Encoding();
            // Only the first one or two bytes are read below, so any characters after the first
            // have no effect. An empty string gives zero bytes, and the ZW[0] read then throws.
            byte[] ZW = enc.GetBytes(CnChar);

            //如果是字母，则直接返回
            if (ZW.Length == 1)
            {
                // Any one-byte character gets here, not just letters, so "1" comes back as "1"
                // because ToUpper leaves it unchanged.
                return CnChar.ToUpper();
            }

            // get the array of byte from the single char
            int i1 = ZW[0];
            int i2 = ZW[1];
            // The high byte is weighted by 256 so the two bytes form one comparable number; bytes
            // 0xB0 and 0xA1 give 176 * 256 + 161 = 45217, the lower bound of the "A" range.
            iCnChar = i1 * 256 + i2;

            //按照拼音排序From A to Z
            //table of the constant list
            // 'A';  //45217..45252
            // 'B';  //45253..45760
            // 'C';  //45761..46317
            // 'D';  //46318..46825
            // 'E';  //46826..47009
            // 'F';//47010..47296
            // 'G';//47297..47613
            // 'H';//47614..48118
            // 'J';//48119..49061
            // 'K';//49062..49323
            // 'L';//49324..49895
            // 'M';//49896..50370
            // 'N';//50371..50613
            // 'O';//50614..50621
            // 'P';//50622..50905
            // 'Q';//50906..51386
            // 'R';//51387..51445
            // 'S';//51446..52217
            // 'T';//52218..52697
            //没有U,V
            // 'W';//52698..52979
            // 'X';//52980..53688
            // 'Y';//53689..54480
            // 'Z';//54481..55289

            // iCnChar match the constant
            if ((iCnChar >= 45217) && (iCnChar <= 45252))
            {
                // Each branch's lower bound is one more than the previous upper bound, so the
                // ranges are gapless from 45217 to 55289 and every code in that span maps to
                // exactly one letter.
                return "A";
            }
            else if ((iCnChar >= 45253) && (iCnChar <= 45760))
            {
                return "B";
            }
            else if ((iCnChar >= 45761) && (iCnChar <= 46317))
            {
                return "C";
            }
            else if ((iCnChar >= 46318) && (iCnChar <= 46825))
            {
                return "D";
            }
            else if ((iCnChar >= 46826) && (iCnChar <= 47009))
            {
                return "E";
            }
            else if ((iCnChar >= 47010) && (iCnChar <= 47296))
            {
                return "F";
            }
            else if ((iCnChar >= 47297) && (iCnChar <= 47613))
            {
                return "G";
            }
            else if ((iCnChar >= 47614) && (iCnChar <= 48118))
            {
                return "H";
            }
            else if ((iCnChar >= 48119) && (iCnChar <= 49061))
            {
                // The "H" range ends at 48118 and "J" starts at 48119, so no code ever yields "I".
                return "J";
            }
            else if ((iCnChar >= 49062) && (iCnChar <= 49323))
            {
                return "K";
            }
            else if ((iCnChar >= 49324) && (iCnChar <= 49895))
            {
                return "L";
            }
            else if ((iCnChar >= 49896) && (iCnChar <= 50370))
            {
                return "M";
            }
            else if ((iCnChar >= 50371) && (iCnChar <= 50613))
            {
                return "N";
            }
            else if ((iCnChar >= 50614) && (iCnChar <= 50621))
            {
                // This range covers only eight codes, 50614 to 50621.
                return "O";
            }
            else if ((iCnChar >= 50622) && (iCnChar <= 50905))
            {
                return "P";
            }
            else if ((iCnChar >= 50906) && (iCnChar <= 51386))
            {
                return "Q";
            }
            else if ((iCnChar >= 51387) && (iCnChar <= 51445))
            {
                return "R";
            }
            else if ((iCnChar >= 51446) && (iCnChar <= 52217))
            {
                return "S";
            }
            else if ((iCnChar >= 52218) && (iCnChar <= 52697))
            {
                return "T";
            }
            else if ((iCnChar >= 52698) && (iCnChar <= 52979))
            {
                // "T" ends at 52697 and "W" starts at 52698, so "U" and "V" are never returned.
                return "W";
            }
            else if ((iCnChar >= 52980) && (iCnChar <= 53688))
            {
                return "X";
            }
            else if ((iCnChar >= 53689) && (iCnChar <= 54480))
            {
                return "Y";
            }
            else if ((iCnChar >= 54481) && (iCnChar <= 55289))
            {
                // Codes above 55289, or below 45217, reach the fallback below.
                return "Z";
            }
            // Codes outside all ranges fall through to "#", which then acts as a group of its own.
            return "#";
        }
    }
}
