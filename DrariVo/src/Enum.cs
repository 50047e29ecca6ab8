namespace DrariVo
{
    /// <summary>The names of the header's fonts, themes and control colours.</summary>
    internal static class Enum
    {
        internal enum Fonts { LeopalmEng01, LeoPalmHindi01K010, LeoPalmGuj }

        internal enum Themes { Astro, Cloud, Crystal, Grass, Leaf, Ocean, Ruby, Standard, Sunflower, Wave }

        internal enum ControlColor { Standard, SkyBlue, Red, Yellow }
    }
}
