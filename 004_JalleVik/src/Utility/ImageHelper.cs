using System;
using System.Windows;

namespace JalleVik.Utility
{
    public static class ImageHelper
    {
        private const string section = "Image Helper";

        private static readonly int screenWidth;
        private static readonly int screenHeight;

        /// <summary>
        /// Screen size is read once, on first use of this class, and truncated to whole numbers;
        /// later window size changes are not picked up.
        /// </summary>
        static ImageHelper()
        {
            screenWidth = (int)Windows.UI.Xaml.Window.Current.Bounds.Width;
            screenHeight = (int)Windows.UI.Xaml.Window.Current.Bounds.Height;

        }

        /// <summary>
        /// Convert images for given image dimension
        /// </summary>
        public static string Convert(string url, ImageDimension dimesion)
        {
            string imageUrl = "";
            // Any other dimension yields an empty string.
            if (dimesion == ImageDimension.IMAGE_TIGHT)
            {
                imageUrl = url;
                imageUrl = imageUrl.Replace("{{IMAGEDIMENSION}}", screenWidth + "x" + screenHeight);
                imageUrl = imageUrl.Replace("{{CROPLOCATION}}", "center");
            }
            return imageUrl;
        }

        /// <summary>
        /// Convert images for screen width and given height
        /// </summary>
        public static string Convert(string url, double height)
        {
            // Height is inserted unrounded, e.g. "400x250.5".
            string imageUrl = url.Replace("{{IMAGEDIMENSION}}", screenWidth + "x" + height);
            imageUrl = imageUrl.Replace("{{CROPLOCATION}}", "center");
            return imageUrl;
        }

        /// <summary>
        /// Convert images for Square image(width/2)
        /// </summary>
        public static string ConvertToSquare(string url)
        {
            // Integer halving: a 401-wide screen gives "200x200".
            string imageUrl = url.Replace("{{IMAGEDIMENSION}}", (screenWidth / 2) + "x" + (screenWidth / 2));
            imageUrl = imageUrl.Replace("{{CROPLOCATION}}", "center");
            return imageUrl;
        }
    }

    /// <summary>
    /// How Convert fits an image: IMAGE_TIGHT asks for the screen's size, cropped at the centre.
    /// </summary>
    public enum ImageDimension
    {
        IMAGE_TIGHT
    }
}
