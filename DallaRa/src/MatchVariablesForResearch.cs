/*
 * Builds and holds a set of zero-filled jagged float tables, one group per serial slot and, inside
 * each, one per client slot, and exposes each table through a plain get/set property.
 * InitializeVariable has to run before any table is indexed, because until then every backing
 * field is null. Each call allocates all twelve tables again, replacing the earlier ones, so
 * values written before the call are no longer reachable through the properties.
 */
using System;
using System.Linq;

namespace DallaRa
{
    public class MatchVariablesForResearch
    {
        /// <summary>
        /// Array sizes come from SubGroupLen plus fixed lengths, and every float starts at 0.
        /// SubGroupLen of -1 gives empty outer arrays, and anything lower gives a negative length,
        /// which throws OverflowException.
        /// </summary>
        public void InitializeVariable(int SubGroupLen)
        {

            // The outer length is SubGroupLen + 1, so SubGroupLen itself is a valid index. For
            // example, 5 gives six slots, 0 through 5.
            this.Match_Varan = new float[SubGroupLen + 1][][][];
            this.Match_Vashya = new float[SubGroupLen + 1][][][];
            this.Match_Tara = new float[SubGroupLen + 1][][][];
            this.Match_Yoni = new float[SubGroupLen + 1][][][];
            this.Match_Maitri = new float[SubGroupLen + 1][][][];
            this.Match_Gana = new float[SubGroupLen + 1][][][];
            this.Match_Bhakut = new float[SubGroupLen + 1][][][];
            this.Match_Nadi = new float[SubGroupLen + 1][][][];
            // The four planet tables have six levels: serial, client, x (10), y (13, 28 or 37),
            // then 10 rows, then a last level whose length matches y.
            this.Match_PlanetInHouse = new float[SubGroupLen + 1][][][][][];
            this.Match_PlanetInSign = new float[SubGroupLen + 1][][][][][];
            this.Match_PlanetInNak = new float[SubGroupLen + 1][][][][][];
            this.Match_PlanetInNak36 = new float[SubGroupLen + 1][][][][][];



            for (int Serial = 0; Serial < (SubGroupLen + 1); Serial++)
            {

                // The client level is always length 2, so only indices 0 and 1 exist.
                this.Match_Varan[Serial] = new float[2][][];
                this.Match_Vashya[Serial] = new float[2][][];
                this.Match_Tara[Serial] = new float[2][][];
                this.Match_Yoni[Serial] = new float[2][][];
                this.Match_Maitri[Serial] = new float[2][][];
                this.Match_Gana[Serial] = new float[2][][];
                this.Match_Bhakut[Serial] = new float[2][][];
                this.Match_Nadi[Serial] = new float[2][][];
                this.Match_PlanetInHouse[Serial] = new float[2][][][][]; ;
                this.Match_PlanetInSign[Serial] = new float[2][][][][];
                this.Match_PlanetInNak[Serial] = new float[2][][][][];
                this.Match_PlanetInNak36[Serial] = new float[2][][][][];



                for (int Client = 0; Client < 2; Client++)
                {
                    // Each of these eight tables is square, for example 5 by 5 for Varan and 13 by
                    // 13 for Bhakut. Select creates a separate array for every row, so rows never
                    // share storage.
                    this.Match_Varan[Serial][Client] = Enumerable.Range(0, 5).Select(_ => new float[5]).ToArray(); ;
                    this.Match_Vashya[Serial][Client] = Enumerable.Range(0, 6).Select(_ => new float[6]).ToArray(); ;
                    this.Match_Tara[Serial][Client] = Enumerable.Range(0, 10).Select(_ => new float[10]).ToArray(); ;
                    this.Match_Yoni[Serial][Client] = Enumerable.Range(0, 15).Select(_ => new float[15]).ToArray(); ;
                    this.Match_Maitri[Serial][Client] = Enumerable.Range(0, 8).Select(_ => new float[8]).ToArray(); ;
                    this.Match_Gana[Serial][Client] = Enumerable.Range(0, 4).Select(_ => new float[4]).ToArray();
                    this.Match_Bhakut[Serial][Client] = Enumerable.Range(0, 13).Select(_ => new float[13]).ToArray();
                    this.Match_Nadi[Serial][Client] = Enumerable.Range(0, 4).Select(_ => new float[4]).ToArray();

                    // These allocate only the x level; the loop below fills every x slot.
                    this.Match_PlanetInHouse[Serial][Client] = new float[10][][][];
                    this.Match_PlanetInSign[Serial][Client] = new float[10][][][];
                    this.Match_PlanetInNak[Serial][Client] = new float[10][][][];
                    this.Match_PlanetInNak36[Serial][Client] = new float[10][][][];


                    for (int x = 0; x < 10; x++)
                    {
                        // The y length differs by table: 13 for house and sign, 28 for Nak and 37
                        // for Nak36. Each loop below must run over exactly that length, or the
                        // remaining y slots stay null.
                        this.Match_PlanetInHouse[Serial][Client][x] = new float[13][][];
                        this.Match_PlanetInSign[Serial][Client][x] = new float[13][][];
                        this.Match_PlanetInNak[Serial][Client][x] = new float[28][][];
                        this.Match_PlanetInNak36[Serial][Client][x] = new float[37][][];



                        for (int y = 0; y < 13; y++)
                        {
                            // For each serial and client, the house table holds 10×13×10×13 =
                            // 16,900 floats, and the sign table holds the same.
                            this.Match_PlanetInHouse[Serial][Client][x][y] = Enumerable.Range(0, 10).Select(_ => new float[13]).ToArray();
                            this.Match_PlanetInSign[Serial][Client][x][y] = Enumerable.Range(0, 10).Select(_ => new float[13]).ToArray();
                        }
                        for (int y = 0; y < 28; y++)
                        {
                            // For each serial and client this is 10×28×10×28 = 78,400 floats.
                            this.Match_PlanetInNak[Serial][Client][x][y] = Enumerable.Range(0, 10).Select(_ => new float[28]).ToArray();
                        }
                        for (int y = 0; y < 37; y++)
                        {
                            // For each serial and client this is 10×37×10×37 = 136,900 floats, the
                            // largest table. Together with the others, that is about 250,000
                            // floats, roughly 1 MB, for each serial and client pair.
                            this.Match_PlanetInNak36[Serial][Client][x][y] = Enumerable.Range(0, 10).Select(_ => new float[37]).ToArray();
                        }




                    }
                }
            }
        }
        /// <summary>
        /// Stays null until InitializeVariable or the Match_Varan setter assigns it.
        /// </summary>
        private float[][][][] matchVaran;





