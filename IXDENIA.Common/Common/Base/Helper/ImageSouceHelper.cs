/*
 * Turns Base64 text or raw image bytes into a frozen BitmapImage.
 */
using System.Windows.Media.Imaging;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// 图片源转换
    /// </summary>
    public static class ImageSouceHelper
    {
        /// <summary>
        /// Base64字符串转图片
        /// </summary>
        public static BitmapImage ConvertToImagesouce(string base64)
        {
            // Invalid Base64 throws FormatException before any image is built.
            return ConvertToImagesouce(Convert.FromBase64String(base64));
        }

        public static BitmapImage ConvertToImagesouce(byte[] buffer)
        {
            var image = new BitmapImage();
            image.BeginInit();
            // OnLoad decodes the whole image during EndInit, so the image no longer needs the
            // stream afterwards.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(buffer);
            image.EndInit();
            // A frozen image can be created on a background thread and still be shown by the UI
            // thread.
            image.Freeze();
            return image;
        }
    }
}
