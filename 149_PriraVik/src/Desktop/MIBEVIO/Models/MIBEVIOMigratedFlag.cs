/*
 * Stores one yes/no migration flag as text in a fixed file under ProgramData, read and written
 * through a single static property so every caller shares the same on-disk state. Both accessors
 * swallow every exception, so a missing file, a failed read or a failed write is never reported to
 * the caller.
 */
using System;
using System.IO;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    public static class MIBEVIOMigratedFlag
    {
        private const string MIBEVIOPath = @"C:\ProgramData\PriraVik Customer Tools\MIBEVIOMigrated.txt";

        public static bool Migrated
        {
            get
            {
                try
                {
                    if (File.Exists(MIBEVIOPath))
                    {
                        var text = File.ReadAllText(MIBEVIOPath);
                        // The match ignores case and looks for a substring, so text holding both
                        // words returns true; bool.ToString() writes "True", which becomes "TRUE"
                        // here.
                        if (text.ToUpper().Contains("TRUE"))
                        {
                            return true;
                        }
                        if (text.ToUpper().Contains("FALSE"))
                        {
                            return false;
                        }
                        return false;
                    }
                }
                catch (Exception)
                {
                }

                // Reached when the file is absent or reading throws.
                return false;
            }
            set
            {
                try
                {
                    if (File.Exists(MIBEVIOPath))
                    {
                        File.Delete(MIBEVIOPath);
                    }

                    // Writes "True" or "False", which the getter matches after upper-casing.
                    File.WriteAllText(MIBEVIOPath, value.ToString());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
