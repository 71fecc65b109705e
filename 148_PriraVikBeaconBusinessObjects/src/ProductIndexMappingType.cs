namespace PriraVik.Beacon.BusinessObjects 
{ 
    /// <summary>
    /// None = 0 is what an unset field holds.
    /// </summary>
    public enum ProductIndexMappingType
    {
        None = 0,
        Algorithm = 5,
        Static = 10
    }
}
