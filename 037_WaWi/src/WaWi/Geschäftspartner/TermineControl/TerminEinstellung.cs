/*
 * Shared strike-through font, placeholder texts and background colors for displaying appointments,
 * all static in a class that cannot be instantiated.
 */
using System.Drawing;

namespace WaWi.Geschäftspartner.TermineControl
{
    public abstract class TerminEinstellung
    {
        public static readonly System.Drawing.Font ErledigtFont = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Strikeout);

        public static readonly string OhneUhrzeitString = "*";
        /// <summary>
        /// Translated once when the class is first used, so a later change of language does not
        /// alter this text.
        /// </summary>
        public static readonly string PrivatString = WindowsControlLibrary.Globalization.Sprachtools.Translate("Privater Termin - Einsicht nicht möglich!");

        public static readonly System.Drawing.Color OhneUhrzeitColor = System.Drawing.Color.Gold;
        public static readonly System.Drawing.Color PrivatColor = System.Drawing.Color.LightBlue;
        public static readonly System.Drawing.Color PublicColor = System.Drawing.Color.PaleGreen;
    }
}
