/*
 * Defines an Entity Framework code-first context over user, group and role security tables, along
 * with the entity classes it maps. Groups and users link to roles through GroupsRole and UsersRole
 * join rows, users join groups through UserGroup, and external group names map onto internal
 * groups. Each role owns a set of RolesSecuredItem entries. Attributes set keys, foreign keys,
 * required columns and maximum lengths, which Entity Framework validates on SaveChanges before
 * anything is sent to the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using Unity;
using PriraVik.BusinessObjects.Shipping;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class SecurityEntities : BaseContext<SQLProvider.SecurityEntities>
    {
        public DbSet<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups
        {
            get;
            set;
        }

        public DbSet<Group> Groups
        {
            get;
            set;
        }

        public DbSet<GroupsRole> GroupsRoles
        {
            get;
            set;
        }

        public DbSet<Role> Roles
        {
            get;
            set;
        }

        public DbSet<RolesSecuredItem> RolesSecuredItems
        {
            get;
            set;
        }

        public DbSet<UserGroup> UserGroups
        {
            get;
            set;
        }

        public DbSet<User> Users
        {
            get;
            set;
        }

        public DbSet<UsersRole> UsersRoles
        {
            get;
            set;
        }

        /// <summary>
        /// Uses a caller-supplied connection; unlike the parameterless constructor, it calls the
        /// single-argument base constructor.
        /// </summary>
        public SecurityEntities(DbConnection con)
                : base(con)
        {
            // SetInitializer is a static, per-context-type setting in Entity Framework, so each
            // construction registers it again for every SecurityEntities instance.
            System.Data.Entity.Database.SetInitializer<SQLProvider.SecurityEntities>(new NoDatabaseInitializer<SecurityEntities>());
        }

        /// <summary>
        /// Builds its own connection from the saved database settings through the static Connection
        /// property.
        /// </summary>
        public SecurityEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<SQLProvider.SecurityEntities>(new NoDatabaseInitializer<SecurityEntities>());
        }

        /// <summary>
        /// Loads the settings afresh on each read and creates an unopened connection. Any failure,
        /// such as an unknown provider name, returns null, and that null is then passed to the base
        /// constructor.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection sets = new DatabaseConnection();
                    sets.Load();
                    System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(sets.Provider);
                    System.Data.Common.DbConnection con = factory.CreateConnection();
                    con.ConnectionString = sets.ConnectionString;
                    return con;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// Maps one external group name, up to 150 characters, onto an internal Group through
    /// InternalGroupID.
    /// </summary>
    public class ExternalGroupToInternalGroup
    {
        [Key]
        public int ID
        {
            get;
            set;
        }

        [MaxLength(150)]
        public string ExternalGroupName
        {
            get;
            set;
        }

        public int InternalGroupID
        {
            get;
            set;
        }

        [ForeignKey("InternalGroupID")]
        public virtual Group Group
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Groups form a tree: ParentID points at another Group and is null for a top-level group.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// The navigation collections start as empty sets, so links can be added to a new Group
        /// before it is saved.
        /// </summary>
        public Group()
        {
            this.ExternalGroupToInternalGroups = new HashSet<ExternalGroupToInternalGroup>();
            this.UserGroups = new HashSet<UserGroup>();
            this.GroupsRoles = new HashSet<GroupsRole>();
        }

        [Key]
        public int ID
        {
            get;
            set;
        }

        [Required]
        [MaxLength(200)]
        public string GroupName
        {
            get;
            set;
        }

        public int? ParentID
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other navigation properties, Parent is not virtual, so Entity Framework does
        /// not lazy-load it; it is filled only when included in a query or already tracked by the
        /// context.
        /// </summary>
        [ForeignKey("ParentID")]
        public Group Parent
        {
            get;
            set;
        }

        public virtual ICollection<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups
        {
            get;
            set;
        }

        public virtual ICollection<UserGroup> UserGroups
        {
            get;
            set;
        }

        public virtual ICollection<GroupsRole> GroupsRoles
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Join row that links one Group to one Role and carries an ImplementationOrder value on the
    /// link.
    /// </summary>
    public class GroupsRole
    {
        [Key]
        public int ID
        {
            get;
            set;
        }

        public int ImplementationOrder
        {
            get;
            set;
        }

        [ForeignKey("GroupID")]
        public virtual Group Group
        {
            get;
            set;
        }

        public int GroupID
        {
            get;
            set;
        }

        [ForeignKey("RoleID")]
        public virtual Role Role
        {
            get;
            set;
        }

        public int RoleID
        {
            get;
            set;
        }
    }

    public class Role
    {
        /// <summary>
        /// Starts the three link collections empty, so a new Role never exposes null collections.
        /// </summary>
        public Role()
        {
            this.GroupsRoles = new HashSet<GroupsRole>();
            this.RolesSecuredItems = new HashSet<RolesSecuredItem>();
            this.UsersRoles = new HashSet<UsersRole>();
        }

        [Key]
        public int ID
        {
            get;
            set;
        }

        [Required]
        [MaxLength(200)]
        public string RoleName
        {
            get;
            set;
        }

        public virtual ICollection<GroupsRole> GroupsRoles
        {
            get;
            set;
        }

        public virtual ICollection<RolesSecuredItem> RolesSecuredItems
        {
            get;
            set;
        }

        public virtual ICollection<UsersRole> UsersRoles
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A named entry owned by one Role through RoleID. KeyName is required, and DeniedItems carries
    /// no MaxLength, so no length check applies to it here.
    /// </summary>
    public class RolesSecuredItem
    {
        [Key]
        public int ID
        {
            get;
            set;
        }

        [Required]
        [MaxLength(200)]
        public string KeyName
        {
            get;
            set;
        }

        [MaxLength(200)]
        public string DefaultValue
        {
            get;
            set;
        }

        [Required]
        public bool Disabled
        {
            get;
            set;
        }

        public string DeniedItems
        {
            get;
            set;
        }

        [Required]
        public bool IsDefaultSet
        {
            get;
            set;
        }

        public int RoleID
        {
            get;
            set;
        }

        [ForeignKey("RoleID")]
        public virtual Role Role
        {
            get;
            set;
        }
    }

    /// <summary>
    /// User account row. UserName, Password and NaCl are required and limited to 50 characters
    /// each.
    /// </summary>
    public class User
    {
        public User()
        {
            this.UserGroups = new HashSet<UserGroup>();
            this.UsersRoles = new HashSet<UsersRole>();
            // ExternalProviderName starts as an empty string rather than null.
            this.ExternalProviderName = "";
        }

        [Key]
        public int ID
        {
            get;
            set;
        }

        [Required]
        [MaxLength(50)]
        public string UserName
        {
            get;
            set;
        }

        [MaxLength(200)]
        public string UserFullName
        {
            get;
            set;
        }

        [Required]
        [MaxLength(50)]
        public string Password
        {
            get;
            set;
        }

        [Required]
        [MaxLength(50)]
        public string NaCl
        {
            get;
            set;
        }

        [Required]
        public bool Disabled
        {
            get;
            set;
        }

        [MaxLength(300)]
        public string ExternalProviderName
        {
            get;
            set;
        }

        public virtual ICollection<UserGroup> UserGroups
        {
            get;
            set;
        }

        public virtual ICollection<UsersRole> UsersRoles
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Join row that places one User in one Group.
    /// </summary>
    public class UserGroup
    {
        [Key]
        public int ID
        {
            get;
            set;
        }

        [ForeignKey("GroupID")]
        public virtual Group Group
        {
            get;
            set;
        }

        public int GroupID
        {
            get;
            set;
        }

        [ForeignKey("UserID")]
        public virtual User User
        {
            get;
            set;
        }

        public int UserID
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Join row that gives a User a Role directly, with an ImplementationOrder value like
    /// GroupsRole.
    /// </summary>
    public class UsersRole
    {
        [Key]
        public int ID
        {
            get;
            set;
        }

        public int ImplementationOrder
        {
            get;
            set;
        }

        public int UserID
        {
            get;
            set;
        }

        public int RoleID
        {
            get;
            set;
        }

        [ForeignKey("RoleID")]
        public virtual Role Role
        {
            get;
            set;
        }

        [ForeignKey("UserID")]
        public virtual User User
        {
            get;
            set;
        }

        public UsersRole()
        {
            // New links start with ImplementationOrder -1 unless the caller sets another value.
            this.ImplementationOrder = -1;
        }
    }
}
