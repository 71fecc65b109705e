namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// State of a scale as its last reading reported it; Unknown until a reading is taken.
    /// </summary>
    public enum DeviceStatus
    {
        Unknown,
        Fault,
        StableAtZero,
        UnStable,
        Stable,
        UnderZero,
        OverLimit,
        RequiresReCalibration,
        RequiresReZero,
        Exception
    }
}
