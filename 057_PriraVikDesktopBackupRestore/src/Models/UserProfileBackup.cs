using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class UserProfileBackup
    {
        /// <summary>
        /// ID for the default profile
        /// </summary>
        public int? ProfileID { get; set; }
        /// <summary>
        /// User name for the profile
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// ProfileID is nullable but starts at 0, not null.
        /// </summary>
        public UserProfileBackup()
        {
            ProfileID = 0;
            UserName = "";
        }
    }

    /// <summary>
    /// Defined user defaults
    /// </summary>
    [Serializable()]
    public class DefaultProfileBackup
    {
        /// <summary>
        /// Database ID of the profile to load as default
        /// </summary>
        /// <remarks>Null is "Use Last Profile Loaded"</remarks>
        public int ID { get; set; }

        /// <summary>
        /// ID here is a non-nullable int and defaults to 0. ProfileID is the nullable field.
        /// </summary>
        public int? ProfileID { get; set; }
        /// <summary>
        /// Date the profile was inserted
        /// </summary>
        public DateTime InsertDate { get; set; }

        /// <summary>
        /// The user it belongs to.
        /// </summary>
        public string UserID { get; set; }

    }

    /// <summary>
    /// One of a type of Profile
    /// </summary>
    [Serializable()]
    public class ProfileBackup
    {

        public int ID { get; set; }

        /// <summary>
        /// UserID is an int? here, but a string in DefaultProfileBackup, so mapping between the two
        /// needs a conversion.
        /// </summary>
        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The collection of profiles
    /// </summary>
    [Serializable()]
    public class ProfileItemBackup
    {
        public int ID { get; set; }
        /// <summary>
        /// foregin Key to the Profile.ID field 
        /// </summary>
        public int ProfileID { get; set; }

        public string KeyName { get; set; }

        public string Behavior { get; set; }

        public string Value { get; set; }
    }
}
