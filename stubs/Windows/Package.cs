// Stand-in for the Windows Runtime's Windows.ApplicationModel.Package, which Linux lacks: the
// package identity is read from AppxManifest.xml in the program's folder.
using System;
using System.IO;
using System.Xml.Linq;

namespace Windows.ApplicationModel
{
    public class Package
    {
        // Read once, as the identity can't change while the program runs; a missing manifest throws
        // on every read.
        private static readonly Lazy<Package> current = new Lazy<Package>(Load);

        public static Package Current => current.Value;

        private static Package Load()
        {
            string manifest = Path.Combine(AppContext.BaseDirectory, "AppxManifest.xml");
            if (!File.Exists(manifest))
            {
                // As Windows does for a process that has no package identity.
                throw new InvalidOperationException("The process has no package identity.");
            }
            XElement root = XDocument.Load(manifest).Root;
            XNamespace ns = root.Name.Namespace;
            var version = Version.Parse(root.Element(ns + "Identity").Attribute("Version").Value);
            return new Package
            {
                DisplayName = root.Element(ns + "Properties").Element(ns + "DisplayName").Value,
                Id = new PackageId
                {
                    Version = new PackageVersion
                    {
                        Major = (ushort)version.Major,
                        Minor = (ushort)version.Minor,
                        Build = (ushort)version.Build,
                    },
                },
            };
        }

        public string DisplayName { get; private set; }

        public PackageId Id { get; private set; }
    }

    public class PackageId
    {
        public PackageVersion Version { get; internal set; }
    }

    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
    }
}
