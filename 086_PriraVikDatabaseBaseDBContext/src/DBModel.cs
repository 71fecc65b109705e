/*
 * Entity Framework code-first model for users, groups and roles. Users join groups through
 * UserGroup and roles through UsersRole, groups join roles through GroupsRole, and
 * RolesSecuredItem rows hang off a role. Groups form a tree through the nullable ParentID, and
 * ExternalGroupToInternalGroup maps an external group name onto one internal group. Link entities
 * carry both the int foreign key and a navigation property tied to it by ForeignKey, so either can
 * be set when inserting.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Database.BaseDBContext
{
  public class ExternalGroupToInternalGroup
  {
    [Key]
    public int ID { get; set; }
    [MaxLength(150)]
    public string ExternalGroupName { get; set; }
    public int InternalGroupID { get; set; }


    /// <summary>
    /// ForeignKey points EF at InternalGroupID, whose name would not match the convention, so EF
    /// uses it instead of adding its own key column.
    /// </summary>
    [ForeignKey("InternalGroupID")]
    public virtual Group Group { get; set; }

  }

  public class Group

  {
    public Group()
    {
      // Collections start as empty HashSets so code can add related rows to a new Group before it
      // is saved.
      ExternalGroupToInternalGroups = new HashSet<ExternalGroupToInternalGroup>();
      UserGroups = new HashSet<UserGroup>();
      GroupsRoles = new HashSet<GroupsRole>();

    }
    [Key]
    public int ID { get; set; }
    [Required]
    [MaxLength(200)]
    public string GroupName { get; set; }

    /// <summary>
    /// Null marks a root group; Parent is not virtual, so unlike the collections it is not
    /// lazy-loaded and must be included explicitly.
    /// </summary>
    public int? ParentID { get; set; }

    [ForeignKey("ParentID")]
    public Group Parent { get; set; }


    public virtual ICollection<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups { get; set; }
    public virtual ICollection<UserGroup> UserGroups { get; set; }
    public virtual ICollection<GroupsRole> GroupsRoles { get; set; }
  }

  /// <summary>
  /// اتصال بین گروه و نقش
  /// </summary>
  public class GroupsRole
  {
    [Key]
    public int ID { get; set; }

    /// <summary>
    /// No default is set here, so it is 0 unless assigned, unlike UsersRole, which starts at -1.
    /// </summary>
    public int ImplementationOrder { get; set; }

    #region Relation

    [ForeignKey("GroupID")]
    public virtual Group Group { get; set; }
    public int GroupID { get; set; }

    [ForeignKey("RoleID")]
    public virtual Role Role { get; set; }
    public int RoleID { get; set; }
    #endregion
  }

  public class Role
  {

    public Role()
    {
      GroupsRoles = new HashSet<GroupsRole>();
      RolesSecuredItems = new HashSet<RolesSecuredItem>();
      UsersRoles = new HashSet<UsersRole>();

    }
    [Key]
    public int ID { get; set; }

    #region Base Data

    [Required]
    [MaxLength(200)]
    public string RoleName { get; set; }

    #endregion Base Data

    #region Related Data

    public virtual ICollection<GroupsRole> GroupsRoles { get; set; }
    public virtual ICollection<RolesSecuredItem> RolesSecuredItems { get; set; }
    public virtual ICollection<UsersRole> UsersRoles { get; set; }

    #endregion Related Data
  }

  /// <summary>
  /// Protect local properties based on security roles
  /// </summary>
  public class RolesSecuredItem
  {

    #region identity

    [Key]
    public int ID { get; set; }

    [Required]
    [MaxLength(200)]
    public string KeyName { get; set; }

    [MaxLength(200)]
    public string DefaultValue { get; set; }

    [Required]
    public bool Disabled { get; set; }

    /// <summary>
    /// Without MaxLength, EF maps this to the provider's unbounded string type.
    /// </summary>
    public string DeniedItems { get; set; }

    [Required]
    public bool IsDefaultSet { get; set; }

    public int RoleID { get; set; }

    [ForeignKey("RoleID")]
    public virtual Role Role { get; set; }
    #endregion identity
  }

  public class User
  {
    public User()
    {
      UserGroups = new HashSet<UserGroup>();
      UsersRoles = new HashSet<UsersRole>();
      // Starts empty rather than null, matching the rule that internal users have an empty
      // provider name; MaxLength alone does not make it required.
      ExternalProviderName = "";
    }
    [Key]
    public int ID { get; set; }

    #region Base Data

    [MaxLength(50)]
    [Required]
    public string UserName { get; set; }

    [MaxLength(200)]
    public string UserFullName { get; set; }

    [MaxLength(50)]
    [Required]
    public string Password { get; set; }

    [MaxLength(50)]
    [Required]
    public string NaCl { get; set; }

    /// <summary>
    /// Required on a non-nullable bool adds no constraint beyond the type itself.
    /// </summary>
    [Required]
    public bool Disabled { get; set; }

    // if user is internal user than be empty
    [MaxLength(300)]
    public string ExternalProviderName { get; set; }


    #endregion Base Data

    #region Related Data

    public virtual ICollection<UserGroup> UserGroups { get; set; }
    public virtual ICollection<UsersRole> UsersRoles { get; set; }

    #endregion Related Data
  }

  /// <summary>
  /// اتصال بین کاربر و گروه
  /// </summary>
  public class UserGroup
  {
    [Key]
    public int ID { get; set; }

    #region Related Data

    [ForeignKey("GroupID")]
    public virtual Group Group { get; set; }
    public int GroupID { get; set; }

    [ForeignKey("UserID")]
    public virtual User User { get; set; }
    public int UserID { get; set; }

    #endregion Related Data
  }

  public class UsersRole
  {
    public UsersRole()
    {
      // New rows default to -1 rather than 0 unless the caller assigns an order.
      ImplementationOrder = -1;
    }
    [Key]
    public int ID { get; set; }

    #region Base Identiti

    public int ImplementationOrder { get; set; }

    #endregion Base Identiti

    #region Related Fields

    public int UserID { get; set; }
    public int RoleID { get; set; }

    [ForeignKey("RoleID")]
    public virtual Role Role { get; set; }

    [ForeignKey("UserID")]
    public virtual User User { get; set; }
    #endregion Related Fields
  }
}
