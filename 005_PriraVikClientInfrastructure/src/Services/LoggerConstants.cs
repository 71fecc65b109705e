/*
 * Gathers string constants, one per functional area, so code that names an area shares one
 * spelling for it.
 */
namespace PriraVik.Client.Infrastructure.Services
  {
  /// <summary>
  /// Because these members are const, each value is copied into every assembly that uses it at
  /// build time, so a changed value reaches other assemblies only after they are rebuilt.
  /// </summary>
  public class LoggerConstants
    {

    /// <summary>
    /// The name and the text differ here: code writes InstallLogger, but the value is "Installer".
    /// </summary>
    public const string InstallLogger = "Installer";
    public const string Shell = "Shell";
    public const string Scale = "Scale And Dimensionalizers";
    public const string Authentication = "Authentication";
    public const string Startup = "Startup";
    public const string General = "General";
    public const string IntegrationBase = "IntegrationBase";
    public const string TransactionSpeed = "TransactionSpeed";
    public const string SOAPTransaction = "SOAP WCF Transaction";
    public const string LinkLog = "Link";
    public const string LinkScriptLogging = "Link Script Actions";
    public const string ImportExportProvider = "Import Export Provider";
    public const string Shipping = "Shipping";
    public const string Pickups = "Pickups";
    public const string Tracking = "Tracking";
    public const string Locator = "Locator";
    public const string ToolboxDatabase = "Toolbox Database";
    public const string AddressChecker = "Address Checker";
    public const string Rating = "Rating";
    /// <summary>
    /// The value "FameTransactions" is not the name FAME.
    /// </summary>
    public const string FAME = "FameTransactions";
    public const string PELVAVIO = "PELVAVIO";
    public const string AdvancedQuery = "Advanced Query";
    public const string HistoryManager = "History Manager";
    public const string ToolboxService = "Toolbox As A Service";

    }
}
