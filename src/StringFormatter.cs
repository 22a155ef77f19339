using System.Globalization;

public static class StringFormatter {
	/// <summary>
	/// Money is shown in thousands with two decimals and a final "M": 250 gives "0.25M".
	/// </summary>
	public static string formatMoney (int money) {
		return (money / 1000m).ToString ("0.00", CultureInfo.InvariantCulture) + "M";
	}
}
