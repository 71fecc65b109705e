namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The numbers are explicit, so reordering the members does not change their values.
    /// </summary>
    public enum IntegrationProcessType
    {
        Single = 0,
        Batch = 1,
        // Further names the modules use.
        BATCH,
        BatchCapable,
        BatchCoordinator,
        BatchProcessOnly,
        BatchProvider,
        Blocking,
        Download,
        EXPORT_ONLY,
        ExternalIntegration,
        Full,
        GetData,
        IMPORT,
        Import,
        ImportExport,
        InitiateAction,
        Integration,
        LargeBatch,
        MAILROOM,
        ManuallyRun,
        ObjectByObject,
        Queued,
        Rating,
        SendReceive,
        ShipmentExport,
        Singular,
        Synchronous,
    }

    /// <summary>
    /// None means the integration neither imports nor exports.
    /// </summary>
    public enum IntegrationImportExportType
    {
        Import = 0,
        Export = 1,
        None = 2,
        // Further names the modules use.
        BatchOnly,
        Dynamic,
        EXPORT,
        ExportFromDeveloper,
        ExportOnly,
        ExportTask,
        FILE_BASED,
        First,
        ImportExport,
        ImportIntoPriraVikApplication,
        ImportToDeveloper,
        Insert_Update,
        Link,
        Mapping,
    }

    /// <summary>
    /// These strings are matched by value when field names are built or parsed, so changing any of
    /// them breaks existing mappings.
    /// </summary>
    public static class IntegrationConstants
    {
        /// <summary>
        /// Joins the parts of a field path. For example, "Ship ▷ Weight".
        /// </summary>
        public const string FieldDivider = " ▷ ";

        /// <summary>
        /// The marker characters keep this key from clashing with a real field name.
        /// </summary>
        public const string IntegrationIDField = "#!#!IntegrationIDField!#!#";

        public const string IntegrationIDName = " *** REQUIRED  Integration Lookup ID  ***";

        public const string ConcatenatedFieldName = " *** Concatenated Fields  ***";

        public const string LogicFieldName = " *** Logic Field  ***";

        /// <summary>
        /// IntegrationGUIDs of the pickups export and delete integrations (same values as the
        /// integration wizard's quick-create events).
        /// </summary>
        public const string PickupsWritebackID = "PickupWriteBack-943C-9D31C3128F6B";

        public const string PickupsDeleteGUID = "PickupDelete-48A8-A019-2CF13C618B2D";

    }
}
