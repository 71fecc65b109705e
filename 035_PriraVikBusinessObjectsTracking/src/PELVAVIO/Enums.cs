namespace PriraVik.BusinessObjects.Tracking.PELVAVIO
{
    // The settings object (Account.cs) and the tracking screen (080) name these choices
    // differently; every name they use is its own member, because several of them are sent as
    // text (ToString) and must keep their own name.

    /// <summary>
    /// What a PELVAVIO track request searches by.
    /// </summary>
    public enum PELVAVIOTrackingType
    {
        PELVAVIO_CONSIGNMENT,
        ConsignmentNo,
        ReferenceNo,
        Account,
        CollectionId,
        ConsignmentNumbers,
        CustomerReferences
    }

    /// <summary>
    /// Domestic or international shipments.
    /// </summary>
    public enum MarketType
    {
        DOMESTIC,
        Domestic,
        International,
        Import,
        D,
        O
    }

    /// <summary>
    /// Which account a reference search is sent with.
    /// </summary>
    public enum PELVAVIOReferenceTrackingType
    {
        NONE,
        NotSent,
        SenderAccount,
        SelectedAccount,
        ManualAccount,
        Shipment
    }

    /// <summary>
    /// How the dates of an account search are given.
    /// </summary>
    public enum DateRangeType
    {
        NONE,
        TodayOnly,
        NumberOfDays,
        SpecifiedDates,
        Range
    }

    /// <summary>
    /// How much detail a track reply carries.
    /// </summary>
    public enum DetailType
    {
        SUMMARY,
        COMPLETE,
        Summary,
        Complete
    }
}
