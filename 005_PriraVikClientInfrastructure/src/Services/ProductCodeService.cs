/*
 * Builds and checks product codes that encode an account number and an employee ID through two
 * digit-substitution tables, behind a leading solution segment. Generation pads or truncates both
 * inputs to fixed lengths, encodes them into a body of four hyphen-separated groups of four, then
 * adds a prefix. The prefix is a three-digit identifier, a check-digit string, or a one-character
 * identifier between two random letters. Validation decodes the employee ID from the code,
 * rebuilds the body from the caller's account number, checks the prefix rule for the matching
 * solution, and compares the two. Solution types are resolved from the Unity container on every
 * call; no other state is shared between calls.
 */
using System;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;

using Unity;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Windows;
using System.Text;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Creates and Validates Product codes created with the three digit and single check digit contract
    /// when using product codes saved in the database please see PersistenceProductCodeService
    /// </summary>
    public class ProductCodeService : IProductCodeService 
    {
        /// <summary>
        /// Queried on each call for the installed IProductCodeSolutionType registrations and the
        /// persisted-code provider, so results follow whatever is registered at call time.
        /// </summary>
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator = null;

        public ProductCodeService(IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _Container = Container;
            _EventAggregator = EventAggregator;
        }



        /// <summary>
        /// A list of all the available solution types that do not have a product code in the database
        /// These solution types are installed modules that do not have a valid product code assigned
        ///  </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<ProductCodeSolutionType> UnregisteredSolutions()
        {
            System.Collections.Generic.List<ProductCodeSolutionType> unregistered = new System.Collections.Generic.List<ProductCodeSolutionType>();

            IProductCodeProvider databaseCodes = _Container.Resolve<IProductCodeProvider>();
            if (databaseCodes == null)
                throw new Exception(
                "Product code database provider is not loaded into the client.  Please ensure that the database is properly configured.");

            // Every stored code is loaded once, and installed solutions are matched against this
            // list in memory.
            List<ProductCodes> persistenceCodes = databaseCodes.Get();

            IEnumerable<IProductCodeSolutionType> solutionTypes = _Container.ResolveAll<IProductCodeSolutionType>();
            foreach (IProductCodeSolutionType installed in solutionTypes)
            {
                // A solution counts as registered when at least one stored code has a SolutionID
                // equal to its ModuleUniqueID; only a count of zero marks it unregistered.
                int numberRegistered = persistenceCodes.Count(k => k.SolutionID == installed.ModuleUniqueID);
                if (numberRegistered < 1)
                {
                    // The cast throws InvalidCastException if a registration is not a concrete
                    // ProductCodeSolutionType.
                    unregistered.Add((ProductCodeSolutionType)installed);
                }
               
            }


            return unregistered;
        }


        /// <summary>
        /// Validates the product code in the subsequent data structure (usually strings and integers passed as strings)
        /// All values in the data structure should be validated before this method is called.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool ValidateProductCode(ProductCodes p)
        {
            IEnumerable<IProductCodeSolutionType> solutionTypes =
                _Container.ResolveAll<IProductCodeSolutionType>();

            if (solutionTypes == null)
            {
                String msg = "There are no product code solution types loaded into the container.  Verify that you have installed modules that support product codes."; 
                throw new Exception(msg);
            }


            // An unknown SolutionID is an error, not a false result, unless CheckDigit has three
            // or more characters; in that case the code is judged by its check digit. Example:
            // CheckDigit "AB" with an unregistered SolutionID throws.
            if ((p.CheckDigit == null || p.CheckDigit.Length <3 ) && (solutionTypes.Count (k => k.ModuleUniqueID == p.SolutionID) <= 0))
            {
                string msg = "A product code provider was not registered for module solution id `" + p.SolutionID + "`";
                throw new Exception(msg);
            }



            IProductCodeSolutionType match = null;

            try
            {
                // If the lookup throws, match stays null and the check-digit rule below applies.
                match = solutionTypes.FirstOrDefault(k => k.ModuleUniqueID == p.SolutionID);
            }
            catch (Exception )
            {

            }


            //we need to update the employee_id in the product code object we are passing in so that
            //we can always regenerate the product code if we have a check digit.
            p.EmployeeID = GetEmployeeID(p.ProductCode);


            // EmployeeID has just been decoded from the code itself and written back into p,
            // overwriting the caller's value. The rebuilt body therefore really checks that the
            // code's account-number part matches p.AccountNumber, plus that the employee part
            // survives a decode and re-encode round trip.
            string productCodeWithoutSolutionType = CreateProductCodeWithoutSolutionType(p);

            //Get the solution type from the product code or the threedigitcodes used array
            //we can detect whether or not 3 digit solution types are being used by the string format in the db
            //only three digit product codes can be greater than 11 characters in length
            //a three digit solution type can be found in between the first two hyphens.
            //0x -and- 0xx
            string[] split = p.ProductCode.Split(new string[] { "-" }, StringSplitOptions.None);

            //Returns the part of the product code after the solution identifier.
            //we then just trim off the solution identifer so that we can regenerate the sub code based
            //upon the passed in account number and employee identifier
            if (split.Length < 1)           
               return false;   

            // With no registered solution, the first segment must equal the trimmed, upper-cased
            // CheckDigit, which is how GenerateProductCodeWithCheckDigits writes it.
            if (match == null)
            {
                if (p.CheckDigit == null || p.CheckDigit.Trim() == "")
                    return false;

                if (split[0] != p.CheckDigit.Trim().ToUpper())
                    return false;
            }
            else if (match.ThreeDigitSolutionIdentifierUsed)
            {
                // A three-digit identifier is written unchanged as the first segment by
                // GenerateProductCode, so it must match exactly in upper case.
                if (split[0] != match.SolutionIdentifier.ToUpper())
                    return false;
            }
            else
            {
                //in the case that a solution identifier is three digits long we should have to check to see if its the
                //correct three digit IDENTIFIER
                if (split[0].Length > 2)
                {
                    // Otherwise the first segment is random letter, identifier, random letter, so
                    // the identifier is at index 1. A segment of two or fewer characters skips
                    // this check entirely. Example: identifier "5" passes with any three-character
                    // segment whose middle character is '5'.
                    if (split[0].ToUpper().ToCharArray()[1].ToString() != match.SolutionIdentifier)
                        return false;
                }
            }

            // Everything after the first hyphen, upper-cased, must equal the rebuilt body exactly.
            // A code with no hyphen gives index -1, so the whole code is compared.
            int indexOfFirstHyphen = p.ProductCode.IndexOf('-');
            string trimmedProductCode = p.ProductCode.ToUpper().Substring(indexOfFirstHyphen + 1);



            //validate the product code
            return trimmedProductCode == productCodeWithoutSolutionType;


        }


        /// <summary>
        /// Produces the 19-character body as four groups of four. Group 1 is account digits 0-3,
        /// group 2 is digits 4-7, group 3 is account digit 8 followed by employee digits 0-2, and
        /// group 4 is employee digits 3-6. GetEmployeeID relies on this layout.
        /// </summary>
        private string CreateProductCodeWithoutSolutionType(ProductCodes p)
        {
            StringBuilder productCodeWithoutSolutionType = new StringBuilder();

            string AccountNumber = p.AccountNumber;
            string EmployeeID = p.EmployeeID;

            //we have to make sure they are of equal length 

            AccountNumber = AccountNumber.Trim();

            // The account number is fixed at nine characters: longer input keeps its first nine,
            // shorter input is left-padded with zeros. For example, "12345" becomes "000012345".
            // AccountNumber must be non-null here.
            if (AccountNumber.Length > 9)
            {
                AccountNumber = AccountNumber.Substring(0, 9);
            }
            else
            {
                while (AccountNumber.Length < 9)
                {
                    AccountNumber = "0" + AccountNumber;
                }
            }

            // A null or blank employee ID becomes "0000000"; otherwise it is fixed at seven
            // characters the same way, so "42" becomes "0000042" and "123456789" becomes
            // "1234567".
            if (EmployeeID == null)
                EmployeeID = "";

            EmployeeID = EmployeeID.Trim();

            if (EmployeeID.Length > 7)
            {
                EmployeeID = EmployeeID.Substring(0, 7);
            }
            else
            {
                while (EmployeeID.Length < 7)
                {
                    EmployeeID = "0" + EmployeeID;
                }
            }

            // Account digits 0-3 and 8 go through ConvertIntToLeter, and digits 4-7 through
            // ConvertIntToLeter2. Any non-digit character becomes '?', which can never match a
            // generated code.
            char[] accountChars = AccountNumber.ToCharArray();

            for (int i = 0; i < 4; i++)
            {
                productCodeWithoutSolutionType.Append(ConvertIntToLeter(accountChars[i]));
            }

            productCodeWithoutSolutionType.Append("-");

            for (int i = 4; i < 8; i++)
            {
                productCodeWithoutSolutionType.Append(ConvertIntToLeter2(accountChars[i]));
            }

            productCodeWithoutSolutionType.Append("-");
            for (int i = 8; i < 9; i++)
            {
                productCodeWithoutSolutionType.Append(ConvertIntToLeter(accountChars[i]));
            }

            // Employee digits 0-2 use ConvertIntToLeter2 and digits 3-6 use ConvertIntToLeter,
            // mirrored by the decoders in GetEmployeeID.
            accountChars = EmployeeID.ToCharArray();

            for (int i = 0; i < 3; i++)
            {
                productCodeWithoutSolutionType.Append(ConvertIntToLeter2(accountChars[i]));
            }

            productCodeWithoutSolutionType.Append("-");
            for (int i = 3; i < 7; i++)
            {
                productCodeWithoutSolutionType.Append(ConvertIntToLeter(accountChars[i]));
            }


            return productCodeWithoutSolutionType.ToString();
        }



        /// <summary>
        /// Looks the solution up by ModuleUniqueID. An unknown ID, or a registration that is not a
        /// concrete ProductCodeSolutionType, ends in the generic exception below.
        /// </summary>
        public string GenerateProductCode(string EmployeeID, string AccountNumber, string solutionID)
        {
            IEnumerable<IProductCodeSolutionType> solutionTypes = _Container.ResolveAll<IProductCodeSolutionType>();

            if (solutionTypes.Count(k => k.ModuleUniqueID == solutionID) > 0)
            {
                IProductCodeSolutionType sol = solutionTypes.FirstOrDefault(k => k.ModuleUniqueID == solutionID);

                if (sol is ProductCodeSolutionType)
                    return GenerateProductCode(EmployeeID, AccountNumber, (ProductCodeSolutionType)sol);
            }

            throw new Exception("Error creating product code for solution.");
        }


        /// <summary>
        /// Creates an integer string representing the employee id part of the product code
        /// </summary>
        /// <param name="productCode"></param>
        /// <returns></returns>
        private string GetEmployeeID(string productCode)
        {
            // Needs at least 13 characters and five hyphen-separated segments, otherwise it
            // returns empty. CreateProductCodeWithoutSolutionType then pads the empty result to
            // "0000000".
            string returnValue = "";
            if (productCode == null || productCode.Length < 13)
                return "";

            string[] split = productCode.Split('-');

            if (split.Length < 5)
                return "";

            //we need the last 3 values as an employee id
            string first = split[3].Substring(1);

            // Segment 3 begins with the last account digit, so its first character is skipped; an
            // empty segment 3 makes Substring throw. Its remaining three characters are undone
            // with ConvertLetterToInt2 and segment 4 with ConvertLetterToInt. Unknown characters
            // decode to '%'.
            foreach (char c in first)
            {
                returnValue += ConvertLetterToInt2(c).ToString();
            }


            string second = split[4];

            foreach (char c in second)
            {
                returnValue += ConvertLetterToInt(c).ToString();
            }


            return returnValue;
        }



        public string GenerateProductCode(String EmployeeID, String AccountNumber, ProductCodeSolutionType solution)
        {
            string returnValue = "";

            ProductCodes codes = new ProductCodes();
            codes.AccountNumber = AccountNumber;
            codes.EmployeeID = EmployeeID;
            codes.SolutionID = solution.SolutionIdentifier;

           returnValue = CreateProductCodeWithoutSolutionType(codes);

            
            // A three-digit identifier is used as the prefix unchanged, so this path is
            // deterministic for the same inputs.
            if (solution.ThreeDigitSolutionIdentifierUsed)
            {
                return solution.SolutionIdentifier + "-" + returnValue.Trim().ToUpper();
            }

            Random r = new Random();
           

            // Random.Next(1, 9) excludes 9, so front and back are digits 1 to 8, each turned into
            // a character by ConvertIntToLeter. The identifier between them lands at index 1,
            // which is what ValidateProductCode checks.
            int front = r.Next(1, 9);
            int back = r.Next(1, 9);

            string solutionIdentifier =
                ConvertIntToLeter(front.ToString().ToCharArray()[0]).ToString() +
                solution.SolutionIdentifier +
                ConvertIntToLeter(back.ToString().ToCharArray()[0]).ToString();

            return solutionIdentifier + "-" + returnValue.Trim().ToUpper();
        }


        /// <summary>
        /// The trimmed, upper-cased threeDigitCode becomes the first segment; it must be non-null.
        /// ValidateProductCode accepts the result when CheckDigit holds the same value and no
        /// solution is registered under the SolutionID.
        /// </summary>
        public String GenerateProductCodeWithCheckDigits(String EmployeeID, String AccountNumber, String threeDigitCode)
        {
            string returnValue = "";

            ProductCodes codes = new ProductCodes();
            codes.AccountNumber = AccountNumber;
            codes.EmployeeID = EmployeeID;
            codes.CheckDigit = threeDigitCode;

            returnValue = CreateProductCodeWithoutSolutionType(codes);


            return threeDigitCode.ToUpper().Trim() + "-" + returnValue.Trim().ToUpper();
            

        }



        /// <summary>
        /// Maps '0' to '9' to their numeric values and every other character to -1.
        /// </summary>
        private int ReturnInt(char s)
        {
            switch (s)
            {

                case '0':
                    return 0;
                case '1':
                    return 1;
                case '2':
                    return 2; 
                case '3':
                    return 3; 
                case '4':
                    return 4; 
                case '5':
                    return 5; 
                case '6':
                    return 6; 
                case '7':
                    return 7; 
                case '8':
                    return 8; 
                case '9':
                    return 9; 
            }

            return -1;
        }


        /// <summary>
        /// IGNORES CAPITAL AND LOWERCASE Z because the keyboards on the HHTs do not work well where uppercase Z is
        /// A reverse caeser algorithm
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private char ConvertIntToLeter(char i)
        {
            try
            {
                // Each digit maps to a distinct character so that ConvertLetterToInt can invert
                // it; non-digits fall through to '?'.
                switch (i)
                {

                    case '0':
                        return ('J');
                    case '1':
                        return ('4');
                    case '2':
                        return ('U');
                    case '3':
                        return ('Y');
                    case '4':
                        return ('F');
                    case '5':
                        return ('8');
                    case '6':
                        return ('L');
                    case '7':
                        return ('2');
                    case '8':
                        return ('X');
                    case '9':
                        return ('I');
                }
            }
            catch (Exception )
            {
                
            }
            
            return '?';
        }

        /// <summary>
        /// Reverse of ConvertIntToLeter
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private char ConvertLetterToInt(char a)
        {
            try
            {
                // Case-sensitive inverse of ConvertIntToLeter: lower-case input, '?' and any
                // unlisted character return '%'.
                switch (a)
                {
                    case 'J':
                        return ('0');
                    case '4':
                        return ('1');
                    case 'U':
                        return ('2');
                    case 'Y':
                        return ('3');
                    case 'F':
                        return ('4');
                    case '8':
                        return ('5');
                    case 'L':
                        return ('6');
                    case '2':
                        return ('7');
                    case 'X':
                        return ('8');
                    case 'I':
                        return ('9');
                }
            }
            catch (Exception )
            {
                
            }
            
            return '%';
        }

        /// <summary>
        /// IGNORES CAPITAL AND LOWERCASE Z because the keyboards on the HHTs do not work well where uppercase Z is
        /// A reverse caeser algorithm
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private char ConvertIntToLeter2(char i)
        {
            try
            {
                // A second, independent digit table, used for account digits 4-7 and employee
                // digits 0-2; non-digits fall through to '?'.
                switch (i)
                {

                    case '0':
                        return ('D');
                    case '1':
                        return ('0');
                    case '2':
                        return ('A');
                    case '3':
                        return ('G');
                    case '4':
                        return ('B');
                    case '5':
                        return ('E');
                    case '6':
                        return ('C');
                    case '7':
                        return ('H');
                    case '8':
                        return ('K');
                    case '9':
                        return ('Q');
                }
            }
            catch (Exception )
            {
                
            }
            
            return '?';
        }

        /// <summary>
        /// Reverse of ConvertIntToLeter2
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private char ConvertLetterToInt2(char a)
        {
            try
            {
                // Case-sensitive inverse of ConvertIntToLeter2: unlisted characters return '%'.
                switch (a)
                {
                    case 'D':
                        return ('0');
                    case '0':
                        return ('1');
                    case 'A':
                        return ('2');
                    case 'G':
                        return ('3');
                    case 'B':
                        return ('4');
                    case 'E':
                        return ('5');
                    case 'C':
                        return ('6');
                    case 'H':
                        return ('7');
                    case 'K':
                        return ('8');
                    case 'Q':
                        return ('9');
                }
            }
            catch (Exception )
            {
                
            }
            
            return '%';
        }
    }
}
