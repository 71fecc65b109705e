/*
 * Carries one country row for import. Code and Name start empty and PostalAware starts false, and
 * the Description attributes label each column.
 */
namespace PriraVik.Desktop.Databases.Models
{
    public class CountryImportModel
    {
        [System.ComponentModel.Description("2 digit Code")]
        public string Code { get; set; }
        [System.ComponentModel.Description("Name")]
        public string Name { get; set; }
        [System.ComponentModel.Description("Postal Aware")]
        public bool PostalAware { get; set; }
        public CountryImportModel()
        {
            this.Code = "";
            this.Name = "";
            this.PostalAware = false;
        }
    }

}
