using System;

namespace DrariVo
{
    /// <summary>
    /// The eight-koota (ashtakoota) match of the love calculator: the points, out of 36, that a
    /// boy and a girl score from their nakshatras (1 to 27), rasis (1 to 12) and padas (1 to 4).
    /// Bhakoot comes from DallaRa's matching table (Matrimony.FillBhakArr).
    /// </summary>
    public sealed class MatchCalculator
    {
        // Vashya groups: 1 quadruped, 2 human, 3 water, 4 wild, 5 insect.
        private static readonly int[] vashyaOfRasi = { 1, 1, 2, 3, 4, 2, 2, 5, 2, 1, 2, 3 };
        private static readonly double[,] vashyaPoints =
        {
            { 2, 1, 1, 0.5, 1 },
            { 1, 2, 0.5, 0, 1 },
            { 1, 0.5, 2, 1, 1 },
            { 0.5, 0, 1, 2, 0 },
            { 1, 1, 1, 0, 2 }
        };
        // Varna: 1 Brahmin, 2 Kshatriya, 3 Vaishya, 4 Shudra.
        private static readonly int[] varnaOfRasi = { 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1 };
        // Yoni of each nakshatra: 0 horse, 1 elephant, 2 sheep, 3 serpent, 4 dog, 5 cat, 6 rat,
        // 7 cow, 8 buffalo, 9 tiger, 10 deer, 11 monkey, 12 mongoose, 13 lion.
        private static readonly int[] yoniOfNakshatra = { 0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6, 7, 8, 9, 8, 9, 10, 10, 4, 11, 12, 11, 13, 0, 13, 7, 1 };
        private static readonly int[,] yoniPoints =
        {
            { 4, 2, 2, 3, 2, 2, 2, 1, 0, 1, 3, 3, 2, 1 },
            { 2, 4, 3, 3, 2, 2, 2, 2, 3, 1, 2, 3, 2, 0 },
            { 2, 3, 4, 2, 1, 2, 1, 3, 3, 1, 2, 0, 3, 1 },
            { 3, 3, 2, 4, 2, 1, 1, 1, 1, 2, 2, 2, 0, 2 },
            { 2, 2, 1, 2, 4, 2, 1, 2, 2, 1, 0, 2, 1, 1 },
            { 2, 2, 2, 1, 2, 4, 0, 2, 2, 1, 3, 3, 2, 1 },
            { 2, 2, 1, 1, 1, 0, 4, 2, 2, 2, 2, 2, 1, 2 },
            { 1, 2, 3, 1, 2, 2, 2, 4, 3, 0, 3, 2, 2, 1 },
            { 0, 3, 3, 1, 2, 2, 2, 3, 4, 1, 2, 2, 2, 1 },
            { 1, 1, 1, 2, 1, 1, 2, 0, 1, 4, 1, 1, 2, 1 },
            { 3, 2, 2, 2, 0, 3, 2, 3, 2, 1, 4, 2, 2, 1 },
            { 3, 3, 0, 2, 2, 3, 2, 2, 2, 1, 2, 4, 3, 2 },
            { 2, 2, 3, 0, 1, 2, 1, 2, 2, 2, 2, 3, 4, 2 },
            { 1, 0, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 2, 4 }
        };
        // Lord of each rasi: 0 Sun, 1 Moon, 2 Mars, 3 Mercury, 4 Jupiter, 5 Venus, 6 Saturn.
        private static readonly int[] lordOfRasi = { 2, 5, 3, 1, 0, 3, 5, 2, 4, 6, 6, 4 };
        // How each planet (row) regards each other (column): 2 friend, 1 neutral, 0 enemy.
        private static readonly int[,] regard =
        {
            { 2, 2, 2, 1, 2, 0, 0 },
            { 2, 2, 1, 2, 1, 1, 1 },
            { 2, 2, 2, 0, 2, 1, 1 },
            { 2, 0, 1, 2, 1, 2, 1 },
            { 2, 2, 2, 0, 2, 0, 1 },
            { 0, 0, 1, 2, 1, 2, 2 },
            { 0, 0, 0, 2, 1, 2, 2 }
        };
        // Gana: 0 deva, 1 manushya, 2 rakshasa; Nadi: 0 adi, 1 madhya, 2 antya.
        private static readonly int[] ganaOfNakshatra = { 0, 1, 2, 1, 0, 1, 0, 0, 2, 2, 1, 1, 0, 2, 0, 2, 0, 2, 2, 1, 1, 0, 2, 2, 1, 1, 0 };
        private static readonly double[,] ganaPoints = { { 6, 6, 1 }, { 5, 6, 0 }, { 1, 0, 6 } };
        private static readonly int[] nadiOfNakshatra = { 0, 1, 2, 2, 1, 0, 0, 1, 2, 2, 1, 0, 0, 1, 2, 2, 1, 0, 0, 1, 2, 2, 1, 0, 0, 1, 2 };

