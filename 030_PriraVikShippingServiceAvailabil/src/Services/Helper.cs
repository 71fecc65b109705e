namespace PriraVik.Shipping.ServiceAvailability.Services
{
    using PriraVik.BusinessObjects.Shipping;
    using System.Collections.Generic;
    using System.Linq;
    using ServiceType = PriraVik.BusinessObjects.Shipping.ServiceType;

    /// <summary>
    /// Fixed service groups, each built as a fresh list on every get, so callers may change a
    /// returned list without affecting later reads.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Gets the u s protectorate services.
        /// </summary>
        /// <value>
        /// The u s protectorate services.
        /// </value>
        public static List<BaseENUM<ServiceType>> USProtectorateServices
        {
            get
            {
                // These five international services make up the whole set offered for US
                // protectorates.
                var lst = new List<BaseENUM<ServiceType>>();

                AddService(ServiceType.InternationalEconomy, ref lst);
                AddService(ServiceType.INTERNATIONAL_ECONOMY_C_O_D, ref lst);
                AddService(ServiceType.InternationalEconomyFreight, ref lst);
                AddService(ServiceType.PriraVikInternationalPriority, ref lst);
                AddService(ServiceType.InternationalPriorityFreight, ref lst);
                return lst;
            }
        }

        /// <summary>
        /// Gets all one rate( express) services.
        /// </summary>
        /// <value>
        /// The one rate service.
        /// </value>
        public static List<BaseENUM<ServiceType>> OneRateServices
        {
            get
            {
                var lst = new List<BaseENUM<ServiceType>>();
                // Six express services form the One Rate group, listed fastest first.
                AddService(ServiceType.FirstOvernight, ref lst);
                AddService(ServiceType.PriorityOvernight, ref lst);
                AddService(ServiceType.StandardOvernight, ref lst);
                AddService(ServiceType.ExpressSaver, ref lst);
                AddService(ServiceType.TwoDay, ref lst);
                AddService(ServiceType.TwoDayAM, ref lst);
                return lst;
            }
        }

        /// <summary>
        /// Gets the smart post services.
        /// </summary>
        /// <value>
        /// The smart post services.
        /// </value>
        public static List<BaseENUM<ServiceType>> SmartPostServices
        {
            get
            {
                var lst = new List<BaseENUM<ServiceType>>();
                // The SmartPost group holds the Alaska, Hawaii, USPS and Parcel Select variants.
                AddService(ServiceType.SmartPostBoundPrintedMatter, ref lst);
                AddService(ServiceType.SmartPostMedia, ref lst);
                AddService(ServiceType.SmartPostParcelPost, ref lst);
                AddService(ServiceType.SmartPostParcelSelect, ref lst);
                return lst;
            }
        }

        /// <summary>
        /// Gets the same day city services.
        /// </summary>
        /// <value>
        /// The same day city.
        /// </value>
        public static List<BaseENUM<ServiceType>> SameDayCity
        {
            get
            {
                var lst = new List<BaseENUM<ServiceType>>();
                // Both SAME_DAY and SAME_DAY_CITY belong to the Same Day City offering.
                AddService(ServiceType.SameDay, ref lst);
                AddService(ServiceType.SameDayCity, ref lst);
                return lst;
            }
        }

        /// <summary>
        /// Gets the direct distribution services.
        /// </summary>
        /// <value>
        /// The direct distribution services.
        /// </value>
        public static List<BaseENUM<ServiceType>> DirectDistributionServices
        {
            get
            {
                var lst = new List<BaseENUM<ServiceType>>();
                // These three direct distribution services form the Direct Distribution group.
                AddService(ServiceType.PRIRAVIK_EXPRESS_SAVER_DIRECT_DISTRIBUTION, ref lst);
                AddService(ServiceType.PRIRAVIK_FIRST_FREIGHT_DIRECT_DISTRIBUTION, ref lst);
                AddService(ServiceType.PRIRAVIK_FREIGHT_ECONOMY_DIRECT_DISTRIBUTION, ref lst);
                return lst;
            }
        }

        /// <summary>
        /// Insures we dont have any duplicates
        /// </summary>
        /// <param name="st"></param>
        /// <param name="srvs"></param>
        public static void AddService(ServiceType st, ref List<BaseENUM<ServiceType>> srvs, string desc = "")
        {
            // A service already in the list is skipped, so each value appears at most once and the
            // first added entry keeps its description. The scan is linear, which is fine for these
            // short lists.
            if (srvs.Count(k => k.Value == st) < 1)
            {
                // Description defaults to an empty string, and none of the group getters here pass
                // one.
                srvs.Add(new BaseENUM<ServiceType> { Value = st, Description = desc });
            }
        }
    }

}
