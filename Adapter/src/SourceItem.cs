/*
 * Holds one source file's output name, crop range, conversion progress and status, with read-only
 * properties exposing the name, progress and status.
 */
#region
using adapter.Media.Image;
using System.IO;
#endregion

namespace adapter
{
	internal class SourceItem
	{
		internal string sourceFilePath;
		internal string outputFileName;
		internal string outputFilePath;
		internal ProcessCaller processCaller;
		internal AdvancedFileProperties advancedFileProperties;
		internal int conversionProgress;
		internal string conversionStatus;
		internal bool isCropped;
		internal double timeCropStart;
		internal double timeCropEnd;

        /// <summary>
        /// クラスのコンストラクタ。
        /// </summary>
		internal SourceItem(string sourcePath)
		{
			sourceFilePath = sourcePath;
            // For "C:\clips\a.mp4" this gives "a".
            outputFileName = Path.GetFileNameWithoutExtension(sourcePath);
			conversionProgress = 0;
			isCropped = false;
			timeCropStart = 0;
			timeCropEnd = 0;
			this.conversionStatus = "Ready";
            // Runs last, so the loader sees the item with its path and defaults already set.
            FFmpegOutputDecoder.loadAdvancedFileProperties(this);
		}
        internal string Aspect__SourceName
        {
            get
            {
                // Unlike outputFileName, this keeps the extension, giving "a.mp4" for the same
                // path.
                return Path.GetFileName(this.sourceFilePath);
            }
        }
        internal int Aspect__ConversionProgress
        {
            get
            {
                return this.conversionProgress;
            }
        }
        internal string Aspect__ConversionStatus
        {
            get
            {
                return this.conversionStatus;
            }
        }
		
     
    }
}
