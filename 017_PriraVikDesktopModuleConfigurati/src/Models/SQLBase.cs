/*
 * Shared helpers for the database copy models: a recursive walk that gathers the foreign-key
 * records reachable from a table, and a check of whether a source table and a target table exist
 * with matching columns. The walk records each table it visits in the static TablesAlreadyWalked
 * list. That list is shared by every caller and every derived class, so a result can depend on
 * earlier calls. The table check reports its outcome as a TableMatchType and passes any exception
 * back through an out parameter instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

using static PriraVik.Desktop.ModuleConfigurationRepair.Models.Settings;
using PriraVik.Desktop.ModuleConfigurationRepair.Enums;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{ 
    public class SQLBase
    {
        /// <summary>
        /// Static, so one list serves all instances and all walks; this class only ever adds to it.
        /// </summary>
        protected static List<String> TablesAlreadyWalked = new List<string>();

        /// <summary>
        /// Returns the keys whose TABLE_NAME equals tableName, ignoring case, plus the keys found
        /// by recursing on each key's TABLE_CATALOG value, without repeats. A table already in
        /// TablesAlreadyWalked gives an empty array, and that is what stops the recursion on
        /// cycles.
        /// </summary>
        protected static ForeignKeyViolation[] GetForeignKeys(ForeignKeyViolation[] allForeignKeys, String tableName)
        {
            List<ForeignKeyViolation> foreignKeys = new List<ForeignKeyViolation>();

            if (TablesAlreadyWalked.Contains(tableName))
            {
                return foreignKeys.ToArray();
            }
            else
            { 
                TablesAlreadyWalked.Add(tableName);
            }

            ForeignKeyViolation[] violationsForTable = allForeignKeys.Where(k => k.TABLE_NAME.ToLower() == tableName.ToLower()).ToArray();
            if (violationsForTable.Length > 0)
            {
                foreach (ForeignKeyViolation foreignKey in violationsForTable)
                {
                    // Checks the constraint name against the keys gathered so far; a second key
                    // with the same name is neither added nor followed.
                    if (!foreignKeys.Select(t => t.CONSTRAINT_NAME).Contains(foreignKey.CONSTRAINT_NAME))
                    {
                        if (!foreignKeys.Contains(foreignKey))
                        {
                            foreignKeys.Add(foreignKey);
                        }

                        ForeignKeyViolation[] childForeignKeys = GetForeignKeys(allForeignKeys, foreignKey.TABLE_CATALOG);
                        foreach (ForeignKeyViolation childFk in childForeignKeys)
                        {
                            if (!foreignKeys.Contains(childFk))
                            {
                                foreignKeys.Add(childFk);
                            }
                        }
                    }
                }

                return foreignKeys.ToArray();
            }
            else
            {
                return foreignKeys.ToArray();
            }
        }

        /// <summary>
        /// Compares the source table with the target named targetTableName, or with the target of
        /// the same name when targetTableName is null or empty. Columns must agree in count and,
        /// position by position, in name, DataType and MaximumLength; for example, source (Id,
        /// Name) against target (Name, Id) gives TableExistsButColumnsDoNotMatch. A source name
        /// that is missing from sourceTables makes First throw, which ends as Unknown with the
        /// exception set.
        /// </summary>
        protected static TableMatchType TableExistAndMatch(TableInfo[] sourceTables, string sourceTableName, TableInfo[] targetTables, string targetTableName, out Exception exception)
        {
            exception = null;

            try
            {
                if (string.IsNullOrEmpty(targetTableName)) targetTableName = sourceTableName;

                TableInfo sourceTable = sourceTables.First(t => t.Name == sourceTableName);

                if (sourceTable != null)
                {
                    // A missing target of that name means that only the source side exists.
                    TableInfo targetTable = targetTables.FirstOrDefault(t => t.Name == targetTableName);

                    if (targetTable == null)
                    {
                        return TableMatchType.SourceTableExistsOnly;
                    }
                    else
                    {
                        if (sourceTable.ColumnInfoList.Count != targetTable.ColumnInfoList.Count)
                        {
                            return TableMatchType.TableExistsButColumnsDoNotMatch;
                        }
                        else
                        {
                            for (int index = 0; index < sourceTable.ColumnInfoList.Count; index++)
                            {
                                ColumnInfo sourceColumn = sourceTable.ColumnInfoList[index];
                                ColumnInfo targetColumn = targetTable.ColumnInfoList[index];

                                if (sourceColumn.Name != targetColumn.Name)
                                {
                                    return TableMatchType.TableExistsButColumnsDoNotMatch;
                                }
                                else
                                {
                                    if (sourceColumn.DataType != targetColumn.DataType)
                                    {
                                        return TableMatchType.TableExistsButColumnsDoNotMatch;
                                    }
                                    else
                                    {
                                        if (sourceColumn.MaximumLength != targetColumn.MaximumLength)
                                        {
                                            return TableMatchType.TableExistsButColumnsDoNotMatch;
                                        }
                                    }
                                }
                            }

                            return TableMatchType.TablesEqual;
                        }
                    }
                }
                else
                {
                    return TableMatchType.Unknown;
                }
            }
            catch(Exception exp)
            {
                exception = exp;
                return TableMatchType.Unknown;
            }
        }
    }
}
