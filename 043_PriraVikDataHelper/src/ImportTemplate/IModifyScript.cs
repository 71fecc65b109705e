/*
 * Contract for scripts that change an object by reference, given a table.
 */
using System.Data;

namespace PriraVik.DataHelper.ImportTemplate
{
    public interface IModifyScript
    {
        void ModifyObject(ref object o, DataTable table);
    }
}
