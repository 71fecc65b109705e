/*
 * Lets a script change an object in place, passed by ref, alongside a DataTable.
 */
using System.Data;

namespace PriraVik.DataHelper.ImportTemplate
{
    public interface IModifyScript
    {
        void ModifyObject(ref object o, DataTable table);
    }
}
