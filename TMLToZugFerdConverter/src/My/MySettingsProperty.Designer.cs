namespace TMLToZugFerdConverter.My
{
    [global::Microsoft.VisualBasic.HideModuleName(), global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.CompilerGenerated()]
    internal static class MySettingsProperty
    {

        [global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static global::TMLToZugFerdConverter.My.MySettings Settings
        {
            get
            {
                return global::TMLToZugFerdConverter.My.MySettings.Default;
            }
        }
    }
}
