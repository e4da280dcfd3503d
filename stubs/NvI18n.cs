// Stand-in for nv-i18n (com.neovisionaries.i18n): a few ISO 3166 countries and the ISO 4217
// currencies they use.
using System;

namespace com.neovisionaries.i18n
{
	/// <summary>A country, named by its ISO 3166 alpha-2 code, with its alpha-3 code.</summary>
	public sealed class CountryCode
	{
		public static readonly CountryCode AT = new CountryCode("AT", "AUT");
		public static readonly CountryCode CH = new CountryCode("CH", "CHE");
		public static readonly CountryCode DE = new CountryCode("DE", "DEU");
		public static readonly CountryCode FR = new CountryCode("FR", "FRA");
		public static readonly CountryCode GB = new CountryCode("GB", "GBR");
		public static readonly CountryCode IT = new CountryCode("IT", "ITA");
		public static readonly CountryCode LI = new CountryCode("LI", "LIE");
		public static readonly CountryCode NL = new CountryCode("NL", "NLD");
		public static readonly CountryCode US = new CountryCode("US", "USA");
		private static readonly CountryCode[] Values = { AT, CH, DE, FR, GB, IT, LI, NL, US };

		private readonly string _alpha2;
		private readonly string _alpha3;

		private CountryCode(string alpha2, string alpha3)
		{
			_alpha2 = alpha2;
			_alpha3 = alpha3;
		}

		/// <summary>The constant of that name; throws for any other name.</summary>
		public static CountryCode valueOf(string name)
		{
			CountryCode code = Array.Find(Values, c => c._alpha2 == name);
			if (code == null)
				throw new ArgumentException("No constant CountryCode." + name);
			return code;
		}

		/// <summary>The country with that alpha-2 or alpha-3 code, in any case, or null.</summary>
		public static CountryCode getByCodeIgnoreCase(string code)
		{
			return Array.Find(Values, c => string.Equals(c._alpha2, code, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(c._alpha3, code, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>A currency, named by its ISO 4217 code, with the countries that use it.</summary>
	public sealed class CurrencyCode
	{
		public static readonly CurrencyCode CHF = new CurrencyCode("CHF", CountryCode.CH, CountryCode.LI);
		public static readonly CurrencyCode EUR = new CurrencyCode("EUR", CountryCode.AT, CountryCode.DE, CountryCode.FR, CountryCode.IT, CountryCode.NL);
		public static readonly CurrencyCode GBP = new CurrencyCode("GBP", CountryCode.GB);
		public static readonly CurrencyCode USD = new CurrencyCode("USD", CountryCode.US);
		private static readonly CurrencyCode[] Values = { CHF, EUR, GBP, USD };

		private readonly string _code;
		private readonly CountryCode[] _countries;

		private CurrencyCode(string code, params CountryCode[] countries)
		{
			_code = code;
			_countries = countries;
		}

		/// <summary>The currency with that code, in any case, or null.</summary>
		public static CurrencyCode getByCodeIgnoreCase(string code)
		{
			return Array.Find(Values, c => string.Equals(c._code, code, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The constant of that name; throws for any other name.</summary>
		public static CurrencyCode valueOf(string name)
		{
			CurrencyCode code = Array.Find(Values, c => c._code == name);
			if (code == null)
				throw new ArgumentException("No constant CurrencyCode." + name);
			return code;
		}

		/// <summary>The currency of the country with that code, in any case, or null.</summary>
		public static CurrencyCode getByCountryIgnoreCase(string country)
		{
			CountryCode countryCode = CountryCode.getByCodeIgnoreCase(country);
			return Array.Find(Values, c => countryCode != null && Array.IndexOf(c._countries, countryCode) >= 0);
		}

		public override string ToString()
		{
			return _code;
		}
	}
}
