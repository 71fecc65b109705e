using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    // The business objects' DataSource, not the namespace PriraVik.Client.Infrastructure.DataSource.
    using DataSource = PriraVik.BusinessObjects.DataSource;

    /// <summary>
    /// The list of data source providers, which callers may replace.
    /// </summary>
    public interface IDataSourceProviderService
    {
        /// <summary>
        /// Gets the data source providers.
        /// </summary>
        /// <value>The data source providers.</value>
        List<DataSource> DataSourceProviders { get; set; }
    }
}
