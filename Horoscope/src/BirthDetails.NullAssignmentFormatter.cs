namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set ? To NULL
        /// </summary>
        private static System.String FormatNullAssignment(
            System.Collections.Generic.KeyValuePair<System.String, System.String> b)
        {
            // Only the key is used and its value is ignored, so key "Age" gives "Age = NULL".
            return (b.Key + " = NULL");
        }

        private struct IntQuad
        {
            public int FirstValue, SecondValue, ThirdValue, FourthValue;
        }
    }
}
