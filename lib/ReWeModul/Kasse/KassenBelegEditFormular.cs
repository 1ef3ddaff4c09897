using System;
using System.Windows.Forms;
using DatabaseLibrary;
using ReWeModul.Kassenbuch;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Kasse
{
	/// <summary>
	/// Kassenbon der Kassensitzung (Verkauf > Kasse; stand nirgends, die ältere Fassung in 017 BelegeModul/Kasse baut auf
	/// das alte Kassenblatt): das Verkaufsbelegformular mit Artikelpositionen (Menge, Preis), Gesamtwert und Zahlung.
	/// "Bon abschl." fragt die Zahlung (BonAbschließenDialog), speichert den Beleg (Typ Kassenbeleg, bar, abgeschlossen)
	/// und trägt ihn als Einnahme in das Kassenblatt der Sitzung ein; danach öffnet KassenbelegErstellung den nächsten Bon.
	/// </summary>
	public class KassenBelegEditFormular : WaWi.Belege.Verkauf.VerkaufsBelegEditFormular
	{
		/// <summary>Kundendisplay der Kasse (gemeinsam für alle Bons), null ohne Display.</summary>
		public static KundenDisplayForm kdf;

		/// <summary>Controller der Kassenbelegerstellung, mit dem Folgebons geladen werden.</summary>
		public BelegController belegController2;

		private Kassenblatt sitzung;
		private bool neuenBonErstellen;
		private BelegTyp nextBelegTyp = BelegTyp.Kassenbeleg;
		private ToolStripButton tsBonAbschließen;
		private ToolStripButton tsSitzungAbschließen;

		public KassenBelegEditFormular(BelegBase beleg, Kassenblatt sitzung)
			: base(beleg)
		{
			if (sitzung == null)
				throw new ArgumentNullException("sitzung");
			this.sitzung = sitzung;

			tsBonAbschließen = new ToolStripButton(Sprachtools.Translate("Bon abschl."));
			tsBonAbschließen.ToolTipText = Sprachtools.Translate("Schließt den Kassenbon ab");
			tsBonAbschließen.Click += delegate { BonAbschließen(); };
			tsSitzungAbschließen = new ToolStripButton(Sprachtools.Translate("Sitzung abschl."));
			tsSitzungAbschließen.ToolTipText = Sprachtools.Translate("Schließt die Kassensitzung ab");
			tsSitzungAbschließen.Click += delegate { Sitzungsabschluss(); };
			toolStripBase.Items.Add(tsBonAbschließen);
			toolStripBase.Items.Add(tsSitzungAbschließen);
			// ohne das Recht zu ändern (Lizenz und Rolle, wie Bearbeiten) wird der Bon nur gezeigt: die Sperre der Erstellung geht zurück
			tsBonAbschließen.Enabled = tsSitzungAbschließen.Enabled = PermSet.Edit;
			if (!PermSet.Edit)
				LeaveEditmode();
		}

		public bool NeuenBonErstellen
		{
			get { return neuenBonErstellen; }
		}

		/// <summary>Belegtyp des nächsten Bons (Kassenbeleg).</summary>
		public BelegTyp NextBelegTyp
		{
			get { return nextBelegTyp; }
		}

		/// <summary>Das Kassenblatt der Sitzung.</summary>
		public Kassenblatt Sitzung
		{
			get { return sitzung; }
		}

		protected override string MakeWindowTitle(WaWi.Belege.Interfaces.IBeleg beleg)
		{
			return "Kasse - " + base.MakeWindowTitle(beleg);
		}

		/// <summary>Gibt den Bearbeitungsmodus des Bons frei (nach dem Schließen des Formulars).</summary>
		public void LeaveEditmode()
		{
			if (!Beleg.IsDeleted && Beleg.Editiermodus)
				Beleg.LeaveEditmode();
		}

		private void BonAbschließen()
		{
			if (!PermSet.Edit)
				return;
			// A receipt with a zero total cannot be finished.
			if (Beleg.Gesamtwert == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Beleg mit 0 Euro kann nicht abgeschlossen werden"));
				return;
			}
			using (BonAbschließenDialog dlg = new BonAbschließenDialog(sitzung, Beleg.BruttoGesamtWert, 0, false))
			{
				dlg.Kassenbestand = sitzung.Endbestand;
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				BonInKassenblattEintragen(sitzung, Beleg, Beleg.BruttoGesamtWert, dlg.dtbWechselgeld.Value);
			}
			// Set before Close, so that KassenbelegErstellung opens the next receipt.
			neuenBonErstellen = true;
			Close();
		}

		/// <summary>
		/// Speichert den Bon als abgeschlossenen Barbeleg und trägt den Zahlbetrag als Einnahme in das Kassenblatt der
		/// Sitzung ein (Bestand fortgeschrieben, Summen des Blatts und des Kassenbuchs neu gerechnet). Statisch, weil es nur
		/// Bon und Sitzung braucht.
		/// </summary>
		/// <returns>Der Eintrag im Kassenblatt.</returns>
		public static ReWeModul.Kassenbuch.Kassenbeleg BonInKassenblattEintragen(Kassenblatt sitzung, BelegBase bon, decimal Zahlbetrag, decimal Wechselgeld)
		{
			bool editiermodus = bon.Editiermodus;
			if (!editiermodus)
				bon.QueryEditmode(true);
			bon.Barzahlung = true;
			bon.Abgeschlossen = true;
			bon.Wechselgeld = Wechselgeld;
			bon.Zahlungsart = FiBuModul.Base.ZahlungsArt.Bar;
			bon.Save();
			if (!editiermodus)
				bon.LeaveEditmode();

			bool ae = !sitzung.Editiermodus;
			if (ae)
				sitzung.QueryEditmode();
			ReWeModul.Kassenbuch.Kassenbeleg eintrag = new ReWeModul.Kassenbuch.Kassenbeleg(User.Current, sitzung);
			eintrag.BelegNr1 = bon.BelegNummer.ToString();
			eintrag.BelegNr2 = bon.BelegNummer2;
			eintrag.DateBelegDatum = (ZephirDate)DateTime.Now;
			eintrag.Konto = bon.Geschäftspartner == null ? null : bon.Geschäftspartner.PersonKonto;
			if (Zahlbetrag >= 0)
				eintrag.BetragEinnahme = Zahlbetrag;
			else
				eintrag.BetragAusgabe = -Zahlbetrag;
			eintrag.BuchungsText = string.Format("{0} {1} ({2})", Sprachtools.Translate("Kassenbon"), bon.BelegNummer, FiBuModul.Base.ZahlungsArt.Bar.Bezeichnung);
			eintrag.Bestand = sitzung.Endbestand + eintrag.BetragEinnahme - eintrag.BetragAusgabe;
			eintrag.Save();
			sitzung.Save(true);
			sitzung.Ausrechnen_Kassenblatt();
			sitzung.Kassenbuch.Ausrechnen_Kassenbuch();
			if (ae)
				sitzung.LeaveEditmode();
			return eintrag;
		}

		private void Sitzungsabschluss()
		{
			if (!PermSet.Edit)
				return;
			// The session may only be closed while the current receipt has a zero total.
			if (Beleg.Gesamtwert != 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Aktueller Beleg muss zuerst abgeschlossen werden."));
				return;
			}
			if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie die Kassensitzung abschließen?"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			bool ae = !sitzung.Editiermodus;
			if (ae)
				sitzung.QueryEditmode();
			sitzung.Abschließen();
			if (ae)
				sitzung.LeaveEditmode();
			Close();
		}
	}
}
