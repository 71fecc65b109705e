/*
 * Describes one server connection: its name, host address, port, timeout and network folder
 * settings. CloneObject, and the ICloneable Clone that calls it, build a new server from these
 * values and deep-copy the folder settings. Validate checks the lengths of the name and the
 * address.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects;

[Serializable]
public class FSMSServer : ICloneable {
  [Description("NOTIMPORTABLE")]
  public int? DatabaseID { get; set; }
  [Description("NOTIMPORTABLE")]
  public int? UserID { get; set; }
  [Description("NOTIMPORTABLE")]
  public int? GroupID { get; set; }
  [Description("Descriptive Name"), RequiredField()]
  public string Name { get; set; }
  [Description("IP / Host Name"), RequiredField()]
  public string Address { get; set; }
  [Description("Port"), RequiredField()]
  public int Port { get; set; }
  [Description("NOTIMPORTABLE")]
  public bool DefaultServer { get; set; }
  [Description("Connection Time Out In Seconds")]
  public int TimeOutInSeconds { get; set; }

  /// <summary>
  /// Derived from the seconds value, so the default of 10 seconds reads as 10000.
  /// </summary>
  [Description("Connection Time Out In Milliseconds")]
  public int TimeOutInMilliSeconds => TimeOutInSeconds * 1000;

  [Description("NOTIMPORTABLE")]
  public FSMSNetwork NetworkFolders { get; set; }

  /// <summary>
  /// The name is trimmed but the address is not, so Name " Main ", Address "host1" and Port 2000
  /// give "Main (host1:2000)".
  /// </summary>
  public string DisplayName => Name.Trim() + " (" + Address + ":" + Port.ToString() + ")";

  public FSMSServer() {
    Port = 2000;
    Address = "";
    Name = "";
    DefaultServer = false;
    TimeOutInSeconds = 10;
    NetworkFolders = new FSMSNetwork();
  }

  /// <summary>
  /// The database, user and group IDs are not copied, so the clone starts with them null.
  /// </summary>
  public FSMSServer CloneObject() {
    FSMSServer fsmsServer = new()
    {
      Port = Port,
      Address = Address,
      Name = Name,
      DefaultServer = DefaultServer,
      TimeOutInSeconds = TimeOutInSeconds,
      NetworkFolders = NetworkFolders.Clone()
    };

    return fsmsServer;
  }

  public object Clone() => CloneObject();

  public string Validate() {
    string message = "";

    Strings.ValidateString(Address, 3, 25, ref message, "IP Address / Computer Name");
    Strings.ValidateString(Name, 1, 25, ref message, "FSM Server Name");

    return message;
  }
}
