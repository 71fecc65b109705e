/*
 * Gives the module's name as a const string, compiled into each caller.
 */
namespace PriraVik.Rating.BusinessObjects.Models;

public static class ModuleName
{
    public const string Name = "Rating Business Objects";
}
