/*
 * Part of the InventurFormular form, which runs an inventory count (Art.ID 0, through count lists)
 * or a stock booking (Art.ID 3, through a relocation list) on the inventory held in aktInventur.
 * Abbrechen and Abschluss first reset the tab pages, branch on the inventory's Art.ID and end by
 * refreshing the toolbar and edit mode. They share the flags gestartet and start with the rest of
 * the form, and every early exit from Abschluss sets those flags and the status back to a running
 * inventory. Closing a count checks stock changes made during counting, blocks the close on
 * resulting negative stock, asks whether to update the stored inventory value, runs
 * AbschlussInventur behind a progress dialog, saves, and clears the selection flags.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Threading;

using CrystalDecisions;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;


using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Globalization;

using WaWi.JALRONO;
using WaWi.Artikel.Lagerverwaltung;
using ProjektModul.Vorgang;
using Fenvito.Dal.Schema;


namespace WaWi.Artikel.Inventur
{
	public partial class InventurFormular : ZephirBaseForm2
	{
		protected System.Windows.Forms.MenuItem miStart;
		protected System.Windows.Forms.MenuItem miAbschluss;
		private ZähllistenOption zopt;

		//Andersweitige Variablen
		private List<ListViewItem> AL;
		public List<ZuordnungLagerselektion> lagerselektion = null;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private InventurTable invTabelle = null;

		//Öffentliche Objekte und Variablen

		public InventurFormular(User User)
			: this(User, null)
		{

		}
		/// <summary>
		/// Exposes the inventory list tab so callers can select or show the form's opening page.
		/// </summary>
		public TabPage StartSeite
		{
			get { return tabPageInventurListe; }
		}
		/// <summary>
		/// Hands the current inventory to the base form as its record, so the record handling
		/// inherited from ZephirBaseForm2 works on aktInventur.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktInventur; }
		}

		public List<InventurVariante> ArtikelList;

		public Inventur aktInventur;
		public InventurAuswahl aktInventurauswahl;
		public LagerbuchungAuswahl aktLagerbuchungAuswahl;
		public SelektionsVorgabe aktSelektionsVorgabe;
		public Umlagerungsliste umlagerungsliste;

		/// <summary>
		/// Keeps the backing flag and the cbLbw checkbox in step. Abschluss copies cbLbw.Checked
		/// back into LbwAktualisieren before the closing worker runs, so the checkbox state is what
		/// counts at close.
		/// </summary>
		public bool LbwKorrigieren
		{
			get { return LbwAktualisieren; }
			set
			{
				LbwAktualisieren = value;
				cbLbw.Checked = value;
			}
		}
		//---------------Suche-----------
		public LagerPlatz ausgangslagerplatz;
		public LagerBereich ausgangslager;
		public LagerPlatz ziellagerplatz;
		public LagerBereich ziellager;

		private bool automatischeSuche;
		public bool alleLagerAusgewählt = false;

		//Sonstige Variablen
		public VorgArt indexArt;
		/// <summary>
		/// Cleared when a close begins and set to true again on every path where the close is
		/// refused or fails.
		/// </summary>
		bool gestartet = false;
		bool insertingInventur = false;

		/// <summary>
		/// Holds the user's answer, given during Abschluss, on whether the inventory value in the
		/// article master should also be changed.
		/// </summary>
		bool IWaktualisieren;
		bool LbwAktualisieren = false;

		public decimal Auswahl1ID;
		public decimal Auswahl2ID;
		public decimal istwert;
		public decimal sollwert;

		/// <summary>
		/// Set to true by Abbrechen and by a close attempt, and back to false when a close is
		/// rolled back. UpdateButtons is called after these changes.
		/// </summary>
		bool start = false;

		bool sucheBeimStart = false;
		bool teilenmöglich;
		int anzahlpositionen = 0;
		public int indexVerküpfung;

		private string[] cobFehlmengenbasisString;
		private string[] cobOhneFehlmengenbasisString;
		private string[] cobWertbasisString;

		public string auswahl1;
		public string auswahl2;
		public string nameVorgabe;
		public  string nameVorgabeLagerbuchung;

		private string nks = String.Empty;
		private string nksw = String.Empty;


		private IContainer components;
		private System.Windows.Forms.ColumnHeader chDL2Einheit;
		private System.Windows.Forms.ColumnHeader chDL2PreisPro;
		private System.Windows.Forms.ColumnHeader chDL2Kunde;
		private System.Windows.Forms.ColumnHeader chZLBArtikelBez;
		private System.Windows.Forms.ColumnHeader chZLP2PreisPro;
		private System.Windows.Forms.ColumnHeader chZLP2Kunde;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private WaWi.Artikel.Inventur.InventurSuchPanel inventurSuchPanel;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucStandardlager;
		private WaWi.Artikel.Lagerverwaltung.LagerPicker ucZielLagerVorgabe;
		private Button buLöschenVorgabe;
		private Button buSpeichernVorgabe;
		private ColumnHeader chBALArtikelbezeichnung;
		private ColumnHeader chBALArtikelbezeichnung2;
		private ColumnHeader chBALArtikelnummer;
		private ColumnHeader chBALChargennummer;
		private ColumnHeader chBALMengeAusgangslager;
		private ColumnHeader chBALMengeZiellager;
		private ColumnHeader chBALSeriennummer;
		private ColumnHeader chBelegArtikelMenge;
		private ColumnHeader chBelegAusgangsDatum;
		private ColumnHeader chBelegAusgangsLBNummer;
		private ColumnHeader chBelegAusgangsLBBezeichnung;
		private ColumnHeader chBelegAusgangsLPNummer;
		private ColumnHeader chBelegAusgangsLPBezeichnung;
		private ColumnHeader chBelegAusgangsLONummer;
		private ColumnHeader chBelegAusgangsLOBezeichnung;
		private ColumnHeader chBelegNummer;
		private ColumnHeader chBelegZielLBNummer;
		private ColumnHeader chBelegZielLBBezeichnung;
		private ColumnHeader chBelegZielLPNummer;
		private ColumnHeader chBelegZielLPBezeichnung;
		private ColumnHeader chBelegZielLONummer;
		private ColumnHeader chBelegZielLOBezeichnung;
		private ColumnHeader chDL2Artikelbez;
		private ColumnHeader chDL2Artikelbez2;
		private ColumnHeader chDL2ArtikelNr;
		private ColumnHeader chDL2Differenzmenge;
		private ColumnHeader chDL2Differenzwert;
		private ColumnHeader chDL2Istmenge;
		private ColumnHeader chDL2Istwert;
		private ColumnHeader chDL2LagerNummer;
		private ColumnHeader chDL2LagerBezeichnung;
		private ColumnHeader chDL2LagerbereichNummer;
		private ColumnHeader chDL2LagerbereichBezeichnung;
		private ColumnHeader chDL2LagerplatzNummer;
		private ColumnHeader chDL2LagerplatzBezeichnung;
		private ColumnHeader chDL2Sollmenge;
		private ColumnHeader chDL2Sollwert;
		private ColumnHeader chULAusgangsLagerNummer;
		private ColumnHeader chULAusgangsLagerBezeichnung;
		private ColumnHeader chULChargennummer;
		private ColumnHeader chULAusgangslagerBereichNummer;
		private ColumnHeader chULAusgangslagerBereichBezeichnung;
		private ColumnHeader chULAusgangslagerPlatzNummer;
		private ColumnHeader chULAusgangslagerPlatzBezeichnung;
		private ColumnHeader chULdateAusgang;
		private ColumnHeader chULdateEingang;
		private ColumnHeader chULMengeAusgangslager;
		private ColumnHeader chULMengeZiellager;
		private ColumnHeader chULPos;
		private ColumnHeader chULSeriennummer;
		private ColumnHeader chULUmlagerungsmenge;
		private ColumnHeader chULVariantenBez;
		private ColumnHeader chULVariantenBez2;
		private ColumnHeader chULVariantenNummer;
		private ColumnHeader chULZielLagerNummer;
		private ColumnHeader chULZielLagerBezeichnung;
		private ColumnHeader chULZiellagerBereichNummer;
		private ColumnHeader chULZiellagerBereichBezeichnung;
		private ColumnHeader chULZiellagerPlatzNummer;
		private ColumnHeader chULZiellagerPlatzBezeichnung;
		private ColumnHeader chZLAnzahlPositionen;
		private ColumnHeader chZLArtikel;
		private ColumnHeader chZLAuswahlArt;
		private ColumnHeader chZLBArtikel;
		private ColumnHeader chZLBAusgangsLPLB;
		private ColumnHeader chZLBAusgangsLBLB;
		private ColumnHeader chZLBAusgangsLOLB;
		private ColumnHeader chZLBMengeLB;
		private ColumnHeader chZLBUmlagerungsmenge;
		private ColumnHeader chZLBZielLOLB;
		private ColumnHeader chZLBZielLBLB;
		private ColumnHeader chZLBZielLPLB;
		private ColumnHeader chZLDatum;
		private ColumnHeader chZLLagerNummer;
		private ColumnHeader chZLLagerBezeichnung;
		private ColumnHeader chZLLagerbereichNummer;
		private ColumnHeader chZLLagerbereichBezeichnung;
		private ColumnHeader chZLNummer;
		private ColumnHeader chZLP2ArtikelNummer;
		private ColumnHeader chZLP2ArtikelBezeichnung;
		private ColumnHeader chZLP2ArtikelBezeichnung2;
		private ColumnHeader chZLP2Chargennummer;
		private ColumnHeader chZLP2Zeichnungsnummer;
		private ColumnHeader chZLP2ZeichnungsnummerStamm;
		private ColumnHeader chZLP2Einheit;
        private ColumnHeader chZLP2Istbestand;
		private ColumnHeader chZLP2Istgesamt;

		private ColumnHeader chZLP2Istwert;
		private ColumnHeader chZLP2LagerNummer;
		private ColumnHeader chZLP2LagerBezeichnung;
		private ColumnHeader chZLP2Seriennummer;
		private ColumnHeader chZLP2SollMenge;
		private ColumnHeader chZLZähler;
		private ColumnHeader chZLP2Sollwert;
		private ColumnHeader chZNIArt;
		private ColumnHeader chZNIBis;
		private ColumnHeader chZNIVerknüpfung;
		private ColumnHeader chZNIVon;
		private ContextMenu cmLvZählliste;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		private GroupBox groupBox7;
		private GroupBox InventurGroupBox;
		private GroupBox groupBox8;
		private System.Windows.Forms.MenuItem miZähllistenBearbeiten;
		private Panel panel1;
		private Panel panel2;

		private TabPage tabPageUmlagerungsbelege;
		private TabPage tabPageUmlagerungsliste;
		private TabPage tabPageZähllisten;
		private UserPicker upBearbeiter;

		private DecimalTextBox tbDifferenz;
		private DecimalTextBox tbInvIstMenge;
		private DecimalTextBox tbInvIstWert;
		private ZephirTextBox tbInvKommentar;
		private ZephirTextBox tbSeriennummer;
		private DecimalTextBox tbIstwert;
		private DecimalTextBox tbSollwert;
		private EditableComboBox cobVorgabe;
		private EditableListView lvZusammenfassungLagerbuchung;
		private FocusableGroupBox AllgemeinGroupBox;
		private FocusableGroupBox groupBox5;
		private IntegerTextBox tbPosition;
		private FocusableGroupBox groupBox6;
		private ZephirButton buZähllisten;
		private ZephirCheckBox cbChargenLagerbuchung;
		private ZephirCheckBox cbChargennummern;
		private ZephirCheckBox cbChargenUmlagerungsBeleg;
		private ZephirCheckBox cbInvBeiNullbestand;
		private ZephirCheckBox cbNulldiffernz;
		private ZephirCheckBox cbSerienLagerbuchung;
		private ZephirCheckBox cbSeriennummern;
		private ZephirCheckBox cbSerienUmlagerungsBeleg;
		private ZephirCheckBox cbSollVorgabe;
		private ZephirComboBox cobArt;
		private ZephirCheckBox cbWertDruck;
		private ZephirComboBox cobFehlmengenbasis;
		private ZephirComboBox cobWertbasis;
		private ZephirComboBox cobZielLagerplatzVorgabe;
		private ZephirLabel label1;
		private ZephirLabel label10;
		private ZephirLabel label11;
		private ZephirLabel label12;
		private ZephirLabel label13;
		private ZephirLabel label14;
		private ZephirLabel label2;
		private ZephirLabel label15;
		private ZephirLabel label29;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private ZephirLabel label5;
		private ZephirLabel label6;
		private ZephirLabel label7;
		private ZephirLabel label8;
		private ZephirLabel label9;

		private ZephirListView lvUmlagerungsBelege;
		private ZephirListView lvUmlagerungsBelegPositionen;
		private ZephirListView lvUmlagerungsListe;
		private ZephirListView lvZähllisten;
		private ZephirSplitter zephirSplitter1;
		private ZephirSplitter zephirSplitter2;
		private ZephirTextBox tbBezeichnung;
		private ZephirTextBox tbAbschluss;
		private ZephirTextBox tbInfo;
		private IntegerTextBox tbNummer;
		private ZephirTextBox tbStart;

		private ZephirVirtualListView lvDifferenzliste2;
		private ZephirVirtualListView lvZähllistePositionen2;
		private ZephirCheckBox cbLbw;
		private ZephirLabel lbW1;
		private ZephirLabel lbW2;
		private ZephirLabel lbW3;

		private ZephirTextBox tbChargennummer;
		public TabPage tabPageDifferenzliste;
		public TabPage tabPageInventurListe;
		public EditableListView lvZusammenfassung;
		private ZephirCheckBox cbZeichnungsnummern;
		private ZephirCheckBox cbZeichnungenLagerbuchung;
		private ColumnHeader chULZeichnungsnummer;
		private ColumnHeader chULZeichnungsnummerStamm;
		private ZephirCheckBox cbZeichnungsUmlagerungsBeleg;
		private ColumnHeader chBALZeichnungsnummer;
		private ColumnHeader chBALZeichnungsnummerStamm;
		public ZephirTabControl tcFormular;
		private ToolStripButton tsStartAbschluss;
		private ZephirLabel lWerteab;
		private DecimalTextBox tbDifferenzWerteAb;
		private ZephirButton bufehlendeArtikel;
		private ColumnHeader chZNLager;
		private ColumnHeader chZLLagerplatzBez;
		private ColumnHeader chZLLagerplatzNr;

		public string test;

		/// <summary>
		/// Opens the change history of the current inventory as a modal dialog, which the using
		/// block disposes. aktInventur must be loaded, because its History is read directly.
		/// </summary>
		protected override void ÄnderungsHistorie()
		{
			using (var d = new HistoryAnzeigeDialog(aktInventur.History))
			{
				d.ShowDialog(this);
			}
		}

		/// <summary>
		/// Shows the change overview for the whole inventory history module instead of a single
		/// record. The form is disposed after it closes.
		/// </summary>
		protected override void ÄnderungsÜbersicht()
		{
			using (var f = new ÄnderungsübersichtFormular(HistoryModul.Inventur))
			{
				f.ShowDialog(this);
			}
		}

		/// <summary>
		/// Cancels a started inventory, but only if the user answers Yes. Art 0 resets the
		/// count-list selection and clears both count lists. Art 3 deletes the booking selection.
		/// Any other Art value skips the switch and gets only the shared reset after it.
		/// </summary>
		private void Abbrechen()
		{
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Inventur wirklich abbrechen?"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				this.resetTabPages();

				switch (aktInventur.Art.ID)
				{
					case 0:
						// The selection object is created from the inventory before it is reset,
						// then its flags are removed by inventory ID.
						aktInventurauswahl = new InventurAuswahl(aktInventur);
						aktInventur.Zuruecksetzen();
						InventurAuswahl.LöschenFlags(aktInventur.InventurID);
						// Unlocks the summary list so its entries can be edited again once the
						// cancel is done.
						lvZusammenfassung.Protected = false;
						lvZähllisten.Items.Clear();
						lvZähllistePositionen2.Items.Clear();
						break;

					case 3:
						// For a stock booking the selection is built from the inventory, deleted,
						// and its flag is removed by inventory ID.
						aktLagerbuchungAuswahl = new LagerbuchungAuswahl(aktInventur);
						aktLagerbuchungAuswahl.Delete();
						LagerbuchungAuswahl.LöschenFlag(aktInventur.InventurID);
						lvZusammenfassungLagerbuchung.Protected = false;
						lvUmlagerungsListe.Items.Clear();
						break;

				}
				// The shared reset runs for every Art value, including those the switch did not
				// handle.
				aktInventur.Zuruecksetzen();
				tbStart.Text = "";
				// The start time is replaced by a fixed constant, and the start text box was
				// cleared just above.
				aktInventur.start = new DateTime(2001, 1, 1);
				start = true;

				UpdateButtons();
				UpdateListViewItem();

				// Switches the form back to edit mode after the buttons and list item are
				// refreshed.
				this.Editiermodus(true);
			}
		}

		/// <summary>
		/// Closes the current inventory or stock booking. Nothing changes unless the user confirms
		/// and Validierung passes. The end time and its text are then written at once, and each
		/// refusal in the count path puts the old values back. Exceptions are reported, and the
		/// status is set back to Laufend.
		/// </summary>
		private void Abschluss()
		{
			try
			{
				// Any answer other than OK returns before any field is touched.
				if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Inventur wirklich abschließen?\nDieser Vorgang kann nicht rückgängig gemacht werden.\n\nBitte beachten Sie: Wareneingänge und Warenausgänge dürfen während der Inventur nicht mitgezählt werden!"), Sprachtools.S_Frage, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				if (!Validierung())
				{
					return;
				}

				// The end time comes from dbConn rather than from the local clock.
				DateTime endzeit = dbConn.GetDateTime();
				// The previous end time and its display text are kept so the refusal paths below
				// can restore them.
				DateTime alteAbschlusszeit = this.aktInventur.abschluss;
				string alterAbschlussText = this.tbAbschluss.Text;

				this.aktInventur.abschluss = endzeit;
				this.tbAbschluss.Text = String.Format("{0} {1}", endzeit.ToShortDateString(), endzeit.ToShortTimeString());

				// The flags are set as if the close succeeded. Each rollback below sets gestartet
				// back to true and start back to false.
				gestartet = false;
				start = true;

				this.resetTabPages();
				switch (aktInventur.Art.ID)
				{
					case 0:

						this.loadTabPage(tabPageZähllisten);

						// Asks for the stock changes booked for this inventory since its start
						// time. Column 1 is used as the article number and column 2 as the
						// difference in the warning text.
						ZephirDataTable dtartikeldiff = FIXIt.LB_Diff_Liste(dbConn, aktInventur.InventurID, aktInventur.start);

						if (dtartikeldiff.RowCount > 0)
						{
							String Diffarms = "";
							// A counts entries on the current text line. A newline and indent are
							// written when A is 0, and A runs 0,1,2,3 and then returns to 0. So
							// entries one to four share a line and entry five starts a new one.
							Int32 A = 0;


							dtartikeldiff.First();

							while (!dtartikeldiff.EOF)
							{
								if (A == 0)
								{
									Diffarms += Environment.NewLine + "   ";
								}

								// The format gives positive values a plus sign, negatives a minus,
								// zero as plain 0, and up to four decimals. For example 2.5
								// becomes "+2.5" and -3 becomes "-3".
								Diffarms += dtartikeldiff.GetString(1) + " (" + dtartikeldiff.GetDecimal(2).ToString("+0.####;-0.####;0") + ")";

								if (A < 3)
								{
									A++;
								}
								else
								{
									A = 0;
								}

								dtartikeldiff.Next();

								// The separator is written only when another row follows, so the
								// list never ends with " ; ".
								if (!dtartikeldiff.EOF)
								{
									Diffarms += " ; ";
								}
							}

							// The message names the stock changes and defaults to No (Button2).
							// Answering No restores the old end time and text, marks the inventory
							// Laufend and leaves without closing.
							if ((System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Der Artikelbestand wurde während der Inventur geändert." + Environment.NewLine + "Bitte prüfen sie, ob die Änderungen bereits bei der Zählung NICHT berücksichtigt wurden."
								+ Environment.NewLine + Environment.NewLine + "Möchten sie die Inventur (trotzdem) abschließen?"
								+ Environment.NewLine + Environment.NewLine + "Artikelnummer(Differenz):{0}", Diffarms), Sprachtools.S_Achtung,
								System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning,
								System.Windows.Forms.MessageBoxDefaultButton.Button2)) == System.Windows.Forms.DialogResult.No)
							{
								gestartet = true;
								start = false;
								aktInventur.Status = StatusTyp.Laufend;
								this.aktInventur.abschluss = alteAbschlusszeit;
								this.tbAbschluss.Text = alterAbschlussText;
								return;
							}
						}

						if (dtartikeldiff.RowCount > 0)
						{
							// Only reached when stock changed. Gets rows with counted quantities
							// for the changed items, and each is matched to its change row by
							// VariantenID and LagerplatzID.
							ZephirDataTable dtartikelneg = FIXIt.LB_Negativ_Liste(dbConn, aktInventur.InventurID, dtartikeldiff);

							if (dtartikelneg.RowCount > 0)
							{
								String Artikelneg = "";
								Int32 A = 0;
								String[] Keys = new String[] { "VariantenID", "LagerplatzID" };

								dtartikelneg.First();

								while (!dtartikelneg.EOF)
								{
									// LocateEx moves the change table to the matching row, so the
									// Menge and the article number read below belong to the same
									// variant and storage place.
									if (dtartikeldiff.LocateEx(Keys, new String[] { dtartikelneg.GetString("VariantenID"), dtartikelneg.GetString("LagerplatzID") }))
									{
										Decimal sollmenge = dtartikeldiff.GetDecimal("Menge");
										Decimal istmenge = dtartikelneg.GetDecimal("IstMenge");

										// Sum of the change and the counted quantity. For example,
										// Menge -5 and IstMenge 3 give -2, which is below zero, so
										// the item is listed as "-2" with its place's full name.
										if ((sollmenge + istmenge) < 0)
										{
											if (A == 0)
											{
												Artikelneg += Environment.NewLine + "   ";
											}

											LagerPlatz LP = LagerManager.GetLagerPlatz(dtartikelneg.GetInt32("LagerplatzID"));

											Artikelneg += dtartikeldiff.GetString(1) + " (" + (sollmenge + istmenge).ToString("+0.####;-0.####;0") + " / " + LP.FullName + ")";

											// Here A runs 0,1 and then back to 0, so two entries
											// share a line, because each entry also carries the
											// storage place name.
											if (A < 1)
											{
												A++;
											}
											else
											{
												A = 0;
											}

											// Each branch of the loop moves the cursor forward
											// exactly once, so the loop always reaches EOF.
											dtartikelneg.Next();

											if (!dtartikelneg.EOF)
											{
												Artikelneg += " ; ";
											}
										}
										else
										{
											dtartikelneg.Next();
										}

									}
									else
									{
										dtartikelneg.Next();
									}
								}

								// Any listed entry blocks the close completely. The user can only
								// acknowledge, and the same rollback as for a No answer is
								// applied.
								if (Artikelneg != "")
								{
									MessageBox.Show(this, Sprachtools.Translate("Auf Grund des während der Inventur geänderten Artikelbestandes würde nach Abschluß der Inventur für die nachfolgend gelisteten Artikel ein nicht zulässiger Negativbestand entstehen."
																																									  + Environment.NewLine + Environment.NewLine + "Ohne eine Korrektur der Zählliste(n) kann die Inventur nicht abgeschlossen werden."
																																									  + Environment.NewLine + Environment.NewLine + "Artikelnummer (Abschlußbestand/Lager):{0}", Artikelneg), Sprachtools.S_Achtung,
											MessageBoxButtons.OK, MessageBoxIcon.Error);
									gestartet = true;
									start = false;
									aktInventur.Status = StatusTyp.Laufend;
									this.aktInventur.abschluss = alteAbschlusszeit;
									this.tbAbschluss.Text = alterAbschlussText;
									return;
								}
							}
						}

						// The answer is stored before the background step starts, and cbLbw is
						// read into LbwAktualisieren the same way.
						IWaktualisieren = ((System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Soll der Inventurwert auch im Artikelstamm geändert werden?"), Sprachtools.S_Achtung,
							System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes));

						LbwAktualisieren = cbLbw.Checked;

						// Event caching starts before the closing worker. Both exits of the dialog
						// check end it: a non-OK result passes false, and an OK result uses the
						// default overload.
						ZephirEvents.BeginCacheEvents();
						ProgressDialogBGW BgwInventurAbschluss = new ProgressDialogBGW();
						BgwInventurAbschluss.Text = Sprachtools.Translate("Inventurabschluss");
						BgwInventurAbschluss.ShowCancelButton = false;
						// AbschlussInventur runs as the worker of the progress dialog, and the
						// cancel button is hidden.
						BgwInventurAbschluss.Workerthread = AbschlussInventur;

						// A non-OK dialog result puts the inventory back to Laufend and restores
						// the flags.
						if (BgwInventurAbschluss.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
						{
							gestartet = true;
							start = false;
							aktInventur.Status = StatusTyp.Laufend;
							ZephirEvents.EndCacheEvents(this, false);
							return;
						}
						else
						{
							ZephirEvents.EndCacheEvents(this);
							// Even after an OK result, an aborted worker counts as a failed close.
							// Only a run that was not aborted sets the status to Fertig.
							if (BgwInventurAbschluss.Aborted)
							{
								gestartet = true;
								start = false;
								aktInventur.Status = StatusTyp.Laufend;
								return;
							}
							else
							{
								aktInventur.Status = StatusTyp.Fertig;
							}
						}

						// Saving happens only after the status is Fertig, and the selection flags
						// are removed only after the save.
						this.Speichern();
						this.tsStartAbschluss.Enabled = false;
						this.UpdateButtons();

						InventurAuswahl.LöschenFlags(aktInventur.InventurID);
						break;

					// A stock booking runs the same worker without the stock-change checks, the
					// value question or event caching. It is saved and its single flag removed
					// only when the dialog returns OK.
					case 3:
						this.loadTabPage(tabPageUmlagerungsliste);

						ProgressDialogBGW BgwLagerbuchungAbschluss = new ProgressDialogBGW();
						BgwLagerbuchungAbschluss.Text = Sprachtools.Translate("Abschluss Lagerbuchung");
						BgwLagerbuchungAbschluss.ShowCancelButton = false;
						BgwLagerbuchungAbschluss.Workerthread = AbschlussInventur;


						if (BgwLagerbuchungAbschluss.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
						{
							gestartet = true;
							start = false;
							aktInventur.Status = StatusTyp.Laufend;
							return;
						}
						else
						{
							aktInventur.Status = StatusTyp.Fertig;
						}

						this.Speichern();
						this.tsStartAbschluss.Enabled = false;
						this.UpdateButtons();

						LagerbuchungAuswahl.LöschenFlag(aktInventur.InventurID);

						break;
					// Other Art values do no close work here but still reach the shared tail that
					// leaves edit mode.
					default:
						
						break;
				}

				// After the type-specific page, loadTabPage is called again without an argument.
				this.loadTabPage();

				// A closed inventory leaves edit mode, cannot be deleted or discarded, and only a
				// new inventory can be started.
				this.Editiermodus(false);
				this.tsLöschen.Enabled = false;
				this.tsNeu.Enabled = true;
				this.tsVerwerfen.Enabled = false;



			}
			catch (Exception e)
			{
				// Any exception during the close is reported through ZephirEvents, and the status
				// goes back to Laufend.
				ZephirEvents.Notification(e);
				aktInventur.Status = StatusTyp.Laufend;
			}
		}
	}
}
