namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <summary>
    /// Get returns an int index, and both Delete overloads return a DatabaseStatus. RunNonQuery
    /// takes raw SQL text and returns an int.
    /// </summary>
    public interface IOpenShipIndex
    {
        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <returns></returns>
        int Get();
        /// <summary>
        /// Deletes the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        DatabaseStatus Delete(int index);

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        /// <returns></returns>
        DatabaseStatus Delete();

        /// <summary>
        /// Runs the non query.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <returns></returns>
        int RunNonQuery(string sql);
    }
}
