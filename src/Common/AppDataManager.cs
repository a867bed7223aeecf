/*
 * Stores and reads settings in the app's local settings container by key; other managers route all
 * persisted values through SetData and GetData.
 */
using Windows.Storage;

namespace Common.Common
{
    internal class AppDataManager
    {
        private static ApplicationDataContainer appData = ApplicationData.Current.LocalSettings;

        public static void SetData(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            appData.Values[key] = value;
        }

        public static object GetData(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            // A missing key gives null, the same as an empty key, so callers treat null as "not
            // stored yet".
            if (!appData.Values.ContainsKey(key))
            {
                return null;
            }

            return appData.Values[key];
        }
    }
}
