namespace JalleVik.Utility
{
    /// <summary>
    /// The result of ContentHelper.GetSubscriptionAndDownload: CANCEL when nothing was started,
    /// LOGIN when the user was sent to register or subscribe, CONTINUE otherwise.
    /// </summary>
    public enum ext
    {
        CANCEL = 0,
        LOGIN = 1,
        CONTINUE = 2
    }
}
