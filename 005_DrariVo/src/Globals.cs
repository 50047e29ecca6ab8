using System.Reflection;
using System.Resources;

namespace DrariVo
{
    /// <summary>
    /// The program's settings as the screens read them.
    /// </summary>
    internal static class Globals
    {
        /// <summary>The vendor named in the licence information; empty while unregistered.</summary>
        internal static string VendorName = "";

        /// <summary>
        /// The language resources by language name ("English", "Hindi", "Gujarati"): the resource
        /// Resources/&lt;language&gt;.resx, or the English one where the language has none.
        /// </summary>
        internal static ResourceManager GetResourceManager(string language)
        {
            Assembly assembly = typeof(Globals).Assembly;
            string baseName = "DrariVo.Resources." + language;
            if (assembly.GetManifestResourceInfo(baseName + ".resources") == null)
                baseName = "DrariVo.Resources.English";
            return new ResourceManager(baseName, assembly);
        }
    }
}
