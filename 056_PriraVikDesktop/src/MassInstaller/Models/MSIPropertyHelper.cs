// The Windows Installer database work that the installer builder
// (MassInstallerPopupViewModel.BuildMSI) does. It goes through Windows Installer's own library
// (msi.dll), which is part of Windows.
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Desktop.MassInstaller.Models
{
    /// <summary>
    /// The calls into msi.dll that the builder needs: open a package, run a query with parameters,
    /// read and write record fields, commit, close.
    /// </summary>
    internal static class MsiNative
    {
        public const int MSIDBOPEN_TRANSACT = 1;

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiOpenDatabase(string databasePath, IntPtr persist, out IntPtr database);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view);

        [DllImport("msi.dll")]
        public static extern uint MsiViewExecute(IntPtr view, IntPtr record);

        [DllImport("msi.dll")]
        public static extern uint MsiViewFetch(IntPtr view, out IntPtr record);

        [DllImport("msi.dll")]
        public static extern uint MsiDatabaseCommit(IntPtr database);

        [DllImport("msi.dll")]
        public static extern IntPtr MsiCreateRecord(uint fields);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiRecordSetString(IntPtr record, uint field, string value);

        [DllImport("msi.dll")]
        public static extern uint MsiRecordSetInteger(IntPtr record, uint field, int value);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        public static extern uint MsiRecordSetStream(IntPtr record, uint field, string filePath);

        [DllImport("msi.dll")]
        public static extern int MsiRecordGetInteger(IntPtr record, uint field);

        [DllImport("msi.dll")]
        public static extern uint MsiCloseHandle(IntPtr handle);

        public static void Check(uint result, string what)
        {
            if (result != 0) throw new Exception(what + " failed (Windows Installer error " + result + ").");
        }

        public static IntPtr Open(string msiPath)
        {
            IntPtr database;
            Check(MsiOpenDatabase(msiPath, new IntPtr(MSIDBOPEN_TRANSACT), out database), "Opening " + msiPath);
            return database;
        }

        /// <summary>
        /// Runs a query whose markers (?) take the given values, in order: strings, integers, or a
        /// file path wrapped in a StreamFile for a stream field.
        /// </summary>
        public static void Execute(IntPtr database, string query, params object[] values)
        {
            IntPtr view, record = MsiCreateRecord((uint)values.Length);
            try
            {
                for (uint i = 0; i < values.Length; i++)
                {
                    object value = values[i];
                    if (value is int) Check(MsiRecordSetInteger(record, i + 1, (int)value), query);
                    else if (value is StreamFile) Check(MsiRecordSetStream(record, i + 1, ((StreamFile)value).Path), query);
                    else Check(MsiRecordSetString(record, i + 1, (string)value), query);
                }
                Check(MsiDatabaseOpenView(database, query, out view), query);
                try
                {
                    Check(MsiViewExecute(view, record), query);
                }
                finally
                {
                    MsiCloseHandle(view);
                }
            }
            finally
            {
                MsiCloseHandle(record);
            }
        }

        public class StreamFile
        {
            public string Path;
        }
    }

    public static class MSIPropertyHelper
    {
        /// <summary>
        /// Sets one row of the package's Property table.
        /// </summary>
        public static void UpdateProperty(string property, string value, string msiPath)
        {
            IntPtr database = MsiNative.Open(msiPath);
            try
            {
                MsiNative.Execute(database, "UPDATE `Property` SET `Value` = ? WHERE `Property` = ?", value, property);
                MsiNative.Check(MsiNative.MsiDatabaseCommit(database), "Saving " + msiPath);
            }
            finally
            {
                MsiNative.MsiCloseHandle(database);
            }
        }
    }
}
