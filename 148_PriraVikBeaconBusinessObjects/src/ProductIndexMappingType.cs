namespace PriraVik.Beacon.BusinessObjects 
{ 
    /// <summary>
    /// None = 0 is what an unset field holds.
    /// </summary>
    public enum ProductIndexMappingType
    {
        None = 0,
        Algorithm = 5,
        Static = 10,
        // Names that the Beacon data provider (096) uses; no member of this enum stands for them yet.
        DestinationSearchKey = 11,
    }
}
