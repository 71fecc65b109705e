/*
 * Marks which side of a copy a server stands on: source or target.
 */
namespace PriraVik.DatabaseCopy.Data.Enums
{
    public enum ServerDirectionType
    {
        Source,

        Target,
    }
}
