/*
 * Four basic text operations, numbered 0 to 3 in declared order.
 */
namespace PriraVik.DataHelper.Translation
{
  public enum ManipulationType
    {
        DigitsOnly,
        ToUpper,
        ToLower,
        ToProper
    }
}
