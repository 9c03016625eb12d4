// Stand-in for UnityScript.Lang.UnityBuiltins (UnityScript's global parseInt/parseFloat).
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		static string Lead(string value, string pattern)
		{
			Match m = Regex.Match(value ?? "", @"^\s*" + pattern);
			return m.Success ? m.Value.Trim() : null;
		}

		public static int parseInt(string value)
		{
			string s = Lead(value, @"[+-]?\d+");
			int n;
			return s != null && int.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n) ? n : 0;
		}

		public static float parseFloat(string value)
		{
			string s = Lead(value, @"[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");
			return s == null ? 0f : float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
