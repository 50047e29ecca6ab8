/*
 * Holds one yoga, transit, dasha and match research-variable object each, all created in the
 * constructor so none of the four public fields starts out null.
 */
namespace DallaRa
{
    public class ResearchTypeVariables
    {
        public ResearchTypeVariables()
        {
            _YogaVariablesForResearch = new YogaVariablesForResearch();
            _TransitVariablesForResearch = new TransitVariablesForResearch();
            _DashaVariablesForResearch = new DashaVariablesForResearch();
            _MatchVariablesForResearch = new MatchVariablesForResearch();
        }
      public   YogaVariablesForResearch _YogaVariablesForResearch;
      public   TransitVariablesForResearch _TransitVariablesForResearch;
      public DashaVariablesForResearch _DashaVariablesForResearch;
      public MatchVariablesForResearch _MatchVariablesForResearch;

    }
}
