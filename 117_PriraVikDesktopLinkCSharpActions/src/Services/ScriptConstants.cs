/*
 * Holds a list of script constants keyed by name, where adding a name that already exists replaces
 * its entry.
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Link.CSharpActions.Services
{
    public class ScriptConstants
    {
        private List<ScriptConstant> _Constants { get; set; }

        public ScriptConstants()
        {
            _Constants = new List<ScriptConstant>();
        }



        /// <summary>
        /// Ignores empty names. Names are trimmed and upper-cased, and values are trimmed with null
        /// stored as empty, so adding " pi " and then "PI" keeps only the second value.
        /// </summary>
        public void AddConstant(string name, string value)
        {
            if (String.IsNullOrEmpty(name))
                return;

            name = name.Trim().ToUpper();

            if (value == null)
                value = "";

            value = value.Trim();

            if (_Constants == null)
                _Constants = new List<ScriptConstant>();

            _Constants.RemoveAll(k=>k.Name == name);

            _Constants.Add(new ScriptConstant() { Name = name, Value = value });
        }

        private SingletonDatabaseFile fileData
        {
            get
            {
                SingletonDatabaseFile file = new SingletonDatabaseFile();

                file.FileName = "LinkCScriptConsts";
                file.GroupID = null;
                file.UserID = null;
                file.SettingSubType = typeof(List<ScriptConstant>).FullName;

                return file;
            }
        }


    }



}
