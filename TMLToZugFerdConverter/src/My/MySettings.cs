namespace TMLToZugFerdConverter.My
{
    /// <summary>
    /// The application settings that My.Settings reads; one synchronized instance.
    /// </summary>
    internal sealed partial class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static MySettings defaultInstance = (MySettings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings());

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
