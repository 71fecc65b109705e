/*
 * Fixed product code settings: a solution code letter and a three-digit flag set to false.
 */
using System;


namespace PriraVik.Label.PaperLabelDesigner.Models
{
    public static class ProductCode
    {
        public const string PRODUCT_CODE_SOLUTION_CODE = "C";
        public const Boolean PRODUCT_CODE_THREE_DIGIT = false;
    }
}
