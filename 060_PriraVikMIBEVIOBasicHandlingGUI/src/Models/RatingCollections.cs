// The lists that fill the rating pickers of the "Basic User Profile" screen
// (BasicConfigPopupViewModel.RateCollections), filled once when the object is built.
using System;
using System.Collections.ObjectModel;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
using ShipmentType = PriraVik.MIBEVIO.BasicHandling.GUI.Enums.ShipmentType;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    /// <summary>
    /// "Yes"/"No" for the RatingSettings yes/no strings, and every member of each enum a
    /// RatingSettings choice takes, in declaration order.
    /// </summary>
    public class RatingCollections : BaseModel
    {
        public RatingCollections()
        {
            BooleanTypes = new ObservableCollection<string> { "Yes", "No" };
            FreightDirectTypes = Values<FreightDirectType>();
            RatingTypes = Values<RatingType>();
            ShipmentTypes = Values<ShipmentType>();
            Currencies = Values<CurrencyOptions>();
            PackageTypes = Values<PackageTypes>();
            ServiceTypes = Values<ServiceType>();
            WeightTypes = Values<WeightType>();
            SignatureTypes = Values<SignatureTypes>();
            DropOffTypes = Values<DropOffTypes>();
            LTLPackagingTypes = Values<LTLPackaging>();
            LTLClassTypes = Values<LTLNMFCClassType>();
        }

        public ObservableCollection<string> BooleanTypes { get; private set; }
        public ObservableCollection<FreightDirectType> FreightDirectTypes { get; private set; }
        public ObservableCollection<RatingType> RatingTypes { get; private set; }
        public ObservableCollection<ShipmentType> ShipmentTypes { get; private set; }
        public ObservableCollection<CurrencyOptions> Currencies { get; private set; }
        public ObservableCollection<PackageTypes> PackageTypes { get; private set; }
        public ObservableCollection<ServiceType> ServiceTypes { get; private set; }
        public ObservableCollection<WeightType> WeightTypes { get; private set; }
        public ObservableCollection<SignatureTypes> SignatureTypes { get; private set; }
        public ObservableCollection<DropOffTypes> DropOffTypes { get; private set; }
        public ObservableCollection<LTLPackaging> LTLPackagingTypes { get; private set; }
        public ObservableCollection<LTLNMFCClassType> LTLClassTypes { get; private set; }

        private static ObservableCollection<T> Values<T>()
        {
            return new ObservableCollection<T>((T[])Enum.GetValues(typeof(T)));
        }
    }
}
