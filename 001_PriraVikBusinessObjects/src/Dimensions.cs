using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Length, width and height of a package in whole units.
    /// </summary>
    [Serializable]
    public class Dimensions
    {
        [Description("Length")]
        public int Length { get; set; }

        [Description("Width")]
        public int Width { get; set; }

        [Description("Height")]
        public int Height { get; set; }

        [Description("Units")]
        public DimensionMeasurementType Units { get; set; }

        public Dimensions()
        {
            Length = 0;
            Width = 0;
            Height = 0;
            Units = DimensionMeasurementType.IN;
        }
    }

    /// <summary>
    /// A stored package size. ID is the name the user gives it.
    /// </summary>
    [Serializable]
    public class DimensionItem : Dimensions
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Name")]
        [RequiredField]
        public string ID { get; set; }

        public DimensionItem()
        {
            ID = "";
        }

        /// <summary>
        /// Returns the problems found, or an empty string when the size can be stored.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            Strings.ValidateString(ID, 1, 40, ref errors, "Name");
            return errors;
        }
    }

    /// <summary>
    /// A stored box: its size plus an optional code, weight, declared value and volume.
    /// </summary>
    [Serializable]
    public class BoxItem : DimensionItem
    {
        [Description("Code")]
        public string Code { get; set; }

        [Description("Weight")]
        public Weights Weight { get; set; }

        [Description("Declared Value")]
        public Money DeclaredValue { get; set; }

        [Description("Volume")]
        public Volume Volume { get; set; }

        public BoxItem()
        {
            Code = "";
            Weight = new Weights();
            DeclaredValue = new Money();
            Volume = new Volume();
        }

        /// <summary>
        /// A box with the size, name and owner of the given item.
        /// </summary>
        public BoxItem(DimensionItem item) : this()
        {
            DatabaseID = item.DatabaseID;
            UserID = item.UserID;
            GroupID = item.GroupID;
            ID = item.ID;
            Length = item.Length;
            Width = item.Width;
            Height = item.Height;
            Units = item.Units;
        }
    }

    /// <summary>
    /// A volume and its unit.
    /// </summary>
    [Serializable]
    public class Volume
    {
        [Description("Amount")]
        public double Amount { get; set; }

        [Description("Units")]
        public VolumeType Units { get; set; }

        public Volume()
        {
            Amount = 0;
            Units = VolumeType.CubicFeet;
        }
    }
}
