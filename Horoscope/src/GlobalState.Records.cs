namespace Horoscope
{
    /// <summary>GlobalState's records of the data master screens and of the printing options.</summary>
    public static partial class GlobalState
    {
        /// <summary>The record of the set being saved; its buffers go to SetBuffers by set number.</summary>
        public static ConfigRecord DataServerInfoValue;
        /// <summary>The record whose ids the data master screens add to their commands.</summary>
        public static ConfigRecord IdGenerator;
        /// <summary>The lines of the printing options in use.</summary>
        public static TextRecord CurrentOptions;
    }
}
