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
        ADD,
        Add,
        AddCommodity,
        Added,
        Addition,
        DELETE,
        DELETED,
        Del,
        Delete,
        Deleted,
        Deletion,
        Edit,
        INSERT,
        INSERTED,
        Insert,
        Inserted,
        Purge,
        RemoveCommodity,
        UPDATE,
        Update,
        UpdateCommodity,
        Updated,
        interDelete,
        interModify,
        interNew,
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
