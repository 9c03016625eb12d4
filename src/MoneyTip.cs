public class MoneyTip
{
	/// <summary>
	/// Dispatched through MsgCenter when coins or credits change.
	/// </summary>
	public static string MONEY_CHANGE = "MONEY_CHANGE";
}
