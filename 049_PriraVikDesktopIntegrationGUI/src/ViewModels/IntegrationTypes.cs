namespace PriraVik.Desktop.Integration.GUI
{
    /// <summary>
    /// Represents integration types.
    /// </summary>
    public enum IntegrationTypes
    {
        /// <summary>
        /// Batch integration type, based on integration engine 2.
        /// </summary>
        Batch,

        /// <summary>
        /// Integration type based on the engine of version 1.
        /// </summary>
        Integration
    };
}
