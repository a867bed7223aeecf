/*
 * Reports the app's display name and version, preferring the package identity and falling back to
 * the entry assembly when reading the package throws, and hands out a persisted per-install GUID.
 */
using Windows.ApplicationModel;

namespace Common.Common
{
    class AppInfoManager
    {
        /// <summary>
        /// Store product ID, set by LaunchAppEvents when one is given; it is kept only in memory,
        /// so it is null until that call.
        /// </summary>
        static public string AppId { get; set; }

        public static string AppName()
        {
            try
            {
                string DisplayName = Package.Current.DisplayName;
                if (!string.IsNullOrEmpty(DisplayName))
                {
                    return DisplayName;
                }
                // A packaged app with an empty display name gets an empty string, not the assembly
                // name.
                return "";
            }
            catch (System.Exception)
            {
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            }
        }

        public static string AppVersion()
        {
            try
            {
                var ver = Package.Current.Id.Version;
                return string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
            }
            catch (System.Exception)
            {
                var ver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                return string.Format("{0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
            }
        }

        public static string AppUUID()
        {
            if (string.IsNullOrEmpty(AppSettingsManager.UUID))
            {
                // Created once and saved, so later calls and later launches return the same GUID.
                AppSettingsManager.UUID = System.Guid.NewGuid().ToString();
            }
            return AppSettingsManager.UUID;
        }
    }
}
