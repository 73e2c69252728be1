using System;
using System.Globalization;

/// <summary>
/// The game's number for money, costs and hero coins. A value type, so a field starts at 0 and is
/// never null; ToReadableString names it in the short scale.
/// </summary>
public struct BigNumber {
	static readonly string[] ScaleNames = { "million", "billion", "trillion", "quadrillion", "quintillion", "sextillion", "septillion", "octillion", "nonillion", "decillion" };
	readonly double value;

	public BigNumber (double value) {
		this.value = value;
	}

	public BigNumber (string text) {
		value = double.Parse(text, CultureInfo.InvariantCulture);
	}

	// Ints and floats convert to double first, so this serves them too.
	public static implicit operator BigNumber (double value) { return new BigNumber(value); }
	public static explicit operator BigNumber (string text) { return new BigNumber(text); }

	public static BigNumber operator + (BigNumber a, BigNumber b) { return a.value + b.value; }
	public static BigNumber operator - (BigNumber a, BigNumber b) { return a.value - b.value; }
	public static BigNumber operator * (BigNumber a, BigNumber b) { return a.value * b.value; }
	public static BigNumber operator / (BigNumber a, BigNumber b) { return a.value / b.value; }
	public static bool operator < (BigNumber a, BigNumber b) { return a.value < b.value; }
	public static bool operator > (BigNumber a, BigNumber b) { return a.value > b.value; }
	public static bool operator <= (BigNumber a, BigNumber b) { return a.value <= b.value; }
	public static bool operator >= (BigNumber a, BigNumber b) { return a.value >= b.value; }

	public BigNumber Floor () {
		return Math.Floor(value);
	}

	/// <summary>
	/// Below 1e6 two decimals ("1234.57"); then three decimals and the scale's name ("1.235 million");
	/// past the last name, scientific notation.
	/// </summary>
	public string ToReadableString () {
		if (value < 1e6)
			return value.ToString("F2", CultureInfo.InvariantCulture);
		int thousands = (int)Math.Floor(Math.Log10(value) / 3);
		if (thousands - 2 >= ScaleNames.Length)
			return value.ToString("0.000e0", CultureInfo.InvariantCulture);
		return (value / Math.Pow(1000, thousands)).ToString("F3", CultureInfo.InvariantCulture) + " " + ScaleNames[thousands - 2];
	}
}
