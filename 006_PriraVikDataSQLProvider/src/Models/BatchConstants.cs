/*
 * Shared constants and enums for the SQL provider. These cover the batch type identifiers, where
 * LoadBatches requests wizards by BatchSender_BATCH, and a grouping identifier. They also cover
 * the settings name, an item status, and address types. Each enum member carries display text
 * through a Description attribute, and the address types use explicit values spaced by ten.
 */
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Data.SQLProvider.Models
{
    public static class BatchConstants
    {
        public const string BatchSender_Writeback = "BatchSenderWB-9FE4-AGHB46D"; //Batch GUID
        public const string BatchSender_BATCH = "BatchSender-9FE4-360163C3B46D"; //Batch GUID
        public const string BATCH_GROUPING_ID = "BatchSenderGroup_C991E2D";
    }

    public enum Status
    {
        [System.ComponentModel.Description("Error")]
        Error,
        [System.ComponentModel.Description("Added")]
        Added
    }

    public static class SettingsName
    {
        public const string Name = "SQL Data Provider Settings";
    }

    public enum PELVAVIOAddressTypes : int
    {
        [System.ComponentModel.Description("Select")]
        NONE = 0,
        [System.ComponentModel.Description("Sender")]
        Sender = 10,
        [System.ComponentModel.Description("Receiver")]
        Receiver = 20,
        [System.ComponentModel.Description("Pickup")]
        Pickup = 30,
        [System.ComponentModel.Description("Delivery")]
        Delivery = 40,
    }
}
