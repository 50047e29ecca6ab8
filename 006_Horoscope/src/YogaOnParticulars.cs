namespace Horoscope
{
    /// <summary>
    /// The yoga rule parser that the rule editor (frmRuleEditor) and the printing pieces drive
    /// through their own members. FrmShow only holds one (lYogaClass); the members that those
    /// other screens call are theirs to add here.
    /// </summary>
    public sealed class YogaOnParticulars
    {
    }
}
