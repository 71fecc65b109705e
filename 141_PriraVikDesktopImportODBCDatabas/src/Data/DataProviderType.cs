namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Catalogue entry for one driver type. It holds how values are enclosed and formatted in its
    /// SQL, what it may do, and which keywords and verbs it takes.
    /// </summary>
    public class DataProviderType
    {
        public DataProviderType()
        {
            // Set from local time, not UTC.
            InsertDate = DateTime.Now;
            Name = "";
            Driver = "";
            DateFormat = "";
            // Only dates get a default encloser, so a date value is wrapped as 'value'. Numbers,
            // booleans, strings and table names stay bare until configured.
            DateEncloser = "'";
            NumericEncloser = "";
            BoolEncloser = "";
            StringEncloser = "";
            TableNameRequiredOnFields = false;
            UpdateAllowed = true;
            InsertAllowed = true;
            StoredProcedureAllowed = false;
            TableEncloser = "";
            // DriverKeyWords is Required, and an empty string would fail that check, so it starts
            // as a lone pipe.
            DriverKeyWords = "|";
            // The true text, a pipe, then the false text.
            BoolFormat = "true|false";
            AdditionalFlags = "10";     //10 mean that the ID is readonly

        }

        [Required]
        [Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }

        /// <summary>
        /// Name must be 3 to 40 characters long. The empty default fails validation, so it must be
        /// set before saving.
        /// </summary>
        [Required]
        [MaxLength(40)]
        [MinLength(3)]
        public string Name { get; set; }

        /// <summary>
        /// The constructor never sets this, so it is null and fails the Required check until it is
        /// assigned.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string ProviderUniqueID { get; set; }            //  Used to manage exact provider instead of trial and fail using keywords 

        /// <summary>
        /// MaxLength with no length maps to the provider's largest text type, so the keyword list
        /// has no fixed limit.
        /// </summary>
        [Required]
        [MaxLength()]
        public string DriverKeyWords { get; set; }

        /// <summary>
        /// Gets/sets the driver.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string Driver { get; set; }

        /// <summary>
        /// The way the provider expects a boolean to be define.
        /// </summary>
        [MaxLength(20)]
        public string BoolFormat { get; set; }

        /// <summary>
        /// The way the provider expects a date to be defined.  yyyy/mm/dd
        /// </summary>
        [MaxLength(20)]
        public string DateFormat { get; set; }

        /// <summary>
        /// How to enclose a date value.
        /// </summary>
        [MaxLength(6)]
        public string DateEncloser { get; set; }

        /// <summary>
        /// How to enclose a numeric value.
        /// </summary>
        [MaxLength(6)]
        public string NumericEncloser { get; set; }

        /// <summary>
        /// How to enclose a boolean
        /// </summary>
        [MaxLength(6)]
        public string BoolEncloser { get; set; }

        /// <summary>
        /// How to enclose a string value.
        /// </summary>
        [MaxLength(6)]
        public string StringEncloser { get; set; }

        /// <summary>
        /// If true then the table name must be defined when defining field name.
        /// </summary>
        public bool TableNameRequiredOnFields { get; set; }

        [MaxLength(30)]
        public string AdditionalFlags { get; set; }

        /// <summary>
        /// If true then the driver is allowed to update and existing description row.
        /// </summary>
        public bool UpdateAllowed { get; set; }

        /// <summary>
        /// If true then the driver is allowed to create a new description row if one is not found on a provider.
        /// </summary>
        public bool InsertAllowed { get; set; }

        /// <summary>
        /// Does this table support the use of a stord procedure.
        /// </summary>
        public bool StoredProcedureAllowed { get; set; }

        /// <summary>
        /// When adding the TableName prefix this is the surrounding encloser change or extend base default to provide provider encloser.
        /// </summary>
        [MaxLength(6)]
        public string TableEncloser { get; set; }

        /// <summary>
        /// Associated verbs that will be allowed to this provider.
        /// </summary>
        public virtual ICollection<DataProviderTypeVerb> Verbs { get; set; }

    }
}
