/*
 * Rotation steps whose RotationDegree attribute gives the angle. The enum value times 90 equals
 * the degrees; for example, NinetyDegrees = 1 gives 90.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum RotationType
    {
        [RotationDegree(0)]
        ZeroDegrees = 0,
        [RotationDegree(90)]
        NinetyDegrees = 1,
        [RotationDegree(180)]
        OneHundredEightyDegrees = 2,
        [RotationDegree(270)]
        TwoHundredSeventyDegrees = 3
    }
}
