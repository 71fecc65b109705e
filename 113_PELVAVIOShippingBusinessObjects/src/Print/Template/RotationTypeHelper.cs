using System;

using PELVAVIO.Shipping;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    /// <summary>
    /// RotationType Attribute decoration, so code can retrieve the degree amounts from an enum
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class RotationDegreeAttribute : Attribute
    {
        public int NumberOfDegrees { get; set; }

        public RotationDegreeAttribute(int degrees)
        {
            this.NumberOfDegrees = degrees;
        }
    }



    /// <summary>
    /// These extensions help us extract the decoration information from the enum
    /// </summary>
    public static class RotationTypeHelper
    {
        /// <summary>
        /// Returns the degree count from the RotationDegreeAttribute on an enum value, or 0 when
        /// there is none.
        /// </summary>
        public static int GetNumberOfDegreesConversion(this Enum e)
        {
            var retVal = 0;
            // Any failure, such as a missing attribute, is swallowed, so 0 is returned instead of
            // an exception; a real 0-degree rotation looks the same.
            try
            {
                var rda = ReflectionCopy.GetAttribute<RotationDegreeAttribute>(e);
                retVal = rda.NumberOfDegrees;
            }
            catch (Exception)
            {
            }

            return retVal;
        }
    }
}
