namespace PELVAVIO.Shipping.ShippingProvider
{
    /// <summary>
    /// Values of the "Print Account on Label" setting, as the shipping provider reads them: the
    /// account number and country are blanked on every label (None), on sender-paid (SenderOnly) or
    /// receiver-paid (ReceiverOnly) shipments, or printed on all (Both).
    /// </summary>
    public enum PrintAccountOnLabelOptionType
    {
        None,
        SenderOnly,
        ReceiverOnly,
        Both
    }
}
