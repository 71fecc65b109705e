/*
 * Serializable backup record for a product code tied to an account, employee, module and solution
 * id; the constructor empties the strings and stamps a creation time.
 */
using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class ProductCodeBackup
    {
        public string UniqueName { get; set; }
        public string AccountNumber { get; set; }
        public DateTime? CreateDate { get; set; }
        public string EmployeeID { get; set; }
        public string ModuleName { get; set; }
        public string ProductCode { get; set; }
        public string SolutionID { get; set; }

        public ProductCodeBackup()
        {
            AccountNumber = "";
            // DateTime.Now is local machine time taken at construction, so a new record carries
            // that value until another date is assigned.
            CreateDate = DateTime.Now;
            EmployeeID = "";
            ModuleName = "";
            ProductCode = "";
            SolutionID = "";
        }

    }

}
