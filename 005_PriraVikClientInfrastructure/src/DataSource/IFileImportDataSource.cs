namespace PriraVik.Client.Infrastructure.DataSource
{
    /// <summary>
    /// Interface used for provider sources that import files
    /// </summary>
    public interface IFileImportDataSource
    {

        /// <summary>
        /// USed to filter the files displayed in the Open file dialog box
        /// </summary>
        string FileFilter { get; }

        /// <summary>
        /// USed to set the start dierectory for the open file dialog box
        /// </summary>
        string DefaultFile { get; }

        /// <summary>
        /// Sets the file the import will read from.
        /// </summary>
        void SetFile(string file);

    }
}
