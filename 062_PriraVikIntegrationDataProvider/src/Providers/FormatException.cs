/*
 * Flattens an exception and its chain of inner exceptions into one string. It recurses through
 * InnerException until that is null, adding one "Error: message" entry, wrapped in line breaks,
 * per level.
 */
namespace PriraVik.Integration.DataProvider.Providers
{
    using System;


    /// <summary>
    /// Class FormatException.
    /// </summary>
    public static class FormatException
    {
        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <returns>System.String.</returns>
        public static string GetException(Exception ex)
        {
            string output = "";

            output = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;

            if (ex.InnerException != null)
            {

                output += GetException(ex.InnerException);
            }

            return output;
        }
    }
}
