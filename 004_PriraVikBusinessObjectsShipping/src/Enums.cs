namespace PriraVik.BusinessObjects.Shipping
{
}
