/*
 * Holds an importer's business code, contact, address, phone, account, broker and tax details.
 * Validate builds a newline-separated list of problems, first from presence rules that depend on
 * the country and then from length checks. ToString shows the business code.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects;

public class ImporterOfRecord {
  [Description("NOTIMPORTABLE")]
  public int? DatabaseID;
  [Description("NOTIMPORTABLE")]
  public int? UserID;
  [Description("NOTIMPORTABLE")]
  public int? GroupID;
  [Description("Business Code")]
  [RequiredField()]
  public string BusinessCode { get; set; }
  [Description("Country or Territory")]
  [RequiredField()]
  public string Country { get; set; }
  [Description("Contact")]
  public string Contact { get; set; }
  [Description("Company")]
  [RequiredField()]
  public string Company { get; set; }
  [Description("Address 1")]
  [RequiredField()]
  public string Address1 { get; set; }
  [Description("Address 2")]
  public string Address2 { get; set; }
  [Description("City")]
  [RequiredField()]
  public string City { get; set; }
  [Description("State / Province")]
  [RequiredField()]
  public string State { get; set; }
  [Description("Zip / Postal Code")]
  [RequiredField()]
  public string PostalCode { get; set; }
  [Description("Telephone")]
  public Telephone PhoneNumber { get; set; }
  [Description("Account Number")]
  public string AccountNumber { get; set; }
  [Description("Third Party Account Number")]
  public string ThirdPartyAccountNumber { get; set; }
  [Description("Broker Name")]
  public string BrokerName { get; set; }
  [Description("Broker Phone")]
  public Telephone BrokerPhoneNumber { get; set; }
  [Description("Tax ID")]
  public string TaxID { get; set; }

  /// <summary>
  /// The country defaults to "US", and both phone numbers start as new Telephone objects rather
  /// than null.
  /// </summary>
  public ImporterOfRecord() {
    DatabaseID = null;
    UserID = null;
    GroupID = null;
    BusinessCode = "";
    Country = "US";
    Contact = "";
    Company = "";
    Address1 = "";
    Address2 = "";
    City = "";
    State = "";
    PostalCode = "";
    PhoneNumber = new Telephone();
    AccountNumber = "";
    ThirdPartyAccountNumber = "";
    TaxID = "";
    BrokerName = "";
    BrokerPhoneNumber = new Telephone();
  }

  /// <summary>
  /// Each presence rule that fails appends one line ending in a newline; the ValidateString calls
  /// that follow receive the same string by reference.
  /// </summary>
  public string Validate() {
    string errors = "";

    // A missing business code is reported as "ID is required."
    if (BusinessCode == null || BusinessCode == "") {
      errors += "ID is required.\n";
    }

    if ((Company == null || Company == "") && (Contact == null || Contact == ""))
      errors += "Company or Contact is required.\n";

    // This changes the object itself: a null or empty country is set to "US" before the
    // country-dependent rules run, and it stays set after Validate returns.
    if (Country == null || Country == "")
      Country = "US";

    // State is required for CA, MX and US, but postal code only for CA and US; for example,
    // Country "MX" with an empty State and PostalCode yields only the state message.
    if (((Country == "CA") || (Country == "MX")) || (Country == "US"))
      if (State == null || State == "")
        errors += "State is required.\n";

    if ((Country == "CA") || (Country == "US"))
      if (PostalCode == null || PostalCode == "")
        errors += "Postal Code is required.\n";

    // A phone number counts as missing when the object is null or its CleanPhoneNumber is empty.
    if (PhoneNumber == null || PhoneNumber.CleanPhoneNumber == "")
      errors += "Phone number is required.\n";

    Strings.ValidateString(BusinessCode, 1, 10, ref errors, "Business Code");

    Strings.ValidateString(Contact, 0, 35, ref errors, "Contact");
    Strings.ValidateString(Company, 0, 35, ref errors, "Company");
    Strings.ValidateString(Address1, 3, 35, ref errors, "Address 1");
    Strings.ValidateString(Address2, 0, 35, ref errors, "Address 2");
    Strings.ValidateString(City, 2, 35, ref errors, "City");
    Strings.ValidateString(State, 0, 2, ref errors, "State");
    Strings.ValidateString(BrokerName, 0, 20, ref errors, "Broker Name");

    return errors;
  }

  public override string ToString() => BusinessCode;
}
