namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// A collection of extended data; Items is returned as an array.
    /// </summary>
    public interface IExtendedData
    {

        /// <summary>
        /// Adds the specified i.
        /// </summary>
        /// <param name="i">The i.</param>
        void Add(ExtendedDataItem i);

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        int Count { get; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        ExtendedDataItem[] Items { get; }
    }
}
