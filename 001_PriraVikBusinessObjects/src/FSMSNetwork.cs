/*
 * Holds network user credentials and polling settings; Clone produces a separate instance, and the
 * password is left out of XML serialization.
 */
using System.ComponentModel;
using System.Security;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects;

public class FSMSNetwork {
  [Description("Network user name")]
  public string UserName { get; set; }
  [XmlIgnore, Description("NOTIMPORTABLE")]
  public SecureString? UserPassword { get; set; }
  public int SecondsBetweenNetworkPolling { get; set; }

  public FSMSNetworkConnectionType PollingType { get; set; }

  public FSMSNetwork() {
    UserName = "";
    UserPassword = null;
    SecondsBetweenNetworkPolling = 300;
    PollingType = FSMSNetworkConnectionType.DoNotUse;
  }

  /// <summary>
  /// Copies every property; a null password stays null, otherwise SecureString.Copy gives the clone
  /// its own copy, so disposing one leaves the other usable.
  /// </summary>
  public FSMSNetwork Clone() {
    FSMSNetwork network = new()
    {
      UserName = UserName
    };

    if (UserPassword == null)
      network.UserPassword = null;
    else
      network.UserPassword = UserPassword.Copy();

    network.SecondsBetweenNetworkPolling = SecondsBetweenNetworkPolling;
    network.PollingType = PollingType;

    return network;
  }
}
