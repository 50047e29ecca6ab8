using System;
using System.Data;
using System.Linq;

namespace DallaRa
{
    public class DashaVariablesForResearch
{
        /// <summary>
        /// Indexes run in this order: sub-group, then one of 3 times (start, mid and end), then
        /// lord slot, then two inner 10-wide levels. These are filled by InitializeVariable.
        /// </summary>
        float[][][][][] dashaLord;//      (14,/*Upto 14 levels of Dasas & Bhukthi, Would be from Mahadasa to Sooksma Bhukthi */
        //       3,            /*3 Dasa Sandhi Levels (Start day, Mid Day & End Day)*/
        //       10,           /*Upto 100 Combination of Dasa,Bhukthi,...., Sub-Sub-Sub & P */  
        float[][][][] dashaLordIsLordofHouses;  //       13);          /*Lord of 12 Houses, Lagna, + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] dashaLordIsWithLordofHouses;  /*Planet Code Number Wise, Lord of 12 Houses, Lagna, + Spaces for ...., Sub-Sub & 
                                            Sub-Sub-Sub Planets */
        float[][][][] dashaLordInHouses;  //Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which 
                            //Planets Occupy, + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] dashaLordWithPlanet;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                            2 Planet Code Number Wise(First Planet, Second Planet Combination), + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] dashaLordInHouseofPlanet;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Where Planets Occupy,
                                            The 12 Houses In which each planet(from planet Code above) occupies*/

        float[][][][] dashaLordInNakofPlanet;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, 
                                            Planets in Nakshatra Systems of Each of 10 planets */

        float[][][][] dashaLordInNakofPlanetInHouse;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, 
                                            Planets in Nakshatra Systems of Each of 10 planets in Each of 12 Houses where planets Occupy*/

        float[][][][] dashaLordInNakofLordofHouse;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, 
                                            Planets in Nakshatra Systems of the Lord of 12 Houses */

