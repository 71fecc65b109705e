/*
 * Records one hazardous material line: identification, quantity, unit, packing group, class,
 * shipping name and packaging text. Items are ordered by their ID string through IComparable, and
 * Validate checks the lengths of the ID and the shipping name.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects;

[Serializable]
public class HazardousItem : IComparable {
  [Description("NOTIMPORTABLE")]
  public int? DatabaseID;
  [Description("NOTIMPORTABLE")]
  public int? UserID;
  [Description("NOTIMPORTABLE")]
  public int? GroupID;
  [Description("UN/NA Type")]
  public HazIdentificationType IdentificationType { get; set; }
  [Description("DOT ID Number")]
  [RequiredField()]
  public string UNIdentificationNumber { get; set; }
  [Description("Technical Name")]
  [RequiredField()]
  public string TechnicalName { get; set; }
  [Description("Quantity")]
  public double Quantity { get; set; }
  [Description("Unit Of Measure")]
  public HazardousMaterialUnitOfMeasure UnitOfMeasure { get; set; }
  [Description("Packing Group")]
  public HazardousMaterialPackingGroup PackingGroup { get; set; }
  [Description("HazMat Class")]
  [RequiredField()]
  public string HazardousClass { get; set; }
  [Description("DOT Name Of Material")]
  [RequiredField()]
  public string ShippingNameOfMaterial { get; set; }
  [Description("DOT Label(s) / Exemption No.")]
  public string ExemptionNumber { get; set; }
  [Description("Package Quantity and Type")]
  public string PackageQuantityAndType { get; set; }
  [Description("ID")]
  [RequiredField()]
  public string ID { get; set; }

  public HazardousItem() {
    UNIdentificationNumber = "";
    TechnicalName = "";
    Quantity = 0;
    UnitOfMeasure = HazardousMaterialUnitOfMeasure.NONE;
    PackingGroup = HazardousMaterialPackingGroup.NONE;
    HazardousClass = "";
    ShippingNameOfMaterial = "";
    ExemptionNumber = "";
    PackageQuantityAndType = "";
    ID = "";
    DatabaseID = null;
    UserID = null;
    GroupID = null;
    IdentificationType = HazIdentificationType.NONE;
  }

  /// <summary>
  /// Orders by ID with string.CompareTo, a culture-aware comparison that goes character by
  /// character, not numerically, so "A10" sorts before "A2". Any argument that is not a
  /// HazardousItem, including null, throws ArgumentException.
  /// </summary>
  public int CompareTo(object o) {
    if (o is HazardousItem) {
      HazardousItem hItem = (HazardousItem)o;
      return this.ID.CompareTo(hItem.ID);
    } else
      throw new ArgumentException("Object is not a HazardousItem object");
  }

  /// <summary>
  /// Checks the ID against lengths 1 to 25 and the shipping name against 1 to 50; the technical
  /// name, class and UN number are marked required but are not checked here.
  /// </summary>
  public string Validate() {
    string errors = "";

    Strings.ValidateString(ID, 1, 25, ref errors, "ID");
    Strings.ValidateString(ShippingNameOfMaterial, 1, 50, ref errors, "DOT Name Of Material");

    return errors;
  }
}
