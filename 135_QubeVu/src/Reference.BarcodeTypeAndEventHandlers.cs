using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://postea.com/WebServices/QubeVu")]
[System.Flags()]
public enum BCTypeEnum {
    
    /// <remarks/>
    None = 1,
    
    /// <remarks/>
    EAN13 = 2,
    
    /// <remarks/>
    CODE128 = 4,
    
    /// <remarks/>
    CODE39 = 8,
    
    /// <remarks/>
    CODE93 = 16,
    
    /// <remarks/>
    EAN8 = 32,
    
    /// <remarks/>
    UPCE = 64,
    
    /// <remarks/>
    UPCX = 128,
    
    /// <remarks/>
    INT25 = 256,
    
    /// <remarks/>
    CODABAR = 512,
    
    /// <remarks/>
    PATCHCODE = 1024,
    
    /// <remarks/>
    QRCODE = 2048,
    
    /// <remarks/>
    DATAMATRIX = 4096,
    
    /// <remarks/>
    PDF417 = 8192,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void CaptureCompletedEventHandler(object sender, CaptureCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void DeleteCaptureDefinitionCompletedEventHandler(object sender, DeleteCaptureDefinitionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void DeviceInfoCompletedEventHandler(object sender, DeviceInfoCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void CaptureDefinitionListCompletedEventHandler(object sender, CaptureDefinitionListCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void GetCaptureDefinitionCompletedEventHandler(object sender, GetCaptureDefinitionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void CreateCaptureDefinitionCompletedEventHandler(object sender, CreateCaptureDefinitionCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
public delegate void GetSystemTimeCompletedEventHandler(object sender, GetSystemTimeCompletedEventArgs e);
