/*
 * Maps a size value to one of four fixed names through three open ranges; every other value,
 * including zero and negatives, gets "Netty".
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
	public class RodentConverter
	{
		public static string HamsterSizeToName(double d)
		{
			if (d > 0  && d < .6)
				return "Larry";
			else if (d > .6 && d < 1.3)
				return "Lilly";
			else if (d > 1.3 && d < 2.5)
				return "Harry";
			else
				return "Netty";            
		}
	}
}
