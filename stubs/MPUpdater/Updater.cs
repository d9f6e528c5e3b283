// Replacement for the MPUpdater update-checker library, written for the Adapter project.
// It fetches an update URL whose reply starts with the newest version number (e.g. "1.2.0"),
// compares it with the program's version and, when newer, offers to open the URL in the browser.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MPUpdater
{
    public class Updater
    {
        /// <summary>Set by checkUrlForUpdate when the user chose to get the new version.</summary>
        public bool shouldCloseProgram;

        private const int TimeoutMilliseconds = 3000;

        public bool shouldCheckForUpdatesOnStart()
        {
            return true;
        }

        /// <summary>The check at start: silent unless a newer version is found.</summary>
        public void checkUrlForUpdate(string url)
        {
            Version newest = FetchNewestVersion(url);
            if (newest != null && IsNewer(newest, CurrentVersion()) && AskToGetIt(newest, url))
            {
                shouldCloseProgram = true;
            }
        }

        /// <summary>The check from the menu: always tells the user the outcome.</summary>
        public void manualUpdateCheck(string url)
        {
            Version newest = FetchNewestVersion(url);
            if (newest == null)
            {
                MessageBox.Show("The update server could not be reached. Please try again later.",
                    "Check for updates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (IsNewer(newest, CurrentVersion()))
            {
                AskToGetIt(newest, url);
            }
            else
            {
                MessageBox.Show(Application.ProductName + " is up to date (version " + CurrentVersion() + ").",
                    "Check for updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>Asks whether to get the new version; on Yes opens the URL in the browser.</summary>
        private static bool AskToGetIt(Version newest, string url)
        {
            DialogResult answer = MessageBox.Show("A new version of " + Application.ProductName + " is available: "
                + newest + " (you have " + CurrentVersion() + ").\n\nDo you want to get it now?",
                "Update available", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (answer != DialogResult.Yes)
            {
                return false;
            }
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
                // No browser could be started; there is nothing more to do.
            }
            return true;
        }

        /// <summary>The version in the first line of the reply, or null when it cannot be had in time.</summary>
        private static Version FetchNewestVersion(string url)
        {
            try
            {
                // The wait is bounded here too, as a name lookup may not honour the request timeout.
                Task<string> fetch = Task.Run(() => FetchFirstLine(url));
                if (!fetch.Wait(TimeoutMilliseconds))
                {
                    return null;
                }
                Version newest;
                return Version.TryParse(LeadingVersion(fetch.Result), out newest) ? newest : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string FetchFirstLine(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = TimeoutMilliseconds;
            request.ReadWriteTimeout = TimeoutMilliseconds;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadLine() ?? "";
            }
        }

        /// <summary>Compares with missing parts counted as 0, so "1.2" and "1.2.0" are equal.</summary>
        private static bool IsNewer(Version newest, Version current)
        {
            return Full(newest) > Full(current);
        }

        private static Version Full(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        private static Version CurrentVersion()
        {
            Version current;
            return Version.TryParse(LeadingVersion(Application.ProductVersion), out current) ? current : new Version(0, 0);
        }

        /// <summary>The digits and dots at the start, e.g. "1.0.0" from " 1.0.0+abc" or "1.0.0-beta".</summary>
        private static string LeadingVersion(string text)
        {
            text = text.Trim();
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '.'))
            {
                end++;
            }
            return text.Substring(0, end).TrimEnd('.');
        }
    }
}
