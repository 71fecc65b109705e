/*
 * Holds one trigger read from a SQLite schema, with its name, its table and its SQL text, so that
 * it can be dropped and later recreated.
 */
using System;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    class SQLiteTrigger
    {
        public SQLiteTrigger(string name, string tableName, string sQL)
        {
            this.Name = name;
            this.TableName = tableName;
            this.SQL = sQL;
        }

        internal String Name { get; set; }
        internal String TableName { get; set; }
        internal String SQL { get; set; }
    }
}
