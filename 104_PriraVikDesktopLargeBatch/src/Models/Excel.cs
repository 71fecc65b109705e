/*
 * Reports whether Excel is available by looking up the "Excel.Application" COM ProgID. A null type
 * or any exception during the lookup both give false.
 */
using System;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public static class Excel
    {

        public static bool IsInstalled
        {
            get
            {
                Type officeType;

                try
                {
                    officeType = Type.GetTypeFromProgID("Excel.Application");
                    if (officeType == null)
                    {
                        return false;
                    }
                    else
                        return true;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
    }
}
