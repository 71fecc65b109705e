/*
 * XAML markup extension that turns an enum type into an array of value and description pairs, for
 * example as a list's items source. Nullable enums are unwrapped to their underlying enum.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;

namespace PriraVik.Desktop.LargeBatch.Views
{
    public class EnumerationExtension : MarkupExtension
    {
        private Type _enumType;

        public EnumerationExtension()
        {
        }

        /// <summary>
        /// Only this constructor sets EnumType. With the parameterless one, EnumType stays null and
        /// ProvideValue cannot list values.
        /// </summary>
        public EnumerationExtension(Type enumType)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");

            EnumType = enumType;
        }

        public Type EnumType
        {
            get { return _enumType; }
            private set
            {
                if (_enumType == value)
                    return;

                // Checks the underlying type but stores the original, so a Nullable<T> is kept and
                // is unwrapped again in ProvideValue.
                var enumType = Nullable.GetUnderlyingType(value) ?? value;

                if (enumType.IsEnum == false)
                    throw new ArgumentException("Type must be an Enum.");

                _enumType = value;
            }
        }



        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var enumValues = Enum.GetValues(Nullable.GetUnderlyingType(EnumType) ?? EnumType);

            return (from object enumValue in enumValues
                    select new EnumerationMember
                    {
                        Value = enumValue,
                        Description = GetDescription(enumValue)
                    }).ToArray();
        }

        /// <summary>
        /// Uses the member's DescriptionAttribute text and falls back to its name. A member marked
        /// Description("Tab delimited") shows that text, and one without shows its name, such as
        /// "CSV".
        /// </summary>
        private string GetDescription(object enumValue)
        {
            var descriptionAttribute = enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;

            return descriptionAttribute != null
                ? descriptionAttribute.Description
                : enumValue.ToString();
        }

        public class EnumerationMember
        {
            public string Description { get; set; }
            public object Value { get; set; }

        }
    }

    
}
