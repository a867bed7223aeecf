/*
 * Checks that AppSettingsManager properties read back what was set, and that a stored string of
 * the wrong kind reads as the property's default. It also checks that StoreAppData creates its
 * Config and Log folders under the local folder, and that BindableBase.SetProperty raises
 * PropertyChanged only when the value changes.
 */
using Common.Common;
using Common.Utils;
using System.Collections.Generic;
using System.IO;
using Windows.Storage;
using Xunit;

namespace Common.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreKeptAndUnreadableValuesReadAsDefaults()
        {
            AppSettingsManager.IsRateShowed = true;
            AppSettingsManager.IsRateBtnClicked = false;
            AppSettingsManager.IsNotShowReport = true;
            AppSettingsManager.AppLanguage = "fr-FR";
            Assert.Equal(new object[] { true, false, true, "fr-FR" }, new object[] {
                AppSettingsManager.IsRateShowed, AppSettingsManager.IsRateBtnClicked,
                AppSettingsManager.IsNotShowReport, AppSettingsManager.AppLanguage });

            uint launches = AppSettingsManager.LaunchTimes;
            // Stored as raw strings through AppDataManager, which the typed properties can't
            // parse, so they read as false and 0.
            AppDataManager.SetData("IsRateShowed", "maybe");
            AppDataManager.SetData("LaunchTimes", "many");
            Assert.False(AppSettingsManager.IsRateShowed);
            Assert.Equal(0u, AppSettingsManager.LaunchTimes);
            // Restores the count, which lives on in settings.json, so the launch count keeps
            // growing for LaunchTests.
            AppSettingsManager.LaunchTimes = launches;
        }

        [Fact]
        public void ConfigAndLogFoldersAreMadeInLocalFolder()
        {
            string local = ApplicationData.Current.LocalFolder.Path;
            // Removed first so the properties must create the folders rather than find them from
            // an earlier run.
            foreach (string name in new[] { "Config", "Log" })
            {
                if (Directory.Exists(Path.Combine(local, name)))
                {
                    Directory.Delete(Path.Combine(local, name), true);
                }
            }

            string config = StoreAppData.ConfigFolder;
            string log = StoreAppData.LogFolder;

            Assert.Equal(Path.Combine(local, "Config"), config);
            Assert.Equal(Path.Combine(local, "Log"), log);
            Assert.True(Directory.Exists(config) && Directory.Exists(log));
        }

        private class Model : BindableBase
        {
            private string name;

            public string Name
            {
                get => name;
                set => SetProperty(ref name, value);
            }
        }

        [Fact]
        public void BindableBaseRaisesOnlyOnRealChange()
        {
            var model = new Model();
            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            model.Name = "a";
            // Setting the same value again raises nothing, so one name is expected.
            model.Name = "a";

            Assert.Equal(new[] { "Name" }, raised);
        }
    }
}
