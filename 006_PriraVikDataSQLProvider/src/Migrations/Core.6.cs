/*
 * Defines column sets for Entity Framework 6 migrations: each method of the nested helper takes a
 * ColumnBuilder and returns a named tuple of ColumnModel objects, one per column. Each call builds
 * new models from the builder it is given. The first element of every tuple is a non-nullable
 * identity integer, and columns built without a nullable argument leave nullability unspecified.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class Core : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// init tables
        /// </summary>
        private sealed partial class tr {
            /// <summary>
            /// Ten columns; only the identity, the 40-character text column and the eighth integer
            /// are required, while the two trailing integers are left without a nullability
            /// setting.
            /// </summary>
            internal (ColumnModel id, ColumnModel dt, ColumnModel code, ColumnModel name, ColumnModel desc, ColumnModel balance, ColumnModel planw, ColumnModel amtused, ColumnModel muser, ColumnModel mdate) bdu(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.String(nullable: false, maxLength: 40), c.String(maxLength: 40), c.String(maxLength: 15), c.String(maxLength: 20), c.String(maxLength: 11), c.String(maxLength: 11), c.Int(nullable: false), c.Int(), c.Int());
            /// <summary>
            /// Seven columns, all required: an identity, a DateTime, then five strings whose
            /// maximum lengths are 11, 11, 100, 100 and 25.
            /// </summary>
            internal (ColumnModel id, ColumnModel dt, ColumnModel user, ColumnModel room, ColumnModel memo, ColumnModel mdate, ColumnModel muser) bdv(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.DateTime(nullable: false), c.String(nullable: false, maxLength: 11), c.String(nullable: false, maxLength: 11), c.String(nullable: false, maxLength: 100), c.String(nullable: false, maxLength: 100), c.String(nullable: false, maxLength: 25));
            /// <summary>
            /// Two required strings of up to 39 characters and a required 2-character string
            /// precede two integers with unspecified nullability.
            /// </summary>
            internal (ColumnModel id, ColumnModel code, ColumnModel name, ColumnModel plan, ColumnModel use, ColumnModel used) bdw(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.String(nullable: false, maxLength: 39), c.String(nullable: false, maxLength: 39), c.String(nullable: false, maxLength: 2), c.Int(), c.Int());
            /// <summary>
            /// The only required columns are the identity, a string of up to 40 characters and the
            /// final integer.
            /// </summary>
            internal (ColumnModel id, ColumnModel code, ColumnModel qty, ColumnModel used, ColumnModel min) bdx(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.Int(), c.Int(), c.String(nullable: false, maxLength: 40), c.Int(nullable: false));
            /// <summary>
            /// Thirteen columns, including two required booleans and a required integer between
            /// optional strings of up to 15 and 20 characters.
            /// </summary>
            internal (ColumnModel id, ColumnModel dt, ColumnModel user, ColumnModel room, ColumnModel code, ColumnModel name, ColumnModel chr, ColumnModel amt, ColumnModel store, ColumnModel sdate, ColumnModel suser, ColumnModel itemuse, ColumnModel mtuse) bdy(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.String(nullable: false, maxLength: 50), c.String(maxLength: 20), c.String(maxLength: 2), c.String(maxLength: 11), c.String(maxLength: 11), c.Boolean(nullable: false), c.Boolean(nullable: false), c.String(maxLength: 15), c.Int(nullable: false), c.String(maxLength: 20), c.Int(), c.Int());
            /// <summary>
            /// c.String() without maxLength leaves the length unspecified, unlike the two optional
            /// 500-character strings.
            /// </summary>
            internal (ColumnModel id, ColumnModel date, ColumnModel sn, ColumnModel item, ColumnModel mt, ColumnModel remark, ColumnModel quot, ColumnModel quos) bdz(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.DateTime(nullable: false), c.String(nullable: false, maxLength: 100), c.String(maxLength: 500), c.String(maxLength: 500), c.String(), c.Int(), c.Int());
            /// <summary>
            /// The last column allows up to 4000 characters and is optional, as is the second; the
            /// three middle strings are required.
            /// </summary>
            internal (ColumnModel id, ColumnModel sn, ColumnModel room, ColumnModel user, ColumnModel title, ColumnModel subject, ColumnModel body) bea(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.String(maxLength: 200), c.String(nullable: false, maxLength: 20), c.String(nullable: false, maxLength: 50), c.String(nullable: false, maxLength: 150), c.String(nullable: false, maxLength: 150), c.String(maxLength: 4000));
            /// <summary>
            /// Three required columns: the identity, a 100-character string and an 8-character
            /// string.
            /// </summary>
            internal (ColumnModel id, ColumnModel room, ColumnModel sn) beb(System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Int(nullable: false, identity: true), c.String(nullable: false, maxLength: 100), c.String(nullable: false, maxLength: 8));
        }
    }
}
