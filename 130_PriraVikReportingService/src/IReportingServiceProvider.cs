/*
 * Declares storage operations over ReportingServiceUpload records. There are three Delete
 * overloads: one with no key, one with an integer ID and one with a UniqueID string. Get returns
 * all records, one by integer ID, or one matching a TransactionWritebackInformation. Insert takes
 * such an item, and Update takes an upload.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PriraVik.Reporting.Service.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Database.BaseDBContext;
using System.Data.Entity.Migrations.History;
using System.Data.Common;

namespace PriraVik.Reporting.Service
{
    public interface IReportingServiceProvider
    {
        void Delete();
        void Delete(int ID);
        void Delete(string UniqueID);
        List<ReportingServiceUpload> Get();
        ReportingServiceUpload Get(int ID);
        ReportingServiceUpload Get(TransactionWritebackInformation item);
        void Insert(TransactionWritebackInformation YourObject);
        void Update(ReportingServiceUpload itemToUpdate);
    }
}
