/*
 * Three binding value converters turn a bound byte array into a BitmapImage by wrapping it in a
 * MemoryStream and calling SetSource. They differ only in what they return when there are no
 * usable bytes: ImgINodify yields null, LikeINodify picks one of two bundled images depending on
 * null versus empty, and LikeINodify2 falls back to the common head image on null. All three
 * ConvertBack methods return null, so the converters only work one way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.Globalization;
using System.Windows.Media.Imaging;
using System.Net.NetworkInformation;

namespace IxtaDex.Models
{
    public class ImgINodify : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a byte array, null included, yields null, so the bound image
            // shows nothing.
            if (value as byte[] == null)
                return null;
            byte[] bytes = value as byte[];
            // The stream spans the whole array, offset 0 to its length, so every byte is handed to
            // SetSource.
            using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
            {
                BitmapImage img = new BitmapImage();
                img.SetSource(ms);

                return img;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    public class LikeINodify:System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] bytes = value as byte[];
            // A null array selects the bundled head_common image, while an empty array (length 0)
            // selects Add.png, so a binding can show a different picture for null than for empty.
            if (bytes == null)
            {
                return new BitmapImage(new Uri("Images/head_common.png", UriKind.Relative));
            }
            else if (bytes.Length == 0)
            {
                return new BitmapImage(new Uri("Images/Add.png", UriKind.Relative));
            }
            // Only non-empty arrays reach this point, and they are decoded the same way as in
            // ImgINodify.
            using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
            {
                BitmapImage img = new BitmapImage();
                img.SetSource(ms);

                return img;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class LikeINodify2 : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only null gets the fallback here; an empty array is not caught and goes on to the
            // stream decode.
            if (value == null)
            {
                return new BitmapImage(new Uri("Images/head_common.png", UriKind.Relative));
            }
            byte[] bytes = value as byte[];
            using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
            {
                BitmapImage img = new BitmapImage();
                img.SetSource(ms);

                return img;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
