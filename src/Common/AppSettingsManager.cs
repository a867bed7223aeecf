/*
 * Exposes typed, persisted app settings on top of AppDataManager, each stored under the name of an
 * AppSettingsKeys member. Strings are kept as they are, while counters and flags are written as
 * text and parsed back, so a missing or unreadable entry reads as 0 or false. Some getters fill in
 * a default on their first read and store it, which fixes the value for later reads.
 */
using System;

namespace Common.Common
{
    /// <summary>
    /// Member names become the storage keys through ToString, so renaming a member leaves its
    /// stored value behind under the old key.
    /// </summary>
    enum AppSettingsKeys
    {
        OriginVersion,
        InstallDate,
        LastVersion,
        UUID,
        LaunchTimes,
        IsRateShowed,
        IAPFlag,
        IAPExpired,
        IsNotShowReport,
        AppLanguage,
        IsRateBtnClicked,
    }

    public class AppSettingsManager
    {
        /// <summary>
        /// Analytics tracking ID, held in memory only; GAManager reads it and LaunchAppEvents sets
        /// it.
        /// </summary>
        static public string GAID { get; set; }

        static public string OriginVersion
        {
            get
            {
                // On first read the current app version is saved, so after later upgrades this
                // still holds the version that ran first.
                if (AppDataManager.GetData(AppSettingsKeys.OriginVersion.ToString()) == null)
                {
                    string appVersion = AppInfoManager.AppVersion();
                    AppDataManager.SetData(AppSettingsKeys.OriginVersion.ToString(), appVersion);
                }
                return AppDataManager.GetData(AppSettingsKeys.OriginVersion.ToString())?.ToString();
            }
        }

        static public string InstallDate
        {
            get
            {
                if (AppDataManager.GetData(AppSettingsKeys.InstallDate.ToString()) == null)
                {
                    // Local time in year-month-day form, taken at the first read of this property.
                    string installDate = DateTime.Now.ToString("yyyy-MM-dd");
                    AppDataManager.SetData(AppSettingsKeys.InstallDate.ToString(), installDate);
                }
                return AppDataManager.GetData(AppSettingsKeys.InstallDate.ToString())?.ToString();
            }
        }

        static public string LastVersion
        {
            get
            {
                // Filled with the current version on first read; afterwards it changes only
                // through the setter.
                if (AppDataManager.GetData(AppSettingsKeys.LastVersion.ToString()) == null)
                {
                    string appVersion = AppInfoManager.AppVersion();
                    AppDataManager.SetData(AppSettingsKeys.LastVersion.ToString(), appVersion);
                }
                return AppDataManager.GetData(AppSettingsKeys.LastVersion.ToString())?.ToString();
            }
            set => AppDataManager.SetData(AppSettingsKeys.LastVersion.ToString(), value);
        }

        static public string UUID
        {
            // Null until AppInfoManager.AppUUID creates and saves one.
            get => AppDataManager.GetData(AppSettingsKeys.UUID.ToString())?.ToString();
            set => AppDataManager.SetData(AppSettingsKeys.UUID.ToString(), value);
        }

        static public uint LaunchTimes
        {
            get
            {
                // TryParse leaves 0 when the key is missing or the text is not a number, e.g. null
                // gives 0 and "7" gives 7.
                uint.TryParse(AppDataManager.GetData(AppSettingsKeys.LaunchTimes.ToString())?.ToString(), out uint Result);
                return Result;
            }
            set => AppDataManager.SetData(AppSettingsKeys.LaunchTimes.ToString(), value.ToString());
        }

        static public bool IsRateShowed
        {
            get
            {
                // Stored as bool.ToString text ("True" or "False"); anything missing or
                // unparseable reads as false.
                bool.TryParse(AppDataManager.GetData(AppSettingsKeys.IsRateShowed.ToString())?.ToString(), out bool Result);
                return Result;
            }
            set => AppDataManager.SetData(AppSettingsKeys.IsRateShowed.ToString(), value.ToString());
        }

        static public bool IsRateBtnClicked
        {
            get
            {
                bool.TryParse(AppDataManager.GetData(AppSettingsKeys.IsRateBtnClicked.ToString())?.ToString(), out bool Result);
                return Result;
            }
            set => AppDataManager.SetData(AppSettingsKeys.IsRateBtnClicked.ToString(), value.ToString());
        }

        static public bool IsNotShowReport
        {
            get
            {
                bool.TryParse(AppDataManager.GetData(AppSettingsKeys.IsNotShowReport.ToString())?.ToString(), out bool Result);
                return Result;
            }
            set => AppDataManager.SetData(AppSettingsKeys.IsNotShowReport.ToString(), value.ToString());
        }

        static public string AppLanguage
        {
            get => AppDataManager.GetData(AppSettingsKeys.AppLanguage.ToString())?.ToString();
            set => AppDataManager.SetData(AppSettingsKeys.AppLanguage.ToString(), value);
        }
    }
}
