using PriraVik.Rating.BusinessObjects.Enums;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// The legacy advanced handling charges: two type and amount pairs for each service.
    /// </summary>
    public class MIBEVIO_AdvancedHandlingSettings : BaseModel
    {
        public HandlingChargeApplicationType SelectedHandlingType { get; set; }
        public bool Handling_GroundMwtDifferentHandlingThenGround { get; set; }
        public HandlingChargeType Handling_FirstOvernight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FirstOvernight_Amount { get; set; }
        public HandlingChargeType Handling_FirstOvernight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FirstOvernight_Amount2 { get; set; }
        public HandlingChargeType Handling_PriorityOvernight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_PriorityOvernight_Amount { get; set; }
        public HandlingChargeType Handling_PriorityOvernight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_PriorityOvernight_Amount2 { get; set; }
        public HandlingChargeType Handling_StandardOvernight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_StandardOvernight_Amount { get; set; }
        public HandlingChargeType Handling_StandardOvernight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_StandardOvernight_Amount2 { get; set; }
        public HandlingChargeType Handling_2Day_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2Day_Amount { get; set; }
        public HandlingChargeType Handling_2Day_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2Day_Amount2 { get; set; }
        public HandlingChargeType Handling_2DayAM_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2DayAM_Amount { get; set; }
        public HandlingChargeType Handling_2DayAM_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2DayAM_Amount2 { get; set; }
        public HandlingChargeType Handling_ExpressSaver_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_ExpressSaver_Amount { get; set; }
        public HandlingChargeType Handling_ExpressSaver_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_ExpressSaver_Amount2 { get; set; }
        public HandlingChargeType Handling_Ground_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_Ground_Amount { get; set; }
        public HandlingChargeType Handling_Ground_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_Ground_Amount2 { get; set; }
        public HandlingChargeType Handling_HomeDelivery_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_HomeDelivery_Amount { get; set; }
        public HandlingChargeType Handling_HomeDelivery_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_HomeDelivery_Amount2 { get; set; }
        public HandlingChargeType Handling_InternationalFirst_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalFirst_Amount { get; set; }
        public HandlingChargeType Handling_InternationalFirst_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalFirst_Amount2 { get; set; }
        public HandlingChargeType Handling_EuropeFirst_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_EuropeFirst_Amount { get; set; }
        public HandlingChargeType Handling_EuropeFirst_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_EuropeFirst_Amount2 { get; set; }
        public HandlingChargeType Handling_InternationalPriority_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalPriority_Amount { get; set; }
        public HandlingChargeType Handling_InternationalPriority_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalPriority_Amount2 { get; set; }
        public HandlingChargeType Handling_InternationalEconomy_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalEconomy_Amount { get; set; }
        public HandlingChargeType Handling_InternationalEconomy_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalEconomy_Amount2 { get; set; }
        public HandlingChargeType Handling_1DayFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_1DayFreight_Amount { get; set; }
        public HandlingChargeType Handling_1DayFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_1DayFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_2DayFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2DayFreight_Amount { get; set; }
        public HandlingChargeType Handling_2DayFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_2DayFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_3DayFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_3DayFreight_Amount { get; set; }
        public HandlingChargeType Handling_3DayFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_3DayFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_InternationalPriorityFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalPriorityFreight_Amount { get; set; }
        public HandlingChargeType Handling_InternationalPriorityFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalPriorityFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_InternationalEconomyFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalEconomyFreight_Amount { get; set; }
        public HandlingChargeType Handling_InternationalEconomyFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_InternationalEconomyFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_LTLFreight_Type { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_LTLFreight_Amount { get; set; }
        public HandlingChargeType Handling_LTLFreight_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_LTLFreight_Amount2 { get; set; }
        public HandlingChargeType Handling_GroundMWT_Type1 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_GroundMWT_Amount1 { get; set; }
        public HandlingChargeType Handling_GroundMWT_Type2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_GroundMWT_Amount2 { get; set; }
        public HandlingChargeType Handling_FXNLHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FXNLHandlingAmount { get; set; }
        public HandlingChargeType Handling_FXNLHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FXNLHandlingAmount2 { get; set; }
        public HandlingChargeType Handling_FOFreightHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FOFreightHandlingAmount { get; set; }
        public HandlingChargeType Handling_FOFreightHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal Handling_FOFreightHandlingAmount2 { get; set; }
        public HandlingChargeType RatePackage_SmartPostHandlingType { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_SmartPostHandlingAmount { get; set; }
        public HandlingChargeType RatePackage_SmartPostHandlingType2 { get; set; } = HandlingChargeType.NONE;
        public decimal RatePackage_SmartPostHandlingAmount2 { get; set; }
    }
}
