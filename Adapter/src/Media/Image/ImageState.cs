/*
 * Picks the image format in use at startup from the saved default name. It falls back to the first
 * configured format, and saves that name, when no name is saved or the saved one matches no
 * format.
 */
using System;

namespace adapter.Media.Image
{
    class ImageState
    {
        internal ImageFormat currentImageFormat;
        internal ImageState()
        {
            String savedImageFormatName = global::adapter.Properties.Settings.Default.defaultImageFormat;
            if (savedImageFormatName.Length > 0)
            {
                foreach (ImageFormat imageFormat in XMLConfigManager.xmlManager.imageFormats)
                {
                    if (imageFormat.name == savedImageFormatName)
                    {
                        currentImageFormat = imageFormat;
                        break;
                    }
                }
            }
            else
            {
                currentImageFormat = (ImageFormat)XMLConfigManager.xmlManager.imageFormats[0];
                global::adapter.Properties.Settings.Default.defaultImageFormat = currentImageFormat.name;
                global::adapter.Properties.Settings.Default.Save();
            }
            // This covers a saved name that matches no entry. Both fallbacks read index 0, so an
            // empty imageFormats list throws here.
            if (currentImageFormat == null)
            {
                currentImageFormat = (ImageFormat)XMLConfigManager.xmlManager.imageFormats[0];
                global::adapter.Properties.Settings.Default.defaultImageFormat = currentImageFormat.name;
                global::adapter.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Built once, when the class is first used, so the lookup runs against the format list
        /// loaded at that moment.
        /// </summary>
        internal static ImageState imageState = new ImageState();
    }
}
