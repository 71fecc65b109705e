namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// The single switch that shipment validation consults (IValidationOff); validation runs
    /// while Enabled is true, which is how it starts.
    /// </summary>
    public class ValidationOnOff : IValidationOff
    {
        public ValidationOnOff()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
    }
}
