/*
 * Looks up localized strings in the embedded Loc.json, loaded on first use. A null or unknown id
 * is returned unchanged, and any arguments go through string.Format.
 */
using System.Collections.Generic;

namespace Data
{
	public static class Loc
	{
		private static Dictionary<string, string> strings;

		public static string Get(string id, params object[] args)
		{
			if (strings == null)
				strings = DataTables.Load<Dictionary<string, string>>("Loc.json");

			string text;
			if (id == null || !strings.TryGetValue(id, out text))
				return id;

			return args != null && args.Length > 0 ? string.Format(text, args) : text;
		}
	}
}
