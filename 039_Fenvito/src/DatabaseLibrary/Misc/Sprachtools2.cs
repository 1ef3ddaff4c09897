/*
 * Declares the translation delegate types, plus an interface and class that expose the static
 * lookup through instance methods. The static hooks are assigned by the host, and a null or
 * throwing hook falls back to the key.
 */
namespace DatabaseLibrary.Misc
{
    public delegate string TranslateDelegate(string key);
    public delegate string TranslateParamDelegate(string key, params object[] variablen);
    public delegate string TranslateVarDelegate(string key);

    public interface I_Sprachtools
    {
        string iTranslate(string Key);
        string iTranslate(string Key, params object[] Variablen);
    }

    public sealed class Sprachtools2
        : I_Sprachtools
    {
#pragma warning disable format
        public static TranslateDelegate translateDelegate;
        public static TranslateVarDelegate translateVarDelegate;
        public static TranslateParamDelegate translateParamDelegate;
#pragma warning restore format
        public string iTranslate(string Key) => Translate(Key);
        public string iTranslate(string Key, params object[] Variablen) => Translate(Key, Variablen);

        public static string Translate(string Key)
        {
            try
            {
                // Prefers the single-key hook. Without it, the parameter hook is called with the
                // key and an empty argument array. With neither hook, the key is returned.
                return translateDelegate != null ? translateDelegate(Key) : translateParamDelegate == null ? Key : translateParamDelegate(Key);
            }
            catch
            {
                return Key;
            }
        }

        public static string Translate(string Key, params object[] Variablen)
        {
            try
            {
                return translateParamDelegate == null
                    ? string.Format(Key, Variablen)
                    : translateParamDelegate(Key, Variablen); // Variablen werden überreicht
            }
            catch
            {
                return Key;
            }
        }
    }
}
