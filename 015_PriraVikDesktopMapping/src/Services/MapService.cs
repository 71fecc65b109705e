/*
 * Shows an address on a map. MapAddress builds a page for the address, writes it to Map.htm in the
 * settings folder, points a fresh popup view model at that file and publishes it with
 * OpenPopupWindow. BuildHTML joins the address parts into one line and puts it, escaped by
 * EncodeForScript, into the Map.html template beside this assembly, or returns a short fallback
 * page for a null address or a missing template.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Mapping.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Mapping.Services
{
    public class MapService : IMapAddresss
    {
        #region Instance Variables/Constructor
        /// <summary>
        /// The _ event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// The _ container
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
       
        public MapService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

       
        public void MapAddress(Address a)
        {
            // Resolving the concrete class gives a new view model on each call; its constructor
            // sets a placeholder URL that is overwritten below.
            MapAddressPopupViewModel vm = _Container.Resolve<MapAddressPopupViewModel>();

            string s = BuildHTML(a);
            // No separator is added, so SettingsPath must end with one for Map.htm to land inside
            // that folder; any earlier page there is deleted and replaced.
            string f = Client.Infrastructure.Paths.SettingsPath + "Map.htm";
            if (System.IO.File.Exists(f) == true)
            {
                System.IO.File.Delete(f);
            }
            System.IO.File.WriteAllText(f, s);

            WebBrowser webBrowser = new WebBrowser();
            
            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(f);

            vm.URL = f;

            // Publishing comes after URL is set, so the popup receives the path of the page just
            // written.
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        #region Methods
        private string BuildHTML(Address a)
        {
            string strPath = System.Reflection.Assembly.GetAssembly(typeof(MapService)).Location;
            string p = System.IO.Path.GetDirectoryName(strPath);
            p += "\\Map.html";


            if (a == null)
            {
                string s1 = "<html>";
                s1 += "<head>";
                s1 += "<title>Mapp</title>";
                s1 += "Invalid Address";
                s1 += " <div id='myMap' style='position:relative; width:100%; Height:100%'></div>";
                s1 += " </body>";
                s1 += "</html>";
                return s1;
            }

            // Each part counts only when it is not blank, but it is appended untrimmed. Example:
            // Address1 "12 Main St", City "Springfield", State "IL", PostalCode "62701" and
            // Country " us " give "12 Main St, Springfield IL 62701 US".
            string address = "";
            if ((a.Address1 != null) && (a.Address1.Trim() != ""))
            {
                address += a.Address1;
            }

            if ((a.Address2 != null) && (a.Address2.Trim() != ""))
            {
                address += " " + a.Address2;
            }

            address = address.Trim();
            // The comma is added only when a street line exists, so City "Paris" and Country "fr"
            // alone give "Paris FR".
            if (address.Length > 0)
            {
                address += ", ";
            }

            if ((a.City != null) && (a.City.Trim() != ""))
            {
                address += a.City + " ";
            }

            if ((a.State != null) && (a.State.Trim() != ""))
            {
                address += a.State + " ";
            }

            if ((a.PostalCode != null) && (a.PostalCode.Trim() != ""))
            {
                address += a.PostalCode + " ";
            }

            if ((a.Country != null) && (a.Country.Trim() != ""))
            {
                address += a.Country.Trim().ToUpper();
            }
            address = address.Trim();


            if (System.IO.File.Exists(p) == true)
            {
                string s = System.IO.File.ReadAllText(p);
                // Every occurrence of the placeholder is replaced with the escaped line.
                s = s.Replace("[REPLACE_ADDRESS_HERE]", EncodeForScript(address));
                return s;
            }


            string s2 = "<html>";
            s2 += "<head>";
            s2 += "<title>Mapp</title>";
            s2 += "Map file is missing";
            s2 += " </body>";
            s2 += "</html>";

            return s2;
        }

        private static string EncodeForScript(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\'' || c == '"' || c == '\\' || c == '/' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion

       
    }
}
