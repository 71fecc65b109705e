/*
 * Postpones database repair until startup has finished: the constructor subscribes a handler to
 * the event announcing completed authentication and loaded databases, and that handler runs
 * FixDatabase.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    public partial class RepairPELVAVIODatabase : IRepairPELVAVIODatabase
    {
        private IUnityContainer _Container;

        private IEventAggregator _eventaggregator;
        private IDatabaseSQLProvider _sqlProvider;

        public RepairPELVAVIODatabase(IUnityContainer c)
        {
            this._Container       = c;
            this._eventaggregator = c.Resolve<IEventAggregator>();
            // Repair therefore runs each time this event is published, not during construction.
            this._eventaggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(CheckDatabaseAfterFullStart);
        }

        /// <summary>
        /// The string payload is ignored; only the event's arrival matters.
        /// </summary>
        private void CheckDatabaseAfterFullStart(string s)
        {
            FixDatabase();
        }
    }
}
