using System;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Verkauf
{
	/// <summary>
	/// Bearbeitungsformular der Verkaufsbelege: das Gegenstück zu EinkaufsBelegEditFormular, mit den
	/// Rolle der Verkaufsbelegübersicht ("11") und der WaWi-Standardlizenz; Geschäftspartner ist der Kunde.
	/// "Übernehmen" zeigt die Verkaufsbelegübersicht, "Überführen" die Verkaufsbelege, in die dieser Beleg
	/// überführt werden kann (Angebot → Auftrag → Lieferschein → Rechnung).
	/// </summary>
	public class VerkaufsBelegEditFormular : BelegEditFormularBase
	{
		private ToolStripMenuItem miAngebot, miAuftrag, miRahmenauftrag, miRüstschein, miLieferschein, miRechnung, miRuecklieferschein, miGutschrift;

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
			InitÜberführungsMenu();
			ÜberführungsMenuAnpassen();
		}

		internal override BelegeFormularBase GetBelegeFormular(Action<BelegeFormularBase> ÜberführungsProlog, BelegController BC4Übernahme, bool enableSuchAdvanced)
		{
			return new VerkaufsBelegeFormular(beleg, true, ÜberführungsProlog, BC4Übernahme, enableSuchAdvanced);
		}

		/// <summary>Der Zielbelegtyp eines Eintrags des Überführungsmenüs.</summary>
		protected override BelegTyp GetBelegTyp(ToolStripItem Item)
		{
			if (Item == miAngebot) return BelegTyp.Angebot;
			if (Item == miAuftrag) return BelegTyp.Auftrag;
			if (Item == miRahmenauftrag) return BelegTyp.Rahmenauftrag;
			if (Item == miRüstschein) return BelegTyp.Rüstschein;
			if (Item == miLieferschein) return BelegTyp.Lieferschein;
			if (Item == miRechnung) return BelegTyp.Rechnung;
			if (Item == miRuecklieferschein) return BelegTyp.Ruecklieferschein;
			if (Item == miGutschrift) return BelegTyp.Gutschrift;
			throw new InvalidOperationException();
		}

		protected override GeschäftspartnerTyp GetGeschäftspartnerTyp()
		{
			return GeschäftspartnerTyp.Kunde;
		}

		private ToolStripMenuItem Eintrag(string Text)
		{
			ToolStripMenuItem mi = new ToolStripMenuItem(Sprachtools.Translate(Text)) { Name = "mi" + Text };
			mi.Click += überführungsMenu_Click;
			return mi;
		}

		private void InitÜberführungsMenu()
		{
			miAngebot = Eintrag("Angebot");
			miAuftrag = Eintrag("Auftrag");
			miRahmenauftrag = Eintrag("Rahmenauftrag");
			miRüstschein = Eintrag("Rüstschein");
			miLieferschein = Eintrag("Lieferschein");
			miRechnung = Eintrag("Rechnung");
			miRuecklieferschein = Eintrag("Warenrücknahme");
			miGutschrift = Eintrag("Gutschrift");
			ÜberführungsMenu.RenderMode = ToolStripRenderMode.Professional;
			ÜberführungsMenu.Renderer = new ColorRenderer();
			ÜberführungsMenu.Items.AddRange(new ToolStripItem[]
			{
				miAngebot, miAuftrag, miRahmenauftrag, new ToolStripSeparator(), miRüstschein, miLieferschein,
				new ToolStripSeparator(), miRechnung, new ToolStripSeparator(), miRuecklieferschein, miGutschrift
			});
		}

		private void überführungsMenu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			if (mi.Enabled && mi.Available)
				Überführung(GetBelegTyp(mi));
		}
	}
}
