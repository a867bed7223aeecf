/*
 * Opens the default mail client with a support message addressed to the given recipient.
 */
using Common.Common;
using System.Diagnostics;

namespace Common.Utils
{
    public class CommonUtils
    {
        public static void MailToFeedback(string to)
        {
            if (string.IsNullOrEmpty(to))
            {
                return;
            }
            string appName = AppInfoManager.AppName();
            string appVersion = AppInfoManager.AppVersion();
            // The subject comes out as, e.g., "[App] [1.2.3] Support", built from the name and
            // version lookups.
            string subject = $"subject=[{appName}] [{appVersion}] Support";            
            string parameter = $"mailto:{to}?{subject}";
            // UseShellExecute lets the shell hand the mailto URI to the registered mail handler.
            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                CreateNoWindow = true,
                FileName = parameter
            });
        }
    }
}
