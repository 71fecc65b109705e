/*
 * Contract for FieldName entries, which can be removed singly, all at once, per module id or per
 * localization id.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IFieldNameProvider
    {
        void Delete(int id);
        void Delete();
        void DeleteModule(string ModuleID);
        void DeleteLocalization(int LocalizationID);
        FieldName Get(int id);

        List<FieldName> Get();
        /// <summary>
        /// Lookup by module takes a nullable localization id.
        /// </summary>
        List<FieldName> GetModule(int? LocalizationID, string ModuleID);

        int Insert(FieldName locale);

        void Update(FieldName locale);
    }
}
