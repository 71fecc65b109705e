/*
 * Describes an ODBC connection built from a driver name, a list of DataProviderVerb settings and
 * free-form extra parameters, and assembles them into a connection string on demand. The Provider
 * only decides whether the driver is written; the driver text itself comes from the Driver
 * property. Reading ConnectionString also writes back into the model: null verb values become
 * empty strings and AdditionalParameters is trimmed. The file-related properties are fixed
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Custom Connection Type
    /// </summary>
    [Serializable]
    public class ODBCConnection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ODBCConnection()
        {
            // The defaults let ConnectionString work before anything is set, while Driver and
            // AdditionalParameters stay null.
            CustomSchemaName = "";
            Provider = new DataProviderType();
            Verbs = new List<DataProviderVerb>();
        }
        #region private
        DataProviderType _Providers;
        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        bool _PersistConnection;
        List<DataProviderVerb> _Verbs;
        string _CustomSchemaName;
        string _Driver;
        string _AdditionalParameters;
        #endregion

        /// <summary>
        /// Database Type
        /// </summary>
        public DataProviderType Provider
        {
            get
            {
                return _Providers;
            }
            set
            {
                _Providers = value;
            }
        }

        /// <summary>
        /// Persist Connection
        /// </summary>
        public bool PersistConnection
        {
            get
            {
                return _PersistConnection;
            }
            set
            {
                _PersistConnection = value;
            }
        }

        /// <summary>
        /// Verbs
        /// </summary>
        public List<DataProviderVerb> Verbs
        {
            get
            {
                return _Verbs;
            }
            set
            {
                _Verbs = value;
            }
        }

        /// <summary>
        /// CustomSchemaName
        /// </summary>
        public string CustomSchemaName
        {
            get
            {
                return _CustomSchemaName;
            }
            set
            {
                _CustomSchemaName = value;
            }
        }

        /// <summary>
        /// Driver
        /// </summary>
        public string Driver
        {
            get
            {
                return _Driver;
            }
            set
            {
                _Driver = value;
            }
        }

        /// <summary>
        /// Additional Parameters
        /// </summary>
        public string AdditionalParameters
        {
            get
            {
                return _AdditionalParameters;
            }
            set
            {
                _AdditionalParameters = value;
            }
        }


        /// <summary>
        /// Connection String
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Example: Driver "X" with verbs Server="host", an optional empty Port and a
                // required empty Uid, plus AdditionalParameters " A=1 ", gives
                // "Driver={X};Server=host;Uid=;A=1;".
                StringBuilder sb = new StringBuilder();
                // Add Driver
                if (Provider != null && Provider.Driver != "" && Driver != null && Driver.Trim() != "" )
                {
                    // Written only if the provider's Driver differs from "" and this Driver is
                    // non-blank; a null Provider.Driver also passes the != "" test.
                    sb.Append("Driver={").Append(Driver).Append("};");
                }

                // Add Verbs
                if (Verbs != null)
                {
                    // AdditionalParameters is handled inside this null check too, so a null Verbs
                    // list drops it from the string.
                    foreach (var verb in Verbs)
                    {
                        if (verb.SelectedValue == null)
                        {
                            // As a side effect of the getter, a null value is stored back as an
                            // empty string.
                            verb.SelectedValue = "";
                        }
                        // Required verbs are written even when empty, as "Verb=;", while optional
                        // empty ones are left out.
                        if (verb.SelectedValue != "" || verb.Required)
                        {
                            sb.Append(verb.Verb).Append('=').Append(verb.SelectedValue).Append(';');
                        }
                    }

                    // Add Additional Parameters
                    if (AdditionalParameters != null && AdditionalParameters.Trim().Length > 0)
                    {
                        // Trims the stored property itself, not just the copy written here.
                        AdditionalParameters = AdditionalParameters.Trim();
                        sb.Append(AdditionalParameters);
                        // Adds the closing separator only when the text lacks one, so it is never
                        // doubled.
                        if (!AdditionalParameters.EndsWith(";"))
                        {
                            sb.Append(";");
                        }
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// File Needed?
        /// </summary>
        public bool FileNameNeeded
        {
            // Constant false; FileFilter and DefaultFile below are likewise fixed empty strings.
            get
            {
                return false;
            }
        }
        /// <summary>
        /// File Filter
        /// </summary>
        public string FileFilter
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Default File
        /// </summary>
        public string DefaultFile
        {
            get
            {
                return "";
            }
        }
    }
}
