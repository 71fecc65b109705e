using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// A change made to a database table, as the data providers report it in their events.
    /// </summary>
    public enum DatabaseAction
    {
        NONE,
        Insert,
        Update,
        Delete,
        // The other names the providers publish and the screens wait for: each is the change it
        // names, so a row added, changed or removed is heard under any of them.
        ADD = Insert,
        Add = Insert,
        AddCommodity = Insert,
        Added = Insert,
        Addition = Insert,
        INSERT = Insert,
        INSERTED = Insert,
        Inserted = Insert,
        interNew = Insert,
        UPDATE = Update,
        Updated = Update,
        UpdateCommodity = Update,
        Edit = Update,
        interModify = Update,
        DELETE = Delete,
        DELETED = Delete,
        Del = Delete,
        Deleted = Delete,
        Deletion = Delete,
        RemoveCommodity = Delete,
        Purge = Delete,
        interDelete = Delete,
    }

    /// <summary>
    /// The result of an asynchronous database call: Status (true when it succeeded), the
    /// message and detailed error, and the value read.
    /// </summary>
    public class DatabaseMessages<T>
    {
        public DatabaseMessages()
        {
            Message = "";
            DetailedError = "";
        }

        public bool Status { get; set; }
        public string Message { get; set; }
        public string DetailedError { get; set; }
        public T Result { get; set; }
        /// <summary>The key of the record the call concerned, as text and as the database row id.</summary>
        public string ID { get; set; }
        public int RecordID { get; set; }
    }

    /// <summary>
    /// A field name the field name provider knows, per module and localization.
    /// </summary>
    public class FieldName
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string ModuleID { get; set; }
        public int? LocalizationID { get; set; }
    }
}
