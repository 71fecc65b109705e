/*
 * A class with only an empty parameterless constructor; it carries no data or behavior.
 */
using System.Data.SqlClient;
using System.Xml.Serialization;

using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class TimerConfigItem
    {
        public TimerConfigItem()
        {
        }
    }
}
