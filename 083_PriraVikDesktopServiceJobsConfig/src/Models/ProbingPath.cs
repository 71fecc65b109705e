/*
 * Rewrites the probing privatePath of ToolboxService.exe.config in Paths.CoreLibraryPath so it
 * lists that folder, every subfolder and a SQLCompact folder. AdjustServiceProbePath is the public
 * entry point. It gathers folders recursively through getFolders, joins them with semicolons and
 * overwrites each matching privatePath attribute before saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;


namespace PriraVik.Desktop.ServiceJobs.Configuration.Models
{
  public static class ProbingPath
  {

    const string _appConfigFile = "ToolboxService.exe.config";

    public static void AdjustServiceProbePath()
    {
      AdjustProbePath(_appConfigFile);
    }

    private static void AdjustProbePath(string appConfigFile)
    {
      List<string> folders = new List<string>();

      // Depth first: each existing folder is added before its subfolders, e.g. Core\ with A and
      // A\B gives Core\, Core\A, Core\A\B.
      getFolders(Client.Infrastructure.Paths.CoreLibraryPath, ref folders);

      string privatePath = "";

      // Plain concatenation, so CoreLibraryPath must end with a backslash. When this folder exists
      // it goes first in the list.
      var sqlFolder = Client.Infrastructure.Paths.CoreLibraryPath + @"SQLCompact\";
      if (Directory.Exists(sqlFolder))
      {
        privatePath = sqlFolder + ";" + privatePath;
      }

      foreach (var folder in folders)
      {
        if (folder != null && Directory.Exists(folder))
        {
          // Every entry is followed by a semicolon, so e.g. C:\Core\ with subfolder A yields
          // "C:\Core\;C:\Core\A;".
          privatePath += folder + ";";
        }
      }


      var productLauncherPath = Client.Infrastructure.Paths.CoreLibraryPath + appConfigFile;

      // If the service config file is absent, nothing changes and no error is raised.
      if (File.Exists(productLauncherPath))
      {

        XmlDocument xDoc = new XmlDocument();
        xDoc.Load(productLauncherPath);

        bool foundProbePath = false;
        // Only privatePath attributes already on probing elements under
        // configuration/runtime/assemblyBinding are overwritten, none are created, and every match
        // gets the same value.
        var elementsList = xDoc.SelectNodes("configuration/runtime");
        if (elementsList.Count > 0)
        {

          for (int i = 0; i < elementsList.Count; i++)
          {
            var node = elementsList.Item(i);
            if (node.HasChildNodes)
            {

              var nodesToRemove = node.ChildNodes;

              for (int j = 0; j < nodesToRemove.Count; j++)
              {
                var n = nodesToRemove.Item(j);
                if (n.Name == "assemblyBinding")
                {

                  if (n.HasChildNodes)
                  {
                    var probingNodes = n.ChildNodes;
                    for (int probeindex = 0; probeindex < probingNodes.Count; probeindex++)
                    {
                      if (probingNodes.Item(probeindex).Name == "probing")
                      {
                        var probe = probingNodes.Item(probeindex);
                        var attributes = probe.Attributes;
                        for (int k = 0; k < attributes.Count; k++)
                        {
                          var vatt = probe.Attributes.Item(k);

                          if (vatt.Name == "privatePath")
                          {
                            vatt.Value = privatePath;
                            foundProbePath = true;
                          }
                        }
                      }
                    }
                  }


                }
              }

            }
          }
        }


        // Saves only when at least one attribute was set; otherwise it throws and the file stays
        // unmodified.
        if (foundProbePath)
        {
          xDoc.Save(productLauncherPath);
          PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(productLauncherPath);
        }
        else
        {
          string msgNoUpdate = productLauncherPath + " does not contain the probing privatePath in the shell config file which is required.";
          throw new Exception(msgNoUpdate);
        }

      }
    }

    /// <summary>
    /// ref lets a null list be replaced. A missing folder is skipped with its subtree, and an
    /// already listed folder is not added again but is still descended into.
    /// </summary>
    private static void getFolders(string folder, ref List<string> folders)
    {
      if (folders == null)
      {
        folders = new List<string>();
      }

      if (Directory.Exists(folder))
      {
        if (folders.Contains(folder) == false)
        {
          folders.Add(folder);
        }

        foreach (var item in Directory.GetDirectories(folder))
        {
          getFolders(item, ref folders);
        }
      }
    }
  }
}
