/*
 * Models one product record: descriptive text, hazard and battery flags, SKU and UPC, dimensions,
 * weight, cost and price, return rules, stock and category values, variants and case details.
 * RequiredField marks the members that must be filled, and Description gives each a label; the two
 * lists are labelled NOTIMPORTABLE. Under Newtonsoft.Json's default naming, the members serialize
 * under their names exactly as spelled, dscription included. Clone and CloneObject make a copy
 * that shares its nested objects and lists with the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class ReturnsTechnologyProduct : ICloneable
    {
        [RequiredField]
        [Description("Description")]
        public string dscription { get; set; }
        [Description("Long Description")]
        public string longDescription { get; set; }
        [Description("Brand")]
        public string brand { get; set; }
        [Description("Model")]
        public string model { get; set; }
        [Description("Sub-Category")]
        public string subCategory { get; set; }
        [Description("Product Class")]
        public string productClass { get; set; }
        [RequiredField]
        [Description("Hazardous Material (Yes/No)")]
        public bool hazardMaterial { get; set; }
        [RequiredField]
        [Description("Battery (Yes/No)")]
        public bool battery { get; set; }
        [Description("Battery Type")]
        public string batteryType { get; set; }
        /// <summary>
        /// The nullable ints here, shelfLife, lowStockThreshold and hazardous, start null, meaning
        /// not given, whereas weight, categoryId and the prices start at zero.
        /// </summary>
        [Description("Shelf Life")]
        public int? shelfLife { get; set; }
        [Description("Ship Alone (Yes/No)")]
        public bool shipAlone { get; set; }
        [RequiredField]
        [Description("SKU")]
        public string sku { get; set; }
        [RequiredField]
        [Description("UPC")]
        public string upc { get; set; }
        [Description("Size")]
        public string size { get; set; }
        [Description("Style")]
        public string style { get; set; }
        [Description("Color")]
        public string color { get; set; }
        [Description("Dimensions")]
        public Dimensions dimensions { get; set; }
        [RequiredField]
        [Description("Weight")]
        public double weight { get; set; }
        /// <summary>
        /// Money values are decimal, so an amount such as 19.99 is held exactly; weight stays a
        /// double.
        /// </summary>
        [RequiredField]
        [Description("Item Cost")]
        public decimal itemCost { get; set; }
        [RequiredField]
        [Description("Retail Price")]
        public decimal retailPrice { get; set; }
        [Description("Return Item Info")]
        public ReturnItemInfo returnItemInfo { get; set; }
        [Description("Low Stock Threshold")]
        public int? lowStockThreshold { get; set; }
        [Description("Hazardous")]
        public int? hazardous { get; set; }
        [RequiredField]
        [Description("Name")]
        public string name { get; set; }
        [RequiredField]
        [Description("Category ID")]
        public int categoryId { get; set; }
        [Description("NOTIMPORTABLE")]
        public List<Variant> variants { get; set; }
        [Description("NOTIMPORTABLE")]
        public List<CaseDetail> caseDetails { get; set; }

        /// <summary>
        /// Gives every string an empty value and every nested object and list a new instance, so a
        /// new product has no null member besides the nullable ints.
        /// </summary>
        public ReturnsTechnologyProduct()
        {
            dscription = "";
            longDescription = "";
            brand = "";
            model = "";
            subCategory = "";
            productClass = "";
            hazardMaterial = false;
            battery = false;
            batteryType = "";
            shelfLife = null;
            shipAlone = false;
            sku = "";
            upc = "";
            size = "";
            style = "";
            color = "";
            dimensions = new Dimensions();
            weight = 0;
            itemCost = 0.00M;
            retailPrice = 0.00M;
            returnItemInfo = new ReturnItemInfo();
            lowStockThreshold = null;
            hazardous = null;
            name = "";
            categoryId = 0;
            variants = new List<Variant>();
            caseDetails = new List<CaseDetail>();
        }
        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// Copies value members and string references, but dimensions, returnItemInfo, variants and
        /// caseDetails end up as the same instances as the source's. For example, adding a
        /// CaseDetail to the copy's caseDetails also adds it to the original's. The copy is a plain
        /// product, so members declared in subclasses, such as the batch columns, are not copied. A
        /// member added to this class must also be added to this list.
        /// </summary>
        public ReturnsTechnologyProduct CloneObject()
        {
            ReturnsTechnologyProduct p = new ReturnsTechnologyProduct();
            p.battery = this.battery;
            p.batteryType = this.batteryType;
            p.brand = this.brand;
            p.caseDetails = this.caseDetails;
            p.categoryId = this.categoryId;
            p.color = this.color;
            p.dimensions = this.dimensions;
            p.dscription = this.dscription;
            p.hazardMaterial = this.hazardMaterial;
            p.hazardous = this.hazardous;
            p.itemCost = this.itemCost;
            p.longDescription = this.longDescription;
            p.lowStockThreshold = this.lowStockThreshold;
            p.model = this.model;
            p.name = this.name;
            p.productClass = this.productClass;
            p.retailPrice = this.retailPrice;
            p.returnItemInfo = this.returnItemInfo;
            p.shelfLife = this.shelfLife;
            p.shipAlone = this.shipAlone;
            p.size = this.size;
            p.sku = this.sku;
            p.style = this.style;
            p.subCategory = this.subCategory;
            p.upc = this.upc;
            p.variants = this.variants;
            p.weight = this.weight;
            return p;

        }
    }
}
