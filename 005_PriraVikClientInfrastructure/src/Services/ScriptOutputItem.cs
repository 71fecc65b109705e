/*
 * Holds one named script output: its input and output object names, a value, and the value's type.
 */
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public class ScriptOutputItem
    {
        #region Public Properties

        public System.Type type  { get; set; }
        public string InputObjectName  { get; set; }
        public string OutputObjectName { get; set; }
        public object Value { get; set; }
       #endregion

        #region Constructors
        /// <summary>
        /// The type defaults to string and Value to null.
        /// </summary>
        public ScriptOutputItem()
        {
            type = typeof(string);
            InputObjectName = "";
            OutputObjectName = "";
            Value = null;
        }
        #endregion
    }
}
