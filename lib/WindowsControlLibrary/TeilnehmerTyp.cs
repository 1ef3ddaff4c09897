using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Art des Teilnehmers eines Termins oder Posteintrags (Spalte eTeilnehmerTyp); die IDs liegen um eins über denen des Postadresstyps.
	/// </summary>
	public class TeilnehmerTyp : EnumWrapper
	{
		public static readonly TeilnehmerTyp Kein = new TeilnehmerTyp(0, Sprachtools.Translate("Kein"));
		public static readonly TeilnehmerTyp KundeInteressent = new TeilnehmerTyp(1, Sprachtools.Translate("Kunde/Interessent"));
		public static readonly TeilnehmerTyp LieferantHersteller = new TeilnehmerTyp(2, Sprachtools.Translate("Lieferant/Hersteller"));
		public static readonly TeilnehmerTyp PersonalBewerber = new TeilnehmerTyp(3, Sprachtools.Translate("Personal/Bewerber"));
		public static readonly TeilnehmerTyp Leiharbeiter = new TeilnehmerTyp(4, Sprachtools.Translate("Leiharbeiter"));
		public static readonly TeilnehmerTyp Manuell = new TeilnehmerTyp(5, Sprachtools.Translate("Manuell"));

		private TeilnehmerTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static TeilnehmerTyp[] GetValues()
		{
			return (TeilnehmerTyp[])EnumWrapper.GetValues(typeof(TeilnehmerTyp));
		}

		public static TeilnehmerTyp GetByID(int id)
		{
			return (TeilnehmerTyp)EnumWrapper.GetByID(typeof(TeilnehmerTyp), id);
		}
	}
}
