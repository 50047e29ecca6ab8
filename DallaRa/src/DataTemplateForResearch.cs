/*
 * Holds four integer option selections and a GraphDataArray array, exposed through plain get and
 * set properties with no logic of their own.
 */
namespace DallaRa
{
    public class DataTemplateForResearch
{
        int optMain; //Main
        int optSub; //Sub
        int optSubSub; //SubSub
        int optSubSubSubPlanet; //SubSubSubPlanet

        /// <summary>
        /// Stays null until a caller assigns it, since the constructor allocates nothing.
        /// </summary>
        GraphDataArray[] graphValue;   //(24hrs x 3Rows, Sun OR Moon OR Lagna) * (10 Dashas)

        public DataTemplateForResearch()
        {
        }

        public int OptMain { get => optMain; set => optMain = value; }
        public int OptSub { get => optSub; set => optSub = value; }
        public int OptSubSub { get => optSubSub; set => optSubSub = value; }
        public int OptSubSubSubPlanet { get => optSubSubSubPlanet; set => optSubSubSubPlanet = value; }
        public GraphDataArray[] GraphValue { get => graphValue; set => graphValue = value; }
    }
}
