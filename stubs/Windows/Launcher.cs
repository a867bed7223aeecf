// Stand-in for the Windows Runtime's Windows.System.Launcher, which Linux lacks: the URI goes to the
// desktop's opener (xdg-open here), as CommonUtils.MailToFeedback hands on its mailto URI.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Windows.System
{
    public static class Launcher
    {
        public static Task<bool> LaunchUriAsync(Uri uri)
        {
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    FileName = uri.ToString()
                });
                return Task.FromResult(true);
            }
            catch (Win32Exception)
            {
                return Task.FromResult(false);
            }
        }
    }
}
