namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Defines how an address search criteria is used 
    /// </summary>
    public enum AddressSearchType
    {
        /// <summary>
        /// Address field and data is an exact match
        /// </summary>
        Equals = 10,

        /// <summary>
        /// Address Field like the data
        /// </summary>
        Like = 20,

        /// <summary>
        /// Address field is not a match for the data
        /// </summary>
        NotEqual = 30,

        /// <summary>
        /// Fields starts with the data
        /// </summary>
        StartsWith = 40,

        /// <summary>
        /// Field ends with the data
        /// </summary>
        EndsWith = 50

    }
}