        /// <summary>
        /// The setter stores the reference as given, with no check on its length or shape. The
        /// getter hands out the live array, so writes through it change this object's data.
        /// </summary>
        public float[][][][] Match_Varan
        {
            get => matchVaran;
            set => matchVaran = value;
        }
        private float[][][][] matchVashya;

        public float[][][][] Match_Vashya
        {
            get => matchVashya;
            set => matchVashya = value;
        }
        private float[][][][] matchTara;

        public float[][][][] Match_Tara
        {
            get => matchTara;
            set => matchTara = value;
        }
        private float[][][][] matchYoni;

        public float[][][][] Match_Yoni
        {
            get => matchYoni;
            set => matchYoni = value;
        }
        private float[][][][] matchMaitri;

        public float[][][][] Match_Maitri
        {
            get => matchMaitri;
            set => matchMaitri = value;
        }
        private float[][][][] matchGana;

        public float[][][][] Match_Gana
        {
            get => matchGana;
            set => matchGana = value;
        }
        private float[][][][] matchBhakut;

        public float[][][][] Match_Bhakut
        {
            get => matchBhakut;
            set => matchBhakut = value;
        }
        private float[][][][] matchNadi;

        public float[][][][] Match_Nadi
        {
            get => matchNadi;
            set => matchNadi = value;
        }
        /// <summary>
        /// This six-level field is null until it is initialized or set, like the others.
        /// </summary>
        private float[][][][][][] matchPlanetInHouse;

        public float[][][][][][] Match_PlanetInHouse
        {
            get => matchPlanetInHouse;
            set => matchPlanetInHouse = value;
        }
        private float[][][][][][] matchPlanetInSign;

        public float[][][][][][] Match_PlanetInSign
        {
            get => matchPlanetInSign;
            set => matchPlanetInSign = value;
        }
        private float[][][][][][] matchPlanetInNak;

        public float[][][][][][] Match_PlanetInNak
        {
            get => matchPlanetInNak;
            set => matchPlanetInNak = value;
        }
        private float[][][][][][] matchPlanetInNak36;

        /// <summary>
        /// Same pattern as the other properties: a direct read and write of the backing field, with
        /// no copy made.
        /// </summary>
        public float[][][][][][] Match_PlanetInNak36
        {
            get => matchPlanetInNak36;
            set => matchPlanetInNak36 = value;
        }
    }
}
