/*
 * COM interface for TableRowData's Add, Clear and AddItems cell methods.
 */
using System;
using System.Runtime.InteropServices;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("40821840-3D4B-4EE9-B887-614A6BF53121")]
    public interface _TableRowData
    {
        void Add(String o);
        void Clear();
        void AddItems(String[] o);
    }
}
