/*
 * Holds a settings folder path that starts out as Paths.SettingsPath and can be replaced.
 */
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    public class LocalSettingsPath : ILocalSettingsPath 
    {
        /// <summary>
        /// Paths.SettingsPath is read once, when the instance is built.
        /// </summary>
        private string _SettingsPath = Paths.SettingsPath;
        public string SettingsPath
        {
            get
            {
                return  _SettingsPath;
            }
            set
            {
                _SettingsPath = value;
            }
        }
    }

}
