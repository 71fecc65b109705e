namespace PriraVik.BusinessObjects
{
    public enum ResidentialType
    {
        Unknown = 0,
        UNDETERMINED = 5,
        Residential = 1,
        RESIDENTIAL = 6,
        Business = 2,
        Commercial = 7,
        BOTH = 3,
        Unavailable = 4
    }
}
