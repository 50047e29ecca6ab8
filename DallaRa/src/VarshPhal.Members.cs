namespace DallaRa
{
    public partial class VarshPhal
    {
        /// <summary>The signs (1..12) of the year chart's ascendant, planets and muntha (slot 10).</summary>
        public byte[] GetVarshPhalArray()
        {
            return (byte[])GlobalFunction.VarshPhalSet.Rasi.Clone();
        }
    }
}
