using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using FiBuModul.Base;

namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Bearbeitungsformular der Verkaufsbelege: das Gegenstück zu EinkaufsBelegEditFormular, mit den
	/// Rolle der Verkaufsbelegübersicht ("11") und der WaWi-Standardlizenz; Geschäftspartner ist der Kunde.
	/// </summary>
	public class VerkaufsBelegEditFormular : BelegEditFormularBase
	{
		public VerkaufsBelegEditFormular(BelegBase Beleg)
			: this(Beleg, null, false)
		{
			überfuehrtzumweiterverwenden = true;
		}

		public VerkaufsBelegEditFormular(BelegBase Beleg, BelegeFormularBase BelegeFormular, bool ÜbernehmeBelegToken)
			: base(Beleg, CallaTia.LizenzTyp.WaWi, "11", BelegeFormular, true, ÜbernehmeBelegToken)
		{
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
				return;
			// Die Positionsliste zeigt Verkaufsbelege (Kundenartikelnummer sichtbar).
			lvPositionen.IsVerkaufsbelegelistview = true;
		}

		protected override GeschäftspartnerTyp GetGeschäftspartnerTyp()
		{
			return GeschäftspartnerTyp.Kunde;
		}
	}
}
