/*
 * Converts between the one-letter tax ID codes held as strings and TaxIDTypes values, in both
 * directions.
 */
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.Data.SQLProvider
{
    public static class TaxID
    {
        public static TaxIDTypes GetTaxIDType(string s)
        {
            // Case and surrounding spaces are ignored, and null or blank counts as "E"; so " v "
            // gives VAT and "X" gives Other.
            if (s == null || s.Trim() == ""||s.Trim().ToUpper()=="E") return TaxIDTypes.FederalEIN;
            else if (s.Trim().ToUpper() == "O") return TaxIDTypes.Other;
            else if (s.Trim().ToUpper() == "V") return TaxIDTypes.VAT;
            else return TaxIDTypes.Other;
        }
        public static string GetTaxIDType(TaxIDTypes t)
        {
            switch (t)
            {
                case TaxIDTypes.Other:
                    return "O";
                case TaxIDTypes.FederalEIN:
                    return "E";
                case TaxIDTypes.VAT:
                    return "V";
                // Reading "N" back through the string overload yields Other.
                default:
                    return "N";
            }
        }
    }
}
