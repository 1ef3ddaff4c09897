/*
 * Routes text lookups through three static delegate hooks that the host assigns. If a hook is null
 * or throws, the key comes back unchanged, so lookup failures never reach the caller.
 */
using DatabaseLibrary.Misc;


namespace CalteTra
{
	public class Sprachtools
	{
#pragma warning disable format
		public static TranslateDelegate    translateDelegate;
		public static TranslateVarDelegate translateVarDelegate;
		public static TranslateParamDelegate translateParamDelegate;
#pragma warning restore format
		public static string Translate(string Key)
		{
			try
			{
				return translateDelegate == null ? Key : translateDelegate(Key);
			}
			catch
			{
				return Key;
			}
		}

		/// <summary>
		/// Without a hook, the key is used as a format string, and a format error returns the raw
		/// key.
		/// </summary>
		public static string Translate(string key, params object[] variablen)
		{
			try
			{
                return translateParamDelegate == null
                    ? string.Format(key, variablen)
                    : translateParamDelegate(key, variablen); // Variablen werden überreicht
            }
			catch
			{
				return key;
			}
		}

		public static string TranslateVar(string Key)
		{
			try
			{
                return translateVarDelegate == null ? Key : translateVarDelegate(Key);
            }
			catch
			{
				return Key;
			}
		}
	}
}
