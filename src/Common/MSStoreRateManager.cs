/*
 * Asks the Microsoft Store to let the user rate the app, either through the in-app rating dialog
 * or by opening the store's review page for the configured product ID.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Services.Store;
using Windows.System;

namespace Common.Common
{
    /// <summary>
    /// COM interface that ties a Store context to a window handle, which a desktop process needs
    /// before the Store can show UI.
    /// </summary>
    [ComImport]
    [Guid("3E68D4BD-7135-4D10-8018-9FB6D9F33FA1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInitializeWithWindow
    {
        void InitializeWithWindow(IntPtr hwnd);
    }

    public class MSStoreRateManager
    {
        public static async Task<bool> ShowMSRatingReviewDialog()
        {
            var _storeContext = StoreContext.GetDefault();
            // Casting through object makes the runtime query the Store context for this COM
            // interface.
            IInitializeWithWindow initWindow = (IInitializeWithWindow)(object)_storeContext;
            // Uses the process's main window as the owner of the dialog; it must be set before the
            // request is sent.
            initWindow.InitializeWithWindow(Process.GetCurrentProcess().MainWindowHandle);
            var result = await StoreRequestHelper.SendRequestAsync(_storeContext, 16, string.Empty);
            // Success needs no extended error and a JSON reply whose status field is "success"; a
            // reply that is not valid JSON throws from Parse instead of returning false.
            if (result.ExtendedError == null)
            {
                JObject resobj = JObject.Parse(result.Response);
                JToken status = resobj.SelectToken("status");
                if (status != null && status.ToString() == "success")
                {
                    return true;
                }
            }
            return false;
        }

        public static async Task<bool> PromptUserToRateAppOnMSStore()
        {
            if(string.IsNullOrEmpty(AppInfoManager.AppId))
            {
                // 未设置 ProductId 返回失败
                return false;
            }
            // Returns whether the store URI was launched, not whether a review was written.
            return await Launcher.LaunchUriAsync(new Uri(string.Format("ms-windows-store://review/?ProductId={0}", AppInfoManager.AppId)));
        }
    }
}
