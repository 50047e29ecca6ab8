/*
 * Gathers CSS rules from style elements in an XML tree and answers which declaration applies to an
 * element. CollectStyles walks the elements recursively, joins the text and comment children of
 * each style element with comments removed, and splits that text into selector and declaration
 * blocks for AddRules. AddRules lowercases both parts, splits comma-separated selectors and
 * appends one rule per selector to a list that is created on first use. FindDeclaration searches
 * that list from the end, so a later rule wins over an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

internal sealed class StyleSheetCollector {
    private sealed class StyleRule {
        public string Selector;
        public string Declaration;
        public StyleRule(string selector, string declaration) {
            Selector = selector;
            Declaration = declaration;
        }
    }
    private List<StyleSheetCollector.StyleRule> rules;
    public void CollectStyles(XmlElement element) {
        // Returning here means a link element's children are never searched either.
        if (element.LocalName.ToLower() == "link") {
            return;
        }
        if (element.LocalName.ToLower() != "style") {
            for (XmlNode xmlNode = element.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling) {
                if (xmlNode is XmlElement) {
                    CollectStyles((XmlElement)xmlNode);
                }
            }
            return;
        }
        StringBuilder text = new StringBuilder();
        XmlNode child;
        for (child = element.FirstChild; child != null; child = child.NextSibling) {
            if (child is XmlText || child is XmlComment) {
                text.Append(StripComments(child.Value));
            }
        }
        int position = 0;
        while (position < text.Length) {
            int selectorStart = position;
            for (; position < text.Length && text[position] != '{'; position++) {
                // An at-rule is skipped up to its semicolon, and the selector restarts after it,
                // so a line such as an import statement is not taken as part of the next selector.
                if (text[position] == '@') {
                    while (position < text.Length && text[position] != ';') {
                        position++;
                    }
                    selectorStart = position + 1;
                }
            }
            if (position < text.Length) {
                int openBrace = position;
                while (position < text.Length && text[position] != '}') {
                    position++;
                }
                // Blocks with at most one character between the braces, such as "{}" or "{a}", are
                // dropped. An unclosed block runs to the end of the text.
                if (position - openBrace > 2) {
                    AddRules(text.ToString(selectorStart, openBrace - selectorStart), text.ToString(openBrace + 1, position - openBrace - 1));
                }
                // Steps past the closing brace. If none was found, position is already at the end
                // and the loop stops.
                if (position < text.Length) {
                    position++;
                }
            }
        }
    }
    private string StripComments(string text) {
        int start = text.IndexOf("/*");
        if (start < 0) {
            return text;
        }
        int end = text.IndexOf("*/", start + 2);
        if (end < 0) {
            return text.Substring(0, start);
        }
        return text.Substring(0, start) + " " + StripComments(text.Substring(end + 2));
    }
    public void AddRules(string selectors, string declaration) {
        selectors = selectors.Trim().ToLower();
        declaration = declaration.Trim().ToLower();
        if (selectors.Length == 0 || declaration.Length == 0) {
            return;
        }
        if (rules == null) {
            rules = new List<StyleSheetCollector.StyleRule>();
        }
        foreach (string text  in selectors.Split(new char[] {
            ','
        })) {
            string selector = text.Trim();
            if (selector.Length > 0) {
                rules.Add(new StyleSheetCollector.StyleRule(selector, declaration));
            }
        }
    }
    public string FindDeclaration(string name, List<XmlElement> elements) {
        if (rules != null) {
            // Scanning backwards returns the most recently added matching rule.
            for (int i = rules.Count - 1; i >= 0; i--) {
                string text = rules[i].Selector;
                // Only the last space-separated word is tested, so "div p" matches as "p" against
                // the last element, which means elements must not be empty.
                string lastPart = text.Split(new char[] {
                    ' '
                })[text.Split(new char[] {
                    ' '
                }).Length - 1].Trim();
                if (Matches(lastPart, elements[elements.Count - 1])) {
                    return rules[i].Declaration;
                }
            }
        }
        return null;
    }
    private bool Matches(string selector, XmlElement element) {
        if (selector.Length == 0) {
            return false;
        }
        // A dot is checked before a hash, so "p.a#b" yields tag "p" and class "a#b".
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
        } else if (hashIndex >= 0) {
            if (hashIndex > 0) {
                tagName = selector.Substring(0, hashIndex);
            }
            id = selector.Substring(hashIndex + 1);
        } else {
            tagName = selector;
        }
        // Each part the selector names must exactly equal the element's local name, or the value
        // msd returns for "id" or "class". Parts that are absent match anything.
        return (tagName == null || !(tagName != element.LocalName)) && (id == null || !(DocumentTextDecoder.msd(element, "id") != id)) && (className == null || !(DocumentTextDecoder.msd(element, "class") != className));
    }
}
