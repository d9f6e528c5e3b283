/*
 * Holds the extra media details gathered for one file: overall duration, bit rate and start
 * position, plus nested audio stream, video stream and audio tag objects. The constructor creates
 * all three nested objects, so they are not null after construction. The fields start at empty
 * strings, zeros or null until other code fills them.
 */
using System.Drawing;

namespace adapter
{
    class AdvancedFileProperties
    {
        /// <summary>
        /// Starts false; nothing here sets it, so code that reads the other fields can use it to
        /// tell real values from the defaults.
        /// </summary>
        internal bool advancedPropertiesAreLoaded        = false;

        internal double duration                         = 0;
        internal int bitRate                             = 0;
        internal double startPosition                    = 0;

        internal AudioStreamProperties audioStreamProperties;
        internal VideoStreamProperties videoStreamProperties;
        internal AudioMetadata audioMetadata;

        /// <summary>
        /// Creates each nested object up front, so callers can write to its fields without checking
        /// for null first.
        /// </summary>
        internal AdvancedFileProperties()
        {
            this.audioStreamProperties = new AudioStreamProperties();
            this.videoStreamProperties = new VideoStreamProperties();
            this.audioMetadata = new AudioMetadata();

        }
    }

    class AudioStreamProperties
    {
        internal string format      = "";
        internal int sampleRate     = 0;
        internal int channels       = 0;
        internal int bitRate        = 0;
    }

    class VideoStreamProperties
    {
        internal string codec       = "";
        internal int width          = 0;
        internal int height         = 0;
        internal string pixelFormat = "";
        internal string aspectRatio = "";
        internal double fps         = 0;
    

        /// <summary>
        /// Stays null until a preview frame is assigned.
        /// </summary>
        internal Image previewImage = null;
    }

    class AudioMetadata
    {
        internal string meta__artist    = "";
        internal string meta__name      = "";
        internal string meta__album     = "";
        internal string meta__genre     = "";
        internal string meta__track     = "";
        /// <summary>
        /// Unsigned, so a year can't be negative; 0 is the default when no year has been set.
        /// </summary>
        internal uint meta__year        = 0;
        internal Image meta__artwork    = null; // cover product picture
    }
}
