namespace PriraVik.BusinessObjects
{
    public enum ResidentialType
    {
        Unknown = 0,
        UNDETERMINED = Unknown,
        Residential = 1,
        RESIDENTIAL = Residential,
        Business = 2,
        Commercial = Business,
        BOTH = 3,
        Unavailable = 4
    }
}
