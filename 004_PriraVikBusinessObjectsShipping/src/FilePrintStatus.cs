namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The outcome of printing label files: success, and a title and message to show when it
    /// failed.
    /// </summary>
    public class FilePrintStatus
    {
        public bool Status { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }

        public FilePrintStatus()
        {
            Status = true;
            Title = "";
            Message = "";
        }
    }
}
