using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The packages on the shipping screen, as integration scripts get and set them in one piece.
    /// </summary>
    [Serializable]
    public class Packages : List<Package>
    {
    }
}
