/*
 * Orders log detail levels by number, from Error upward to Verbose.
 */
namespace TorriVo
{
    public enum LogVerbosity
    {
        Error = 0,
        /// <summary>
        /// Unset values count up from Error: Brief 1, Info 2, Verbose 3.
        /// </summary>
        Brief,
        Info,
        Verbose
    }
}
