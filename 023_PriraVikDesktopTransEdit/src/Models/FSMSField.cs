namespace PriraVik.Desktop.TransEdit.Models
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    public class FSMSField : BaseObject, INotifyPropertyChanged
    {
        private string _FieldNumber;
        private string _RecurranceNumber;
        private string _Value;

        public string FieldNumber
        {
            get { return _FieldNumber; }
            set
            {
                _FieldNumber = value;
                OnPropertyChanged( "FieldNumber" );
            }
        }
        /// <summary>
        /// Gives the field number alone when RecurranceNumber is "", otherwise "field-recurrence",
        /// e.g. "12" and "3" give "12-3". A null RecurranceNumber is not equal to "", so "12" gives
        /// "12-".
        /// </summary>
        public string WholeFieldNumber
        {
            get
            {
                if ( RecurranceNumber == "" )
                {
                    return FieldNumber;
                }
                else
                {
                    return FieldNumber + "-" + RecurranceNumber;
                }
            }
        }
        public string RecurranceNumber
        {
            get { return _RecurranceNumber; }
            set
            {
                _RecurranceNumber = value;
                OnPropertyChanged( "RecurranceNumber" );
            }
        }
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged( "Value" );
            }
        }

        public string FieldDescription { get; set; }

        /// <summary>
        /// Any conversion failure returns 0, so 0 cannot be told apart from an unparseable Value.
        /// </summary>
        public double ValueDouble
        {
            get 
            {
                try
                {
                    return Convert.ToDouble( Value);
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }

        public decimal ValueDecimal
        {
            get 
            {
                try
                {
                    return Convert.ToDecimal( Value);
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }
        /// <summary>
        /// Reads Value as a count of hundredths: "1234" gives 12.34. Unparseable text gives 0.
        /// </summary>
        public decimal ValueMoney
        {
            get
            {
                try
                {
                    return Convert.ToDecimal(Value) / 100;
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// Converts through Int32, so text outside the int range overflows and falls back to 0,
        /// e.g. "3000000000" gives 0.
        /// </summary>
        public int ValueInt
        {
            get 
            {
                try
                {
                    return Convert.ToInt32( Value);
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// Matches "y", "1" or "yes" in any letter case. Anything else gives false, and so does a
        /// null Value, because the exception is caught.
        /// </summary>
        public bool ValueBool
        {
            get 
            {
                try
                {
                    if (Value.ToLower() == "y" || 
                        Value.ToLower() == "1" || 
                        Value.ToLower() == "yes"
                    )
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        public FSMSField()
        {
            FieldNumber = "";
            RecurranceNumber = "";
            Value = "";
        }
        /// <summary>
        /// Trims the value and turns null into "". The three-argument constructor below stores its
        /// arguments exactly as given.
        /// </summary>
        public FSMSField( string fieldNumber, string value )
        {
            FieldNumber = fieldNumber;
            if ( value == null )
                Value = "";
            else
                Value = value.Trim();
            RecurranceNumber = "";
        }
        public FSMSField( string fieldNumber, string recurranceNo, string value )
        {
            FieldNumber = fieldNumber;
            RecurranceNumber = recurranceNo;
            Value = value;
        }

        public override string ToString()
        {
            string s = "FSMS Field: " + FieldNumber + "\n";
            s += "Recurrence: " + RecurranceNumber + "\n";
            s += "Value: " + Value + "\n";
            s += "Formated: " + FormattedField;
            return s ;
        }
        /// <summary>
        /// The setter ignores null. A value with a hyphen sets both parts, and for "12-3-4" only
        /// "12" and "3" are used. A value without a hyphen sets only FieldNumber and leaves
        /// RecurranceNumber as it was.
        /// </summary>
        public string FullFieldName
        {
            get
            {
                string s = "";
                s = FieldNumber.ToString();
                if ( RecurranceNumber != "" )
                {
                    s += "-" + RecurranceNumber;
                }
                return s;
            }
            set
            {
                if ( value != null )
                {
                    if ( value.Contains( '-' ) )
                    {
                        string[] parts = value.Split( '-' );
                        if ( parts.Length > 1 )
                        {
                            FieldNumber = parts[0];
                            RecurranceNumber = parts[1];
                        }
                    }
                    else
                    {
                        FieldNumber = value;
                    }
                }
            }
        }
        /// <summary>
        /// Output has the form field[-recurrence],"value", e.g. 12-3,"abc". The setter reads the
        /// same form back: text before the first comma, then the value without the character after
        /// the comma and without the last character.
        /// </summary>
        public string FormattedField
        {
            get
            {
                string s = "";
                s = FieldNumber.ToString();
                    if ( RecurranceNumber != "" )
                    {
                        s += "-" + RecurranceNumber;
                    }
                s += ",";
                s += "\"" + Value + "\"";
                return s;
            }
            set
            {
                try
                {
                    // All three are cleared before parsing. Input that fails partway keeps
                    // whatever was parsed before the failure, and the rest stays "". With no comma
                    // at all, everything stays "".
                    Value = "";
                    RecurranceNumber = "";
                    FieldNumber = "";
                    int pos = value.IndexOf( ',' );
                    // Fields first
                    string sfields = value.Substring( 0, pos );
                    if ( sfields.Contains( '-' ) )
                    {
                        string[] split = sfields.Split( '-' );
                        FieldNumber = split[0];
                        RecurranceNumber = split[1]; 
                    }
                    else
                    {
                        FieldNumber = sfields;
                    }
                    string svalue = value.Substring( pos + 2 );
                    Value = svalue.Substring( 0, svalue.Length - 1 );
                }
                catch (Exception)
                {
                }
            }
        }
    }
    /// <summary>
    /// Stored row: ID is the key with at most 8 characters. Description is required with at most
    /// 100 characters.
    /// </summary>
    public class FSMSFieldDescription
    {
        [System.ComponentModel.DataAnnotations.MaxLength( 8 )]
        [System.ComponentModel.DataAnnotations.Key]
        public string ID { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.MaxLength( 100 )]
        public string Description { get; set; }

        public FSMSFieldDescription() 
        { 
            this.ID = "";
            this.Description = "";
        }
        public FSMSFieldDescription( string id, string desc )
        {
            this.ID = id;
            this.Description = desc;
        }
    }
}
