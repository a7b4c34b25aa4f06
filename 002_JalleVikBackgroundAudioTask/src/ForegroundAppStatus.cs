namespace JalleVik.BackgroundAudioTask
{
    /// <summary>
    /// The app's state as the background task knows it; the app stores "Active" or "Suspended"
    /// under "appstate".
    /// </summary>
    public enum ForegroundAppStatus
    {
        Unknown,
        Active,
        Suspended
    }
}
