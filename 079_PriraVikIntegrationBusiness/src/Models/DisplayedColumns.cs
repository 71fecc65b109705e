/*
 * Serializable record of a column path, its description and whether the column is displayed; new
 * instances start displayed, with an empty path and description.
 */
namespace PriraVik.Integration.Business.Models
{
    [System.Serializable]
    public class DisplayedColumns
    {
        public string Path { get; set; }
        public bool Displayed { get; set; }
        public string Description { get; set; }

        public DisplayedColumns()
        {
            this.Path = "";
            this.Displayed = true;
            this.Description = "";
        }

    }
}
