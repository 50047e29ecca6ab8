using System;
using System.Linq;

namespace DallaRa
{
    /// <summary>
    /// The transit weights of a research formula, one table per kind of transit, each first
    /// indexed by subgroup: a transiting planet (Pln, 0..12) or house lord (HL, 0..12) over a sign
    /// (1..12), a sign's lord, a nakshatra (1..27), a nakshatra's lord, a planet, or a house lord.
    /// Written, like YogaVariablesForResearch, from the research formulas that fill and read it.
    /// </summary>
    public class TransitVariablesForResearch
    {
        public float[][][] TrPlnOverSgn, TrPlnOverSgnLrd, TrPlnOverNx, TrPlnOverNxLrd;
        public float[][][][] TrPlnOverPln, TrPlnOverHL;
        public float[][][] TrHLOverSgn, TrHLOverSgnLrd, TrHLOverNx, TrHLOverNxLrd;
        public float[][][][] TrHLOverPln, TrHLOverHL;

        /// <summary>Every table gets SubGroupLen + 1 subgroup slots of zeroed weights.</summary>
        public void InitializeVariable(int SubGroupLen)
        {
            TrPlnOverSgn = Table3(SubGroupLen, 13); TrPlnOverSgnLrd = Table3(SubGroupLen, 13);
            TrPlnOverNx = Table3(SubGroupLen, 28); TrPlnOverNxLrd = Table3(SubGroupLen, 13);
            TrPlnOverPln = Table4(SubGroupLen); TrPlnOverHL = Table4(SubGroupLen);
            TrHLOverSgn = Table3(SubGroupLen, 13); TrHLOverSgnLrd = Table3(SubGroupLen, 13);
            TrHLOverNx = Table3(SubGroupLen, 28); TrHLOverNxLrd = Table3(SubGroupLen, 13);
            TrHLOverPln = Table4(SubGroupLen); TrHLOverHL = Table4(SubGroupLen);
        }

        private static float[][][] Table3(int SubGroupLen, int Width)
        {
            return Enumerable.Range(0, SubGroupLen + 1).Select(s => Enumerable.Range(0, 13).Select(i => new float[Width]).ToArray()).ToArray();
        }

        private static float[][][][] Table4(int SubGroupLen)
        {
            return Enumerable.Range(0, SubGroupLen + 1).Select(s => Enumerable.Range(0, 13).Select(i => Enumerable.Range(0, 13).Select(j => new float[13]).ToArray()).ToArray()).ToArray();
        }
    }

    /// <summary>
    /// The research variables of the formulas of a table: for each formula row, by result type,
    /// planet, condition and kind (each 0..12, kind 0..3), one ResearchTypeVariables.
    /// </summary>
    public class FormulaTable
    {
        public ResearchTypeVariables[][][][][] _ResearchTypeVariables;

        public FormulaTable(byte Rows)
        {
            _ResearchTypeVariables = Enumerable.Range(0, Rows).Select(r =>
                Enumerable.Range(0, 13).Select(a =>
                    Enumerable.Range(0, 13).Select(b =>
                        Enumerable.Range(0, 13).Select(c =>
                            Enumerable.Range(0, 4).Select(d => new ResearchTypeVariables()).ToArray()).ToArray()).ToArray()).ToArray()).ToArray();
        }
    }

    /// <summary>One point of a research graph (24 hours by sun, moon or lagna, for ten dashas); nothing reads its members yet.</summary>
    public class GraphDataArray
    {
    }
}
