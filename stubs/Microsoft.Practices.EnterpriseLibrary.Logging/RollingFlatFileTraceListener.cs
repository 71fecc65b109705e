// Stand-in for Enterprise Library Logging's rolling flat file listener, written from the
// program's callers (the RollingFlatFile listener of the program's log settings: roll size,
// interval and archive count): a flat file that, before an entry would be written past its size
// limit or its interval, is renamed to an archive stamped with the time and started afresh,
// keeping at most the given number of archives.
using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollInterval
    {
        None,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        Midnight
    }

    public enum RollFileExistsBehavior
    {
        Overwrite,
        Increment
    }

    public class RollingFlatFileTraceListener : FlatFileTraceListener
    {
        private DateTime? _nextRoll;

        public RollingFlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter,
            int rollSizeKB, string timeStampPattern, RollFileExistsBehavior rollFileExistsBehavior, RollInterval rollInterval, int maxArchivedFiles)
            : base(fileName, header, footer, formatter)
        {
            RollSizeKB = rollSizeKB;
            TimeStampPattern = string.IsNullOrEmpty(timeStampPattern) ? "yyyy-MM-dd" : timeStampPattern;
            RollFileExistsBehavior = rollFileExistsBehavior;
            RollInterval = rollInterval;
            MaxArchivedFiles = maxArchivedFiles;
        }

        public int RollSizeKB { get; }

        public string TimeStampPattern { get; }

        public RollFileExistsBehavior RollFileExistsBehavior { get; }

        public RollInterval RollInterval { get; }

        public int MaxArchivedFiles { get; }

        protected override void BeforeWrite()
        {
            var file = new FileInfo(FileName);
            if (!file.Exists || file.Length == 0)
            {
                _nextRoll = null;
                return;
            }
            if (_nextRoll == null) _nextRoll = NextRoll(file.CreationTime);
            bool bySize = RollSizeKB > 0 && file.Length >= RollSizeKB * 1024L;
            bool byTime = _nextRoll.HasValue && DateTime.Now >= _nextRoll.Value;
            if (!bySize && !byTime) return;

            Flush();
            CloseFile();
            string archive = ArchiveName();
            File.Move(FileName, archive);
            _nextRoll = NextRoll(DateTime.Now);
            PurgeArchives();
        }

        private DateTime? NextRoll(DateTime from)
        {
            switch (RollInterval)
            {
                case RollInterval.Minute: return from.AddMinutes(1);
                case RollInterval.Hour: return from.AddHours(1);
                case RollInterval.Day: return from.AddDays(1);
                case RollInterval.Week: return from.AddDays(7);
                case RollInterval.Month: return from.AddMonths(1);
                case RollInterval.Year: return from.AddYears(1);
                case RollInterval.Midnight: return from.Date.AddDays(1);
                default: return null;
            }
        }

        private string Stem => Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName));

        private string ArchiveName()
        {
            string extension = Path.GetExtension(FileName);
            string name = Stem + "." + DateTime.Now.ToString(TimeStampPattern);
            if (RollFileExistsBehavior == RollFileExistsBehavior.Overwrite)
            {
                if (File.Exists(name + extension)) File.Delete(name + extension);
                return name + extension;
            }
            string prefix = Path.GetFileName(name) + ".";
            int n = Archives()
                .Select(f => Path.GetFileNameWithoutExtension(f.Name))
                .Where(f => f.StartsWith(prefix, StringComparison.Ordinal))
                .Select(f => { int k; return int.TryParse(f.Substring(prefix.Length), out k) ? k : 0; })
                .DefaultIfEmpty(0).Max() + 1;
            return name + "." + n + extension;
        }

        private void PurgeArchives()
        {
            if (MaxArchivedFiles <= 0) return;
            // Newest first: by time written, then, for archives of one second, by their number.
            var surplus = Archives()
                .OrderByDescending(f => f.LastWriteTimeUtc.Ticks / TimeSpan.TicksPerSecond)
                .ThenByDescending(f => f.Name.Length)
                .ThenByDescending(f => f.Name, StringComparer.Ordinal)
                .Skip(MaxArchivedFiles);
            foreach (var old in surplus) old.Delete();
        }

        private FileInfo[] Archives()
        {
            string pattern = Path.GetFileNameWithoutExtension(FileName) + ".*" + Path.GetExtension(FileName);
            return new DirectoryInfo(Path.GetDirectoryName(FileName)).GetFiles(pattern)
                .Where(f => !string.Equals(f.FullName, FileName, StringComparison.Ordinal))
                .ToArray();
        }
    }
}
