// Stand-in for the Windows Runtime's Windows.Storage, which Linux lacks: the app's local settings,
// kept in one JSON file so that the next launch reads what this one saved, and its local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace Windows.Storage
{
    public class ApplicationData
    {
        // <LocalApplicationData>/<entry assembly name>; set before Current, which reads it.
        private static readonly string appFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            Assembly.GetEntryAssembly().GetName().Name);

        public static ApplicationData Current { get; } = new ApplicationData();

        public ApplicationDataContainer LocalSettings { get; } =
            new ApplicationDataContainer(Path.Combine(appFolder, "settings.json"));

        public StorageFolder LocalFolder { get; } =
            new StorageFolder(Directory.CreateDirectory(Path.Combine(appFolder, "LocalState")).FullName);
    }

    public class StorageFolder
    {
        internal StorageFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class ApplicationDataContainer
    {
        internal ApplicationDataContainer(string file)
        {
            Values = new ApplicationDataContainerSettings(file);
        }

        public ApplicationDataContainerSettings Values { get; }
    }

    public class ApplicationDataContainerSettings
    {
        private readonly string file;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal ApplicationDataContainerSettings(string file)
        {
            this.file = file;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (File.Exists(file))
            {
                // Values read back from the file are JsonElement objects in this stub, not the
                // types first stored; Windows gives back the stored type.
                values = JsonSerializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(file));
            }
        }

        public bool ContainsKey(string key)
        {
            lock (values)
            {
                return values.ContainsKey(key);
            }
        }

        public object this[string key]
        {
            get
            {
                lock (values)
                {
                    // In this stub, a key never set throws KeyNotFoundException; on Windows,
                    // Values returns null for a missing key.
                    return values[key];
                }
            }
            set
            {
                lock (values)
                {
                    values[key] = value;
                    File.WriteAllText(file, JsonSerializer.Serialize(values));
                }
            }
        }
    }
}
