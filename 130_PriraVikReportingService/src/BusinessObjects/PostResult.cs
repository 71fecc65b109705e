/*
 * Holds the outcome of a post: an error flag that starts false and a message that starts empty.
 */
#pragma warning disable CS1591
#pragma warning disable IDE1006 // Naming Styles

namespace PriraVik.Reporting.Service.BusinessObjects
{
    public class PostResult
    {
        public bool Error { get; set; }
        public string Message { get; set; }
        public PostResult()
        {
            Error = false;
            Message = "";
        }
    }
}
