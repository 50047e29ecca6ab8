/*
 * Exposes one shared settings object: the static field builds it once, wraps it with
 * ApplicationSettingsBase.Synchronized for thread-safe access, and Default returns that wrapper.
 */
namespace ChartMaster.Properties;
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
{
    public static Settings Default => defaultInstance;
    /// <summary>
    /// Set during type initialization, so every read of Default returns this same instance.
    /// </summary>
    private static global::ChartMaster.Properties.Settings defaultInstance = (global::ChartMaster.Properties.Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized((global::System.Configuration.SettingsBase)new global::ChartMaster.Properties.Settings());
}
