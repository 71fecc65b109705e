namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    /// <summary>
    /// These numbers are different from Enums.PELVAVIOAccountType (5, 10, 15), so the two enums
    /// must not be cast between each other.
    /// </summary>
    [System.Serializable]
    public enum PELVAVIOAccountType
    {
        None = 0,
        ExpressInternationalGL = 1,
        UK_National = 2,
        German_Domestic = 3,
        Italian_Domestic = 4,
        French_Domestic = 5
    }

}
