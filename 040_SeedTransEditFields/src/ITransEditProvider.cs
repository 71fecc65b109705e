/*
 * Contract for storing and reading FSMS field descriptions: delete one entry or all of them, list
 * them, fill descriptions into a list of fields, insert one or many, and update one.
 */
namespace SeedTransEditFields
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// FSMS field description provider
    /// </summary>
    public interface ITransEditProvider
    {
        #region - Ship -
        void Delete(string ID);
        void Delete();
        ObservableCollection<FSMSField> Get(List<FSMSField> fields);
        List<FSMSFieldDescription> Get();
        void Insert( FSMSFieldDescription field );
        void Insert( List<FSMSFieldDescription> fields );
        void Update( FSMSFieldDescription field );
        #endregion
    }
}
