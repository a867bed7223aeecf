/*
 * Checks the calls that hand a URI to the desktop's opener. They use a shell script named
 * xdg-open, put first on PATH, that appends its first argument as a line to a record file. The
 * instance constructor deletes that file before each test, and WaitForOpened waits for it and
 * returns its lines, so each assertion sees exactly what was opened during that test.
 */
using Common.Common;
using Common.Utils;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The review page and the feedback mail go to the desktop's opener; a recording xdg-open put
    /// first on PATH catches what it is given.
    /// </summary>
    [UnsupportedOSPlatform("windows")]
    public class OpenerTests
    {
        private static readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private static readonly string record = Path.Combine(folder, "opened");

        static OpenerTests()
        {
            string opener = Path.Combine(folder, "xdg-open");
            File.WriteAllText(opener, $"#!/bin/sh\nprintf '%s\\n' \"$1\" >> '{record}'\n");
            File.SetUnixFileMode(opener, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", folder + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public OpenerTests()
        {
            File.Delete(record);
        }

        /// <summary>
        /// Waits up to about 10 s for the first call, then 200 ms more so that a second, unexpected
        /// call still lands in the lines compared.
        /// </summary>
        private static string[] WaitForOpened()
        {
            for (int i = 0; i < 100 && !File.Exists(record); i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(200);
            return File.ReadAllLines(record);
        }

        [Fact]
        public async Task ReviewPageOpensOnlyWithProductId()
        {
            AppInfoManager.AppId = null;
            // With no product id the call returns false and opens nothing, which the single
            // expected line later confirms.
            Assert.False(await MSStoreRateManager.PromptUserToRateAppOnMSStore());

            AppInfoManager.AppId = "9TEST";
            Assert.True(await MSStoreRateManager.PromptUserToRateAppOnMSStore());
            Assert.Equal(new[] { "ms-windows-store://review/?ProductId=9TEST" }, WaitForOpened());
        }

        [Fact]
        public void FeedbackMailOpensOnlyWithAddress()
        {
            CommonUtils.MailToFeedback("");
            CommonUtils.MailToFeedback("help@example.com");
            Assert.Equal(new[] { "mailto:help@example.com?subject=[Common Example] [1.2.3] Support" }, WaitForOpened());
        }

        [Fact]
        public async Task RatingDialogSucceedsOnlyOnYes()
        {
            Console.SetIn(new StringReader("y\n"));
            Assert.True(await MSStoreRateManager.ShowMSRatingReviewDialog());

            // An empty reader makes ReadLine give null, so the answer is neither y nor yes and the
            // request reports aborted.
            Console.SetIn(new StringReader(""));
            Assert.False(await MSStoreRateManager.ShowMSRatingReviewDialog());
        }
    }
}
