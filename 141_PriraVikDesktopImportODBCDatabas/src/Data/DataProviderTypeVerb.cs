namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Type to indicate the providers verb and more detail about it.
    /// </summary>
    public class DataProviderTypeVerb
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataProviderTypeVerb()
        {
            // Verb starts empty, and an empty string fails the Required check on save. A real verb
            // must be set before saving.
            Verb = "";
            Description = "";
            Encrypt = false;
            Required = false;
            // The whole pipe delimited list, pipes included, must fit within 100 characters.
            AllowedValues = "";

            //  Allows you to define it in the database and the various places
            //  can pick it up.
            File = false;
            Folder = false;
        }
        /// <summary>
        /// Unique ID for key
        /// </summary>
        [Required]
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// The verb, which is the name in the database we are look for and the name DriverListControl_VISUAL2 will assign.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string Verb { get; set; }
        /// <summary>
        /// The description of the verb.
        /// </summary>
        [MaxLength(100)]
        public string Description { get; set; }
        /// <summary>
        /// Indicates if we need to encript the value before we save it.
        /// </summary>
        public bool Encrypt { get; set; }
        /// <summary>
        /// Inidcates that this must have a value in order to create the connection.
        /// </summary>
        public bool Required { get; set; }
        /// <summary>
        /// The provider.
        /// </summary>
        public int ProviderID { get; set; }
        /// <summary>
        /// A pipe delimitered string that provides information about allowed values
        /// </summary>
        [MaxLength(100)]
        public string AllowedValues { get; set; }
        /// <summary>
        /// Binary True/False (Used by file selection type selection in Visual2 UI)
        /// </summary>
        public bool File { get; set; }
        /// <summary>
        /// Binary True/False (Used by folder selection type selection in Visual2 UI)
        /// </summary>
        public bool Folder { get; set; }

        /// <summary>
        /// ProviderID is a non-nullable int, so every verb must point at exactly one provider.
        /// </summary>
        [ForeignKey("ProviderID")]
        public virtual DataProviderType Provider { get; set; }
    }
}
