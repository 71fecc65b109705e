// Embeds files into a copy of the installer package, one cabinet
// each, as MassInstallerPopupViewModel.BuildMSI calls it. Cabinets are made by Windows' makecab,
// and the package is changed through msi.dll (both part of Windows).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PriraVik.Desktop.MassInstaller.Models
{
    public class updateMSI
    {
        private IntPtr _database = IntPtr.Zero;
        private int _lastSequence;

        /// <summary>
        /// Packs the files (names in folder path) into one cabinet in that folder; returns the
        /// cabinet's file name, which is also its stream name in the package.
        /// </summary>
        public string createCabinetFileForMSI(string path, List<string> files)
        {
            string cabinet = Path.GetFileNameWithoutExtension(files[0]) + "_" + DateTime.Now.ToString("HHmmssfff") + ".cab";
            var directives = new StringBuilder();
            directives.AppendLine(".Set CabinetNameTemplate=" + cabinet);
            directives.AppendLine(".Set DiskDirectoryTemplate=\"" + path.TrimEnd('\\') + "\"");
            directives.AppendLine(".Set Cabinet=on");
            directives.AppendLine(".Set Compress=on");
            foreach (string file in files)
            {
                directives.AppendLine("\"" + Path.Combine(path, file) + "\" \"" + file + "\"");
            }
            string directiveFile = Path.Combine(path, cabinet + ".ddf");
            File.WriteAllText(directiveFile, directives.ToString());
            try
            {
                using (Process makecab = Process.Start(new ProcessStartInfo("makecab.exe", "/F \"" + directiveFile + "\"") { UseShellExecute = false, CreateNoWindow = true, WorkingDirectory = path }))
                {
                    makecab.WaitForExit();
                    if (makecab.ExitCode != 0 || !File.Exists(Path.Combine(path, cabinet)))
                        throw new Exception("Unable to create cabinet " + cabinet + ".");
                }
            }
            finally
            {
                File.Delete(directiveFile);
            }
            return cabinet;
        }

        /// <summary>
        /// Adds the cabinet to the package (msiFileName in folder path) as a new media entry and an
        /// embedded stream; returns the new media's disk ID. lastSequence -1 puts the new media one
        /// file after the package's last.
        /// </summary>
        public int insertCabFileAsNewMediaInMSI(string path, string cabinet, string msiFileName, int lastSequence)
        {
            if (_database == IntPtr.Zero) _database = MsiNative.Open(Path.Combine(path, msiFileName));

            int diskId = 0, sequence = 0;
            IntPtr view, record;
            MsiNative.Check(MsiNative.MsiDatabaseOpenView(_database, "SELECT `DiskId`, `LastSequence` FROM `Media`", out view), "Reading Media");
            try
            {
                MsiNative.Check(MsiNative.MsiViewExecute(view, IntPtr.Zero), "Reading Media");
                while (MsiNative.MsiViewFetch(view, out record) == 0)
                {
                    diskId = Math.Max(diskId, MsiNative.MsiRecordGetInteger(record, 1));
                    sequence = Math.Max(sequence, MsiNative.MsiRecordGetInteger(record, 2));
                    MsiNative.MsiCloseHandle(record);
                }
            }
            finally
            {
                MsiNative.MsiCloseHandle(view);
            }

            diskId++;
            _lastSequence = lastSequence == -1 ? sequence + 1 : lastSequence;
            MsiNative.Execute(_database, "INSERT INTO `Media` (`DiskId`, `LastSequence`, `Cabinet`) VALUES (?, ?, ?)", diskId, _lastSequence, "#" + cabinet);
            MsiNative.Execute(_database, "INSERT INTO `_Streams` (`Name`, `Data`) VALUES (?, ?)", cabinet, new MsiNative.StreamFile { Path = Path.Combine(path, cabinet) });
            return diskId;
        }

        /// <summary>
        /// Points the package's file entry at the last inserted media: its sequence and its new size.
        /// </summary>
        public void PointAPreviouslyConfiguredComponentsFileToBeFetchedFromAnotherCabinet(string fileKey, string fileName, string fileSize, int mediaId)
        {
            MsiNative.Execute(_database, "UPDATE `File` SET `FileName` = ?, `FileSize` = ?, `Sequence` = ? WHERE `File` = ?", fileName, int.Parse(fileSize), _lastSequence, fileKey);
        }

        /// <summary>
        /// Saves the package and releases it.
        /// </summary>
        public void Close()
        {
            if (_database == IntPtr.Zero) return;
            try
            {
                MsiNative.Check(MsiNative.MsiDatabaseCommit(_database), "Saving the installer");
            }
            finally
            {
                MsiNative.MsiCloseHandle(_database);
                _database = IntPtr.Zero;
            }
        }
    }
}
