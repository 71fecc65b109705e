namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The numbers are explicit, so reordering the members does not change their values.
    /// </summary>
    public enum IntegrationProcessType
    {
        Single = 0,
        Batch = 1,
        // The names the modules register and look up integrations under stand for the way they
        // run: those registered with a batch provider or listed on the batch screens are Batch,
        // those run one object at a time (Link steps, lookups, the integration screens) Single.
        BATCH = Batch,
        BatchCapable = Batch,
        BatchCoordinator = Batch,
        BatchProcessOnly = Batch,
        BatchProvider = Batch,
        LargeBatch = Batch,
        MAILROOM = Batch,
        Download = Batch,
        ShipmentExport = Batch,
        Rating = Batch,
        EXPORT_ONLY = Batch,
        Import = Batch,
        IMPORT = Batch,
        InitiateAction = Batch,
        ObjectByObject = Batch,
        Singular = Single,
        Queued = Single,
        Synchronous = Single,
        Blocking = Single,
        ManuallyRun = Single,
        Integration = Single,
        GetData = Single,
        Full = Single,
        SendReceive = Single,
        ImportExport = Single,
        ExternalIntegration = Single,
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
        First,
        ImportExport,
        Insert_Update,
        Link,
        Mapping = Export,
        EXPORT = Export,
        ExportOnly = Export,
        ExportTask = Export,
        ExportFromDeveloper = Export,
        ImportIntoPriraVikApplication = Import,
        ImportToDeveloper = Import,
        FILE_BASED = Import,
        Dynamic = Import,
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
