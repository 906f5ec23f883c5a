namespace GoliathSimple
{
    /// <summary>
    /// Status of a tracker call, as Implementation.castIntToResult maps the native int codes.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// No native call returns this; it stands for a code that no other member names.
        /// </summary>
        InvalidResult = -1,
        Success = 0,
        UnknownHandle = 1,
        LogFailed = 2
    }
}
