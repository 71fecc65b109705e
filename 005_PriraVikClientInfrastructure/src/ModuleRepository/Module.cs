/*
 * Describes one module as a serializable record: version, name, description, a list of location
 * strings, package and module identifiers and three flags. The constructor starts every string and
 * list empty rather than null, and CoreRequiredModule keeps its default of false.
 */
using System;
using System.Collections.Generic;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
   public class Module
    {
       public Module()
       {
           Version = new ModuleVersion();
           Description = "";
           Name = "";
           Location = new List<string>();
           PackageGUID = "";
           ModuleID = "";
           Restricted = false;
           RestrictedSPEEDTeam = false;
       }
       public ModuleVersion Version { get; set; }
       public string Description { get; set; }
       public string Name { get; set; }
       public List<string> Location { get; set; }
       public string PackageGUID { get; set; }
       public string ModuleID { get; set; }
       public bool CoreRequiredModule { get; set; }
       public bool Restricted { get; set; }
       public bool RestrictedSPEEDTeam { get; set; }
    }
}
