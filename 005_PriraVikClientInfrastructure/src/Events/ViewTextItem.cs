/*
 * Title and text to display; the title defaults to "View Text File".
 */
namespace PriraVik.Client.Infrastructure.Events
{
    public class ViewTextItem
    {
        public string TitleName { get; set; }
        public string Text { get; set; }

        public ViewTextItem()
        {
            TitleName = "View Text File";
            Text = "";
        }
    }
}
