/*
 * Holds the video format in use, chosen once when the static instance is built, by matching the
 * saved default format name against the loaded formats. An empty saved name, or one that matches
 * no format, falls back to the first loaded format and writes that name back to settings.
 */
using System.Windows.Forms;
using EasyVLC;

namespace adapter.Media.Video
{
    class VideoState
    {
        internal VideoState()
        {
            string settingsVideoFormatName = Properties.Settings.Default.defaultVideoFormat;
            if (settingsVideoFormatName.Length > 0)
            {
                foreach (VideoFormat videoFormat in XMLConfigManager.xmlManager.videoFormats)
                {
                    if (videoFormat.name == settingsVideoFormatName)
                    {
                        currentVideoFormat = videoFormat;
                        break;
                    }
                }
            }
            else
            {
                // Indexing [0] throws if no video formats were loaded.
                currentVideoFormat = (VideoFormat)XMLConfigManager.xmlManager.videoFormats[0];
                Properties.Settings.Default.defaultVideoFormat = currentVideoFormat.name;
                Properties.Settings.Default.Save();
            }
            // This catches a saved name that matches no loaded format, because the loop above then
            // leaves the field null.
            if (currentVideoFormat == null)
            {
                currentVideoFormat = (VideoFormat)XMLConfigManager.xmlManager.videoFormats[0];
                Properties.Settings.Default.defaultVideoFormat = currentVideoFormat.name;
                Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Built on first use of the class, so the format list has to be loaded by then.
        /// </summary>
        internal static VideoState videoState = new VideoState();
        internal VideoFormat currentVideoFormat;
    }
}
