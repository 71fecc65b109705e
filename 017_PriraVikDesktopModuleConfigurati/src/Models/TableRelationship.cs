/*
 * Holds the details of one foreign-key link between tables in public, mutable fields, filled
 * either one by one or all at once through the second constructor.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class TableRelationship
    {
        /// <summary>
        /// String fields start as empty strings rather than null, so an instance from the
        /// parameterless constructor can be read without null checks.
        /// </summary>
        public bool IsReferencingTable = false;
        public string ReferencedTableName = "";
        public string ReferencingTableSchema = "";
        public string ReferencingTableName = "";
        public string ForeignKeyName = "";
        public string TableName = "";
        public bool Paired = false;

        public TableRelationship()
        {

        }

        /// <summary>
        /// Assigns each argument to its field in the same order; the referencingTable argument
        /// fills ReferencingTableName.
        /// </summary>
        public TableRelationship(bool isReferencingTable, string referencedTableName, string referencingTableSchema,
                                  string referencingTable, string foreignKeyName, string tableName, bool paired)
        {
            IsReferencingTable = isReferencingTable;
            ReferencedTableName = referencedTableName;
            ReferencingTableSchema = referencingTableSchema;
            ReferencingTableName = referencingTable;
            ForeignKeyName = foreignKeyName;
            TableName = tableName;
            Paired = paired;
        }
    }
}
