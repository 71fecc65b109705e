/*
 * Storage contract for FSMSFieldDescription records: update, single or bulk insert, delete by ID
 * or without arguments, and listing, plus a Get that takes an FSMSField list and returns an
 * ObservableCollection of FSMSField.
 */
using PriraVik.Desktop.TransEdit.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PriraVik.Desktop.TransEdit.DataProviders
{
    public interface ITransEditProvider
    {
        void Update(FSMSFieldDescription field);

        void Insert(FSMSFieldDescription field);
        void Insert(List<FSMSFieldDescription> fields);

        void Delete(string ID);

        void Delete();

        List<FSMSFieldDescription> Get();
        ObservableCollection<FSMSField> Get(List<FSMSField> fields);
    }
}
