// Stand-in for Boo.Lang.Runtime.RuntimeServices (Boo's late-bound conversions and operators).
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			MethodInfo m = Conversion(value, toType);
			if (m != null)
				return m.Invoke(null, new object[] { value });
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		static MethodInfo Conversion(object value, Type toType)
		{
			foreach (Type t in new Type[] { toType, value.GetType() })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == toType && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
						return m;
			return null;
		}

		static bool IsNumber(object o)
		{
			if (!(o is IConvertible))
				return false;
			TypeCode c = ((IConvertible)o).GetTypeCode();
			return c >= TypeCode.SByte && c <= TypeCode.Decimal;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null || rhs == null)
				return false;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (value is string)
				return ((string)value).Length != 0;
			if (IsNumber(value))
				return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
			MethodInfo m = Conversion(value, typeof(bool));
			return m == null || (bool)m.Invoke(null, new object[] { value });
		}

		public static int UnboxInt32(object value)
		{
			return value is int ? (int)value : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public static float UnboxSingle(object value)
		{
			return value is float ? (float)value : Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		static string Str(object o)
		{
			return Convert.ToString(o, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + Str(rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return Str(lhs) + rhs;
		}
	}
}
