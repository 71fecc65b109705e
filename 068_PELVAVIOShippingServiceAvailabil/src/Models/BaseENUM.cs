/*
 * Pairs a value with its display text. The getter checks in this order: a null value gives an
 * empty string; an enum with an explicit description gives that description trimmed; otherwise the
 * enum's GetDescription result is used, falling back to ToString when it is empty. A non-enum
 * value always uses ToString and ignores any explicit description.
 */
using PriraVik.Client.Infrastructure.EnumHelpers;
using System;

namespace PELVAVIO.Shipping.ServiceAvailability.Models
{
    /// <summary>
    /// Generic Enum Class that allows you to set an explicit description for a value
    /// Otherwise it returns it's enum Name.
    /// </summary>
    public class BaseENUM<T>
    {
        private string _ServiceDescription = null;

        public T Value { get; set; }

        public string Description
        {
            get
            {
                if (Value == null)
                    return "";
                if (Value is Enum)
                {
                    Enum sEnum = Value as Enum;
                    if (string.IsNullOrEmpty(_ServiceDescription))
                    {
                        string retVal = sEnum.GetDescription();
                        if (string.IsNullOrEmpty(retVal))
                        {
                            return Value.ToString();
                        }
                        else
                        {
                            return retVal.Trim();
                        }
                    }
                    else
                    {
                        return _ServiceDescription.Trim();
                    }
                }
                else
                    return Value.ToString();
            }
            set
            {
                // A null or empty assignment is ignored, so once an explicit description is set it
                // cannot be cleared.
                if (!string.IsNullOrEmpty(value))
                    _ServiceDescription = value.Trim();
            }
        }
    }
}
