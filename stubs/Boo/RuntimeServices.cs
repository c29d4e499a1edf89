// Stand-in for the Boo runtime's RuntimeServices, used by UnityScript-compiled code: string
// concatenation (numbers written as that runtime writes them, in the invariant culture) and
// coercion of a value to a type.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, ToText(rhs));
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(ToText(lhs), rhs);
		}

		// null is empty; a float has 7 significant digits and a double 15 (the old runtime's "G"),
		// so 1.2f is "1.2"; other values use their own ToString, in the invariant culture.
		static string ToText(object value)
		{
			if (value == null) return string.Empty;
			if (value is float) return ((float)value).ToString("G7", CultureInfo.InvariantCulture);
			if (value is double) return ((double)value).ToString("G15", CultureInfo.InvariantCulture);
			var formattable = value as IFormattable;
			if (formattable != null) return formattable.ToString(null, CultureInfo.InvariantCulture);
			return value.ToString();
		}

		// The value itself when it already is of that type (or null); else a conversion to it: a
		// conversion operator of either type, or a number/string/enum conversion.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			Type fromType = value.GetType();
			foreach (Type owner in new[] { fromType, toType })
			{
				foreach (MethodInfo method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if (method.Name != "op_Implicit" && method.Name != "op_Explicit") continue;
					if (method.ReturnType != toType) continue;
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(fromType))
						return method.Invoke(null, new[] { value });
				}
			}
			if (value is IConvertible)
			{
				if (toType.IsEnum) return Enum.ToObject(toType, Convert.ChangeType(value, Enum.GetUnderlyingType(toType), CultureInfo.InvariantCulture));
				if (toType.IsPrimitive || toType == typeof(string) || toType == typeof(decimal))
					return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			}
			throw new InvalidCastException("Cannot coerce " + fromType + " to " + toType + ".");
		}
	}
}
