/*
 * Names six holidays, numbered in sequence from zero in declaration order.
 */
namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public enum Holiday
    {
        NewYearDay = 0 ,
        MemorialDay = 1 ,
        LaborDay = 2 ,
        FourthOfJuly = 3 ,
        Thanksgiving = 4 ,
        Christmas = 5 , 
      
    }
}
