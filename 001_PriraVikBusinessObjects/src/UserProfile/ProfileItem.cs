using System;
using System.Collections.Generic;
using System.Globalization;

namespace PriraVik.BusinessObjects.UserProfile
{
    /// <summary>
    /// One setting of a user profile. Value holds the stored text; ValueBool, ValueInt and
    /// ValueDouble read and write the same text as typed values (invariant culture).
    /// </summary>
    [Serializable]
    public class ProfileItem
    {
        public ProfileItem()
        {
            DatabaseID = null;
            ProfileID = null;
            Key = "";
            Name = "";
            Value = "";
            SubGroup = "";
            Behaviour = Behaviours.Default;
            AllowedBehaviours = new Behaviours[0];
            AllowedValues = null;
            ResolveEnumValues = false;
        }

        public int? DatabaseID { get; set; }

        public int? ProfileID { get; set; }

        public string Key { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string SubGroup { get; set; }

        public Behaviours Behaviour { get; set; }

        public Behaviours[] AllowedBehaviours { get; set; }

        /// <summary>
        /// Null means any value; otherwise the allowed values (enum items by name).
        /// </summary>
        public List<object> AllowedValues { get; set; }

        /// <summary>
        /// The value's type: string, bool, int, double, decimal or an enum.
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// True for enum settings whose allowed values are resolved from the enum.
        /// </summary>
        public bool ResolveEnumValues { get; set; }

        public bool ValueBool
        {
            get
            {
                bool b;
                return bool.TryParse((Value ?? "").Trim(), out b) && b;
            }
            set { Value = value.ToString(); }
        }

        public int ValueInt
        {
            get
            {
                int i;
                int.TryParse((Value ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
                return i;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public double ValueDouble
        {
            get
            {
                double d;
                double.TryParse((Value ?? "").Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d);
                return d;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// False when a value is set that Type cannot read or that AllowedValues does not list;
        /// an empty value is valid (nothing set).
        /// </summary>
        public bool IsValid
        {
            get
            {
                string v = (Value ?? "").Trim();
                if (v.Length == 0) return true;
                if (AllowedValues != null && !AllowedValues.Exists(k => k != null && k.ToString() == v)) return false;
                if (Type == null || Type == typeof(string)) return true;
                if (Type.IsEnum) return Array.IndexOf(Enum.GetNames(Type), v) >= 0;
                if (Type == typeof(bool)) return bool.TryParse(v, out bool b);
                if (Type == typeof(int)) return int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i);
                if (Type == typeof(double)) return double.TryParse(v, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double d);
                if (Type == typeof(decimal)) return decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal m);
                return true;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
