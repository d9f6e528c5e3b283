/*
 * Static helpers for a media conversion app. They format byte sizes and durations, parse FFmpeg
 * time strings into seconds, pick free output file names, confirm or create target folders through
 * dialogs, check file extensions and required component files, and build FFmpeg argument
 * fragments. They also import finished outputs into iTunes over COM: importTrackToITunes gets an
 * application object from safelyGetITunes, which retries until the user cancels, and sends
 * non-ringtone files to the playlist found or created by getAdapterPlaylist. Several methods catch
 * errors and log them through MainWindow.crashReporterInstance instead of passing them to the
 * caller.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using adapter.UI;
using System.Reflection;
using iTunesLib;


namespace adapter
{
	class Utilities
	{
		/// <summary>
		/// Picks the unit by the floor of the base-1024 logarithm and scales the value down by that
		/// power. For example, 1536 bytes gives a magnitude of 1 and 1536/1024 = 1.5, so the result
		/// is "1.5KB". The digits come from double.ToString, so the decimal separator follows the
		/// current culture.
		/// </summary>
		internal static string convertBytesToReadable(Int64 totalBytes)
		{
			string sizeStr = "";
			try
			{
				String[] SizeSuffixes = { "B", "KB", "MB", "GB", "TB", "PB" };
				// For 0 bytes Math.Log returns negative infinity, and for a negative size it
				// returns NaN. Convert.ToInt32 then throws OverflowException, so the catch below
				// returns the empty string.
				int mag = Convert.ToInt32(Math.Floor(Math.Log(totalBytes, 1024))); //get the magnitude
				double adjustedSize = Math.Round(totalBytes / Math.Pow(1024, mag), 1); //adjust the totalBytes down the magnitude (ex. 1116753232 bytes --> 1116753232/(1024*1024*1024)) and round to 1 decimal place
				sizeStr = adjustedSize.ToString() + SizeSuffixes[mag]; //then add the appropriate suffix
			}
			catch (OverflowException e)
			{
				MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, e.TargetSite + " " + e.Message);
				return sizeStr;
			}

			return sizeStr;
		}

		/// <summary>
		/// Treats duration as seconds, and 10,000,000 ticks make one second. Only the hour, minute
		/// and second parts of the resulting DateTime are read, so fractions of a second are
		/// dropped. For example, 3725.4 gives " 1h 2m 5s".
		/// </summary>
		internal static string convertDurationToReadable(double duration)
		{
			//this works because we are using ticks as generic seconds.  That's not accurate in the general sense, but mostly works for this application
			DateTime date = new DateTime((long)(duration * 1000 * 1000 * 10));
			// The result always starts with a space and always ends with a seconds part, even
			// "0s". Hours and minutes appear only when they are nonzero, so 65 seconds gives " 1m
			// 5s".
			string readable = "";

			if (date.Hour > 0)
			{
				readable += " " + date.Hour.ToString() + "h";
			}

			if (date.Minute > 0)
			{
				readable += " " + date.Minute.ToString() + "m";
			}

			readable += " " + date.Second.ToString() + "s";

			return readable; 
		}

		internal static double convertTimeToTotalSeconds(string durationStr)
		{
			double totalSeconds = 0.0;

			try
			{
				// The input is split on the invariant time separator ":" and must read as hours,
				// minutes, seconds. Each part is parsed with invariant rules, as FFmpeg writes
				// them, so "01:02:03.5" gives 3723.5 whatever the user's culture.
				string[] timeArr = durationStr.Split(new string[] { System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.TimeSeparator }, StringSplitOptions.None);

				totalSeconds += double.Parse(timeArr[0], System.Globalization.CultureInfo.InvariantCulture) * 60 * 60;
				totalSeconds += double.Parse(timeArr[1], System.Globalization.CultureInfo.InvariantCulture) * 60;
				totalSeconds += double.Parse(timeArr[2], System.Globalization.CultureInfo.InvariantCulture);

				return totalSeconds;
			}
			catch (FormatException e)
			{
				// most likely, the source file is unsupported (for example, an M4R file with no real video)

				MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, "Problem converting FFmpeg-reported duration to total seconds");
				MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, e.TargetSite + " " + e.Message);
				// Only a FormatException is turned into 0.0 here. Callers then see a zero duration
				// for a source whose time text would not parse.
				return 0.0;
			}
		}

		/// <summary>
		/// Returns the path unchanged if it is free. Otherwise it tries numbered names until one
		/// does not exist. For "C:\out\song.mp3" it tries "C:\out\song 1.mp3", then "C:\out\song
		/// 2.mp3", and so on.
		/// </summary>
		internal static string incrementIfTargetExists(string targetFilePath)
		{
			//if target path already taken, add a decimal to the name
			int count = 0;
			string tempTargetPath = targetFilePath;

			while (File.Exists(tempTargetPath))
			{
				count++;
				// Each candidate is rebuilt from the original path rather than from the last
				// candidate. This keeps the numbers from stacking into names like "song 1 2".
				tempTargetPath = (Path.GetDirectoryName(targetFilePath).ToString() + "\\" + Path.GetFileNameWithoutExtension(targetFilePath) + " " + count.ToString() + Path.GetExtension(targetFilePath));
			}

			return tempTargetPath;
		}

		/// <summary>
		/// Returns null when the input is blank, when the user declines creation, or when creation
		/// fails. An existing directory is returned as passed in, untrimmed, while a newly created
		/// one is returned trimmed.
		/// </summary>
		internal static string validateOrCreateTargetDirectory(string targetDir)
		{
			if (targetDir.Trim() == "")
			{
				return null;
			}

			if (!Directory.Exists(targetDir.Trim()))
			{
				DialogResult result = MessageBox.Show("The directory " + targetDir.Trim() + " does not exist. Would you like to create it now?", "Create directory?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result != System.Windows.Forms.DialogResult.Yes)
				{
					MessageBox.Show("Conversion Cancelled.");
					return null;
				}
				else
				{
					//create the target directory ourselves
					try
					{
						DirectoryInfo dirInfo = Directory.CreateDirectory(targetDir.Trim());
						if (dirInfo != null)
						{
							return targetDir.Trim();
						}
						else
						{
							MessageBox.Show("Unable to create directory: " + targetDir.Trim());
							return null;
						}
					}
					catch
					{
						//if for some reason we fail to create the directory, just send them packing and have them solve the problem themselves
						MessageBox.Show("Unable to create directory: " + targetDir.Trim());
						return null;
					}
				}
			}

			return targetDir;
		}

		#region Winform Utility Code
		/// <summary>
		/// IntPtr.Size of 8 means a 64-bit process. PROCESSOR_ARCHITEW6432 is set when a 32-bit
		/// process runs under WOW64 on 64-bit Windows, so either condition indicates a 64-bit OS.
		/// </summary>
		internal static bool ArchSupports64Bit()
		{
			//https://msdn.microsoft.com/en-us/library/windows/desktop/aa394373%28v=vs.85%29.aspx
			if ((IntPtr.Size == 8) || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
			{
				return true; //we're probably on a 64 bit architecture
			}
			return false;
		}

		/// <summary>
		/// Uses the same 64-bit test as ArchSupports64Bit. On a 64-bit OS the 32-bit program folder
		/// is named by ProgramFiles(x86), and on a 32-bit OS by ProgramFiles.
		/// </summary>
		internal static string ProgramFilesx86()
		{
			//https://msdn.microsoft.com/en-us/library/windows/desktop/aa394373%28v=vs.85%29.aspx
			if ((IntPtr.Size == 8) || (!String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
			{
				return Environment.GetEnvironmentVariable("ProgramFiles(x86)");
			}

			return Environment.GetEnvironmentVariable("ProgramFiles");
		}

		/// <summary>
		/// Failures are logged and never thrown. The fallback builds the Internet Explorer path
		/// from ProgramFilesx86 and passes the address as its argument.
		/// </summary>
		internal static void launchWebsite(string targetWebsite)
		{
			//open links in default browser
			//if that fails, try to force open in INternetExplorer
            try
            {
                System.Diagnostics.Process.Start(targetWebsite);
            }
            catch (Exception e)
            {
                try
                {
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, e.TargetSite + " " + e.Message);
                    string programFiles = Utilities.ProgramFilesx86();
                    System.Diagnostics.Process.Start(programFiles + @"\Internet Explorer\iexplore.exe", targetWebsite);
                }
                catch (Exception f)
                {
                    MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, f.TargetSite + " " + f.Message);
                }
            }
		}
		#endregion

		#region marketing code
		/// <summary>
		/// The returned text starts with "?", so it can only be appended to a URL that has no query
		/// string yet. The campaign value ends with the running product version.
		/// </summary>
		internal static string utmString()
		{
			string programVersion = System.Windows.Forms.Application.ProductVersion.ToString();
			return "?utm_source=Adapter+%28PC%29&utm_medium=desktop+app&utm_campaign=Adapter+%28PC%29+" + programVersion;
		}
		#endregion

		/// <summary>
		/// Compares the lowercased extension with a fixed list for the mode, so ".MP4" matches
		/// ".mp4". ".ogg" is accepted in both video and audio mode. A name with no extension, or
		/// any mode not handled in the switch, returns false.
		/// </summary>
		internal static bool ensureMediaFileValidity(AdapterMediaMode mediaMode, string filename)
		{
			bool mediaFileExtensionValid = false;

			switch (mediaMode)
			{
				case AdapterMediaMode.Video:
					string[] recognizedVideoExtensions = { ".avi", ".flv", ".mov", ".mpg", ".wmv", ".mp4", ".3gp", ".mkv", ".vob", ".dv", ".m4v", ".webm", ".ogg" };
					mediaFileExtensionValid = recognizedVideoExtensions.Contains(Path.GetExtension(filename).ToLower());
					break;
				case AdapterMediaMode.Audio:
					string[] recognizedAudioExtensions = { ".mp3", ".m4a", ".ac3", ".aac", ".wav", ".ogg", ".mka", ".wma", ".flac" };
					mediaFileExtensionValid = recognizedAudioExtensions.Contains(Path.GetExtension(filename).ToLower());
					break;
				case AdapterMediaMode.Image:
					string[] recognizedImageExtensions = { ".bmp", ".gif", ".jpg", ".png", ".tif", ".jpeg", ".tiff" };
					mediaFileExtensionValid = recognizedImageExtensions.Contains(Path.GetExtension(filename).ToLower());
					break;
			}

			return mediaFileExtensionValid;
		}

		/// <summary>
		/// Stops at the first missing path, so only that one file is logged. An empty array returns
		/// true.
		/// </summary>
		internal static bool verifyNecessaryComponentsExist(string[] components)
		{
			foreach (string path in components)
			{
				if (!File.Exists(path))
				{
					MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, "Missing component " + Path.GetFileName(path));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Null, blank, "Auto" and "Source" all produce an empty string, so the option is left out
		/// of the FFmpeg command. Only the two bit-rate codes get a "k" suffix, so a value of "192"
		/// becomes the code followed by "192k".
		/// </summary>
		internal static string getArgStringFor(string ffmpegOptionCode, string optionValue)
		{
			if (optionValue == null || optionValue == "Auto" || optionValue == "Source" || optionValue.Trim() == "")
			{
				return "";
			}

			string unit = "";
			if (ffmpegOptionCode == FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_BIT_RATE || ffmpegOptionCode == FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE )
			{
				unit = "k";
			}

			return ffmpegOptionCode + optionValue + unit;
		}

		#region iTunes Import Code

		/// <summary>
		/// Looks up the playlist named "Adapter" in the library source and creates it when the
		/// lookup gives null. Returns null when iTunes could not be opened or the user cancelled.
		/// </summary>
		internal static IITUserPlaylist getAdapterPlaylist()
		{
			iTunesApp iTunesAppObj = safelyGetITunes();

			if (iTunesAppObj == null)
			{
				return null;
			}

            IITUserPlaylist adapterPlaylist = (IITUserPlaylist)iTunesAppObj.LibrarySource.Playlists.get_ItemByName("Adapter");
			if (adapterPlaylist == null)
			{
				adapterPlaylist = (IITUserPlaylist)iTunesAppObj.CreatePlaylist("Adapter");
			}

			return adapterPlaylist;
		}

		/// <summary>
		/// Keeps trying to create the COM object. After each failure it shows a Retry/Cancel
		/// dialog, so this method only returns once creation succeeds or the user presses Cancel,
		/// and Cancel returns null.
		/// </summary>
		internal static iTunesApp safelyGetITunes()
		{
			bool cancelled = false;
			iTunesApp iTunesAppObj = null;
			while (iTunesAppObj == null)
			{
				try
				{
					iTunesAppObj = new iTunesApp();
				}
				catch (Exception e)
				{
					MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, e.TargetSite + " " + e.Message);
				}

				if (iTunesAppObj == null)
				{
					DialogResult result = System.Windows.Forms.MessageBox.Show("Adapter is attempting to open iTunes to import your transferred files.  Please make sure no pop-ups are showing in iTunes, then press OK to continue", "Error opening iTunes", System.Windows.Forms.MessageBoxButtons.RetryCancel);
					if (result == System.Windows.Forms.DialogResult.Cancel)
					{
						cancelled = true;
						break;
					}
					//otherwise, loop again
				}
			}

			if (iTunesAppObj == null || cancelled)
			{
				return null;
			}

			return iTunesAppObj;
		}

		/// <summary>
		/// Ringtones are added to the main library playlist, and other files go to the Adapter
		/// playlist. Getting that playlist calls safelyGetITunes a second time. If that second
		/// attempt is cancelled, the null playlist makes AddFile throw, and the catch below logs
		/// the exception.
		/// </summary>
		internal static void importTrackToITunes(SourceItem source, bool isRingtone)
		{
			try
			{
				iTunesApp iTunesAppObj = safelyGetITunes();

				if (iTunesAppObj == null)
				{
					return;
				}
				
				IITOperationStatus returnVal = null;

				if (isRingtone)
				{
					returnVal = iTunesAppObj.LibraryPlaylist.AddFile(source.outputFilePath);
				}
				else
				{
					//add the file to the custom playlist instead
                    IITUserPlaylist adapterPlaylist = getAdapterPlaylist();
					returnVal = adapterPlaylist.AddFile(source.outputFilePath);
				}

				

				// A null status, or a status listing no added tracks, is taken to mean the file
				// did not reach iTunes.
				if (returnVal == null || returnVal.Tracks.Count <= 0)
				{
					MessageBox.Show("There was an unexpected error importing file to iTunes.");
					return; //some error occured - the file isn't there
				}

			}
			catch (Exception e)
			{
				MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, e.TargetSite + " " + e.Message);
			}
		}

		#endregion
	}


}