        /// <summary>
        /// The total points (0 to 36). maleVashya and femaleVashya get each one's vashya group;
        /// in Sagittarius and Capricorn the group depends on the half of the sign, which the
        /// nakshatra and pada give.
        /// </summary>
        public double CalculateScore(int boyNakshatra, int girlNakshatra, int boyRasi, int girlRasi, int boyPada, int girlPada, out int maleVashya, out int femaleVashya)
        {
            maleVashya = VashyaGroup(boyRasi, boyNakshatra, boyPada);
            femaleVashya = VashyaGroup(girlRasi, girlNakshatra, girlPada);
            int boyStar = boyNakshatra - 1, girlStar = girlNakshatra - 1;

            double varna = varnaOfRasi[boyRasi - 1] <= varnaOfRasi[girlRasi - 1] ? 1 : 0;
            double vashya = vashyaPoints[maleVashya - 1, femaleVashya - 1];
            int taraOfBoy = (boyStar - girlStar + 27) % 27 % 9 + 1;
            int taraOfGirl = (girlStar - boyStar + 27) % 27 % 9 + 1;
            double tara = (GoodTara(taraOfBoy) ? 1.5 : 0) + (GoodTara(taraOfGirl) ? 1.5 : 0);
            double yoni = yoniPoints[yoniOfNakshatra[boyStar], yoniOfNakshatra[girlStar]];
            double maitri = MaitriPoints(lordOfRasi[boyRasi - 1], lordOfRasi[girlRasi - 1]);
            double gana = ganaPoints[ganaOfNakshatra[boyStar], ganaOfNakshatra[girlStar]];
            byte[][] bhakootTable = null;
            new DallaRa.Matrimony().FillBhakArr(ref bhakootTable);
            double bhakoot = bhakootTable[boyRasi - 1][girlRasi - 1];
            double nadi = nadiOfNakshatra[boyStar] == nadiOfNakshatra[girlStar] ? 0 : 8;
            return varna + vashya + tara + yoni + maitri + gana + bhakoot + nadi;
        }

        private static bool GoodTara(int tara)
        {
            return tara != 3 && tara != 5 && tara != 7;
        }

        private static int VashyaGroup(int rasi, int nakshatra, int pada)
        {
            // Middle of the pada, in degrees from the start of the rasi.
            double degreeInRasi = (((nakshatra - 1) * 4 + pada - 1) * 10.0 / 3 + 5.0 / 3) % 30;
            if (rasi == 9)
                return degreeInRasi < 15 ? 2 : 1;
            if (rasi == 10)
                return degreeInRasi < 15 ? 1 : 3;
            return vashyaOfRasi[rasi - 1];
        }

        private static double MaitriPoints(int boyLord, int girlLord)
        {
            if (boyLord == girlLord)
                return 5;
            int a = regard[boyLord, girlLord], b = regard[girlLord, boyLord];
            if (a == 2 && b == 2) return 5;
            if (a + b == 3) return 4;
            if (a == 1 && b == 1) return 3;
            if (a + b == 2) return 1;
            if (a + b == 1) return 0.5;
            return 0;
        }
    }
}
