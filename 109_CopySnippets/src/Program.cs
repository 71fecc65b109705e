/*
 * Copies every file ending in "snippet" (any letter case) from the folder holding the running
 * program into each of a fixed set of per-version "My Code Snippets" folders under the user's
 * personal folder. Main finds the files, tryCopy builds the target folders for one file, and copy
 * handles each target in turn: it skips missing folders, deletes any old copy, copies, then grants
 * the current Windows user full control through AdjustReadWriteFile.
 */
using System;
using System.Reflection;
using System.IO;

namespace CopySnippets
{
    class Program
    {
        static void Main(string[] args)
        {
            string executingPath = Assembly.GetExecutingAssembly().Location;
            
            string executingDir = Path.GetDirectoryName(executingPath);

            // Only the top level of the program's own folder is searched; subfolders are not
            // scanned.
            string[] files = Directory.GetFiles(executingDir);

            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];

                // Uppercasing makes the test case-insensitive, so "a.Snippet" becomes "A.SNIPPET"
                // and matches; a name ending in "snippet" without a dot matches too.
                if (file.ToUpper().EndsWith("SNIPPET"))
                {
                    string fileName = Path.GetFileName(file);

                    tryCopy(file);
                }
            }
        }

        static void tryCopy(string file)
        {
            try
            {
                // Each target folder path already ends in a backslash, so copy gets a path with a
                // trailing separator.
                string tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string folder2010 = tempFolder + @"\Visual Studio 2010\Code Snippets\Visual C#\My Code Snippets\";
                string folder2012 = tempFolder + @"\Visual Studio 2012\Code Snippets\Visual C#\My Code Snippets\";
                string folder2013 = tempFolder + @"\Visual Studio 2013\Code Snippets\Visual C#\My Code Snippets\";
                string folder2014 = tempFolder + @"\Visual Studio 2014\Code Snippets\Visual C#\My Code Snippets\";
                string folder2015 = tempFolder + @"\Visual Studio 2015\Code Snippets\Visual C#\My Code Snippets\";
                string folder2017 = tempFolder + @"\Visual Studio 2016\Code Snippets\Visual C#\My Code Snippets\";
                string folder2017B = tempFolder + @"\Visual Studio 2017\Code Snippets\Visual C#\My Code Snippets\";

                string folder2018 = tempFolder + @"\Visual Studio 2018\Code Snippets\Visual C#\My Code Snippets\";
                string folder2019 = tempFolder + @"\Visual Studio 2019\Code Snippets\Visual C#\My Code Snippets\";

                string folder2020 = tempFolder + @"\Visual Studio 2020\Code Snippets\Visual C#\My Code Snippets\";

                string folder2021 = tempFolder + @"\Visual Studio 2021\Code Snippets\Visual C#\My Code Snippets\";

                copy(file, folder2010);
                copy(file, folder2012);
                copy(file, folder2013);
                copy(file, folder2014);
                copy(file, folder2015);
                copy(file, folder2017);
                copy(file, folder2017B);
                copy(file, folder2018);
                copy(file, folder2019);
                copy(file, folder2020);
                copy(file, folder2021);
                
                // The keypress wait sits inside tryCopy, so it runs once per matched file, after
                // all of its targets have been tried.
                Console.WriteLine();
                Console.WriteLine("Press Any Key To Exit...");
                Console.ReadKey();
            }
            catch (Exception exc)
            {
                
            }
        }

        static void copy(string file, string path)
        {
            // A folder that does not exist is skipped without a message and is never created, so
            // only folders already present receive a copy.
            if (Directory.Exists( path ) == false)
                return;

            Console.WriteLine("Installing file in: " + path);

            try
            {
                string fileName = Path.GetFileName(file);
                string destFileName = path + @"\" + fileName;
                // The first two characters are kept so a leading "\\" network prefix survives,
                // while doubled backslashes elsewhere are collapsed, e.g. "...Snippets\\a.snippet"
                // becomes "...Snippets\a.snippet".
                destFileName = destFileName.Substring(0, 2) + destFileName.Substring(2).Replace(@"\\", @"\");

                // File.Copy is called without overwrite and throws if the target exists, so any
                // old copy is removed first.
                tryDelete(destFileName);

                File.Copy(file, destFileName);
                Console.WriteLine("Copied " + fileName + "   -->  " + destFileName);
                AdjustReadWriteFile(destFileName);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Copy Error: " + exc.Message.ToString());
            }

            Console.WriteLine();
        }

        static void AdjustReadWriteFile(string filename)
        {
            try
            {
                // Adds an allow rule giving the current Windows user full control over the copied
                // file.
                System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(System.Security.Principal.WindowsIdentity.GetCurrent().Name, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                System.Security.AccessControl.FileSecurity security = System.IO.File.GetAccessControl(filename);
                security.AddAccessRule(rule);
                System.IO.File.SetAccessControl(filename, security);

                Console.WriteLine("File I/O adjusted for: " + filename);
            }
            catch(Exception exc)
            {
                // Any failure is caught here and not printed, so a copy that succeeded stays in
                // place even if the rights change fails.
                string s = exc.Message.ToString();
            }
        }

        static void tryDelete(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                    Console.WriteLine("Delete of existing file: " + file);
                }
            }
            catch(Exception exc)
            {
                Console.WriteLine("Delete Error: " + exc.Message.ToString() );
            }
        }
    }
}
