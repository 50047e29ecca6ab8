using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.Security;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Timers;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Windows.Interop;
using Horoscope;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Net.Http;

/// <summary>
/// A value type, so assignment copies all eight fields. In a default instance every line is null,
/// not an empty string.
/// </summary>
public struct TextRecord {
	public string Line01;
	public string Line02;
	public string Line03;
	public string Line04;
	public string Line05;
	public string Line06;
	public string Line07;
	public string Line08;
	// The PrintAccount log stores them, in field order, as Name1, Name2, PrintPages, OtherInfo, Astrologer,
	// Model, Language, User.
}
