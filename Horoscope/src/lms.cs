/*
 * Defines a layout struct whose unmanaged size can be measured, a struct of fixed-length byte
 * arrays and text fields with default values, a base class that raises property-change events, and
 * a Triple DES cipher for strings. FieldBuffers.Initialize must run before its arrays are used,
 * since a new struct leaves them null. The cipher turns the caller's key into key bytes, encrypts
 * UTF-8 text to Base64 in Encrypt, and Decrypt reverses those steps with the same key and hashing
 * choice.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Configuration;

struct RecordLayout
{
	public byte Version;
	public BodyOption Header;
	public BodyKind Footer;
	public BodyStatus Client;
	public BodyMarker Entry;
	/// <summary>
	/// Marshal.SizeOf gives the unmanaged size, including any padding between fields, so the result
	/// can exceed the sum of the field sizes.
	/// </summary>
	public int GetSize()
	{
		return Marshal.SizeOf(this);
	}
};

/// <summary>
/// Each array's length is set only in Initialize; the digits in a field's name match the length
/// Initialize gives it.
/// </summary>
public struct FieldBuffers
{
	public byte[] Buffer32A;
	public byte[] Buffer10;
	public byte Flag;
	public string Label1;
	public byte[] Buffer14;
	public byte[] Buffer11;
	public byte[] Buffer2;
	public string ShortRate;
	public byte[] Buffer8;
	public byte[] Buffer27;
	public byte[] Buffer7;
	public string Label2;
	public byte[] Buffer12;
	public byte[] Buffer13A;
	public byte[] Buffer13B;
	public byte[] Buffer13C;
	public byte[] Buffer28A;
	public byte Mode;
	public byte[] Buffer5A;
	public byte[] Buffer2B;
	public byte[] Buffer13D;
	public byte[] Buffer5B;
	public byte[] Buffer5C;
	public string Label3;
	public byte Status;
	public byte[] Buffer13E;
	public byte[] Buffer13F;
	public byte[] Buffer14B;
	public byte[] Buffer11B;
	public byte[] Buffer31;
	public string ShortSuffix;
	public byte[] Buffer8B;
	public byte[] Buffer7B;
	public byte[] Buffer28B;
	public byte[] Buffer21;
	public byte[] Buffer5D;
	public byte[] Buffer27B;
	// The travel-direction choices that Muhurta_Master's mode 25 shows (DirectionCombo3's 1-based
	// index, DirectionCombo1/2's items by text); no screen stores them, so they keep Initialize's values.
	public byte DirectionComboIndex;
	public string DirectionItem1;
	public string DirectionItem2;

	/// <summary>
	/// MemberwiseClone copies the fields one by one, so the copy and the original share the same
	/// arrays, and writing into one's buffer changes the other's.
	/// </summary>
	public void Clone(out FieldBuffers SAInfo)
	{
		SAInfo = (FieldBuffers)this.MemberwiseClone();
	}

	public void Initialize()
	{
		//Names
		Flag = 1;
		Label1 = "None";
		Status = 1;
		Label3 = "None";
		ShortRate = "SR";
		ShortSuffix = "SS";
		//Data
		Mode = 1;
		Label2 = "";
		Buffer28A = new byte[28];
		Buffer31 = new byte[31];
		Buffer12 = new byte[12];
		Buffer28B = new byte[28];
		Buffer8B = new byte[8];
		Buffer13E = new byte[13];
		Buffer13F = new byte[13];
		Buffer13C = new byte[13];
		Buffer11B = new byte[11];
		Buffer14 = new byte[14];
		Buffer14B = new byte[14];
		Buffer5B = new byte[5];
		Buffer5C = new byte[5];
		Buffer7B = new byte[7];
		Buffer5A = new byte[5];
		Buffer7 = new byte[7];
		Buffer27 = new byte[27];
		Buffer10 = new byte[10];
		Buffer32A = new byte[32];
		Buffer13B = new byte[13];
		Buffer13A = new byte[13];
		Buffer13D = new byte[13];
		Buffer11 = new byte[11];
		Buffer8 = new byte[8];
		Buffer2B = new byte[2];
		Buffer2 = new byte[2];
		Buffer21 = new byte[21];
		Buffer5D = new byte[5];
		Buffer27B = new byte[27];
		DirectionComboIndex = 1;
		DirectionItem1 = "";
		DirectionItem2 = "";
	}
};

public abstract class NotifyBase : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// With no subscribers the event is null and the call does nothing.
	/// </summary>
	public void RaisePropertyChanged(String info)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(info));
		}
	}
}

public sealed class TripleDesCipher
{
	/// <summary>
	/// ECB mode with PKCS7 padding on 8-byte blocks: a 5-byte input pads to 8 bytes and gives 12
	/// Base64 characters, and an 8-byte input gains a full padding block, giving 16 bytes and 24
	/// characters.
	/// </summary>
	public string Encrypt(string ResultsData, bool UseHashing, string CKey)
	{
		AppSettingsReader settingsReader = new AppSettingsReader();
		string key = CKey;
		byte[] keyArray;
		byte[] encryptionData = UTF8Encoding.UTF8.GetBytes(ResultsData);

		// An MD5 hash is always 16 bytes, a valid Triple DES key length; without hashing, the
		// key's UTF-8 bytes must be 16 or 24 long or the Key setter throws.
		if (UseHashing)
		{
			MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
			keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
			hashmd5.Clear();
		}
		else
		{
			keyArray = UTF8Encoding.UTF8.GetBytes(key);
		}
		TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
		tdes.Key = keyArray;
		tdes.Mode = CipherMode.ECB;
		tdes.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = tdes.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(encryptionData, 0, encryptionData.Length);
		tdes.Clear();
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// The key and UseHashing must match those given to Encrypt; a different key usually fails the
	/// padding check and throws instead of returning text.
	/// </summary>
	public string Decrypt(string ResultsData, bool UseHashing, string CKey)
	{
		byte[] keyArray;
		// Input that is not valid Base64 throws FormatException here, before any key work.
		byte[] decryptionData = Convert.FromBase64String(ResultsData);
		AppSettingsReader settingsReader = new AppSettingsReader();
		string key = CKey;

		if (UseHashing)
		{
			MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
			keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
			hashmd5.Clear();
		}
		else
		{
			keyArray = UTF8Encoding.UTF8.GetBytes(key);
		}
		TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
		tdes.Key = keyArray;
		tdes.Mode = CipherMode.ECB;
		tdes.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = tdes.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(decryptionData, 0, decryptionData.Length);
		tdes.Clear();
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
