/*
 * Exposes one compile-time string constant through a static class.
 */
namespace PriraVik.Languages
{
    public static class TestConstants
    {
        /// <summary>
        /// Callers embed this value when compiled, so changes need rebuilding them.
        /// </summary>
        public const string Test = "TEST";
    }
}
