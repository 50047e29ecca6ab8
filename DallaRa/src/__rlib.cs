/*
 * Finds SD cards among removable drives, reads their two identification registers and unpacks the
 * bit fields into typed values; it also provides a Rijndael cipher keyed from a pass phrase that
 * prepends a salt to each plaintext. SdCard.FindRemovableCards walks removable drives, maps each
 * volume to physical drive paths through VolumeMapper, and keeps those whose device protocol GUID
 * matches SdProtocolGuid. ReadRegisters then sends one command for CID and one for CSD through
 * SendCommand and passes the last 16 response bytes to CidRegister or CsdRegister. The cipher
 * derives its key once in the constructor and shares one encryptor and one decryptor across calls,
 * guarded by a lock on the instance. Encryption writes the salt length into low bits of the salt's
 * first four bytes, and decryption reads it back to strip the salt.
 */
#pragma warning disable 1591

namespace DallaRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using Microsoft.Win32.SafeHandles;
    
    internal sealed partial class CidRegister
    {
        private string manufacturingDate;
        private int manufacturerId;
        private string oemId;
        private string productName;
        private string productRevision;
        private byte[] rawData;
        private UInt32 serialNumber;
        /// <summary>
        /// Expects at least 16 bytes, or BlockCopy throws. The code reverses a copy so that the
        /// byte-indexed fields count from the other end (reversed[i] is data[15 - i]), while the
        /// serial and date are read from the unreversed buffer. Date example: if data[0..1] form
        /// 0x0123, the month is 0x0123 &amp; 15 = 3 and the year is 2000 + ((0x0123 &gt;&gt; 4)
        /// &amp; 255) = 2000 + 18 = 2018.
        /// </summary>
        internal CidRegister(byte[] data)
        {
            this.rawData = data;
            byte[] reversed = new byte[16];
            Buffer.BlockCopy(data, 0, reversed, 0, reversed.Length);
            Array.Reverse(reversed);
            // reversed[1] is data[14]. The other slices start at data[13] (2 bytes) and data[11]
            // (5 bytes), taken from the reversed copy.
            this.manufacturerId = reversed[1];
            this.oemId = adb(reversed, 2, 2);
            this.productName = adb(reversed, 4, 5);
            // reversed[9] is data[6]. Its high and low nibbles are printed as two numbers around a
            // separator, so 0x21 gives "2", the separator, then "1".
            this.productRevision = (reversed[9] >> 4).ToString() + HouseSystemCodes.ahw(340676642) + (reversed[9] & 15).ToString();
            // BitConverter uses the host byte order. On little-endian machines data[2] becomes the
            // lowest byte of the serial.
            this.serialNumber = BitConverter.ToUInt32(data, 2);
            UInt16 dateField = BitConverter.ToUInt16(data, 0);
            int month = dateField & 15;
            int year = 2000 + ((dateField >> 4) & 255);
            this.manufacturingDate = month.ToString() + HouseSystemCodes.ahw(340676634) + year.ToString();
        }
    }
    internal sealed partial class CsdRegister
    {
        /// <summary>
        /// Indexed by a 3-bit field from byte 2. Codes 6 and 7 map to factor 0.
        /// </summary>
        private int[] writeSpeedFactors = new int[] { 1, 2, 4, 8, 0x10, 0x20, 0, 0 };
        /// <summary>
        /// Scale and suffix are both indexed by the low 3 bits of the access-time byte, so the two
        /// tables must keep eight entries in step.
        /// </summary>
        private int[] timeUnitScales = new int[] { 1, 10, 100, 1, 10, 100, 1, 10 };
        private string[] timeUnitSuffixes = new string[] { HouseSystemCodes.ahw(340676686), HouseSystemCodes.ahw(340676686), HouseSystemCodes.ahw(340676686), HouseSystemCodes.ahw(340676677), HouseSystemCodes.ahw(340676677), HouseSystemCodes.ahw(340676677), HouseSystemCodes.ahw(340677052), HouseSystemCodes.ahw(340677052) };
        /// <summary>
        /// Indexed by bits 3 to 6 of the access-time byte. Entry 0 is 0.0, so a value code of 0
        /// prints as 0.
        /// </summary>
        private double[] timeValues = new double[] { 0.0, 1.0, 1.2, 1.3, 1.5, 2.0, 2.5, 3.0, 3.5, 4.0, 4.5, 5.0, 5.5, 6.0, 7.0, 8.0 };
        /// <summary>
        /// Unit codes 4 to 7 have scale 0 and an empty suffix, so those codes print as "0" with no
        /// unit.
        /// </summary>
        private int[] transferRateScales = new int[] { 100, 1, 10, 100, 0, 0, 0, 0 };
        private string[] transferRateSuffixes = new string[] { HouseSystemCodes.ahw(340677035), HouseSystemCodes.ahw(340677030), HouseSystemCodes.ahw(340677030), HouseSystemCodes.ahw(340677030), string.Empty, string.Empty, string.Empty, string.Empty };
        private double[] transferRateValues = new double[] { 0.0, 1.0, 1.2, 1.3, 1.5, 2.0, 2.5, 3.0, 3.5, 4.0, 4.5, 5.0, 5.5, 6.0, 7.0, 8.0 };
        /// <summary>
        /// Both current tables are indexed by 3-bit fields, so each needs exactly eight entries to
        /// stay in range.
        /// </summary>
        private string[] minCurrentValues = new string[] { HouseSystemCodes.ahw(340677009), HouseSystemCodes.ahw(340677005), HouseSystemCodes.ahw(340677115), HouseSystemCodes.ahw(340677105), HouseSystemCodes.ahw(340677102), HouseSystemCodes.ahw(340677083), HouseSystemCodes.ahw(340677072), HouseSystemCodes.ahw(340677069) };
        private string[] maxCurrentValues = new string[] { HouseSystemCodes.ahw(340677005), HouseSystemCodes.ahw(340677115), HouseSystemCodes.ahw(340677105), HouseSystemCodes.ahw(340677102), HouseSystemCodes.ahw(340677083), HouseSystemCodes.ahw(340676921), HouseSystemCodes.ahw(340676918), HouseSystemCodes.ahw(340676899) };
        private int commandClasses;
        private bool isCopy;
        private string structureVersion;
        private int deviceSize;
        private int sizeMultiplier;
        private bool dsrImplemented;
        private bool eraseBlockEnabled;
        private int fileFormat;
        private bool fileFormatGroup;
        private int dataReadAccessCycles;
        private bool permanentWriteProtect;
        private int writeSpeedFactor;
        private byte[] rawData;
        private int readBlockLength;
        private bool partialReadAllowed;
        private bool readMisalignAllowed;
        private int eraseSectorSize;
        private string dataReadAccessTime;
        private bool temporaryWriteProtect;
        private string maxTransferRate;
        private string readCurrentMax;
        private string readCurrentMin;
        private string writeCurrentMax;
        private string writeCurrentMin;
        private bool writeProtectGroupEnabled;
        private int writeProtectGroupSize;
        private int writeBlockLength;
        private bool writeMisalignAllowed;
        private bool partialWriteAllowed;
        /// <summary>
        /// d and rawData are the same array. Multi-byte fields are assembled from adjacent bytes,
        /// with the higher index holding the higher bits. Each raw byte is unpacked by shift and
        /// mask, and no value is range-checked beyond the table lookups.
        /// </summary>
        internal CsdRegister(byte[] d)
        {
            this.rawData = d;
            // The top two bits of byte 14 select the text. Codes 2 and 3 both fall to the default.
            switch ((this.bzz()[14] >> 6))
            {
                case 0:
                    this.structureVersion = HouseSystemCodes.ahw(340676895);
                    break;

                case 1:
                    this.structureVersion = HouseSystemCodes.ahw(340676865);
                    break;

                default:
                    this.structureVersion = HouseSystemCodes.ahw(340676971);
                    break;
            }
            int accessTime = this.bzz()[13];
            // A zero byte leaves dataReadAccessTime null rather than formatting "0". Example: 0x26
            // (38) gives unit 38 & 7 = 6 and value (38 >> 3) & 15 = 4, so the result is 1.5 * 1 =
            // "1.5" followed by suffix 6.
            if (accessTime > 0)
            {
                int unitIndex = accessTime & 7;
                int valueIndex = (accessTime >> 3) & 15;
                this.dataReadAccessTime = (this.timeValues[valueIndex] * this.timeUnitScales[unitIndex]).ToString() + this.timeUnitSuffixes[unitIndex];
            }
            this.dataReadAccessCycles = this.bzz()[12];
            int transferSpeed = this.bzz()[11];
            // Same scheme as the access time. Example: 0x32 (50) gives unit 2 and value index 6,
            // so the result is 10 * 2.5 = "25" plus suffix 2. A zero byte leaves maxTransferRate
            // null.
            if (transferSpeed > 0)
            {
                int rateUnitIndex = transferSpeed & 7;
                int rateValueIndex = (transferSpeed >> 3) & 15;
                this.maxTransferRate = (this.transferRateScales[rateUnitIndex] * this.transferRateValues[rateValueIndex]).ToString() + this.transferRateSuffixes[rateUnitIndex];
            }
            // A 12-bit value: all of byte 10 forms bits 4 to 11, and the high nibble of byte 9
            // forms bits 0 to 3.
            this.commandClasses = (this.rawData[10] << 4) | (this.rawData[9] >> 4);
            // Stored as the raw 4-bit code, not as a byte count. writeBlockLength is kept the same
            // way.
            this.readBlockLength = this.rawData[9] & 15;
            this.partialReadAllowed = (this.rawData[8] & 0x80) == 0x80;
            this.writeMisalignAllowed = (this.rawData[8] & 0x40) == 0x40;
            this.readMisalignAllowed = (this.rawData[8] & 0x20) == 0x20;
            this.dsrImplemented = (this.rawData[8] & 0x10) == 0x10;
            // A 12-bit value built from the low 2 bits of byte 8, all of byte 7 and the top 2 bits
            // of byte 6. Example: byte 8 = 0x01, byte 7 = 0x00 and byte 6 = 0xC0 give 1024 + 0 + 3
            // = 1027.
            this.deviceSize = ((this.rawData[8] & 3) << 10) | (this.rawData[7] << 2) | (this.rawData[6] >> 6);
            // In C#, >> binds tighter than &, so this reads bits 3 to 5. The next line uses bits 0
            // to 2.
            this.readCurrentMin = this.minCurrentValues[this.rawData[6] >> 3 & 7];
            this.readCurrentMax = this.maxCurrentValues[this.rawData[6] & 7];
            // A byte shifted right by 5 is already 0 to 7, so it needs no mask.
            this.writeCurrentMin = this.minCurrentValues[this.rawData[5] >> 5];
            this.writeCurrentMax = this.maxCurrentValues[this.rawData[5] >> 2 & 7];
            // Three bits (the low 2 of byte 5 above the top bit of byte 4), stored with 2 already
            // added. Example: low bits 3 and top bit 1 give (6 | 1) + 2 = 9.
            this.sizeMultiplier = (((this.rawData[5] & 3) << 1) | (d[4] >> 7)) + 2;
            this.eraseBlockEnabled = (this.rawData[4] >> 6 & 1) == 1;
            // Seven bits (the low 6 of byte 4 and the top bit of byte 3) plus 1, so the stored
            // range is 1 to 128.
            this.eraseSectorSize = ((this.rawData[4] << 1 | this.rawData[3] >> 7) & 0x7f) + 1;
            // The low 7 bits plus 1, which is also 1 to 128.
            this.writeProtectGroupSize = (this.rawData[3] & 0x7f) + 1;
            this.writeProtectGroupEnabled = this.rawData[2] >> 7 == 1;
            this.writeSpeedFactor = this.writeSpeedFactors[d[2] >> 2 & 7];
            // A 4-bit code from the low 2 bits of byte 2 and the top 2 bits of byte 1.
            this.writeBlockLength = (d[2] & 3) << 2 | d[1] >> 6;
            this.partialWriteAllowed = (d[1] >> 5 & 1) == 1;
            this.fileFormatGroup = d[0] >> 7 == 1;
            this.isCopy = (d[0] >> 6 & 1) == 1;
            this.permanentWriteProtect = (d[0] >> 5 & 1) == 1;
            this.temporaryWriteProtect = (d[0] >> 4 & 1) == 1;
            this.fileFormat = d[0] >> 2 & 3;
        }
    }
    internal sealed class StringCache
    {
        static string primaryText;
        static string secondaryText;
        static string tertiaryText;
        static string quaternaryText;
        static string defaultText = string.Empty;
    }
    /// <summary>
    /// Win32 entry points used for device access. SetLastError = true lets
    /// Marshal.GetLastWin32Error and the parameterless Win32Exception constructor read the failure
    /// code.
    /// </summary>
    internal sealed class NativeMethods
    {
        /// <summary>
        /// With CharSet.Unicode and no ExactSpelling, the runtime binds the wide-character
        /// CreateFile export.
        /// </summary>
        [DllImport("kernel32", CharSet=CharSet.Unicode, EntryPoint="CreateFile", SetLastError=true)]
        public static extern SafeFileHandle CreateFile(string fileName, AccessRights access, ShareModes share, IntPtr securityAttributes, CreationDisposition creationDisposition, int flagsAndAttributes, IntPtr templateFile);
        /// <summary>
        /// The overloads differ only in how the output buffer is marshalled: a ref struct, an out
        /// struct, a raw pointer, or byte arrays.
        /// </summary>
        [DllImport("kernel32", EntryPoint="DeviceIoControl", SetLastError=true)]
        public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode ioControlCode, IntPtr inBuffer, int inBufferSize, ref ProtocolInfo outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
        [DllImport("kernel32", EntryPoint="DeviceIoControl", SetLastError=true)]
        public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode ioControlCode, IntPtr inBuffer, int inBufferSize, out VolumeDiskExtents outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
        [DllImport("kernel32", EntryPoint="DeviceIoControl", SetLastError=true)]
        public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode ioControlCode, IntPtr inBuffer, int inBufferSize, IntPtr outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
        /// <summary>
        /// SendCommand passes the same array as both input and output, so the driver's response
        /// lands in that array.
        /// </summary>
        [DllImport("kernel32", EntryPoint="DeviceIoControl", SetLastError=true)]
        public static extern bool DeviceIoControl(SafeFileHandle device, IoCtlCode ioControlCode, byte[] inBuffer, int inBufferSize, byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
    }
    internal sealed class RijndaelCipher
    {
        private static string DefaultHashAlgorithm = HouseSystemCodes.ahw(340681007);
        /// <summary>
        /// In bits. The key is derived as keySize / 8 bytes, so 256 gives 32 bytes.
        /// </summary>
        private static int DefaultKeySize = 0x100;
        /// <summary>
        /// The salt length is stored as four 2-bit groups, 8 bits in all, so it cannot exceed 255.
        /// </summary>
        private static int MaxAllowedSaltLength = 0xff;
        /// <summary>
        /// The length marker occupies the first four salt bytes, so random salts are at least 4
        /// bytes.
        /// </summary>
        private static int MinAllowedSaltLength = 4;
        private static int DefaultMinSaltLength = MinAllowedSaltLength;
        private static int DefaultMaxSaltLength = 8;
        private byte[] saltBytes;
        private ICryptoTransform encryptor;
        private ICryptoTransform decryptor;
        /// <summary>
        /// Each shorter overload passes null or -1 down the chain. The full constructor turns those
        /// into defaults, and the last link fixes the iteration count at 1.
        /// </summary>
        internal RijndaelCipher(string passPhrase) : this(passPhrase, null)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector) : this(passPhrase, initVector, -1)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength) : this(passPhrase, initVector, minSaltLength, -1)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength) : this(passPhrase, initVector, minSaltLength, maxSaltLength, -1)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize) : this(passPhrase, initVector, minSaltLength, maxSaltLength, keySize, null)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize, string hashAlgorithm) : this(passPhrase, initVector, minSaltLength, maxSaltLength, keySize, hashAlgorithm, null)
        {
        }

        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize, string hashAlgorithm, string saltValue) : this(passPhrase, initVector, minSaltLength, maxSaltLength, keySize, hashAlgorithm, saltValue, 1)
        {
        }
        private int minSaltLength = -1;
        private int maxSaltLength = -1;
        /// <summary>
        /// Out-of-range settings are clamped: a minimum below 4 becomes 4, and a maximum outside 0
        /// to 255 becomes 8. A maximum of 0, or a maximum below the minimum, switches salting off
        /// in both AddSalt and DecryptBytes. For example, a minimum of 10 with the default maximum
        /// of 8 gives unsalted output.
        /// </summary>
        internal RijndaelCipher(string passPhrase, string initVector, int minSaltLength, int maxSaltLength, int keySize, string hashAlgorithm, string saltValue, int passwordIterations)
        {
            byte[] initVectorBytes = null;
            if (minSaltLength < MinAllowedSaltLength)
            {
                this.minSaltLength = DefaultMinSaltLength;
            }
            else
            {
                this.minSaltLength = minSaltLength;
            }
            if (maxSaltLength < 0 || maxSaltLength > MaxAllowedSaltLength)
            {
                this.maxSaltLength = DefaultMaxSaltLength;
            }
            else
            {
                this.maxSaltLength = maxSaltLength;
            }
            // Zero or negative means the 256-bit default.
            if (keySize <= 0)
            {
                keySize = DefaultKeySize;
            }
            if (hashAlgorithm == null)
            {
                hashAlgorithm = DefaultHashAlgorithm;
            }
            else
            {
                // A caller-given hash name is upper-cased and has one substring removed before
                // PasswordDeriveBytes sees it.
                hashAlgorithm = hashAlgorithm.ToUpper().Replace(HouseSystemCodes.ahw(340676844), string.Empty);
            }
            if (initVector == null)
            {
                initVectorBytes = new byte[0];
            }
            else
            {
                initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            }
            // The salt text serves both as the key-derivation salt and, in GenerateSalt, as a
            // fixed prefix that replaces random bytes.
            if (saltValue == null)
            {
                this.saltBytes = new byte[0];
            }
            else
            {
                this.saltBytes = Encoding.ASCII.GetBytes(saltValue);
            }
            // Derivation depends only on these arguments. Two instances built with the same
            // arguments produce the same key, so one can decrypt the other's output.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, this.saltBytes, hashAlgorithm, passwordIterations);
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged rijndael = new RijndaelManaged();
            // No IV selects ECB; any IV selects CBC. In CBC mode the IV bytes must match the
            // cipher's block size, which is 16 bytes by default.
            if (initVectorBytes.Length == 0)
            {
                rijndael.Mode = CipherMode.ECB;
            }
            else
            {
                rijndael.Mode = CipherMode.CBC;
            }
            // Both transforms are created once and reused by every call. That shared use is why
            // EncryptBytes and DecryptBytes lock on the instance.
            this.encryptor = rijndael.CreateEncryptor(keyBytes, initVectorBytes);
            this.decryptor = rijndael.CreateDecryptor(keyBytes, initVectorBytes);
        }

        /// <summary>
        /// UTF-8 text is encrypted and Base64-encoded. DecryptText reverses the steps.
        /// </summary>
        internal string EncryptText(string d)
        {
            return this.EncryptToBase64(Encoding.UTF8.GetBytes(d));
        }

        internal string EncryptToBase64(byte[] d)
        {
            return Convert.ToBase64String(this.EncryptBytes(d));
        }

        internal byte[] EncryptTextToBytes(string d)
        {
            return this.EncryptBytes(Encoding.UTF8.GetBytes(d));
        }

        /// <summary>
        /// The salt is prepended before encryption, so with random salts the same input gives
        /// different ciphertext each time. The whole stream sequence runs under the lock, so
        /// concurrent callers are serialized.
        /// </summary>
        internal byte[] EncryptBytes(byte[] d)
        {
            byte[] payload = this.AddSalt(d);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream;
            byte[] array;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                cryptoStream = new CryptoStream(memoryStream, this.encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(payload, 0, payload.Length);
                // This writes the final padded block. Reading the memory stream before it would
                // drop the tail of the ciphertext.
                cryptoStream.FlushFinalBlock();
                array = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            return array;
        }

        internal string DecryptText(string d)
        {
            return this.DecryptToText(Convert.FromBase64String(d));
        }

        internal string DecryptToText(byte[] d)
        {
            return Encoding.UTF8.GetString(this.DecryptBytes(d));
        }

        internal byte[] DecryptFromBase64ToBytes(string d)
        {
            return this.DecryptBytes(Convert.FromBase64String(d));
        }

        /// <summary>
        /// The output buffer is sized to the ciphertext length, because padded plaintext is never
        /// longer. count is the number of plaintext bytes actually read. Any exception while
        /// decrypting returns the UTF-8 bytes of a fixed string instead of throwing.
        /// </summary>
        internal byte[] DecryptBytes(byte[] d)
        {
            byte[] array = null;
            int count = 0;
            CryptoStream cryptoStream = null;
            MemoryStream memoryStream = new MemoryStream(d);
            array = new byte[d.Length];
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);
                try
                {
                    cryptoStream = new CryptoStream(memoryStream, this.decryptor, CryptoStreamMode.Read);
                    count = cryptoStream.Read(array, 0, array.Length);
                    cryptoStream.Close();
                }
                catch (Exception)
                {
                    return Encoding.UTF8.GetBytes(HouseSystemCodes.ahw(340688304));
                }
                memoryStream.Close();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
            int saltLength = 0;
            // This mirrors the condition in AddSalt, so a salt is stripped exactly when one would
            // have been added under the same settings.
            if (this.maxSaltLength > 0 && this.maxSaltLength >= this.minSaltLength)
            {
                // Rebuilds the length from four 2-bit groups. Example: length 6 (0b0110) was
                // stored as 2 in bits 0–1 of byte 0 and 4 in bits 2–3 of byte 1, so 2 | 4 = 6.
                saltLength = (array[0] & 3) | (array[1] & 12) | (array[2] & 0x30) | (array[3] & 0xc0);
            }
            // Drops the salt prefix and keeps only the count - saltLength plaintext bytes that
            // follow it.
            byte[] destinationArray = new byte[count - saltLength];
            Array.Copy(array, saltLength, destinationArray, 0, count - saltLength);
            return destinationArray;
        }

        /// <summary>
        /// Returns the input itself when salting is off. Otherwise it returns a new array holding
        /// the salt followed by the data.
        /// </summary>
        private byte[] AddSalt(byte[] d)
        {
            if (this.maxSaltLength == 0 || this.maxSaltLength < this.minSaltLength)
            {
                return d;
            }
            byte[] sourceArray = this.GenerateSalt();
            byte[] destinationArray = new byte[d.Length + sourceArray.Length];
            Array.Copy(sourceArray, destinationArray, sourceArray.Length);
            Array.Copy(d, 0, destinationArray, sourceArray.Length, d.Length);
            return destinationArray;
        }

        /// <summary>
        /// A configured salt value is used as is, with its own length. Otherwise the length is
        /// fixed when the minimum equals the maximum, or drawn between them inclusive, and the
        /// bytes come from a cryptographic generator.
        /// </summary>
        private byte[] GenerateSalt()
        {
            int length = 0;
            byte[] array;
            if (this.saltBytes != null && this.saltBytes.Length > 0)
            {
                array = new byte[this.saltBytes.Length];
                // array now refers to saltBytes itself, so the length marking below writes into
                // that field.
                array = this.saltBytes;
                length = this.saltBytes.Length;
            }
            else
            {
                if (this.minSaltLength == this.maxSaltLength)
                {
                    length = this.minSaltLength;
                }
                else
                {
                    length = this.GetRandomLength(this.minSaltLength, this.maxSaltLength);
                }
                array = new byte[length];
                RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider();
                // Non-zero bytes only. The marking below then overwrites the low 2-bit groups of
                // the first four bytes.
                rNGCryptoServiceProvider.GetNonZeroBytes(array);
            }
            // Each line keeps the other six bits of its byte and stores one 2-bit slice of the
            // length in place. DecryptBytes reads these slices back with the matching masks.
            array[0] = (byte)(array[0] & 252 | (length & 3));
            array[1] = (byte)(array[1] & 243 | (length & 12));
            array[2] = (byte)(array[2] & 207 | (length & 48));
            array[3] = (byte)(array[3] & 63 | (length & 192));
            return array;
        }

        /// <summary>
        /// Masking the top byte with 127 keeps the 32-bit seed non-negative. Next's upper bound is
        /// exclusive, hence n + 1. For example, (4, 8) yields a value from 4 to 8.
        /// </summary>
        private int GetRandomLength(int d, int n)
        {
            byte[] array = new byte[4];
            RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider();
            rNGCryptoServiceProvider.GetBytes(array);
            int seed = (array[0] & 127) << 24 | array[1] << 16 | array[2] << 8 | array[3];
            Random random = new Random(seed);
            return random.Next(d, n + 1);
        }
    }
    internal sealed class SdCard
    {
        /// <summary>
        /// IsSdCard compares the protocol reported by the device with this GUID.
        /// </summary>
        private static readonly Guid SdProtocolGuid = new Guid(HouseSystemCodes.ahw(340667813));
        private CidRegister cid;
        private CsdRegister csd;
        private DriveInfo drive;
        private string devicePath;
        /// <summary>
        /// Instances come only from FindRemovableCards. cid and csd stay null until ReadRegisters
        /// runs.
        /// </summary>
        private SdCard(string d, DriveInfo n)
        {
            this.devicePath = d;
            this.drive = n;
        }

        public CidRegister GetCid()
        {
            return this.cid;
        }

        public CsdRegister GetCsd()
        {
            return this.csd;
        }

        public DriveInfo GetDrive()
        {
            return this.drive;
        }

        public string GetDevicePath()
        {
            return this.devicePath;
        }

        /// <summary>
        /// One volume can map to several physical drive paths, and each path that passes IsSdCard
        /// becomes a separate entry paired with the same DriveInfo. A drive whose handle cannot be
        /// opened makes IsSdCard throw, and the exception passes through this method.
        /// </summary>
        public static List<SdCard> FindRemovableCards()
        {
            List<SdCard> list = new List<SdCard>(2);
            foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
            {
                if (driveInfo.DriveType == DriveType.Removable)
                {
                    List<string> list2 = VolumeMapper.GetPhysicalDrivePaths(driveInfo);
                    foreach (string text in list2)
                    {
                        if (SdCard.IsSdCard(text))
                        {
                            list.Add(new SdCard(text, driveInfo));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Opens the path read-only with shared read and write. An invalid handle raises a
        /// Win32Exception whose message includes the path. The finally block closes and disposes
        /// the handle on every path.
        /// </summary>
        private static bool IsSdCard(string d)
        {
            SafeFileHandle safeFileHandle = null;
            bool result;
            try
            {
                safeFileHandle = NativeMethods.CreateFile(d, AccessRights.GenericRead, ShareModes.FileShareRead | ShareModes.FileShareWrite, IntPtr.Zero, CreationDisposition.OpenExisting, 0, IntPtr.Zero);
                if (safeFileHandle.IsInvalid)
                {
                    throw new Win32Exception(HouseSystemCodes.ahw(340667890) + d);
                }
                ProtocolInfo protocolInfo = default(ProtocolInfo);
                // The struct's size field is set before the call, and its StructSize also gives
                // the output length.
                protocolInfo.InitializeSize();
                int bytesReturned;
                NativeMethods.DeviceIoControl(safeFileHandle, IoCtlCode.SffdiskQueryDeviceProtocol, IntPtr.Zero, 0, ref protocolInfo, (int)protocolInfo.StructSize, out bytesReturned, IntPtr.Zero);
                result = protocolInfo.Protocol.Equals(SdProtocolGuid);
            }
            finally
            {
                if (safeFileHandle != null)
                {
                    if (!safeFileHandle.IsInvalid)
                    {
                        safeFileHandle.Close();
                    }
                    safeFileHandle.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// CID must be read first only in the sense that each call fills its own field. Each call
        /// opens and closes its own handle through SendCommand.
        /// </summary>
        public void ReadRegisters()
        {
            this.ReadRegister(DallaRa.Register.CID);
            this.ReadRegister(DallaRa.Register.CSD);
        }

        /// <summary>
        /// Opens the device read-write and sends d both ways, so the driver's reply overwrites the
        /// data area at the end of d. Failure throws a Win32Exception carrying the last Win32
        /// error.
        /// </summary>
        private void SendCommand(byte[] d)
        {
            SafeFileHandle safeFileHandle = null;
            try
            {
                safeFileHandle = NativeMethods.CreateFile(this.GetDevicePath(), AccessRights.GenericRead | AccessRights.GenericWrite, ShareModes.FileShareRead | ShareModes.FileShareWrite, IntPtr.Zero, CreationDisposition.OpenExisting, 0, IntPtr.Zero);
                int bytesReturned;
                bool flag = NativeMethods.DeviceIoControl(safeFileHandle, IoCtlCode.SffdiskDeviceCommand, d, d.Length, d, d.Length, out bytesReturned, IntPtr.Zero);
                if (!flag)
                {
                    throw new Win32Exception();
                }
            }
            finally
            {
                if (safeFileHandle != null)
                {
                    if (!safeFileHandle.IsInvalid)
                    {
                        safeFileHandle.Close();
                    }
                    safeFileHandle.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds the buffer as header, then parameters, then 16 data bytes. The register enum
        /// value becomes the command index, with a read direction and an R2 response. The last 16
        /// bytes of the returned buffer then go to the matching register parser.
        /// </summary>
        private void ReadRegister(Register d)
        {
            byte[] array = null;
            CommandHeader header = default(CommandHeader);
            CommandParameters parameters = default(CommandParameters);
            // HeaderSize must be set before it is used below for both the buffer length and the
            // parameter offset.
            header.InitializeSize();
            header.Command = SffdiskDcmd.DeviceCommand;
            header.ParameterSize = (ushort)parameters.GetSize();
            header.DataSize = 16u;
            parameters.CommandIndex = (byte)d;
            parameters.CommandClass = SdCommandClass.Standard;
            parameters.TransferDirection = SdTransferDirection.Read;
            parameters.TransferType = SdTransferType.CmdOnly;
            parameters.ResponseType = SdResponseType.R2;
            array = new byte[header.HeaderSize + header.ParameterSize + header.DataSize];
            IntPtr intPtr = Marshal.AllocHGlobal(array.Length);
            Marshal.StructureToPtr(header, intPtr, true);
            // The parameters are placed directly after the header, at offset HeaderSize.
            IntPtr intPtr2 = new IntPtr(intPtr.ToInt64() + header.HeaderSize);
            Marshal.StructureToPtr(parameters, intPtr2, true);
            // Copied into a managed array because SendCommand takes byte[]. The unmanaged block is
            // freed right after.
            Marshal.Copy(intPtr, array, 0, array.Length);
            Marshal.FreeHGlobal(intPtr);
            this.SendCommand(array);
            byte[] array2 = new byte[16];
            // The data region is the final 16 bytes of the buffer, where the driver writes the
            // register.
            Buffer.BlockCopy(array, array.Length - 16, array2, 0, 16);
            if (d == Register.CID)
            {
                this.cid = new CidRegister(array2);
                return;
            }
            this.csd = new CsdRegister(array2);
        }
    }

    internal struct CommandHeader
    {
        public ushort HeaderSize;
        public ushort Reserved;
        public SffdiskDcmd Command;
        public ushort ParameterSize;
        public uint DataSize;
        public uint ReservedTail;
        /// <summary>
        /// Marshal.SizeOf gives the unmanaged size of the struct. The field must be set before the
        /// header is marshalled.
        /// </summary>
        public void InitializeSize()
        {
            this.HeaderSize = (ushort)Marshal.SizeOf(this);
        }
    }
    internal struct CommandParameters
    {
        public byte CommandIndex;
        public SdCommandClass CommandClass;
        public SdTransferDirection TransferDirection;
        public SdTransferType TransferType;
        public SdResponseType ResponseType;
        public int GetSize()
        {
            return Marshal.SizeOf(this);
        }
    }
    internal sealed class VolumeMapper
    {
        public VolumeMapper()
        {
        }

        /// <summary>
        /// Builds the volume path from a prefix and the drive root without its trailing backslash,
        /// so "E:\" becomes "E:". A first query with a one-extent struct returns a single path on
        /// success, and error code 1 returns an empty list. Otherwise the query is retried with a
        /// buffer sized for every extent.
        /// </summary>
        public static List<string> GetPhysicalDrivePaths(DriveInfo drive)
        {
            SafeFileHandle safeFileHandle = null;
            List<string> list = new List<string>(1);
            string prefix = HouseSystemCodes.ahw(340666543);
            string root = drive.RootDirectory.ToString();
            string volumePath = prefix + root.TrimEnd(new char[] { '\\' });
            try
            {
                safeFileHandle = NativeMethods.CreateFile(volumePath, AccessRights.GenericRead, ShareModes.FileShareRead | ShareModes.FileShareWrite, IntPtr.Zero, CreationDisposition.OpenExisting, 0, IntPtr.Zero);
                int bytesReturned;
                VolumeDiskExtents extents;
                bool flag = NativeMethods.DeviceIoControl(safeFileHandle, IoCtlCode.VolumeGetVolumeDiskExtents, IntPtr.Zero, 0, out extents, VolumeDiskExtents.aff(), out bytesReturned, IntPtr.Zero);
                if (flag)
                {
                    list.Add(HouseSystemCodes.ahw(340666532) + extents.afe.afg.ToString());
                    return list;
                }
                if (Marshal.GetLastWin32Error() == 1)
                {
                    return list;
                }
                // Room for the base struct plus extents.afd - 1 more extents. The same count
                // drives the loop below.
                int bufferSize = VolumeDiskExtents.aff() + (int)(extents.afd - 1) * DiskExtent.afj();
                IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
                flag = NativeMethods.DeviceIoControl(safeFileHandle, IoCtlCode.VolumeGetVolumeDiskExtents, IntPtr.Zero, 0, buffer, bufferSize, out bytesReturned, IntPtr.Zero);
                // Extents start 4 bytes into the buffer and are stepped by the marshalled
                // DiskExtent size. Each extent adds one path built from its afg value.
                IntPtr current = new IntPtr(buffer.ToInt32() + 4);
                for (int index = 0; index < extents.afd; index++)
                {
                    DiskExtent extent = (DiskExtent)Marshal.PtrToStructure(current, typeof(DiskExtent));
                    list.Add(HouseSystemCodes.ahw(340666532) + extent.afg.ToString());
                    current = new IntPtr(current.ToInt32() + Marshal.SizeOf(typeof(DiskExtent)));
                }
                Marshal.FreeHGlobal(buffer);
                return list;
            }
            finally
            {
                if (safeFileHandle != null)
                {
                    if (!safeFileHandle.IsInvalid)
                    {
                        safeFileHandle.Close();
                    }
                    safeFileHandle.Dispose();
                }
            }
        }
    }
}
