/*
 * Collects simple CSS rules from style elements of an XML tree and looks up the declarations for
 * an element. ParseStyles walks the tree, skipping link elements, and joins the text and comment
 * children of each style element with comments stripped. It then splits that text into selector
 * and brace-delimited body pairs, which AddRule lowercases and stores once per comma-separated
 * selector. FindDeclarations searches the rules newest first and matches only the last
 * space-separated part of a selector against the last element in the list, by tag, one class or an
 * id.
 */
using System;
using System.Runtime;
using System.Xml;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;

internal sealed class StyleSheet
{
	private sealed class StyleRule
	{
		public string Selector;
		public string Declarations;
		public StyleRule(string selector, string declarations)
		{
			this.Selector = selector;
			this.Declarations = declarations;
		}
	}
	private List<StyleSheet.StyleRule> rules;
	public void ParseStyles(XmlElement element)
	{
		if (element.LocalName.ToLower() == "link") {
			return;
		}
		if (element.LocalName.ToLower() != "style") {
			for (XmlNode child = element.FirstChild; child != null; child = child.NextSibling) {
				if (child is XmlElement) {
					this.ParseStyles((XmlElement)child);
				}
			}
			return;
		}
		StringBuilder text = new StringBuilder();
		for (XmlNode node = element.FirstChild; node != null; node = node.NextSibling) {
			if (node is XmlText || node is XmlComment) {
				text.Append(this.StripComments(node.Value));
			}
		}
		int pos = 0;
		while (pos < text.Length) {
			int start = pos;
			while (pos < text.Length && text[pos] != '{') {
				// An at-rule is skipped up to its semicolon, and the selector text restarts just
				// after it.
				if (text[pos] == '@') {
					while (pos < text.Length && text[pos] != ';') {
						pos++;
					}
					start = pos + 1;
				}
				pos++;
			}
			if (pos < text.Length) {
				int open = pos;
				while (pos < text.Length && text[pos] != '}') {
					pos++;
				}
				// At least two characters must sit between the braces. The body is the text
				// between the braces, so "a{color:red;}" gives "color:red;".
				if (pos - open > 2) {
					this.AddRule(text.ToString(start, open - start), text.ToString(open + 1, pos - open - 1));
				}
				if (pos < text.Length) {
					pos++;
				}
			}
		}
	}
	private string StripComments(string text)
	{
		int start = text.IndexOf("/*");
		if (start < 0) {
			return text;
		}
		int end = text.IndexOf("*/", start + 2);
		if (end < 0) {
			return text.Substring(0, start);
		}
		return text.Substring(0, start) + " " + this.StripComments(text.Substring(end + 2));
	}
	public void AddRule(string selectors, string declarations)
	{
		selectors = selectors.Trim().ToLower();
		declarations = declarations.Trim().ToLower();
		// A selector or body that is empty after trimming adds nothing. Selectors "h1, p" with
		// body "color:red" add two rules that share the same body.
		if (selectors.Length == 0 || declarations.Length == 0) {
			return;
		}
		if (this.rules == null) {
			this.rules = new List<StyleSheet.StyleRule>();
		}
		string list = selectors;
		char[] separators = new char[] {
			','
		};
		string[] array = list.Split(separators);
		for (int i = 0; i < array.Length; i++) {
			string part = array[i];
			string selector = part.Trim();
			if (selector.Length > 0) {
				this.rules.Add(new StyleSheet.StyleRule(selector, declarations));
			}
		}
	}
	public string FindDeclarations(string name, List<XmlElement> elements)
	{
		if (this.rules != null) {
			// Scans from the last rule added backwards, so a later matching rule wins, and only
			// that one body is returned with nothing merged. elements must hold at least one
			// entry.
			for (int i = this.rules.Count - 1; i >= 0; i--) {
				string selector = this.rules[i].Selector;
				string text = selector;
				char[] separators = new char[1];
				separators[0] = ' ';
				string[] parts = text.Split(separators);
				int last = parts.Length - 1;
				string lastPart = parts[last].Trim();
				if (this.Matches(lastPart, elements[elements.Count - 1])) {
					return this.rules[i].Declarations;
				}
			}
		}
		return null;
	}
	private bool Matches(string selector, XmlElement element)
	{
		if (selector.Length == 0) {
			return false;
		}
		// A dot takes priority over a hash: "p.note" gives tag p and class note, while "#main"
		// gives only an id. Class and id are compared against the whole attribute value.
		int dotIndex = selector.IndexOf('.');
		int hashIndex = selector.IndexOf('#');
		string className = null;
		string id = null;
		string tagName = null;
		if (dotIndex >= 0) {
			if (dotIndex > 0) {
				tagName = selector.Substring(0, dotIndex);
			}
			className = selector.Substring(dotIndex + 1);
		} else {
			if (hashIndex >= 0) {
				if (hashIndex > 0) {
					tagName = selector.Substring(0, hashIndex);
				}
				id = selector.Substring(hashIndex + 1);
			} else {
				tagName = selector;
			}
		}
		return (tagName == null || !(tagName != element.LocalName)) && (id == null || element.GetAttribute("id") == id) && (className == null || element.GetAttribute("class") == className);
	}
}
