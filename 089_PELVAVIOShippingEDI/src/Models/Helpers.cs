/*
 * Static helpers for lists of EDI fields: joining field values into one output line, building a
 * per-field debug report, and adding items to a list without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace PELVAVIO.Shipping.EDI.Models
{
    public static class Helpers
    {
        /// <summary>
        /// Joins the already formatted values in list order with no separators, so the line width
        /// is the sum of the field lengths. A null list gives an empty string.
        /// </summary>
        [DebuggerStepThrough]
        public static string MakeLine(List<EDI_Field> EDI_Fields)
        {
            if(EDI_Fields == null)
                return "";
            var DataLine = new StringBuilder();
            foreach (var field in EDI_Fields)
            {
                DataLine.Append(field.FieldValue);
            }

            return DataLine.ToString();
        }

        public static string PropInfo(List<EDI_Field> EDI_Fields)
               {
                   string retVal = "";
                   int nA=0, nE=0;
                   foreach (var item in EDI_Fields)
                   {
                       retVal += "Number: " + item.FieldNumber + "\t"
                                 + "PELVAVIO Field Name:  " + item.PELVAVIOFieldName + "\t"
                                 + "Lengths (A|E|Data):" + item.FieldValue.Length + "|" + item.Length + "|" + item.FieldValue + "\t"
                                 + "Comment: " + item.FieldComment + "\t"
                                 + "Pad: " + item.PadType + Environment.NewLine;
                       // Running totals of stored value widths and declared lengths. The summary
                       // line prints them side by side so that a field whose value width differs
                       // from its Length shows up.
                       nA += item.FieldValue.Length;
                       nE += item.Length;
                   }

                   retVal += "Actual Vs Expected\t" + nA + "\t" + nE + Environment.NewLine;
                   return retVal;

               }

        public static void AddDistinct<T>(this List<T> list, T item)
        {
            if (list == null)
                return;
            // Equality is whatever List.Contains uses for T. EDI_Field does not override Equals,
            // so for it a duplicate means the same instance.
            if (!list.Contains(item))
            {
                list.Add(item);
            }
        }
    }
}
