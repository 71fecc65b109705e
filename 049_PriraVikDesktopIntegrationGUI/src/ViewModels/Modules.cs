/*
 * Serializable holder for a name and a type name, both starting as empty strings rather than null.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using System;

    /// <summary>
    /// 
    /// </summary>
    [Serializable()]
    public class Modules
    {
        public string Name { get; set; }
        public string TypeName { get; set; }

        public Modules()
        {
            this.Name = "";
            this.TypeName = "";
        }
    }

}
