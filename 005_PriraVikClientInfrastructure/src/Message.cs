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

        public string Title { get; set; }
        public string MessageContents { get; set; }
    }
}