        float[][][][] aspectsHouse;   /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                            Aspects House of all Dasa and It's sub level planets aspecting 13 Planets/Houses/Lagna, 
                                            + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] aspectsLordofHouse;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                            Aspects of Lord of Houses of all Dasa and It's sub level planets, 
                                            + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] aspectsPlanet;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                            Aspects of All Planet Code by all Dasa and It's sub sub planets, 
                                            + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] aspectedByLordofHouse;   /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                        Aspects to House of all Dasa and It's sub level planets, 
                                        + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        float[][][][] aspectedByPlanet;  /*Dasa Planet Code Number Wise, Lord of 12 Houses Which Planets Occupy, Lagna Which Planets Occupy,
                                            Aspects to Lord of 12 Houses Which Planets Occupy and It's sub level planets, 
                                            + Spaces for ...., Sub-Sub & Sub-Sub-Sub Planets */

        public DashaVariablesForResearch()
        {
        }

        /// <summary>
        /// Every table has SubGroupLen + 1 sub-groups, so index SubGroupLen itself is valid. Each
        /// call replaces all the tables with new zero-filled arrays, and anything stored before is
        /// dropped.
        /// </summary>
        public void InitializeVariable(int SubGroupLen)
        {
            // The outer sizes must match the loop bound below, or later indexing will fail on a
            // null entry.
            DashaLord = new float[SubGroupLen + 1][][][][];
            DashaLordIsLordofHouses = new float[SubGroupLen + 1][][][];
            DashaLordIsWithLordofHouses = new float[SubGroupLen + 1][][][];
            DashaLordInHouses = new float[SubGroupLen + 1][][][];
            DashaLordWithPlanet = new float[SubGroupLen + 1][][][];
            DashaLordInHouseofPlanet = new float[SubGroupLen + 1][][][];
            DashaLordInNakofPlanet = new float[SubGroupLen + 1][][][];
            DashaLordInNakofPlanetInHouse = new float[SubGroupLen + 1][][][];
            DashaLordInNakofLordofHouse = new float[SubGroupLen + 1][][][];
            AspectsHouse = new float[SubGroupLen + 1][][][];
            AspectsLordofHouse = new float[SubGroupLen + 1][][][];
            AspectsPlanet = new float[SubGroupLen + 1][][][];
            AspectedByLordofHouse = new float[SubGroupLen + 1][][][];
            AspectedByPlanet = new float[SubGroupLen + 1][][][];
            // The counter is a byte, so a SubGroupLen of 255 or more never reaches the loop bound.
            for (byte eachSubGrp = 0; eachSubGrp < (SubGroupLen + 1); eachSubGrp++)
            {
                DashaLord[eachSubGrp] = new float[3][][][];
                DashaLordIsLordofHouses[eachSubGrp] = new float[3][][];
                DashaLordIsWithLordofHouses[eachSubGrp] = new float[3][][];
                DashaLordInHouses[eachSubGrp] = new float[3][][];
                DashaLordWithPlanet[eachSubGrp] = new float[3][][];
                DashaLordInHouseofPlanet[eachSubGrp] = new float[3][][];
                DashaLordInNakofPlanet[eachSubGrp] = new float[3][][];
                DashaLordInNakofPlanetInHouse[eachSubGrp] = new float[3][][];
                DashaLordInNakofLordofHouse[eachSubGrp] = new float[3][][];
                AspectsHouse[eachSubGrp] = new float[3][][];
                AspectsLordofHouse[eachSubGrp] = new float[3][][];
                AspectsPlanet[eachSubGrp] = new float[3][][];
                AspectedByLordofHouse[eachSubGrp] = new float[3][][];
                AspectedByPlanet[eachSubGrp] = new float[3][][];
                // The three times match the second index described for dashaLord: start, mid and
                // end day.
                for (byte eachDashaTime = 0; eachDashaTime < 3; eachDashaTime++)
                {
                    DashaLord[eachSubGrp][eachDashaTime] = new float[10][][];

                    // The Select call creates a separate inner array for each of the 10 lord
                    // slots, so writing one slot leaves the others unchanged. The 13 counts cover
                    // 12 houses plus the Lagna.
                    DashaLordIsLordofHouses[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    DashaLordIsWithLordofHouses[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    DashaLordInHouses[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    // Tables keyed by planet use 10 columns, one for each planet code, instead of
                    // 13 house columns.
                    DashaLordWithPlanet[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();
                    DashaLordInHouseofPlanet[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();
                    DashaLordInNakofPlanet[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();
                    DashaLordInNakofPlanetInHouse[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    DashaLordInNakofLordofHouse[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    AspectsHouse[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    AspectsLordofHouse[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    AspectsPlanet[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();
                    AspectedByLordofHouse[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[13]).ToArray();
                    AspectedByPlanet[eachSubGrp][eachDashaTime] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();

                    for (byte eachLord = 0; eachLord < 10; eachLord++)
                    {
                        // Only DashaLord adds the fourth and fifth levels, 10 by 10 for each lord
                        // slot. It gets its own loop because it has one more level than the other
                        // tables.
                        DashaLord[eachSubGrp][eachDashaTime][eachLord] = Enumerable.Range(0, 10).Select(d => new float[10]).ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The setters swap the whole array, and sizes are not checked against SubGroupLen.
        /// </summary>
        public float[][][][][] DashaLord { get => dashaLord; set => dashaLord = value; }
        public float[][][][] DashaLordIsLordofHouses { get => dashaLordIsLordofHouses; set => dashaLordIsLordofHouses = value; }
        public float[][][][] DashaLordIsWithLordofHouses { get => dashaLordIsWithLordofHouses; set => dashaLordIsWithLordofHouses = value; }
        public float[][][][] DashaLordInHouses { get => dashaLordInHouses; set => dashaLordInHouses = value; }
        public float[][][][] DashaLordWithPlanet { get => dashaLordWithPlanet; set => dashaLordWithPlanet = value; }
        public float[][][][] DashaLordInHouseofPlanet { get => dashaLordInHouseofPlanet; set => dashaLordInHouseofPlanet = value; }
        public float[][][][] DashaLordInNakofPlanet { get => dashaLordInNakofPlanet; set => dashaLordInNakofPlanet = value; }
        public float[][][][] DashaLordInNakofPlanetInHouse { get => dashaLordInNakofPlanetInHouse; set => dashaLordInNakofPlanetInHouse = value; }
        public float[][][][] DashaLordInNakofLordofHouse { get => dashaLordInNakofLordofHouse; set => dashaLordInNakofLordofHouse = value; }
        public float[][][][] AspectsHouse { get => aspectsHouse; set => aspectsHouse = value; }
        public float[][][][] AspectsLordofHouse { get => aspectsLordofHouse; set => aspectsLordofHouse = value; }
        public float[][][][] AspectsPlanet { get => aspectsPlanet; set => aspectsPlanet = value; }
        public float[][][][] AspectedByLordofHouse { get => aspectedByLordofHouse; set => aspectedByLordofHouse = value; }
        public float[][][][] AspectedByPlanet { get => aspectedByPlanet; set => aspectedByPlanet = value; }
    }
}
