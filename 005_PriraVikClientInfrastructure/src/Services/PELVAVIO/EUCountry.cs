/*
 * Holds a country code and name. The constructor trims both, upper-cases the code and turns null
 * inputs into empty strings; setting the properties directly skips these steps.
 */
using System;

namespace PriraVik.Client.Infrastructure.Services.PELVAVIO
{
	public class EUCountry
	{
		public string Code { get; set; }
		public string Name { get; set; }

		public EUCountry(string code, string name)
		{
            this.Code = (code ?? "").Trim().ToUpper();
			this.Name = (name??"").Trim();
		}

		public EUCountry()
			: this("", "")
		{
		}

		public EUCountry CloneObject()
		{
			EUCountry o = new EUCountry();
			o.Code = this.Code;
			o.Name = this.Name;
			return o;
		}
	}
}
