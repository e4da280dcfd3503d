// Stand-in for the parts of IKVM (the Java runtime for .NET) that the project calls: the
// IKVM.Attributes that IKVM-compiled classes carry, and the java.* classes the code uses.
using System;
using System.Globalization;
using System.Numerics;

namespace IKVM.Attributes
{
	/// <summary>The Java access flags, with the JVM's values.</summary>
	[Flags]
	public enum Modifiers : ushort
	{
		Private = 0x0002,
		Final = 0x0010,
		Super = 0x0020,
		Synthetic = 0x1000
	}

	/// <summary>The Java generic signature of a class or member.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SignatureAttribute : Attribute
	{
		public SignatureAttribute(string signature) { Signature = signature; }
		public string Signature { get; }
	}

	/// <summary>The Java source file a class was compiled from.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SourceFileAttribute : Attribute
	{
		public SourceFileAttribute(string file) { File = file; }
		public string File { get; }
	}

	/// <summary>The Java modifiers of a class or member.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class ModifiersAttribute : Attribute
	{
		public ModifiersAttribute(Modifiers modifiers) { Modifiers = modifiers; }
		public Modifiers Modifiers { get; }
	}
}

namespace java.lang
{
	/// <summary>The root of the Java classes.</summary>
	public class Object
	{
	}

	/// <summary>A Java class, standing for the .NET type it holds.</summary>
	public sealed class Class
	{
		public Class(Type type) { Type = type; }
		public Type Type { get; }
	}
}

namespace java.security
{
	/// <summary>An action that is run with privileges.</summary>
	public interface PrivilegedAction
	{
		object run();
	}
}

namespace java.math
{
	/// <summary>
	/// A decimal number of any size: unscaled digits and a scale, the value being
	/// unscaled / 10^scale.
	/// </summary>
	public class BigDecimal
	{
		private readonly BigInteger _unscaled;
		private readonly int _scale;

		/// <summary>
		/// The exact value of the double, binary rounding digits included: 0.1 gives
		/// 0.1000000000000000055511151231257827021181583404541015625.
		/// </summary>
		public BigDecimal(double value)
		{
			if (double.IsNaN(value) || double.IsInfinity(value))
				throw new FormatException("Infinite or NaN");
			long bits = BitConverter.DoubleToInt64Bits(value);
			int exponent = (int)((bits >> 52) & 0x7FF);
			long mantissa = bits & 0xFFFFFFFFFFFFFL;
			if (exponent == 0)
				exponent = 1;
			else
				mantissa |= 1L << 52;
			exponent -= 1075;
			if (mantissa == 0)
				return;
			while ((mantissa & 1) == 0 && exponent < 0)
			{
				mantissa >>= 1;
				exponent++;
			}
			BigInteger unscaled = value < 0 ? -mantissa : mantissa;
			if (exponent >= 0)
			{
				_unscaled = unscaled << exponent;
			}
			else
			{
				// m / 2^k equals m * 5^k / 10^k.
				_unscaled = unscaled * BigInteger.Pow(5, -exponent);
				_scale = -exponent;
			}
		}

		private BigDecimal(BigInteger unscaled, int scale)
		{
			_unscaled = unscaled;
			_scale = scale;
		}

		/// <summary>
		/// The double's shortest decimal form, with at least one decimal place: 701.76 gives
		/// 701.76 and 1000 gives 1000.0.
		/// </summary>
		public static BigDecimal valueOf(double value)
		{
			string text = value.ToString("R", CultureInfo.InvariantCulture);
			int exponent = 0;
			int e = text.IndexOfAny(new[] { 'E', 'e' });
			if (e >= 0)
			{
				exponent = int.Parse(text.Substring(e + 1), CultureInfo.InvariantCulture);
				text = text.Substring(0, e);
			}
			else if (text.IndexOf('.') < 0)
			{
				text += ".0";
			}
			int point = text.IndexOf('.');
			int decimals = point < 0 ? 0 : text.Length - point - 1;
			BigInteger unscaled = BigInteger.Parse(text.Replace(".", ""), CultureInfo.InvariantCulture);
			return new BigDecimal(unscaled, decimals - exponent);
		}

		public double doubleValue()
		{
			return double.Parse(ToString(), CultureInfo.InvariantCulture);
		}

		/// <summary>The plain decimal form, with a point and as many decimals as the scale.</summary>
		public override string ToString()
		{
			if (_scale <= 0)
				return (_unscaled * BigInteger.Pow(10, -_scale)).ToString(CultureInfo.InvariantCulture);
			string digits = BigInteger.Abs(_unscaled).ToString(CultureInfo.InvariantCulture).PadLeft(_scale + 1, '0');
			return (_unscaled.Sign < 0 ? "-" : "") + digits.Substring(0, digits.Length - _scale) + "." + digits.Substring(digits.Length - _scale);
		}
	}
}

namespace java.util
{
	/// <summary>A point in time, in milliseconds since 1970-01-01 UTC.</summary>
	public class Date
	{
		internal static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private readonly long _time;

		public Date(long time) { _time = time; }

		public long getTime() { return _time; }
	}

	/// <summary>A calendar in the machine's time zone.</summary>
	public class Calendar
	{
		private DateTime _local;

		private Calendar(DateTime local) { _local = local; }

		/// <summary>A calendar set to now.</summary>
		public static Calendar getInstance()
		{
			return new Calendar(DateTime.Now);
		}

		/// <summary>Sets the day, keeping the time of day. The month is zero-based: 0 is January.</summary>
		public void set(int year, int month, int date)
		{
			_local = new DateTime(year, month + 1, date) + _local.TimeOfDay;
		}

		public Date getTime()
		{
			return new Date((long)(_local.ToUniversalTime() - Date.Epoch).TotalMilliseconds);
		}
	}
}
