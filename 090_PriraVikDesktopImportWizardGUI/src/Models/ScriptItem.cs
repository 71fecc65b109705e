/*
 * Bundles a script's method body, helper code, target data type and using list; a new instance has
 * empty text, no usings and string as its data type.
 */
using System;
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public class ScriptItem
    {
        public string Method { get; set; }
        public string Helper { get; set; }
        public Type DataType { get; set; }
        public List<string> Usings { get; set; }

        public ScriptItem()
        {
            this.Method = "";
            this.Helper = "";
            this.DataType = typeof(string);
            Usings = new List<string>();
        }
    }
}
