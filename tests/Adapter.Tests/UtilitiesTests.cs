/*
 * Checks three Utilities helpers: picking a free output name by numbering, building option text
 * where placeholder values vanish and bit rates get a k suffix, and turning FFmpeg times into
 * seconds.
 */
using System.IO;
using Xunit;

namespace adapter.Tests
{
    /// <summary>
    /// In the app collection: the error paths log through the program's crash reporter.
    /// </summary>
    [Collection("app")]
    public class UtilitiesTests
    {
        [Fact]
        public void TakenOutputNamesAreNumberedFromTheOriginalName()
        {
            string folder = AppFixture.TempFolder();
            string target = Path.Combine(folder, "a.mp4");
            // With no file at the target, the name comes back unchanged.
            Assert.Equal(target, Utilities.incrementIfTargetExists(target));

            File.WriteAllText(target, "");
            // Backslashes are replaced so that a result built with Windows separators still
            // matches Path.Combine's '/' on this platform.
            Assert.Equal(Path.Combine(folder, "a 1.mp4"), Utilities.incrementIfTargetExists(target).Replace('\\', '/'));
            File.WriteAllText(Path.Combine(folder, "a 1.mp4"), "");
            // With "a.mp4" and "a 1.mp4" both taken, the next name is "a 2.mp4", still numbered
            // from "a" rather than from "a 1".
            Assert.Equal(Path.Combine(folder, "a 2.mp4"), Utilities.incrementIfTargetExists(target).Replace('\\', '/'));
        }

        [Fact]
        public void OptionsWithoutAValueAreDroppedAndBitRatesGetK()
        {
            // "Auto", "Source", a blank and null all drop the whole option.
            Assert.Equal("", Utilities.getArgStringFor(" -vcodec ", "Auto"));
            Assert.Equal("", Utilities.getArgStringFor(" -r ", "Source"));
            Assert.Equal("", Utilities.getArgStringFor(" -ar ", " "));
            Assert.Equal("", Utilities.getArgStringFor(" -ar ", null));
            // Only the bit-rate options -b and -ab get "k" appended, while -r keeps its bare
            // value.
            Assert.Equal(" -b 500k", Utilities.getArgStringFor(" -b ", "500"));
            Assert.Equal(" -ab 128k", Utilities.getArgStringFor(" -ab ", "128"));
            Assert.Equal(" -r 25", Utilities.getArgStringFor(" -r ", "25"));
        }

        [Fact]
        public void FfmpegTimesBecomeSecondsAndBadTextZero()
        {
            Assert.Equal(90.5, Utilities.convertTimeToTotalSeconds("00:01:30.50"));
            // Worked: 1·3600 + 2·60 + 3.25 = 3723.25.
            Assert.Equal(3723.25, Utilities.convertTimeToTotalSeconds("01:02:03.25"));
            // Text that is not a time, such as "N/A" or an empty string, gives 0 rather than an
            // error.
            Assert.Equal(0, Utilities.convertTimeToTotalSeconds("N/A"));
            Assert.Equal(0, Utilities.convertTimeToTotalSeconds(""));
        }
    }
}
