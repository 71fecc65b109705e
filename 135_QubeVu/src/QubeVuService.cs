using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// The station's SOAP service client, in the form of the generated proxy beside it (Reference.cs):
// the call and the reply types that ScaleImplemenation uses. Written from its callers.

/// <remarks/>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name = "QubeVuServiceSoap", Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QubeVuService : System.Web.Services.Protocols.SoapHttpClientProtocol {

    /// <remarks/>
    public QubeVuService() {
    }

    /// <summary>
    /// The station's state and, while it is IMAGING or REMOVE, the captured data.
    /// </summary>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://postea.com/WebServices/QubeVu/Status", RequestNamespace = "http://postea.com/WebServices/QubeVu", ResponseNamespace = "http://postea.com/WebServices/QubeVu", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public QVStatus Status() {
        object[] results = this.Invoke("Status", new object[0]);
        return ((QVStatus)(results[0]));
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVStatus {
    public string Status { get; set; }
    public string CaptureId { get; set; }
    public QVCapturedData CapturedData { get; set; }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVCapturedData {
    public QVScaleData ScaleData { get; set; }
    public QVDimensions Dimensions { get; set; }
    public QVImage TrackerImage { get; set; }
    public QVImage[] HighResImages { get; set; }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVScaleData {
    public string DisplayWeight { get; set; }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVDimensions {
    public decimal Length { get; set; }
    public decimal Width { get; set; }
    public decimal Height { get; set; }
    public string DimUnit { get; set; }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVImage {
    public string Url { get; set; }
    public QVBarcode[] Barcodes { get; set; }
}

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://postea.com/WebServices/QubeVu")]
public partial class QVBarcode {
    public string TextData { get; set; }
}

/// <summary>
/// Replies of the station's other calls, which the program does not make; the completed-event
/// classes of the proxy name them.
/// </summary>
public partial class QVServiceResponse {
}

/// <remarks/>
public partial class QVDeviceInfo {
}

/// <remarks/>
public partial class QVSystemTime {
}

/// <remarks/>
public partial class CaptureCompletedEventArgs : AsyncCompletedEventArgs {
    internal CaptureCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
    }
}

/// <remarks/>
public partial class DeleteCaptureDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
    internal DeleteCaptureDefinitionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
    }
}

/// <remarks/>
public partial class CaptureDefinitionListCompletedEventArgs : AsyncCompletedEventArgs {
    internal CaptureDefinitionListCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
    }
}

/// <remarks/>
public partial class GetCaptureDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
    internal GetCaptureDefinitionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
    }
}

/// <remarks/>
public partial class CreateCaptureDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
    internal CreateCaptureDefinitionCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
    }
}
