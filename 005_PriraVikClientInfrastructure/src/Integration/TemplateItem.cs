/*
 * Pairs a display name with a database ID; the ID defaults to -42 when none is passed.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    public class TemplateItem
    {
        public TemplateItem(string name = "", int id = -42)
        {
            this.Name = name;
            this.DatabaseID = id;
        }

        public string Name
        {
            get; set;
        }

        public int DatabaseID
        {
            get; set;
        }
    }
}
