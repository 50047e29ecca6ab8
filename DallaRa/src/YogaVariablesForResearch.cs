/*
 * Holds zero-filled float tables, each indexed first by sub-group number, for later code to fill
 * and read. The constructor leaves every table null, so InitializeVariable must run before any
 * property is indexed. It sizes every table's first level to SubGroupLen + 1; the inner sizes are
 * fixed. The setters replace whole tables without checking those sizes.
 */
using System;
using System.Linq;

namespace DallaRa
{
    #region YogaVariablesForResearch
    public class YogaVariablesForResearch
    {
        #region Variables used for novel approaches in Yoga calculations.
        private float[][][] _PlnInSign;
        private float[][][] _PlnInHse;
        private float[][][] _PlnInNak;
        private float[][][][] _PlnPlnHse;
        private float[][][][] _PlnPlnSgn;
        private float[][][] _LordOfHouseInSgn;
        private float[][][] _LordOfHouseInHse;

        public YogaVariablesForResearch()
        {
        }

        /// <summary>
        /// For SubGroupLen 3, each first level gets 4 slots, indices 0 to 3. Calling it again drops
        /// all earlier contents and starts from zeros. A SubGroupLen below -1 gives a negative
        /// array size and throws.
        /// </summary>
        public void InitializeVariable(int SubGroupLen)
        {
            _PlnInSign = new float[SubGroupLen + 1][][];
            _PlnInHse = new float[SubGroupLen + 1][][];
            _PlnInNak = new float[SubGroupLen + 1][][];
            _LordOfHouseInSgn = new float[SubGroupLen + 1][][];
            _LordOfHouseInHse = new float[SubGroupLen + 1][][];
            _PlnPlnHse = new float[SubGroupLen + 1][][][];
            _PlnPlnSgn = new float[SubGroupLen + 1][][][];
            for (int j = 0; j < SubGroupLen + 1; j++)
            {
                // Each sub-group gets 10 rows of 13 values here and in PlnInHse. PlnInNak rows
                // hold 28 values, and the two LordOfHouse tables are 13 by 13.
                this._PlnInSign[j] = Enumerable.Range(0, 10).Select(i => new float[13]).ToArray();
                this._PlnInHse[j] = Enumerable.Range(0, 10).Select(i => new float[13]).ToArray();
                this._PlnInNak[j] = Enumerable.Range(0, 10).Select(i => new float[28]).ToArray();
                this._LordOfHouseInSgn[j] = Enumerable.Range(0, 13).Select(i => new float[13]).ToArray();
                this._LordOfHouseInHse[j] = Enumerable.Range(0, 13).Select(i => new float[13]).ToArray();
            }
            // The four-level tables need their own nested loop. Each sub-group gets 8 blocks of 9
            // rows by 13 values, so valid indices are [k][x<8][y<9][z<13].
            for (int k = 0; k < SubGroupLen + 1; k++)
            {
                _PlnPlnHse[k] = new float[8][][];
                _PlnPlnSgn[k] = new float[8][][];
                for (int x = 0; x < 8; x++)
                {
                    _PlnPlnHse[k][x] = Enumerable.Range(0, 9).Select(i => new float[13]).ToArray();
                    _PlnPlnSgn[k][x] = Enumerable.Range(0, 9).Select(i => new float[13]).ToArray();
                }
            }
        }

        public float[][][] PlnInSign
        {
            get { return _PlnInSign; }
            set { _PlnInSign = value; }
        }

        public float[][][] PlnInHse
        {
            get { return _PlnInHse; }
            set { _PlnInHse = value; }
        }

        public float[][][] PlnInNak
        {
            get { return _PlnInNak; }
            set { _PlnInNak = value; }
        }

        public float[][][][] PlnPlnHse
        {
            get { return _PlnPlnHse; }
            set { _PlnPlnHse = value; }
        }

        public float[][][][] PlnPlnSgn
        {
            get { return _PlnPlnSgn; }
            set { _PlnPlnSgn = value; }
        }

        public float[][][] LordOfHouseInSgn
        {
            get { return _LordOfHouseInSgn; }
            set { _LordOfHouseInSgn = value; }
        }

        public float[][][] LordOfHouseInHse
        {
            get { return _LordOfHouseInHse; }
            set { _LordOfHouseInHse = value; }
        }
        #endregion
    }
    #endregion
}
