namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Units of a tracked weight. Weight.ToString prints the member name, so each spelling the
    /// callers use (the engine, 128, and the PELVAVIO tracking, 080) is its own member.
    /// </summary>
    public enum WeightUnits
    {
        kg,
        KILOGRAMS,
        POUNDS,
        KG,
        LBS
    }
}
