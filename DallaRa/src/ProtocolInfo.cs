namespace DallaRa
{
    using System;
    using System.Runtime.InteropServices;

    public struct ProtocolInfo
    {
        public ushort StructSize;
        public ushort Reserved;
        public Guid Protocol;
        public void InitializeSize()
        {
            this.StructSize = (ushort)Marshal.SizeOf(this);
        }
    }
}
