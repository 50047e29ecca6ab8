using System;
using System.Diagnostics;
using System.Linq;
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

        /// <summary>A child screen closed itself (SharedState.abz).</summary>
        internal static bool ChildClosed { get => SharedState.abz; set => SharedState.abz = value; }

        /// <summary>Result of the registration job (SharedState.aet).</summary>
        internal static string ProcessStatus { get => SharedState.aet; set => SharedState.aet = value; }

        /// <summary>The arguments the program was started with.</summary>
        internal static string CommandArgs => string.Join(" ", Environment.GetCommandLineArgs().Skip(1));

        /// <summary>Writes the registration record (SharedState.afr).</summary>
        internal static void WriteLicenseInfo(string record) => SharedState.afr(record);

        /// <summary>Starts the program at path with arguments, waiting for it to end when wait is set.</summary>
        internal static void RunProgram(string path, string arguments, bool wait)
        {
            Process process = Process.Start(path, arguments);
            if (wait)
                process.WaitForExit();
        }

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
