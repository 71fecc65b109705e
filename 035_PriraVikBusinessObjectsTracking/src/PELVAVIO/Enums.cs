namespace PriraVik.BusinessObjects.Tracking.PELVAVIO
{
    // The settings object (Account.cs) and the tracking screen (080) name these choices
    // differently; a name that means another member is that member, and the text sent is the
    // member's own name (EnumNames.MemberName).

    /// <summary>
    /// What a PELVAVIO track request searches by.
    /// </summary>
    public enum PELVAVIOTrackingType
    {
        ConsignmentNo,
        ReferenceNo,
        Account,
        PELVAVIO_CONSIGNMENT = ConsignmentNo,
        ConsignmentNumbers = ConsignmentNo,
        CustomerReferences = ReferenceNo,
        CollectionId = Account
    }

    /// <summary>
    /// Domestic or international shipments.
    /// </summary>
    public enum MarketType
    {
        D,
        O,
        Import,
        DOMESTIC = D,
        Domestic = D,
        International = O
    }

    /// <summary>
    /// Which account a reference search is sent with.
    /// </summary>
    public enum PELVAVIOReferenceTrackingType
    {
        NotSent,
        SenderAccount,
        SelectedAccount,
        ManualAccount,
        Shipment,
        NONE = NotSent
    }

    /// <summary>
    /// How the dates of an account search are given.
    /// </summary>
    public enum DateRangeType
    {
        TodayOnly,
        NumberOfDays,
        SpecifiedDates,
        Range,
        NONE = TodayOnly
    }

    /// <summary>
    /// How much detail a track reply carries.
    /// </summary>
    public enum DetailType
    {
        Summary,
        Complete,
        SUMMARY = Summary,
        COMPLETE = Complete
    }
}
