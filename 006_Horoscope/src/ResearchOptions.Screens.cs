using System.Collections;

namespace Horoscope
{
    /// <summary>
    /// The members of the shared research options that the yoga and rule-editor screens read
    /// (YogaOnParticularsUserControl, RuleEditorMaster, frmRuleEditor); typed from their use.
    /// </summary>
    public sealed partial class ResearchOptions
    {
        /// <summary>The chosen yoga display style (YogaOnParticularsUserControl's style combo).</summary>
        public byte StyleIndex;
        /// <summary>The two values of a yoga condition, as entered on YogaOnParticularsUserControl.</summary>
        public int FirstValue;
        public int SecondValue;
        /// <summary>
        /// The research result table (one row per chart: PlanetDegree, Rasi, Nakshatra, ... as
        /// Fixedpagelayout.29/.30 fill and read it; RuleEditorMaster and frmRuleEditor read rules from it).
        /// </summary>
        public System.Data.DataTable zgl = new System.Data.DataTable();
        /// <summary>The column of the data table that holds the date of birth, or "" (Fixedpagelayout.29, RuleEditorMaster).</summary>
        public string zgc = string.Empty;
        /// <summary>The column of zgl that holds a rule's input text (RuleEditorMaster).</summary>
        public string zfx = string.Empty;
        /// <summary>The sub-group names that frmRuleEditor lists in resolve mode 1.</summary>
        public ArrayList zgp = new ArrayList();
    }
}
