/*
 * Plain holder for a table's name, catalog, type and schema; the constructor sets each to an empty
 * string, never null.
 */
using System;

namespace ToolboxCoreDatabase.Models
{
  public class DatabaseTable
  {
    public string Name { get; set; }

    public string Catalog { get; set; }

    public string Type { get; set; }

    public string Schema { get; set; }

    public DatabaseTable()
    {
      Name = "";
      Catalog = "";
      Type = "";
      Schema = "";
    }
  }
}
