/*
 * Stores the time of the last automatic update and a delay count in one text file at
 * Paths.LastAutoUpdate, written as "time~~||~~count". Every read parses the file again, and every
 * write deletes and rewrites it, so each property setter reads the other field back before
 * writing. A missing or unreadable file gives the fixed fallback date with a count of 42.
 * UpdateData carries the pair and can be set only through its constructor.
 */
using System;
using System.IO;

namespace PriraVik.Client.Infrastructure.Services
{
    [Serializable]
    public class UpdateData
    {

        public DateTime Time { get; private set; }
        public int Count { get; private set; }
        public UpdateData(DateTime d, int c)
        {
            Count = c;
            Time = d;
        }


    }
    public class UpdateTimeStatus : IUpdateTimeStatus
    {
        string file = Paths.LastAutoUpdate;
        string spliter = "~~||~~";
        /// <summary>
        /// Serves as the fallback date for failed reads and as the value written by
        /// ForceUpdateWithoutDialog.
        /// </summary>
        DateTime err = new DateTime(2012, 1, 1);

        public void SetFlag(DateTime d, int count)
        {
            if (File.Exists(file))
                File.Delete(file);
            // The date is written with the current culture's format and read back the same way, so
            // a culture change between write and read can make parsing fail.
            string toWrite = d.ToString() + spliter + count.ToString();
            File.WriteAllText(file, toWrite);
            FileIOSecurity.AdjustReadWriteFile(file);
        }

        public void ForceUpdateWithDialog()
        {
            UpdateData data = GetFlags();

            // A stored count of 2 becomes 3, and the time is set eight days before now.
            int count = data.Count + 1;
            SetFlag(DateTime.Now.AddDays(-8), count);
        }

        public void ForceUpdateWithoutDialog()
        {
            UpdateData data = GetFlags();
            SetFlag(err, 42);
        }

        public UpdateData GetFlags()
        {

            DateTime d = err;
            int count = 1;
            if (File.Exists(file))
            {
                try
                {
                    string s = File.ReadAllText(file);

                    // A file without the separator returns the fallback date with a count of 1.
                    if (s.Contains("~~||~~"))
                    {
                        // Because empty entries are removed, "~~||~~5" splits to ["5"]. That "5"
                        // is then read as the date, so parsing fails and the count stays 1.
                        string[] split = s.Split(new string[] { spliter }, StringSplitOptions.RemoveEmptyEntries);

                        if (split.Length > 0)
                        {
                            s = split[0];
                            // On a failed parse, TryParse sets d to DateTime.MinValue instead of
                            // keeping the fallback date.
                            DateTime.TryParse(s, out d);
                        }
                        if (split.Length > 1)
                        {

                            int a = 0;
                            // An unparsable count becomes 0, because TryParse sets a to 0 when it
                            // fails.
                            int.TryParse(split[1], out a);
                            count = a;
                        }
                    }

                    return new UpdateData(d, count);
                }
                catch (Exception)
                {

                }
            }

            // This is reached only when the file is missing or reading it throws.
            return new UpdateData(err, 42);
        }


        public void SetFlag(DateTime d)
        {
            // Setting only the date resets the count to 1.
            SetFlag(d, 1);
        }


        public DateTime LastUpdate
        {
            get

            {
                var d = GetFlags();
                return d.Time;
            }

            set
            {
                var d = GetFlags();
                // Reads the file first so the stored count is written back unchanged.
                SetFlag(value, d.Count);
            }
        }

        public int DelayCount
        {
            get
            {
                var d = GetFlags();
                return d.Count;
            }
            set
            {
                var d = GetFlags();

                // Reads the file first so the stored time is kept unchanged.
                SetFlag(d.Time, value);
            }
        }



    }
}
