/*
 * Declares what callers can do with translations. View, create and edit flows take
 * TranslationCreateEditInformation, and runs take TranslationRunInformation. Lookups, deletes and
 * cloning work by ID or owner name.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataSourceTranslation.BusinessObjects.Services
{
    public interface IDataSourceTranslationService
    {
        void ViewMappings(TranslationCreateEditInformation info);
        void EditMapping(int id, TranslationCreateEditInformation info);
        void CreateNewEdit(TranslationCreateEditInformation info);
        void Run(TranslationRunInformation info);
        List<TranslationItem> Get();
        List<TranslationItem> Get(string OwnerName);
        TranslationItem Get(int id);
        void DeleteTranslation(int id);
        void DeleteTranslationByOwner(string name);
        Int32 CloneTranslation(Int32 id);
        /// <summary>
        /// Unlike CloneTranslation, this pairs the source ID with create/edit settings and returns
        /// nothing.
        /// </summary>
        void CloneEditTranslation(Int32 id, TranslationCreateEditInformation info);
    }
}
