/*
 * Text match modes numbered in tens from 10 to 60, with no zero member.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum Search
    {
        Equals = 10,
        StartsWith = 20,
        EndsWith = 30,
        Contains = 40,
        NotEqual = 50,
        NotContains = 60
    }
}
