namespace Horoscope
{
    /// <summary>
    /// An entry of the local data file's deletion log (LeoPalmDataLog) that LoginScreen.SyncData
    /// posts to the sign-in service beside the directory entries. No
    /// caller reads or sets a member of it, so it has none.
    /// </summary>
    internal sealed class LogEntry
    {
    }
}
