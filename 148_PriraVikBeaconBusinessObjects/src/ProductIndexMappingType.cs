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
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        ProductIndex = 12,
        Direct = 13,
        Ignore = 14,
        Override = 15,
    }
}
