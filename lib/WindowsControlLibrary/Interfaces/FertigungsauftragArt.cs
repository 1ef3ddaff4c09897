using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Art eines Fertigungsauftrags (Spalte eArt).
	/// </summary>
	public class FertigungsauftragArt : EnumWrapper
	{
		public static readonly FertigungsauftragArt Kundenauftrag = new FertigungsauftragArt(0, Sprachtools.Translate("Kundenauftrag"));
		public static readonly FertigungsauftragArt Lagerauftrag = new FertigungsauftragArt(1, Sprachtools.Translate("Lagerauftrag"));
		public static readonly FertigungsauftragArt Unterauftrag = new FertigungsauftragArt(2, Sprachtools.Translate("Unterauftrag"));

		private FertigungsauftragArt(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static FertigungsauftragArt[] GetValues()
		{
			return (FertigungsauftragArt[])EnumWrapper.GetValues(typeof(FertigungsauftragArt));
		}

		public static FertigungsauftragArt GetByID(int id)
		{
			return (FertigungsauftragArt)EnumWrapper.GetByID(typeof(FertigungsauftragArt), id);
		}

		/// <summary>
		/// Das Kürzel, das in Listen vor die Auftragsnummer gestellt wird ("K", "L", "U").
		/// </summary>
		public static string GetAuftragArtKürzel(int id)
		{
			FertigungsauftragArt art = GetByID(id);
			if (art == null)
				return "";
			return art.Kürzel;
		}

		/// <summary>
		/// Das Kürzel dieser Art, das vor die Auftragsnummer gestellt wird ("K", "L", "U").
		/// </summary>
		public string Kürzel
		{
			get { return Bezeichnung.Length > 0 ? Bezeichnung.Substring(0, 1).ToUpper() : ""; }
		}
	}
}
