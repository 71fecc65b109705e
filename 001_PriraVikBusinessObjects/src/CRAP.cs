/*
 * Defines an internal class whose one method takes an object by reference and a DataTable.
 */
using System.Windows;

using System.Data;

namespace PriraVik.BusinessObjects
{
    class CRAP
    {
        public void ModifyObject( ref object o, DataTable table )
        {
 
        }
    }
}
