namespace TorriVo
{
    public enum LogVerbosity
    {
        /// <summary>
        /// Zero, so default and unset fields get this level.
        /// </summary>
        LOG_LEVEL_0 = 0,
        /// <summary>
        /// Later members count up implicitly; reordering changes their values.
        /// </summary>
        LOG_LEVEL_1,
        LOG_LEVEL_2,
        LOG_LEVEL_3,

        // Names the callers use for the four levels above.
        Scrubbed = LOG_LEVEL_0,
        Error = LOG_LEVEL_0,
        ERROR = LOG_LEVEL_0,
        VeryBrief = LOG_LEVEL_1,
        Brief = LOG_LEVEL_1,
        Light = LOG_LEVEL_2,
        INFO = LOG_LEVEL_2,
        Verbose = LOG_LEVEL_3,
        Full = LOG_LEVEL_3,
        Debug = LOG_LEVEL_3,
        EXTRA_DEBUG_INFO = LOG_LEVEL_3
    }
}
