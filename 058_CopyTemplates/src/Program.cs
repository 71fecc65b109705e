/*
 * Replaces template files in the current user's Visual Studio C# template folders. Main first
 * deletes every file whose name contains "ELBETIA" (in any letter case) from the item and project
 * template folders. It then copies matching files from the ProjectTemplates and ItemTemplates
 * folders beside the executable into each target folder that already exists. Each copied file gets
 * a full-control rule for the current Windows user. Failures are caught so that one bad file or
 * folder does not stop the run, and the console stays open until a key is pressed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace CopyTemplates
{
    class Program
    {
        static void Main(string[] args)
        {
            string existingPath = Assembly.GetExecutingAssembly().Location;
            // Templates to install are read from the folder that holds the running executable, not
            // from the working directory.
            string source = Path.GetDirectoryName(existingPath);

            //uninstall old templates
            deleteElbetiaTemplate(ItemTemplates);
            // Deleting before copying means a template whose file name changed leaves no old copy
            // behind.
            deleteElbetiaTemplate(ProjectTemplates);

			//install new templates
			string sourcePT = source + "\\ProjectTemplates\\";
            string sourceIT = source + "\\ItemTemplates\\";

            //install new PT
            if (Directory.Exists(sourcePT))
            {
                string[] files = Directory.GetFiles(sourcePT);
                for (int i = 0; i < files.Length; i++)
                {
                    string file = files[i];
                    //template zip
                    if (file.ToUpper().Contains("ELBETIA"))
                    {
                        string name = Path.GetFileName(file);
                        tryCopy(file, ProjectTemplates);
                    }
                }
            }

            //install new IT
            if (Directory.Exists(sourceIT))
            {
                string[] files = Directory.GetFiles(sourceIT);
                for (int i = 0; i < files.Length; i++)
                {
                    string file = files[i];
                    //template zip
                    if (file.ToUpper().Contains("ELBETIA"))
                    {
                        string name = Path.GetFileName(file);
                        tryCopy(file, ItemTemplates);
                    }
                }
            }

            Console.WriteLine("Press any key to exit install");
            Console.ReadKey();
        }
        /// <summary>
        /// Returns eleven folders, for 2010 and 2012 through 2021, each under the user's Documents
        /// folder and each ending in a backslash. The list is rebuilt on every read.
        /// </summary>
        static string[] ItemTemplates
        {
            get
            {
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                List<string> paths = new List<string>();
                paths.Add(documentsPath + "\\Visual Studio 2010\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2012\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2013\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2014\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2015\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2016\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2017\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2018\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2019\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2020\\Templates\\ItemTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2021\\Templates\\ItemTemplates\\Visual C#\\");
                return paths.ToArray();
            }
        }
        /// <summary>
        /// Built the same way as ItemTemplates, with the same years, but under ProjectTemplates.
        /// </summary>
        static string[] ProjectTemplates
        {
            get
            {
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                List<string> paths = new List<string>();
                paths.Add(documentsPath + "\\Visual Studio 2010\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2012\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2013\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2014\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2015\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2016\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2017\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2018\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2019\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2020\\Templates\\ProjectTemplates\\Visual C#\\");
                paths.Add(documentsPath + "\\Visual Studio 2021\\Templates\\ProjectTemplates\\Visual C#\\");
                return paths.ToArray();
            }
		}

        /// <summary>
        /// Only the top level of each folder is searched, since GetFiles is not recursive, and
        /// folders that do not exist are skipped.
        /// </summary>
        static void deleteElbetiaTemplate(string[] paths)
        {
            foreach (var template in paths)
            {
                if (Directory.Exists(template))
                {
                    string[] files = Directory.GetFiles(template);
                    for (int i = 0; i < files.Length; i++)
                    {
                        string file = files[i];
                        //template zip
                        string potential = Path.GetFileName(file).ToUpper();
                        if (potential.Contains("ELBETIA"))
                        {
                            tryDelete(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// copy catches its own errors, so this outer catch stops the remaining folders only if
        /// something escapes copy.
        /// </summary>
        static void tryCopy(string file, string[] paths)
        {
            try
            {
                foreach (string path in paths)
                    copy(file, path);
            }
            catch (Exception) { }
        }
        static void copy(string file, string path)
        {
            // Target folders are never created, so a template lands only in Visual Studio folders
            // already on the machine.
            if (!Directory.Exists(path))
                return;

            Console.WriteLine("Installing file in: " + path);

            try
            {
                string name = Path.GetFileName(file);
                string to = path + "\\" + name;
                // The path already ends in a backslash, so "...\Visual C#\" + "\" + "a.zip" gives
                // a double backslash, which this line turns back into one. The first two
                // characters are kept as they are so that a leading UNC "\\" survives.
                to = to.Substring(0, 2) + to.Substring(2).Replace("\\\\", "\\");
                // File.Copy without the overwrite flag throws if the target exists, so an old copy
                // is removed first. If that delete fails, the copy throws and is reported below.
                tryDelete(to);
                File.Copy(file, to);
                Console.WriteLine("Copied " + name + "   -->  " + to);
                AdjustReadWriteFile(to);
            }
            catch (Exception ex) { Console.WriteLine("Copy Error: " + ex.Message.ToString()); }
            Console.WriteLine();
        }

        /// <summary>
        /// Adds an Allow rule for the current user to the file's existing access list rather than
        /// replacing the list. Any failure is dropped without being printed.
        /// </summary>
        static void AdjustReadWriteFile(string filename)
        {
            try
            {
                //set read-write status
                FileSystemAccessRule access = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow);
                FileSecurity security = File.GetAccessControl(filename);
                security.AddAccessRule(access);
                File.SetAccessControl(filename, security);
                Console.WriteLine("File I/O adjusted for: " + filename);
            }
            catch (Exception ex) { string error = ex.Message.ToString(); }
        }

        /// <summary>
        /// Deleting a file that does not exist is a no-op. Errors are printed, not rethrown, so the
        /// callers go on to the next file.
        /// </summary>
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
            catch (Exception ex) { Console.WriteLine("Delete Error: " + ex.Message.ToString()); }
        }
    }
}
