using System;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// The four-part version of a module, a package or the shell, as "Major.Minor.Build.Revision".
    /// Versions compare part by part.
    /// </summary>
    [Serializable]
    public class ModuleVersion : IComparable<ModuleVersion>, IComparable
    {
        public ModuleVersion()
        {
        }

        public ModuleVersion(int major, int minor, int build, int revision)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        /// <summary>
        /// Reads "1.2.3.4"; missing or unreadable parts are 0.
        /// </summary>
        public ModuleVersion(string version)
        {
            string[] parts = (version ?? "").Trim().Split('.');
            Major = Part(parts, 0);
            Minor = Part(parts, 1);
            Build = Part(parts, 2);
            Revision = Part(parts, 3);
        }

        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public int Revision { get; set; }

        /// <summary>
        /// The version as text, "Major.Minor.Build.Revision" (the install wizards, 018 and 085,
        /// compare EULA versions by it).
        /// </summary>
        public string TextValue
        {
            get { return ToString(); }
        }

        private static int Part(string[] parts, int index)
        {
            int value;
            return parts.Length > index && int.TryParse(parts[index], out value) ? value : 0;
        }

        public int CompareTo(ModuleVersion other)
        {
            if (other == null) return 1;
            int c = Major.CompareTo(other.Major);
            if (c == 0) c = Minor.CompareTo(other.Minor);
            if (c == 0) c = Build.CompareTo(other.Build);
            if (c == 0) c = Revision.CompareTo(other.Revision);
            return c;
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as ModuleVersion);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ModuleVersion;
            return other != null && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + Build + "." + Revision;
        }

        private static int Compare(ModuleVersion a, ModuleVersion b)
        {
            if (ReferenceEquals(a, b)) return 0;
            if (ReferenceEquals(a, null)) return -1;
            return a.CompareTo(b);
        }

        public static bool operator ==(ModuleVersion a, ModuleVersion b) { return Compare(a, b) == 0; }
        public static bool operator !=(ModuleVersion a, ModuleVersion b) { return Compare(a, b) != 0; }
        public static bool operator <(ModuleVersion a, ModuleVersion b) { return Compare(a, b) < 0; }
        public static bool operator >(ModuleVersion a, ModuleVersion b) { return Compare(a, b) > 0; }
        public static bool operator <=(ModuleVersion a, ModuleVersion b) { return Compare(a, b) <= 0; }
        public static bool operator >=(ModuleVersion a, ModuleVersion b) { return Compare(a, b) >= 0; }
    }
}
