/*
 * Handles product codes: lists unregistered solutions and validates a code. It also generates
 * codes from an employee id and an account number plus a solution, given as an object, an id
 * string or a three-digit code with check digits.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IProductCodeService
    {
        List<ProductCodeSolutionType> UnregisteredSolutions();
        bool ValidateProductCode(ProductCodes p);
        string GenerateProductCode(string EmployeeID, string AccountNumber, ProductCodeSolutionType solution);
        string GenerateProductCode(string EmployeeID, string AccountNumber, string solutionID);
        string GenerateProductCodeWithCheckDigits(string EmployeeID, string AccountNumber, string threeDigitCode);
    }
}
