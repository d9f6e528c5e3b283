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
        LOG_LEVEL_3
    }
}
