/*
 * Holds one phone-number result for data binding: a ready image, the name and number, the number's
 * leading segment, the location, the service text, postal and telephone codes, and the raw picture
 * bytes copied from a stored record.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace IxtaDex.Models
{
    public class SearchData
    {
        public BitmapImage PImg { get; set; }
        public string PName { get; set; }
        public string PNo { get; set; }
        public string PDuan { get; set; }
        public string PLocal { get; set; }
        public string PWho { get; set; }

        public string PostCode { get; set; }
        public string TelCode { get; set; }
        //联系人头像
        public byte[] PeoBytes { get; set; }
    }
}
