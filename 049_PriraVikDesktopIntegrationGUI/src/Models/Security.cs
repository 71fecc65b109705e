/*
 * Fixed security identifiers for the integration wizard. Menu builds a new SecuredKeyDescription
 * on every read, and GUID is a constant string.
 */
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class Security
    {
        public static SecuredKeyDescription Menu { get { return new SecuredKeyDescription { Key = "IntegrationWizard_763a5658e271821", Name = "Integration Wizard" }; } }

        public const string GUID = "75f77b66-28a4-4966-be9f-6cf4d393534e";
    }
}
