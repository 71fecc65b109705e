namespace PriraVik.Desktop.BackupRestore
{
    /// <summary>
    /// This class will store a key and value of extended sender information.
    /// </summary>
    public class SenderExtendedInfoModel
    {
        /// <summary>
        /// Gets or sets Key.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SenderExtendedInfoModel"/> class.
        /// </summary>
        public SenderExtendedInfoModel()
        {
            // Key and value start as empty strings rather than null, so a pair that was never
            // filled still reads as text.
            Key = "";
            Value = "";
        }
    }
}
