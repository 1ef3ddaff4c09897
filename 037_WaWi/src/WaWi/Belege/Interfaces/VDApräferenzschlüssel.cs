#region Using Directives

using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

#endregion

namespace WaWi.Belege.Interfaces
{

	/// <summary>
	///	Der VDA-Präferenzschlüssel
	/// </summary>
	public class VDApräferenzschlüssel : EnumWrapper
	{
        #region Elements
        /// <summary>
		/// Ursprung im Anwendungsbereich der EU "G"
		/// </summary>
		public static readonly VDApräferenzschlüssel G = new VDApräferenzschlüssel(0, Sprachtools.Translate("G - Ursprung EU"),  Sprachtools.Translate("G"));
		/// <summary>
		/// Ursprung im Anwendungsbereich der EG "W"
		/// </summary>
		public static readonly VDApräferenzschlüssel W = new VDApräferenzschlüssel(1, Sprachtools.Translate("W - Ursprung EG"), Sprachtools.Translate("W"));
		/// <summary>
		/// Ursprung im Anwendungsbereich Finnlands "F"
		/// </summary>
		public static readonly VDApräferenzschlüssel F = new VDApräferenzschlüssel(2, Sprachtools.Translate("F - Finnland"), Sprachtools.Translate("F"));
		/// <summary>
		/// Ursprung im Anwendungsbereich der Schweiz "C"
		/// </summary>
		public static readonly VDApräferenzschlüssel C = new VDApräferenzschlüssel(3, Sprachtools.Translate("C - Schweiz"), Sprachtools.Translate("C"));
		/// <summary>
		/// Ursprung im Anwendungsbereich Österreichs "O"
		/// </summary>
		public static readonly VDApräferenzschlüssel O = new VDApräferenzschlüssel(4, Sprachtools.Translate("O - Österreich"), Sprachtools.Translate("O"));
		/// <summary>
		/// Ursprung im Anwendungsbereich Schwedens "S"
		/// </summary>
		public static readonly VDApräferenzschlüssel S = new VDApräferenzschlüssel(5, Sprachtools.Translate("S - Schweden"), Sprachtools.Translate("S"));
		/// <summary>
		/// Ursprung im Anwendungsbereich Norwegens "N"
		/// </summary>
		public static readonly VDApräferenzschlüssel N = new VDApräferenzschlüssel(6, Sprachtools.Translate("N - Norwegen"), Sprachtools.Translate("N"));
		/// <summary>
		/// Ursprung im Anwendungsbereich Islands "I"
		/// </summary>
		public static readonly VDApräferenzschlüssel I = new VDApräferenzschlüssel(7, Sprachtools.Translate("I - Island"), Sprachtools.Translate("I"));
		/// <summary>
		/// Ursprung nicht überprüft "X"
		/// </summary>
		public static readonly VDApräferenzschlüssel X = new VDApräferenzschlüssel(8, Sprachtools.Translate("X - nicht überprüft"), Sprachtools.Translate("X"));

		/// <summary>
		/// The letter used in the data exchange, kept apart from the display name, which also
		/// carries a description.
		/// </summary>
		private string buchstabe;
        #endregion

        #region Constructor
        /// <summary>
        /// The id only sets the order and the lookup. The letter is what Buchstabe2Schlüssel
        /// matches against.
        /// </summary>
        private VDApräferenzschlüssel(int id, string bez, string buchstabe) : base(id, bez)
		{
			this.buchstabe = buchstabe;
		}
     
        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Buchstaben des Präferenzschlüssels wieder
        /// </summary>
        /// <returns></returns>
        public string Buchstabe
        {
            get
            {
                return buchstabe;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Wandelt den gegebenen Buchstaben in den entsprechenden Schlüssel um.
        /// </summary>
        /// <param name="buchstabe"></param>
        /// <returns></returns>
        public static VDApräferenzschlüssel Buchstabe2Schlüssel(string buchstabe)
        {
            // Each branch compares against the translated upper- and lower-case letter, so both
            // cases are accepted. The == operator on strings also takes null without throwing.
            if (buchstabe == Sprachtools.Translate("G") || buchstabe == Sprachtools.Translate("g"))
            {
                return G;
            }
            else if (buchstabe == Sprachtools.Translate("W") || buchstabe == Sprachtools.Translate("w"))
            {
                return W;
            }
            else if (buchstabe == Sprachtools.Translate("F") || buchstabe == Sprachtools.Translate("f"))
            {
                return F;
            }
            else if (buchstabe == Sprachtools.Translate("C") || buchstabe == Sprachtools.Translate("c"))
            {
                return C;
            }
            else if (buchstabe == Sprachtools.Translate("O") || buchstabe == Sprachtools.Translate("o"))
            {
                return O;
            }
            else if (buchstabe == Sprachtools.Translate("S") || buchstabe == Sprachtools.Translate("s"))
            {
                return S;
            }
            else if (buchstabe == Sprachtools.Translate("N") || buchstabe == Sprachtools.Translate("n"))
            {
                return N;
            }
            else if (buchstabe == Sprachtools.Translate("I") || buchstabe == Sprachtools.Translate("i"))
            {
                return I;
            }
            else
            {
                // Null, empty, longer strings and unknown letters all end up as X ("not checked"),
                // so this method never fails and never returns null.
                return X;
            }
        }

        /// <summary>
        /// Gibt bei der übergebenen ID den Enum-Wert zurück
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static VDApräferenzschlüssel GetByID(int val)
		{
			// An id with no entry also yields X, the same value Buchstabe2Schlüssel uses for
			// unknown letters.
			try
			{
				return (VDApräferenzschlüssel)GetByID(typeof(VDApräferenzschlüssel), val);
			}
			catch
			{
				return X;
			}
		}

		/// <summary>
		/// Gibt alle Werte als Array zurück
		/// </summary>
		/// <returns>Array mit Elementen</returns>
		public static new VDApräferenzschlüssel[] GetValues()
		{
			// The typed cast depends on the base building an array of this exact type.
			return (VDApräferenzschlüssel[])GetValues(typeof(VDApräferenzschlüssel));
		}

		/// <summary>
		/// Übersetzt den gegebenen Wert in entsprechende Sprache.
		/// </summary>
		public override string ToString()
		{
			// The name is translated at display time, on top of the translation done when the type
			// was initialized.
			return Sprachtools.TranslateVar(Bezeichnung);
		}
        #endregion
    }
}
