// Stand-in for the Windows Runtime's Windows.Services.Store, which Linux lacks: the Store's
// rate-and-review dialog (request 16) becomes a question on the console.
using Common.Common;
using System;
using System.Threading.Tasks;

namespace Windows.Services.Store
{
    public class StoreContext : IInitializeWithWindow
    {
        public static StoreContext GetDefault()
        {
            return new StoreContext();
        }

        // The console question has no window to belong to, so the handle is not kept.
        public void InitializeWithWindow(IntPtr hwnd)
        {
        }
    }

    public class StoreSendRequestResult
    {
        public string Response { get; internal set; }

        public Exception ExtendedError { get; internal set; }
    }

    public static class StoreRequestHelper
    {
        public static Task<StoreSendRequestResult> SendRequestAsync(StoreContext context, uint requestKind, string parametersAsJson)
        {
            Console.Write("Would you like to rate this app in the Store? (y/n) ");
            string answer = Console.ReadLine()?.Trim().ToLowerInvariant();
            string status = answer == "y" || answer == "yes" ? "success" : "aborted";
            return Task.FromResult(new StoreSendRequestResult { Response = $"{{\"status\":\"{status}\"}}" });
        }
    }
}
