/*
 * Holds a list of business-object DataSource entries behind IDataSourceProviderService. The
 * constructor starts the list empty. The property hands out the backing list itself, so callers
 * can add to it in place or replace it whole.
 */
using System.Collections.Generic;

using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    // The business objects' DataSource, not the namespace PriraVik.Client.Infrastructure.DataSource.
    using DataSource = PriraVik.BusinessObjects.DataSource;

    public class DataSourceProviderServices : IDataSourceProviderService
    {
        private List<DataSource> _DataSourceProviders;

        #region Properties

        public List<DataSource> DataSourceProviders
        {
            get { return _DataSourceProviders; }
            set { _DataSourceProviders = value; }
        }

        #endregion //(Properties)

        #region Methods

        public DataSourceProviderServices()
        {
            DataSourceProviders = new List<DataSource> {};
        }
        // DataSourceProviderServices

        #endregion //(Methods)
    }
    // DataSourceProviderServices
}
// PriraVik.Client.Infrastructure.Services
