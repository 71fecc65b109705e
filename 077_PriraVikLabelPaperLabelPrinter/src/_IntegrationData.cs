/*
 * COM interface listing the methods IntegrationData exposes for adding and clearing its fields,
 * label file names and tables.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("4EDCB107-0213-4FB9-92EA-6B34F777C506")]    
    public interface _IntegrationData
    {
        void AddIntegrationField(IntegrationField fld);
        void AddIntegrationFields(int id, string value);
        void ClearIntegrationFields();

        void AddLabelFile(String s);
        void ClearLabelFiles();

        void AddTableData(TableData d);
        void ClearTableData();
    }
}
