namespace adapter
{
    /// <summary>
    /// The tabs of the main window. Settings store the mode as its integer (lastActiveTab).
    /// </summary>
    internal enum AdapterMediaMode
    {
        Video = 0,
        Audio = 1,
        Image = 2,
        Download = 3
    }

    /// <summary>
    /// State of the toolbar's Pause/Resume button during a conversion.
    /// </summary>
    internal enum ConversionPauseState
    {
        Conversion_ResumedOrRunning,
        Conversion_Paused
    }
}
