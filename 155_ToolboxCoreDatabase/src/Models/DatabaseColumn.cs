/*
 * Serializable description of one column (name, CLR type and size), defaulting to an empty,
 * string-typed, zero-size column.
 */
using System;

namespace ToolboxCoreDatabase.Models
{
  [Serializable]
  public class DatabaseColumn
  {
    public string ColumnName { get; set; }

    public Type DataType { get; set; }

    public int Size { get; set; }

    public DatabaseColumn()
    {
      ColumnName = "";
      DataType = typeof(string);
      Size = 0;
    }
  }
}
