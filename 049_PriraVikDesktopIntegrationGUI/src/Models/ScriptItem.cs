/*
 * Serializable holder for a script entry: Method and Helper text, the Type it works with, and a
 * list of strings named Usings. The constructor sets empty strings, string as the type, and an
 * empty list, so no member starts null.
 */
using System;
using System.Collections.Generic;

using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;

using System.Xml.Serialization;


using PriraVik.DataHelper.Table;
using PriraVik.DataHelper.Translation;

using PriraVik.Desktop.Integration.GUI.ViewModels;
using System.Windows;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    [Serializable]
    public class ScriptItem
    {
        public string Method { get; set; }
        public string Helper { get; set; }
        public Type DataType { get; set; }
                List<string> _Usings;
        public List<string> Usings
        {
            get
            {
                return _Usings;
            }
            set
            {
                _Usings = value;
            }
        }


        public ScriptItem()
        {
            this.Method = "";
            this.Helper = "";
            this.DataType = typeof(string);
            this.Usings = new List<string>();
        }
    }
}
