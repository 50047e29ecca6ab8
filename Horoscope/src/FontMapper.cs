using System;
using System.Collections.Generic;
using System.Data;
using DallaRa;

/// <summary>
/// Reads the font translations that the font mapper screen saves in the Translation table of
/// LeoMaster (source font, destination font, source string, destination string, source number,
/// destination number) and converts text from one font's symbols to another's. A stored font name
/// may be a chain of several fonts joined by "*#*". It is used by the screens
/// (Language_Translator, ResourceEditor, PredictionEditor, PredictionTableCreatorMaster,
/// Fixedpagelayout); ResourceEditor names four of its members otherwise.
/// </summary>
public sealed class FontMapper
{
	private const string Separator = "*#*";

	/// <summary>
	/// The translation of one font pair: Font_Status is 100 when the pair has no rows, else 0;
	/// Font_Subst holds the source and destination strings of every row, alternating, joined by "*#*".
	/// </summary>
	public sealed class FontMapping
	{
		public int Font_Status;
		public string Font_Subst = string.Empty;

		public int totalFonts { get { return Font_Status; } }
		public string fontNames { get { return Font_Subst; } }
	}

	private static DataTable Translations()
	{
		return DBModule.GetDataTable("select * from Translation", "LeoMaster", true) ?? new DataTable();
	}

	/// <summary>The fonts of a stored name: the pieces of a "*#*" chain, else the name alone.</summary>
	public string[] Split_Font_Chain(string fontChain)
	{
		return (fontChain ?? string.Empty).Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>The stored name (a chain or a single font) that holds fontName, else fontName itself.</summary>
	public string Get_Font_Name(string fontName)
	{
		string name = (fontName ?? string.Empty).Trim();
		foreach (DataRow row in Translations().Rows)
		{
			foreach (string column in new[] { "Source_font_name", "destination_font_name" })
			{
				string stored = Convert.ToString(row[column]);
				if (stored == name || Array.IndexOf(Split_Font_Chain(stored), name) >= 0)
					return stored;
			}
		}
		return name;
	}

	/// <summary>The destination names stored for a source name, each once, in table order.</summary>
	public string[] Get_Mapped_Font(string sourceFont)
	{
		List<string> names = new List<string>();
		foreach (DataRow row in Translations().Rows)
		{
			string dest = Convert.ToString(row["destination_font_name"]);
			if (Convert.ToString(row["Source_font_name"]) == sourceFont && !names.Contains(dest))
				names.Add(dest);
		}
		return names.ToArray();
	}

	public FontMapping Fetch_Font(string sourceFont, string destinationFont)
	{
		List<string> pairs = new List<string>();
		foreach (DataRow row in Translations().Rows)
		{
			if (Convert.ToString(row["Source_font_name"]) == sourceFont && Convert.ToString(row["destination_font_name"]) == destinationFont)
			{
				pairs.Add(Convert.ToString(row["source_font_string"]));
				pairs.Add(Convert.ToString(row["destination_font_string"]));
			}
		}
		FontMapping mapping = new FontMapping();
		mapping.Font_Status = pairs.Count == 0 ? 100 : 0;
		mapping.Font_Subst = string.Join(Separator, pairs);
		return mapping;
	}

	/// <summary>The mapping between the stored names that hold the two fonts (ResourceEditor's languages).</summary>
	public FontMapping LangFontValues(string sourceFont, string destinationFont)
	{
		return Fetch_Font(Get_Font_Name(sourceFont), Get_Font_Name(destinationFont));
	}

	/// <summary>Every occurrence of source in text replaced by destination; an empty source changes nothing.</summary>
	public string ReplaceFontSymbol(string source, string destination, string text)
	{
		if (string.IsNullOrEmpty(source) || text == null)
			return text;
		return text.Replace(source, destination ?? string.Empty);
	}

	// ResourceEditor's names for the same members.
	public string FontInFileName(string fontName) { return Get_Font_Name(fontName); }
	public string[] LangFileFonts(string sourceFont) { return Get_Mapped_Font(sourceFont); }
	public string[] SplitValuesForFontNames(string fontChain) { return Split_Font_Chain(fontChain); }
	public string ReplaceFontSymbols(string source, string destination, string text) { return ReplaceFontSymbol(source, destination, text); }
}
