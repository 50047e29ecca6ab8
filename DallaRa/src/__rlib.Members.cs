using System.Text;

namespace DallaRa
{
    // The register readers of __rlib.cs (the SD card's CID and CSD registers, 16 bytes as the card
    // returns them, byte k holding bits 8k+15..8k+8): the CID's text fields are ASCII bytes of the
    // reversed register (OID at 2..3, PNM at 4..8), and the CSD's fields are read from the register
    // as it came (CSD_STRUCTURE in the top bits of byte 14, TAAC 13, NSAC 12, TRAN_SPEED 11).
    internal sealed partial class CidRegister
    {
        private static string adb(byte[] data, int offset, int count)
        {
            return Encoding.ASCII.GetString(data, offset, count);
        }
    }

    internal sealed partial class CsdRegister
    {
        private byte[] bzz()
        {
            return rawData;
        }
    }
}
