using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Holds the additional account types that modules register through Add.
    /// </summary>
    public interface IAdditionalAccount
    {
        /// <summary>
        /// Adds the specified account.
        /// </summary>
        /// <param name="account">The account.</param>
        void Add(AdditionalAccountType account);

        /// <summary>
        /// Gets the account types.
        /// </summary>
        /// <value>The account types.</value>
        List<AdditionalAccountType> AccountTypes { get; }
    }
}
