/*
 * Supplies one constant string that names this web services subscription provider module for
 * display.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;

namespace PriraVik.Transaction.WebServices.Subscription
{
    public class ModuleName
    {
        public const string Name = "Web Services Subscription Provider";
    }
}
