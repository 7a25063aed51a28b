/*
 * Checks FirstLetterHelper's pinyin-initial lookup on sample characters, and checks
 * GB2312Encoding.GetBytes against the platform's gb2312 code page, both over every hanzi code and
 * on mixed text.
 */
using System.Text;
using IxtaDex.GB2312;
using Xunit;

namespace IxtaDex.Tests
{
    public class FirstLetterHelperTests
    {
        [Fact]
        public void ContactNameGroupsUnderItsPinyinInitial()
        {
            // MainPage groups a contact by the first character of its display name.
            Assert.Equal("Z", FirstLetterHelper.GetCharSpellCode("张三".Substring(0, 1)));
        }

        [Fact]
        public void XAndYRangesMeetWithoutGap()
        {
            Assert.Equal("X", FirstLetterHelper.GetCharSpellCode("薛"));
            Assert.Equal("X", FirstLetterHelper.GetCharSpellCode("迅"));
            Assert.Equal("Y", FirstLetterHelper.GetCharSpellCode("压"));
        }

        [Fact]
        public void AsciiComesBackUpperCased()
        {
            Assert.Equal("A", FirstLetterHelper.GetCharSpellCode("a"));
            Assert.Equal("5", FirstLetterHelper.GetCharSpellCode("5"));
        }

        [Fact]
        public void CodeOutsideTheLetterRangesGivesHash()
        {
            Assert.Equal("#", FirstLetterHelper.GetCharSpellCode("。"));
        }
    }

    public class GB2312EncodingTests
    {
        [Fact]
        public void EveryHanziMatchesThePlatformEncoder()
        {
            // On .NET Core the gb2312 code page is not available until this provider is
            // registered, and GetEncoding would throw without it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Encoding platform = Encoding.GetEncoding("gb2312");
            GB2312Encoding encoding = new GB2312Encoding();
            int checkedCount = 0;
            for (int lead = 0xB0; lead <= 0xF7; lead++)
            {
                for (int trail = 0xA1; trail <= 0xFE; trail++)
                {
                    string c = platform.GetString(new[] { (byte)lead, (byte)trail });
                    // Pairs that do not decode to exactly one CJK unified ideograph are skipped,
                    // such as unassigned codes that decode to U+FFFD.
                    if (c.Length != 1 || c[0] < 0x4E00 || c[0] > 0x9FFF)
                    {
                        continue;
                    }
                    Assert.Equal(platform.GetBytes(c), encoding.GetBytes(c));
                    checkedCount++;
                }
            }
            // 6763 is the number of hanzi GB2312 defines, so reaching it means every one was
            // compared.
            Assert.Equal(6763, checkedCount);
        }

        [Fact]
        public void MixedTextGivesOneByteForAsciiAndQuestionMarkOutsideTheTable()
        {
            // 'a' is below 0x80 and stays one byte, 张 is found in the table as D5C5, and the
            // Hangul 한 has no GB2312 code, so it becomes '?'.
            Assert.Equal(new byte[] { 0x61, 0xD5, 0xC5, 0x3F }, new GB2312Encoding().GetBytes("a张한"));
        }
    }
}
