/*
 * Returns the paths of the Config and Log folders under the app's local data folder, checking for
 * each on every access and creating it when missing.
 */
using System.IO;
using Windows.Storage;

namespace Common.Utils
{
    public class StoreAppData
    {
        public static string ConfigFolder
        {
            get
            {
                var configPath = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Config");
                try
                {
                    if (!Directory.Exists(configPath))
                    {
                        Directory.CreateDirectory(configPath);
                    }
                    return configPath;
                }
                catch
                {
                }
                // If checking or creating the folder throws, the root local folder is returned, so
                // callers may get a path without the Config subfolder.
                return ApplicationData.Current.LocalFolder.Path;
            }
        }

        public static string LogFolder
        {
            get
            {
                var logPath = Path.Combine(ApplicationData.Current.LocalFolder.Path, "Log");
                try
                {
                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                    return logPath;
                }
                catch
                {
                }
                // Same fallback as ConfigFolder: a failure yields the local folder root, so log
                // and config files can then end up in one directory.
                return ApplicationData.Current.LocalFolder.Path;
            }
        }
    }
}
