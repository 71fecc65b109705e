using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A product code entered for a module (solution): the code and the account and employee it
    /// was issued for. Checking it is up to the product code service.
    /// </summary>
    [Serializable]
    public class ProductCodes
    {
        public int? DatabaseID { get; set; }

        public string ModuleName { get; set; }

        /// <summary>The unique ID of the module (solution) the code is for.</summary>
        public string SolutionID { get; set; }

        public string AccountNumber { get; set; }

        public string EmployeeID { get; set; }

        public string ProductCode { get; set; }

        public string CheckDigit { get; set; }

        public DateTime CreateDate { get; set; }

        public ProductCodes()
        {
            ModuleName = "";
            SolutionID = "";
            AccountNumber = "";
            EmployeeID = "";
            ProductCode = "";
            CheckDigit = "";
            CreateDate = DateTime.Now;
        }
    }

    /// <summary>
    /// A module that needs a product code, as the module registers itself: its name and unique ID,
    /// and the identifier its codes start with (three letters when ThreeDigitSolutionIdentifierUsed).
    /// </summary>
    public interface IProductCodeSolutionType
    {
        string ModuleName { get; set; }

        string ModuleUniqueID { get; set; }

        string SolutionIdentifier { get; set; }

        bool ThreeDigitSolutionIdentifierUsed { get; set; }
    }

    public class ProductCodeSolutionType : IProductCodeSolutionType
    {
        public string ModuleName { get; set; }

        public string ModuleUniqueID { get; set; }

        public string SolutionIdentifier { get; set; }

        public bool ThreeDigitSolutionIdentifierUsed { get; set; }

        public ProductCodeSolutionType()
        {
            ModuleName = "";
            ModuleUniqueID = "";
            SolutionIdentifier = "";
            ThreeDigitSolutionIdentifierUsed = false;
        }
    }
}
