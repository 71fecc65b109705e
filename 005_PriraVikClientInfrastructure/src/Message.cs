namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// A message the shell shows in its message box: a title and the text.
    /// </summary>
    public class Message
    {
        public Message()
        {
            Title = "";
            MessageContents = "";
        }

        /// <summary>A message with its text and title (081's form).</summary>
        public Message(string messageContents, string title) : this()
        {
            MessageContents = messageContents;
            Title = title;
        }

        public string Title { get; set; }
        public string MessageContents { get; set; }
        /// <summary>Name of the field the shell gives focus back to when the message closes (071, 049, 091, 092; 008 reads it).</summary>
        public string FocusEventGUID { get; set; }
        /// <summary>ID published on MessageBoxCloseEvent when the message closes (008 reads it).</summary>
        public string CloseEventGUID { get; set; }
    }
}
