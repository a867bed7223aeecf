/*
 * Runs the per-launch bookkeeping: records the analytics and store IDs, makes sure first-launch
 * values exist, bumps the launch counter and reports it as an analytics event.
 */
namespace Common.Common
{
    public class AppManager
    {
        public static void LaunchAppEvents(string AppId, string GAID)
        {
            // GAID is set before GAManager is first touched below, because the tracker is built
            // from it only once, on that first use.
            if (!string.IsNullOrEmpty(GAID))
            {
                AppSettingsManager.GAID = GAID;
            }
            if (!string.IsNullOrEmpty(AppId))
            {
                AppInfoManager.AppId = AppId;
            }

            // Reading these getters stores the current version and date on the first launch.
            var origin_version = AppSettingsManager.OriginVersion;
            var install_date = AppSettingsManager.InstallDate;
            var last_version = AppSettingsManager.LastVersion;
            var uuid = AppInfoManager.AppUUID();

            AppSettingsManager.LaunchTimes += 1;

            // The count travels as the label, e.g. a stored count of 3 becomes 4 and is sent as
            // "4".
            GAManager.SendEvent("App", "Launch", AppSettingsManager.LaunchTimes.ToString(), 1);
        }
    }
}
