/*
 * Holds the value that replaces null or blank input in the replace-empty step.
 */
using System;


namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class DefaultEmptyString
    {        

        private string _ReplacementValue;
        /// <summary>
        /// The getter turns a stored null into an empty string and keeps that, so readers never get
        /// null, even after a setter or deserializer assigns null.
        /// </summary>
        public string ReplacementValue {
            get
            {
                if (_ReplacementValue == null)
                {
                    _ReplacementValue = "";
                }
                return _ReplacementValue;
            }
            set
            {
                _ReplacementValue = value;
            }
        }

        public DefaultEmptyString()
        {
            ReplacementValue = "";
        }
    }
}
