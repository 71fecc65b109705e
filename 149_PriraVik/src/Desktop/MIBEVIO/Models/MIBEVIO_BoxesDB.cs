namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// One box of the legacy install (products.xml): inches and pounds.
    /// </summary>
    public class MIBEVIO_BoxesDB : BaseModel
    {
        public string ID { get; set; } = string.Empty;
        public int Length { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public decimal Weight { get; set; }
    }
}
