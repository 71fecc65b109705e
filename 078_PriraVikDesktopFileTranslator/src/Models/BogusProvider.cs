/*
 * Implements IImportableProvider with Import and PurgeSource bodies that contain no statements, so
 * calls through the interface leave the passed object, user and group untouched.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.File.Translator.Models
{
    public class BogusProvider : PriraVik.Client.Infrastructure.DataProviders.IImportableProvider
    {

        public void Import(Object importObject, int? user, int? group)
        {
            
        }

        public void PurgeSource(int? user, int? group, Object AdditionalDatabaseType)
        {

        }

 
    }
}
