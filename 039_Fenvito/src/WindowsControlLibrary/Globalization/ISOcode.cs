/*
 * Wraps a three-character ISO code string, trimmed on construction, and offers a shared Invalid
 * instance and a GER instance created on first use.
 */
using System;

namespace WindowsControlLibrary.Globalization
{
    /// <summary>
    /// Codiert einen 3-Zeichen-ISO-Code.
    /// </summary>
    public class ISOcode
    {
        public static readonly ISOcode Invalid = new ISOcode("---");

        private static ISOcode isoCode_ger;
        public static ISOcode GER
        {
            get
            {
                // Created on first access and reused afterwards.
                if (isoCode_ger == null)
                    isoCode_ger = new ISOcode("ger");
                return isoCode_ger;
            }
        }

        private string isoCode;

        public ISOcode(string Code)
        {
            // A null code falls back to ger; otherwise surrounding whitespace is ignored, so " ger
            // " is accepted and stored as ger, while any other trimmed length throws.
            if (Code == null)
            {
                Code = "ger";
            }

            if (Code.Trim().Length != 3)
            {
                throw new ArgumentOutOfRangeException("Nur 3 Zeichen zulässig.");
            }
            isoCode = Code.Trim();
        }

        public override string ToString()
        {
            return isoCode;
        }

    }
}
