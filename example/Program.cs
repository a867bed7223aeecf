using Common.Common;
using Common.Utils;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Example
{
    /// <summary>
    /// Does an app's part: Example PRODUCT_ID GA_TRACKING_ID FEEDBACK_ADDRESS.
    /// </summary>
    class Program
    {
        static async Task Main(string[] args)
        {
            AppManager.LaunchAppEvents(args[0], args[1]);
            Console.WriteLine($"Launch times:   {AppSettingsManager.LaunchTimes}");
            Console.WriteLine($"Origin version: {AppSettingsManager.OriginVersion}");
            Console.WriteLine($"Install date:   {AppSettingsManager.InstallDate}");
            Console.WriteLine($"Last version:   {AppSettingsManager.LastVersion}");
            Console.WriteLine($"UUID:           {AppSettingsManager.UUID}");
            Console.WriteLine($"Config folder:  {StoreAppData.ConfigFolder}");
            Console.WriteLine($"Log folder:     {StoreAppData.LogFolder}");

            bool rated = await MSStoreRateManager.ShowMSRatingReviewDialog();
            Console.WriteLine($"Rating dialog:  {rated}");
            if (!rated)
            {
                Console.WriteLine($"Review page:    {await MSStoreRateManager.PromptUserToRateAppOnMSStore()}");
            }

            try
            {
                CommonUtils.MailToFeedback(args[2]);
            }
            catch (Win32Exception e)
            {
                // The desktop has no opener, such as xdg-open, for the mailto URI.
                Console.WriteLine($"Feedback mail:  {e.Message}");
            }

            // The launch event is sent in the background; staying open lets it go out.
            Console.WriteLine("Press Enter to exit.");
            Console.ReadLine();
        }
    }
}
