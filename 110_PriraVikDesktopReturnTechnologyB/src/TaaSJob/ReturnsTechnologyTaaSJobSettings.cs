namespace PriraVik.Desktop.ReturnTechnology.Batch.TaaSJob
{
    [System.Serializable]
    public class ReturnsTechnologyTaaSJobSettings
    {
        /// <summary>
        /// Database of the batch
        /// </summary>
        public int? BatchDatabaseID { get; set; }

        /// <summary>
        /// Filename of input file for batch
        /// </summary>
        public string InputFileName { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ReturnsTechnologyTaaSJobSettings()
        {
            // -1 marks no batch here, while the job's own settings class uses null for that.
            this.BatchDatabaseID = -1;
            this.InputFileName = "";
        }

    }
}
