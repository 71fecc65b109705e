/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace PriraVik.Desktop.Integration.GUI
{
    class GlobalSuppressions
    {
        public GlobalSuppressions()
        {
        }

        
    }
}
