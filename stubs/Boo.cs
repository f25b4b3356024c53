// Replacement for the Boo runtime's RuntimeServices.op_Addition, which the registry does not serve: joins the
// two values' text.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + Convert.ToString(rhs, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return Convert.ToString(lhs, CultureInfo.InvariantCulture) + rhs;
		}
	}
}
