/*
 * Copies the Toolbox.sdf database from beside the executable into a new timestamped folder under
 * the application's database path and makes the copy read/write. It then stops the local database
 * server, points the saved connection settings at the copy, and starts the server again. If that
 * minute's folder already holds a copy, the program exits before changing anything else.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.IO;

namespace CopyLocalDB
{
   internal class Program
   {
      private static void Main(string[] args)
      {
         SettingsImplementationLevel settingsLevel = SettingsImplementationLevel.User;
         string serverName = "";
         DatabaseConnection conn = new DatabaseConnection();
         string datapath = PriraVik.Client.Infrastructure.Paths.DatabasePath;

         //make sure the database folder exists
         if (!Directory.Exists(datapath))
         {
            Directory.CreateDirectory(datapath);
         }

         //copy database to new location
         string exePath = AppDomain.CurrentDomain.BaseDirectory;
         // BaseDirectory ends with a separator, so this only strips that separator and leaves the
         // executable's folder.
         exePath = Path.GetDirectoryName(exePath);

         // The timestamp has minute resolution, so runs within the same minute share one folder.
         string folderName = "SqlCE" + DateTime.Now.ToString("yyyyMMdd_HHmm");
         string folderPath = datapath + folderName + "\\";
         if (!Directory.Exists(folderPath))
         {
            Directory.CreateDirectory(folderPath);
         }

         // 1. Copy
         string source = exePath + "\\Toolbox.sdf";
         string destination = folderPath + "\\Toolbox.sdf";
         // folderPath already ends in a backslash and the file name adds another, so the doubled
         // separator is collapsed.
         destination = destination.Replace("\\\\", "\\").Trim();
         if (File.Exists(destination))
            return;

         File.Copy(source, destination);
         FileIOSecurity.AdjustReadWriteFile(destination);
         Console.WriteLine("copied database to:" + destination);

         //abandon connection
         PriraVik.Client.Infrastructure.Database.StopLocalDBServer();

         //adjust this conn for the new database
         conn.GetSettingItem("2DA37FF6-6608-4CB0-86EB-9C69FAD16541").Value = "System.Data.SqlServerCe.4.0";
         conn.GetSettingItem("IntegratedSecurity-0EAE-4019-9472-E7B6A204C1FA").Value = "false";
         conn.GetSettingItem("FilePath-0EAE-4019-9472-E7B6A204C1FA").Value = destination;
         conn.GetSettingItem("LocalDB-AEAA-D16617F2134C").Value = "false";
         conn.GetSettingItem("72CF8CCB-0EAE-4019-9472-E7B6A204C1FA").Value = "<database-password>";
         // These are saved at user level with an empty server name.
         conn.Save(settingsLevel, serverName);
         PriraVik.Client.Infrastructure.Database.StartLocalDBServer();
      }
   }
}
