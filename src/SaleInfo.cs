using System.Collections;

public class SaleInfo
{
	/// <summary>
	/// The sales of each day of the month, keyed "1" to "31"; null until the loading scene sets it.
	/// </summary>
	public static Hashtable saleList;
}
