namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
}
