namespace DallaRa
{
    /// <summary>
    /// The settings that DtType and TmType read: vv is the active set (its zone), vs the flag that
    /// makes DtType.DaysToDate take day number zero.
    /// </summary>
    internal static class o
    {
        internal static bool vs;

        internal static SetClass vv
        {
            get { return GlobalFunction.ActiveSet; }
        }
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
