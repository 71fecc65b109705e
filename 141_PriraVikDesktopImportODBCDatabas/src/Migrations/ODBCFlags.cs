using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Desktop.Import.ODBCDatabase.Migrations
{
    ///<summary>
    ///     The odbc flags.
    ///</summary>
    public sealed partial class ODBCFlags : DbMigration
    {
        /// <summary>
        ///     The up.
        /// </summary>
        public override void Up()
        {
            // The column is nullable, so existing provider rows get null and need no default.
            AddColumn("dbo.DataProviderTypes", "AdditionalFlags", c => c.String(maxLength: 30));
        }

        /// <summary>
        ///     The down.
        /// </summary>
        public override void Down()
        {
            // Dropping the column discards any flags stored in it.
            DropColumn("dbo.DataProviderTypes", "AdditionalFlags");
        }
    }
}
