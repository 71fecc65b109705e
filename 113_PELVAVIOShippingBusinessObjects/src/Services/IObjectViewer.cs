/*
 * Turns any object, or a list of objects, into a DataTable, and can display an object, optionally
 * under a name, or export it.
 */
using System.Collections.Generic;
using System.Data;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IObjectViewer
    {        
        DataTable GetTable(object o);
        void DisplayObject(object o);
        void DisplayObject(object o, string name);
        DataTable GetTableFromList(List<object> o);
        void ExportObject(object o);
    }
}
