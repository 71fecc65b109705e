/*
 * Holds one backup entry: its ZIP path, display name and creation time, which default to empty
 * strings and DateTime.MinValue.
 */
using System;

namespace PriraVik.BusinessObjects {
 [Serializable]
 public class ToolboxBackupFile {
  public string FilePath { get; set; }
  public string Name { get; set; }
  public DateTime CreateDate { get; set; }

  public ToolboxBackupFile() {
   this.FilePath = "";
   this.Name = "";
   this.CreateDate = new DateTime(1, 1, 1);
  }

 }

}
