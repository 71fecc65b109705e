using System;
using System.Diagnostics;
using System.IO;
namespace PriraVik.Client.Infrastructure
{
    public static class Database
    {
        public const string DatabaseName = "PriraVikClient.sdf";
        public const string DatabaseName2 = "ToolboxCE.sdf";
        public const string LocalDBName = "PriraVikLocalDB";
        public const string NewNameStarting = "Toolbox_";

        public static string LocalDBServerPath
        {
            get
            {
                int currentVersion = 17;
                string pathStarting = @"C:\Program Files\Microsoft SQL Server\";
                string pathEnding = @"\Tools\Binn\";

                string currentPath = pathStarting + currentVersion.ToString() + "0" + pathEnding;
                while(currentVersion > 10 && !Directory.Exists(currentPath))
                {
                    currentVersion--;
                    currentPath = pathStarting + currentVersion.ToString() + "0" + pathEnding;
                }
                if(Directory.Exists(currentPath)) return currentPath;

                return "";
            }
        }


        public static void StartLocalDBServer()
        {
            try
            {

                string folderPath = LocalDBServerPath;

                #region current Dir
                try
                {
                    string filePath = Paths.LoggingPath + @"\LocalDBDirectory.txt";

                    if (System.IO.File.Exists(filePath))
                        System.IO.File.Delete(filePath);

                    string dir = @"Working Directory: " + folderPath;
                    System.IO.File.WriteAllText(filePath, dir);
                }
                catch(Exception ex)
                {}
                #endregion

                string filler = "";
                if(folderPath != null && folderPath.Trim() != "")
                {
                    filler += "C:" + Environment.NewLine;
                    filler += "CD" + folderPath.Substring(2) + Environment.NewLine;
                }
                filler += @"SqlLocalDB create ""PriraVikToolbox""" + Environment.NewLine;
                filler += @"SqlLocalDB start ""PriraVikToolbox""" + Environment.NewLine;



                string filePath2 = Paths.CoreLibraryPath + @"StartLocalDB.bat";
                try
                {
                    if (System.IO.File.Exists(filePath2))
                    {
                        System.IO.File.Delete(filePath2);
                    }
                    System.IO.File.WriteAllText(filePath2, filler);
                }
                catch(Exception ex)
                {

                }

                Process cmd = new System.Diagnostics.Process();

                cmd.StartInfo.FileName = filePath2;
                cmd.StartInfo.CreateNoWindow = true;
                cmd.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                cmd.Start();
                cmd.WaitForExit();
            }
            catch (Exception ex)
            {

            }
        }

        public static void StopLocalDBServer()
        {
            try
            {
                string folderPath = LocalDBServerPath;

                string filler = "";
                if (folderPath != null && folderPath.Trim() != "")
                {
                    filler += "C:" + Environment.NewLine;
                    filler += "CD" + folderPath.Substring(2) + Environment.NewLine;
                }
                filler += @"SqlLocalDB stop ""PriraVikToolbox""" + Environment.NewLine;

                string filePath = Paths.CoreLibraryPath + @"StopLocalDB.bat";
                try
                {
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                    System.IO.File.WriteAllText(filePath, filler);
                }
                catch (Exception ex)
                {

                }

                Process cmd = new System.Diagnostics.Process();

                cmd.StartInfo.FileName = filePath;
                cmd.StartInfo.CreateNoWindow = true;
                cmd.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                cmd.Start();
                cmd.WaitForExit();
            }
            catch (Exception ex)
            { 
            
            }
        }

        
    }
}
