namespace DallaRa
{
    /// <summary>
    /// The setting that DtType reads: ForceDayZero, the flag that makes DtType.DaysToDate take
    /// day number zero.
    /// </summary>
    internal static class DtSettings
    {
        internal static bool ForceDayZero;
    }

    /// <summary>
    /// Gives the identity of this machine that Astronomy and House_KP compare with a blocked one.
    /// Written from its callers.
    /// </summary>
    internal class Util
    {
        internal string bkq()
        {
            return System.Environment.MachineName;
        }
    }
}
