namespace DallaRa
{
    /// <summary>
    /// Copies of the muhurta and vivah rows that MuhurtaProcess inserts while it splits a time
    /// span. Written from its callers.
    /// </summary>
    public partial class AccessingBinaryFile
    {
    }
}
