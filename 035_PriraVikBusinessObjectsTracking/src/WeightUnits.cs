namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Units of a tracked weight. The engine (128) and the PELVAVIO tracking (080) spell them their
    /// own way; each spelling is the member it means, and Weight.ToString prints the member's own
    /// name.
    /// </summary>
    public enum WeightUnits
    {
        kg,
        POUNDS,
        KILOGRAMS = kg,
        KG = kg,
        LBS = POUNDS
    }
}
