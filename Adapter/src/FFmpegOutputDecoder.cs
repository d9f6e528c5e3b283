/*
 * Runs an FFmpeg executable from a fixed per-user folder to grab one video frame as a JPEG, and
 * reads FFmpeg's standard-error report about the input to fill a SourceItem's advanced properties.
 * loadAdvancedFileProperties first reads tags and cover art through TagLib, then calls
 * getFrameFromVideoAtTime for a preview frame at 5 seconds. That same FFmpeg run hands its error
 * report to parseFFmpegToProperties, which finds the "Input #" header and passes the rest of the
 * reader to parseFFmpegSourceInfo. getCurrentTimeFromOutputLine separately turns the "time=" value
 * of an FFmpeg progress line into seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using adapter.Properties;
using adapter.UI;
using TagLib;

namespace adapter
{
    class FFmpegOutputDecoder
    {
        /// <summary>
        /// Each flag string starts with a space, so the strings can be joined straight into one
        /// argument string without adding separators.
        /// </summary>
        internal const string FFMPEG_CMD_FLAG_PREFIX = " -";
        internal const string FFMPEG_CMD_FORCE_OVERWRITE = " -y ";
        internal const string FFMPEG_CMD_INPUT_FILE = " -i ";
        internal const string FFMPEG_CMD_FORCE_EXPERIMENTAL = " -strict ";
        internal const string FFMPEG_CMD_MULTI_THREAD = " -threads ";
        internal const string FFMPEG_CMD_SEEK_POSITION = " -ss ";
        internal const string FFMPEG_CMD_OUTPUT_DURATION = " -t ";
        internal const string FFMPEG_CMD_FORCE_FORMAT = " -f ";
        internal const string FFMPEG_CMD_METADATA = " -metadata ";

        internal const string FFMPEG_CMD_VIDEO_BIT_RATE = " -b ";
        internal const string FFMPEG_CMD_VIDEO_FRAME_RATE = " -r ";
        internal const string FFMPEG_CMD_VIDEO_ENCODER = " -vcodec ";
        internal const string FFMPEG_CMD_VIDEO_SIZE = " -s ";
        internal const string FFMPEG_CMD_VIDEO_QUALITY = " -qcomp ";
        internal const string FFMPEG_CMD_VIDEO_PIXEL_FORMAT = " -pix_fmt ";
        internal const string FFMPEG_CMD_VIDEO_FRAMES_TO_RECORD = " -vframes ";
        internal const string FFMPEG_CMD_VIDEO_STRIP_VIDEO = " -vn ";

        internal const string FFMPEG_CMD_AUDIO_SAMPLE_RATE = " -ar ";
        internal const string FFMPEG_CMD_AUDIO_BIT_RATE = " -ab ";
        internal const string FFMPEG_CMD_AUDIO_CHANNELS = " -ac ";
        internal const string FFMPEG_CMD_AUDIO_ENCODER = " -acodec ";
        internal const string FFMPEG_CMD_AUDIO_STRIP_AUDIO = " -an ";

        /// <summary>
        /// Option values written as text, ready to follow a flag in the argument string.
        /// </summary>
        internal const string FFMPEG_OPTION_FORCE_EXPERIMENTAL = "experimental";
        internal const string FFMPEG_OPTION_THREAD_COUNT = "0";


        /// <summary>
        /// The path is built from the per-user local application data folder plus
        /// Adapter\ffmpeg\ffmpeg.exe. The field is static and not readonly, so it can be reassigned
        /// at run time.
        /// </summary>
        internal static string ffmpegExecutablePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Adapter\ffmpeg\ffmpeg.exe";

        /// <summary>
        /// Returns one frame taken secondsIntoVideo into the source, scaled to 162x72 when
        /// thumbnail is true. If no frame file is produced or it cannot be read, it returns the
        /// video icon resource instead. As a side effect, if the source's advanced properties are
        /// not yet loaded, they are parsed from this run's FFmpeg report.
        /// source.advancedFileProperties must not be null.
        /// </summary>
        internal static Image getFrameFromVideoAtTime(SourceItem source, int secondsIntoVideo, bool thumbnail)
        {


            Process ffmpegProcess = new Process();
            ProcessStartInfo StartInfo = new ProcessStartInfo();
            ffmpegProcess.StartInfo = StartInfo;
            // Both the executable and avcodec-53.dll are expected in the same Adapter\ffmpeg
            // folder.
            string[] ffmpegFilesToCheck = { ffmpegExecutablePath, System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Adapter\ffmpeg\avcodec-53.dll" };
            if (!Utilities.verifyNecessaryComponentsExist(ffmpegFilesToCheck))
            {
                // Application.Exit only asks the message loops to close and then returns, so this
                // method still reaches the video icon return at the end.
                System.Windows.Forms.MessageBox.Show("Necessary components are missing, please re-install Adapter and allow all files to download and install fully.  Adapter will now close.");
                System.Windows.Forms.Application.Exit();
            }
            else
            {

                // GetTempFileName creates an empty file. Adding ".jpeg" gives a separate, new
                // path, and its extension is what FFmpeg uses to choose the image encoder. Both
                // files are deleted once the frame is read.
                string tempFile = Path.GetTempFileName();
                string outFile = tempFile + ".jpeg";
                StartInfo.FileName = ffmpegExecutablePath;


                string thumbnailDimensions = "";
                if (thumbnail)
                {
                    // The size is fixed at 162x72 whatever the source's aspect ratio.
                    thumbnailDimensions = FFMPEG_CMD_VIDEO_SIZE + "162x72 ";
                }
                string secondsIntoVideoString = "";
                // Zero or a negative value adds no -ss flag, so the first frame is taken; 5 gives
                // " -ss 5".
                if (secondsIntoVideo > 0)
                {
                    secondsIntoVideoString = FFMPEG_CMD_SEEK_POSITION + secondsIntoVideo;
                }

                // With 5 seconds and thumbnail false, this reads ` -ss 5 -i  "<source>" -f image2
                // -vframes 1 "<temp>.jpeg"`. The -ss comes before -i, and both paths are quoted so
                // spaces in them survive.
                StartInfo.Arguments = secondsIntoVideoString + FFMPEG_CMD_INPUT_FILE + " \"" + source.sourceFilePath + "\"" + FFMPEG_CMD_FORCE_FORMAT + "image2 " + FFMPEG_CMD_VIDEO_FRAMES_TO_RECORD + "1 " + thumbnailDimensions + "\"" + outFile + "\"";


                // Redirecting standard error requires UseShellExecute to be false, and
                // CreateNoWindow keeps a console window from appearing.
                ffmpegProcess.EnableRaisingEvents = true;
                ffmpegProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                ffmpegProcess.StartInfo.RedirectStandardError = true;
                ffmpegProcess.StartInfo.UseShellExecute = false;
                ffmpegProcess.StartInfo.CreateNoWindow = true;


                ffmpegProcess.Start();

                // The error stream is read to its end before the wait, so FFmpeg never blocks on
                // a full pipe.
                StringReader ffmpegReport = new StringReader(ffmpegProcess.StandardError.ReadToEnd());
                ffmpegProcess.WaitForExit();
                // Close releases the process handle once FFmpeg has exited; the error text is
                // already held in ffmpegReport.
                ffmpegProcess.Close();
                // loadAdvancedFileProperties sets this flag only after its own call here, so its
                // first call always parses the report.
                if (!source.advancedFileProperties.advancedPropertiesAreLoaded)
                {
                    // FFmpeg writes its description of the input to standard error, so one run
                    // both grabs the frame and supplies the source properties.
                    parseFFmpegToProperties(source, ffmpegReport);
                }
                // A read or decode failure is logged and the icon is returned. The finally block
                // deletes both temporary files on every path, including after the return inside
                // the try.
                try
                {
                    if (System.IO.File.Exists(outFile))
                    {
                        // The frame is read into memory, so the file is free to be deleted below.
                        return Image.FromStream(new MemoryStream(System.IO.File.ReadAllBytes(outFile)));
                    }
                }
                catch (Exception ex)
                {
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, ex.TargetSite + " " + ex.Message);
                }
                finally
                {
                    System.IO.File.Delete(tempFile);
                    System.IO.File.Delete(outFile);
                }

            }
            // Reached when components are missing, when no output file exists, or when reading it
            // failed.
            return Resources.videoIcon;
        }

        /// <summary>
        /// Does nothing if the properties are already loaded. Otherwise it starts with a fresh
        /// AdvancedFileProperties, fills the audio metadata from TagLib, and then always grabs a
        /// preview frame at 5 seconds. That grab also fills duration, bit rate and stream details
        /// from FFmpeg. The loaded flag is set last.
        /// </summary>
        internal static void loadAdvancedFileProperties(SourceItem source)
        {
            if (source.advancedFileProperties != null && source.advancedFileProperties.advancedPropertiesAreLoaded)
            {
                //we have already loaded advanced properties, no need to load the same properties again
                return;
            }
            // Any earlier, partly filled properties are discarded. The new object's loaded flag
            // starts false, which makes getFrameFromVideoAtTime parse FFmpeg's report.
            source.advancedFileProperties = new AdvancedFileProperties();
            try
            {
                TagLib.File mediaFile = TagLib.File.Create(source.sourceFilePath);
                source.advancedFileProperties.audioMetadata.meta__artist = mediaFile.Tag.FirstPerformer;
                source.advancedFileProperties.audioMetadata.meta__name = mediaFile.Tag.Title;
                source.advancedFileProperties.audioMetadata.meta__album = mediaFile.Tag.Album;
                source.advancedFileProperties.audioMetadata.meta__genre = mediaFile.Tag.FirstGenre;
                source.advancedFileProperties.audioMetadata.meta__year = mediaFile.Tag.Year;
                // A track number of 0 means none is set. Track 3 of 12 is stored as "3/12", and
                // track 3 with a count of 0 as "3".
                if (mediaFile.Tag.Track != 0)
                {
                    source.advancedFileProperties.audioMetadata.meta__track = mediaFile.Tag.Track.ToString();
                    if (mediaFile.Tag.TrackCount != 0)
                    {
                        source.advancedFileProperties.audioMetadata.meta__track += "/" + mediaFile.Tag.TrackCount.ToString();
                    }
                }
                try
                {
                    // An empty Pictures array throws IndexOutOfRangeException, and bytes that are
                    // no image throw ArgumentException; both are treated as no artwork. The cover
                    // is scaled to 200x200 whatever its shape.
                    Byte[] pictureBytes = mediaFile.Tag.Pictures[0].Data.Data;
                    using (Image cover = Image.FromStream(new MemoryStream(pictureBytes)))
                    {
                        // GetThumbnailImage returns a separate image, so disposing cover at the
                        // end of the using block leaves the stored artwork usable.
                        source.advancedFileProperties.audioMetadata.meta__artwork = cover.GetThumbnailImage(200, 200, null, new IntPtr());
                    }

                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
                {
                    //Failing here is OK, we just have no artwork
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, e.TargetSite + " " + e.Message);
                    // Artwork is explicitly cleared, while the tag fields set above keep their
                    // values.
                    source.advancedFileProperties.audioMetadata.meta__artwork = null;
                }
            }
            catch (TagLib.UnsupportedFormatException e)
            {
                //Failing here is OK, we just usually have a video without artwork or audio params (or it's a container type which we don't parse)
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, e.TargetSite + " " + e.Message);
            }
            catch (TagLib.CorruptFileException e)
            {
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, e.TargetSite + " " + e.Message);
            }
            catch (System.IO.IOException e)
            {
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, e.TargetSite + " " + e.Message);
            }

            // Reached whether or not TagLib succeeded, because tag, corrupt-file and I/O errors
            // are only logged. Every source therefore gets a preview frame and an FFmpeg parse.
            source.advancedFileProperties.videoStreamProperties.previewImage = getFrameFromVideoAtTime(source, 5, false);
            // Set only after the frame grab, so that the grab sees the flag as false and parses
            // the FFmpeg report.
            source.advancedFileProperties.advancedPropertiesAreLoaded = true;

        }
        /// <summary>
        /// Scans FFmpeg's report line by line for the "Input #" header. If the header is never
        /// found, the loop ends at the end of the report and the stream properties are left at
        /// their defaults.
        /// </summary>
        private static void parseFFmpegToProperties(SourceItem source, TextReader thisLog)
        {
            string outputLine = thisLog.ReadLine();
            int tryCount = 0;
            do
            {
                outputLine = outputLine.Trim();
                tryCount++;
                if (tryCount > 10)
                {
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, outputLine);
                    if (outputLine.StartsWith("Input #"))
                    {
                        // The same reader is passed on, so source-info parsing starts at the line
                        // after the header. The break stops this scan there.
                        parseFFmpegSourceInfo(source, thisLog);
                        break;
                    }
                }
                outputLine = thisLog.ReadLine();
            } while (outputLine != null);
        }
        /// <summary>
        /// Reads the lines after "Input #" until a line starting with "Output #", an empty line, or
        /// the end of the report. Duration, start, bit rate and the stream descriptions are
        /// gathered into a dictionary keyed by their marker text, and then converted into the
        /// source's properties.
        /// </summary>
        private static void parseFFmpegSourceInfo(SourceItem source, TextReader thisLog)
        {
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] >>> BEGIN SOURCE INFO <<<");
            string marker_duration = "Duration: ";
            string marker_start = "start: ";
            string marker_bitrate = "bitrate: ";
            // Every line is tested against all three markers, because FFmpeg can put several of
            // them on one line.
            string[] markersDurationStartBitRate = { marker_duration, marker_bitrate, marker_start };
            string marker_videoInfo = ": Video: ";
            string marker_audioInfo = ": Audio: ";
            // The duration, start and bit rate markers map to strings, and the video and audio
            // markers map to string arrays of comma-separated chunks.
            Dictionary<string, object> fileProperties = new Dictionary<string, object>();



            string outputLine = thisLog.ReadLine().Trim();
            while (!outputLine.StartsWith("Output #"))
            {
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, outputLine);

                //Rip out the Duration, Start and Bit Rate ints into the fileProperties Dict 
                foreach (string marker in markersDurationStartBitRate)
                {
                    if (outputLine.Contains(marker))
                    {
                        // LastIndexOf takes the last occurrence on the line. For "Duration:
                        // 00:01:30.50, start: 0.000000, bitrate: 1200 kb/s" this stores
                        // "00:01:30.50", "0.000000" and "1200 kb/s". A later line with the same
                        // marker overwrites the earlier value.
                        int stringStartIndex = outputLine.LastIndexOf(marker) + marker.Length;
                        int nextComma = outputLine.IndexOf(",", stringStartIndex);
                        // IndexOf returns -1 when there is no comma, and -1 is below the start
                        // index.
                        if (nextComma < stringStartIndex)
                        {
                            //No comma found, so the remainder of the string is the parameter we are looking for
                            nextComma = outputLine.Length;
                        }
                        fileProperties[marker] = outputLine.Substring(stringStartIndex, nextComma - stringStartIndex);
                    }
                }

                if (outputLine.StartsWith("Stream #"))
                {
                    //We are reading informations on an actual media stream
                    if (outputLine.Contains(marker_videoInfo))
                    {
                        // Every video stream line overwrites the stored chunks, so the last video
                        // stream listed is the one used. For "h264 (High), yuv420p, 1280x720 [SAR
                        // 1:1 DAR 16:9], 25 fps, 25 tbr" the chunks are "h264 (High)", "yuv420p",
                        // "1280x720 [SAR 1:1 DAR 16:9]", "25 fps" and "25 tbr".
                        int stringStartIndex = outputLine.LastIndexOf(marker_videoInfo) + marker_videoInfo.Length;
                        outputLine = outputLine.Remove(0, stringStartIndex);
                        //Doing the ReplaceAll here to normalize the alignment of data encapsulated in ()'s
                        // in case there are more than 1 space inbetween certain arguments.

                        string[] resultChunks = outputLine.Replace(", ", ",").Split(',');
                        //Extract file properties
                        fileProperties[marker_videoInfo] = resultChunks;
                    }
                    else
                    {
                        //Stream is not Video, so we check if it is the audio stream
                        if (outputLine.Contains(marker_audioInfo) && !fileProperties.ContainsKey(marker_audioInfo))
                        {
                            // The ContainsKey check keeps the first audio stream listed; any later
                            // ones are ignored.
                            int stringStartIndex = outputLine.LastIndexOf(marker_audioInfo) + marker_audioInfo.Length;
                            outputLine = outputLine.Remove(0, stringStartIndex);
                            //Doing the ReplaceAll here to normalize the alignment of data encapsulated in ()'s
                            // in case there are more than 1 space inbetween certain arguments.
                            string[] resultChunks = outputLine.Replace(", ", ",").Split(',');
                            //Extract file properties
                            fileProperties[marker_audioInfo] = resultChunks;
                        }
                    }
                }
                outputLine = thisLog.ReadLine();
                // A blank line or the end of the report also ends the block, even when no "Output
                // #" line was seen.
                if ((outputLine == null) || (outputLine == ""))
                {
                    break;
                }
                outputLine = outputLine.Trim();
            }
            // The Duration marker must have been seen, because the dictionary indexer throws when
            // the key is absent. The bit rate below carries the same requirement.
            string durationString = (string)fileProperties[marker_duration];
            source.advancedFileProperties.duration = Utilities.convertTimeToTotalSeconds(durationString);
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] duration = " + durationString);
            if (fileProperties.ContainsKey(marker_start))
            {
                string startPositionString = (string)fileProperties[marker_start];
                // The invariant culture makes "0.000000" parse with a dot as the decimal separator
                // whatever the machine's locale.
                source.advancedFileProperties.startPosition = Double.Parse(startPositionString, System.Globalization.CultureInfo.InvariantCulture);
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] startPosition = " + startPositionString);
            }
            string bitrateString = (string)fileProperties[marker_bitrate];
            // "1200 kb/s" becomes "1200" and then 1200 * 1024 = 1228800 bits per second. Any other
            // text, such as a value without " kb/s", stores 0.
            if (bitrateString.Contains(" kb/s"))
            {
                bitrateString = bitrateString.Remove(bitrateString.LastIndexOf(" kb/s"));
                source.advancedFileProperties.bitRate = Int32.Parse(bitrateString) * 1024; //standing convention is bits/s, 1kbits = 1024bits
            }
            else
            {
                source.advancedFileProperties.bitRate = 0;
            }
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] bitrate = " + bitrateString);

            //Parse any important info received from streams
            if (fileProperties.ContainsKey(marker_videoInfo))
            {
                string[] videoStreamInfo = (string[])fileProperties[marker_videoInfo];
                // The chunk order is codec at index 0, pixel format at index 1, and size plus any
                // extra text at index 2.
                source.advancedFileProperties.videoStreamProperties.codec = videoStreamInfo[0];
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] video codec = " + source.advancedFileProperties.videoStreamProperties.codec);
                source.advancedFileProperties.videoStreamProperties.pixelFormat = videoStreamInfo[1];
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] video pixel format = " + source.advancedFileProperties.videoStreamProperties.pixelFormat);
                string[] resolutionDataChunks;
                //Strip out any possible pieces of text at the end fo this chunk.
                if (videoStreamInfo[2].IndexOf(" ") >= 0)
                {
                    // "1280x720 [SAR 1:1 DAR 16:9]" is cut at its first space to "1280x720" and
                    // split into "1280" and "720".
                    resolutionDataChunks = videoStreamInfo[2].Remove(videoStreamInfo[2].IndexOf(" ")).Split('x');
                }
                else
                {
                    resolutionDataChunks = videoStreamInfo[2].Split('x');
                }

                // A stream that FFmpeg could not size, such as cover art that is no image, has no
                // WIDTHxHEIGHT chunk, and its size stays 0.
                if (resolutionDataChunks.Length == 2)
                {
                    source.advancedFileProperties.videoStreamProperties.width = Int32.Parse(resolutionDataChunks[0]);
                    source.advancedFileProperties.videoStreamProperties.height = Int32.Parse(resolutionDataChunks[1]);
                }
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] resolution = " + source.advancedFileProperties.videoStreamProperties.width + " x " + source.advancedFileProperties.videoStreamProperties.height);
                if (videoStreamInfo[2].Contains(" DAR "))
                {
                    //FFMpeg Outputs Aspect in the DAR section, as A:B, so we use that once if it's available in this section
                    string aspectRatioString = videoStreamInfo[2].Remove(0, videoStreamInfo[2].IndexOf(" DAR ") + " DAR ".Length);
                    aspectRatioString = aspectRatioString.Remove(aspectRatioString.IndexOf("]"));
                    source.advancedFileProperties.videoStreamProperties.aspectRatio = aspectRatioString;
                }
                else
                {
                    double aspectRatio = 0;
                    //calculate it's aspect manually
                    aspectRatio = (double)source.advancedFileProperties.videoStreamProperties.width / (double)source.advancedFileProperties.videoStreamProperties.height;
                    source.advancedFileProperties.videoStreamProperties.aspectRatio = ("" + aspectRatio);
                }
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] aspect = " + source.advancedFileProperties.videoStreamProperties.aspectRatio);

                // Only the first chunk containing " tbr" is used. "25 tbr" becomes 25 and "29.97
                // tbr" becomes 29.97. Text that does not parse is logged and stored as 0.
                foreach (string chunk in videoStreamInfo)
                {
                    if (chunk.Contains(" tbr"))
                    {
                        string fpsString = chunk.Remove(chunk.IndexOf(" tbr"));
                        try
                        {
                            source.advancedFileProperties.videoStreamProperties.fps = Double.Parse(fpsString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch (Exception e)
                        {
                            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Brief, e.TargetSite + " " + e.Message);
                            source.advancedFileProperties.videoStreamProperties.fps = 0;
                        }
                        MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] frames/sec = " + source.advancedFileProperties.videoStreamProperties.fps);
                        break;
                    }

                }
            }
            if (fileProperties.ContainsKey(marker_audioInfo))
            {
                string[] audioStreamInfo = (string[])fileProperties[marker_audioInfo];
                // For "aac, 44100 Hz, stereo, fltp, 128 kb/s" the chunks are the format, the
                // sample rate, the channel layout, the sample format and the bit rate, in that
                // order.
                source.advancedFileProperties.audioStreamProperties.format = audioStreamInfo[0];
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] audio codec = " + source.advancedFileProperties.audioStreamProperties.format);
                // "44100 Hz" is cut at its first space to "44100", so this chunk must contain a
                // space.
                string sampleRateString = audioStreamInfo[1].Remove(audioStreamInfo[1].IndexOf(" "));
                source.advancedFileProperties.audioStreamProperties.sampleRate = int.Parse(sampleRateString);
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] audio sample rate = " + source.advancedFileProperties.audioStreamProperties.sampleRate);

                int channels = 0;
                // Only "mono" and "stereo" map exactly; every other layout name is recorded as 3
                // channels.
                switch (audioStreamInfo[2])
                {
                    case "mono":
                        channels = 1;
                        break;
                    case "stereo":
                        channels = 2;
                        break;
                    default:
                        channels = 3; //like, 5.1 or something on top of it, who knows.
                        break;
                }
                source.advancedFileProperties.audioStreamProperties.channels = channels;
                MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] audio channels = " + source.advancedFileProperties.audioStreamProperties.channels);
                // The audio bit rate is read only when there are at least five chunks. "128 kb/s"
                // becomes 128 * 1024 = 131072, and any other text stores 0.
                if (audioStreamInfo.Length >= 5)
                {
                    string abitRateString = audioStreamInfo[4];
                    if (abitRateString.Contains(" kb/s"))
                    {
                        abitRateString = abitRateString.Remove(abitRateString.LastIndexOf(" kb/s"));
                        source.advancedFileProperties.audioStreamProperties.bitRate = Int32.Parse(abitRateString) * 1024; //standing convention is bits/s, 1kbits = 1024bits
                    }
                    else
                    {
                        source.advancedFileProperties.audioStreamProperties.bitRate = 0;
                    }
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] audio bitrate = " + abitRateString);
                }
            }
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[SOURCE] >>> END SOURCE INFO <<<");
        }

        /// <summary>
        /// Returns the seconds in the "time=" field of an FFmpeg progress line, or -1 when the line
        /// has no such field. For "... time=00:00:04.00 bitrate=..." the text "00:00:04.00" is
        /// handed to Utilities.convertTimeToTotalSeconds.
        /// </summary>
        internal static double getCurrentTimeFromOutputLine(String ffmpegOutputLine){
            if (ffmpegOutputLine.Contains("time="))
            {
                int frameTimeStringStart = ffmpegOutputLine.IndexOf("time=") + "time=".Length;
                // The value ends at the first space after "time=", so a space must follow it on
                // the line.
                int frameTimeStringEnd = ffmpegOutputLine.IndexOf(' ', frameTimeStringStart); //get next space from frameTimeStringStart
                string currentFrameTimeString = ffmpegOutputLine.Substring(frameTimeStringStart, frameTimeStringEnd - frameTimeStringStart);
                currentFrameTimeString = currentFrameTimeString.Trim();
                return Utilities.convertTimeToTotalSeconds(currentFrameTimeString);
            }
            return -1;
        }

    }
}
