/*
 * Declares a callback that takes one SpecialServiceEnablementEventArgs and returns nothing.
 */
namespace PriraVik.BusinessObjects.Shipping
{
  public delegate void SpecialServiceEnablement(SpecialServiceEnablementEventArgs e);
}
