/*
 * Static translation helpers that pass a key to an optional delegate assigned elsewhere. When no
 * delegate is set, the key comes back unchanged or, for the overload with arguments, formatted. If
 * the delegate or the formatting throws, the raw key is returned.
 */
using System;

namespace CalteTra
{
    public class Sprachtools
    {
        /// <summary>
        /// Each field stays null until assigned, and each method checks only its own delegate on
        /// every call.
        /// </summary>
        public static TranslateDelegate translateDelegate;
        public static TranslateVarDelegate translateVarDelegate;
        public static TranslateParamDelegate translateParamDelegate;

        public static string Translate(string key)
        {
            
            try
            {
                if (translateDelegate == null)
                    return key;
                else
                    return translateDelegate(key);
            }
            catch
            {
                return key;
            }
        }

        /// <summary>
        /// Without a delegate the key acts as a composite format string, so ("{0} of {1}", 2, 5)
        /// gives "2 of 5". A format error returns the key.
        /// </summary>
        public static string Translate(string key, params object[] variablen)
        {
            try
            {
                if (translateParamDelegate == null)
                    return String.Format(key, variablen);
                else
                    return translateParamDelegate(key, variablen);
            }
            catch
            {
                return key;
            }
        }

        public static string TranslateVar(string key)
        {

            try
            {
                if (translateVarDelegate == null)
                    return key;
                else
                    return translateVarDelegate(key);
            }
            catch
            {
                return key;
            }
        }

    }
}
