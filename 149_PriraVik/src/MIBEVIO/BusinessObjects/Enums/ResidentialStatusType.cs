/*
 * Residential status values: None is 0, Residential 1, Commerical 2.
 */
namespace PriraVik.MIBEVIO.BusinessObjects.Enums
{
    public enum ResidentialStatusType
    {
        None, Residential, Commerical
    }
}
