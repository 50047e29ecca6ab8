using System.Globalization;
using System.Resources;

namespace DallaRa.Properties
{
    /// <summary>The strings of Properties/Resources.resx, as a designer would give them.</summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("DallaRa.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string strInvalidoperation
        {
            get { return ResourceManager.GetString("strInvalidoperation", Culture); }
        }
    }
}
