/*
 * Produces an image source for binding from a path string or a byte array through
 * ImageSouceHelper, or a file Uri for the room-type picture of a TOrder or RoomType. Null is
 * returned when nothing matches.
 */
using System;
using System.Windows.Data;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Sql;

namespace IXDENIA.Models
{
    public  class ImageSourceConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Empty strings and empty arrays skip these branches and fall through to null, because
            // neither is a TOrder or RoomType.
            if (value is string s && !string.IsNullOrEmpty(s))
            {
                return ImageSouceHelper.ConvertToImagesouce(s);
            }
            if (value is byte[] bs && bs.Length > 0)
            {
                return ImageSouceHelper.ConvertToImagesouce(bs);
            }
            if (value is TOrder o)
            {
                // Room-type pictures are looked up as "<RoomTypeId>.jpg" under
                // ConstHelper.PathRoomTypeImage; a missing file yields null rather than a Uri to
                // nothing.
                string filename = Path.Combine(ConstHelper.PathRoomTypeImage, o.RoomTypeId + ".jpg");
                if (File.Exists(filename))
                {
                    return new Uri(filename);
                }
            }
            else if (value is RoomType rt)
            {
                string filename = Path.Combine(ConstHelper.PathRoomTypeImage, rt.RoomTypeId + ".jpg");
                if (File.Exists(filename))
                {
                    return new Uri(filename);
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
