/*
 * Dialog for defining one inventory selection filter. The user picks a criterion (article number
 * range, article category, quantity or value range, or last storage date), a link mode and the
 * stores to include. It is opened from an InventurFormular and takes the user and database
 * connection from that form's current inventory. On OK, the OnClosing override validates the input
 * and writes texts, IDs, criterion, link index and store list back into that form, then asks it to
 * add or update its summary and refresh. UeberarbeiteTextboxen, UeberarbeiteVerk and
 * UeberarbeiteLager do the reverse, loading an existing selection into the controls. The store
 * list is kept both as lagerzuordnungen and as lvLager rows whose Tag holds the same entry, and
 * every add, edit and delete updates both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Summary description for SelektionFormular.
	/// </summary>
	public class SelektionFormular : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// Verweis auf das Formular, das Selektion aufgerufen hat.
		/// </summary>
		protected InventurFormular inventurformular = null;
		/// <summary>
		/// Taken from the calling form's current inventory in the second constructor and passed to
		/// each new ZuordnungLagerselektion.
		/// </summary>
		protected WindowsControlLibrary.Benutzerverwaltung.User user = null;
		protected DB_Connection dbConn = null;
		/// <summary>
		/// True when an existing selection is being edited; OnClosing then calls
		/// AktuallisierePosZusammenfassung instead of adding a new summary row. The constructor
		/// resets it to false, so the caller sets it after construction.
		/// </summary>
		public bool Bearbeitung = false;
		/// <summary>
		/// The selection being edited. UeberarbeiteLager reads its store list and
		/// AktuallisierePosZusammenfassung passes it back to the calling form, so it must be set
		/// before either is called.
		/// </summary>
		public Zuordnungselektionsvorgabe zuord = null;
		/// <summary>
		/// Chosen stores, areas and places, handed to the calling form on OK. An empty list is
		/// rejected by ValidateLager unless all stores are checked.
		/// </summary>
		public List<ZuordnungLagerselektion> lagerzuordnungen = new List<ZuordnungLagerselektion>();
		/// <summary>
		/// Scratch fields shared by the store list handlers: Lagerredundanzprüfung and the edit and
		/// delete handlers set them while building or removing entries and null most of them
		/// afterwards.
		/// </summary>
		public ZuordnungLagerselektion aktuelleLagerzuordnung = null;
		public Lager aktuellesLager = null;
		public LagerBereich aktuellerLagerbereich = null;
		public LagerPlatz aktuellerLagerplatz = null;

		/// <summary>
		/// Benötigter Designer-Variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Button buOK;
		private Button buAbbrechen;
		private ZephirLabel label2;
		protected ZephirComboBox cobVerknüpfungen;
		protected ZephirComboBox cobAuswahl;
		private ZephirLabel label1;
		protected GroupBox grpSelektion;
		protected ZephirCheckBox cbAlleLager;
		protected KategorienPicker ucKatpickerVon;
		/// <summary>
		/// Link options, translated once per type. OnClosing stores only the selected index, so
		/// their order in ComboBoxFüllen (Und first, Nicht second) is what that index means.
		/// </summary>
		private static readonly string Und = Sprachtools.Translate("Und");
		private static readonly string Nicht = Sprachtools.Translate("Nicht");
		/// <summary>
		/// Open upper bound: for quantity and value it sends int.MaxValue as the upper ID, for
		/// article numbers it stores the Inventur.unendlich marker text.
		/// </summary>
		private ZephirCheckBox cbUnendlich;
		protected ZephirCheckBox cbAlleArtikel;
		private Panel pnlKategorie;
		private ZephirLabel label5;
		private Panel pnlArtikelnummer;
		private ZephirLabel label7;
		private ZephirLabel label8;
		private ArtikelPicker ucArtikelVon;
		private ArtikelPicker ucArtikelBis;
		private Panel pnlLieferant;
		private ZephirLabel label10;
		private ZephirLabel label9;
		private ZephirLabel label11;
		private ZephirLabel label12;
		private Panel pnlMengeWert;
		private LieferantenPicker ucLieferantVon;
		private LieferantenPicker ucLieferantBis;
		private Panel pnlDateTime;
		private ZephirDateTimePicker ucDateTimeBis;
		private ZephirLabel zephirLabel2;
		private ZephirDateTimePicker ucDateTimeVon;
		private ZephirLabel zephirLabel1;
		private DecimalTextBox dtbVon;
		private DecimalTextBox dtbBis;
		private EditableListView lvLager;
		private ColumnHeader chLager;
		private ColumnHeader chLagerbereich;
		private ColumnHeader chLagerplatz;

		#region Konstruktoren

		/// <summary>
		/// Throws InvalidOperationException whenever a current user is set, so at run time the
		/// dialog has to be created through the InventurFormular overload.
		/// </summary>
		public SelektionFormular()
		{
			InitializeComponent();

			if (WindowsControlLibrary.Benutzerverwaltung.User.Current != null)
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Requires an inventurformular with a current inventory and user; otherwise the property
		/// chain below throws NullReferenceException.
		/// </summary>
		public SelektionFormular(InventurFormular inventurformular)
		{
			InitializeComponent();

			dtbBis.leererValue = true;

			this.inventurformular = inventurformular;
			this.dbConn = this.inventurformular.aktInventur.user.Datenbankverbindung;
			this.user = this.inventurformular.aktInventur.user;

			// The combo items must exist before a SelectedIndex is set. Selecting index 0 (article
			// number) raises cobAuswahl_SelectedIndexChanged, which shows the article panel and
			// sets up the check boxes.
			this.ComboBoxFüllen();
			this.cobAuswahl.SelectedIndex = 0;
			// Needed explicitly: when the index change above ran, cobVerknüpfungen still had index
			// -1, so the handler left cbAlleArtikel protected as InitializeComponent set it.
			this.cbAlleArtikel.Protected = false;
			this.cbAlleArtikel.Enabled = true;
			this.cobVerknüpfungen.SelectedIndex = 0;
			this.ucArtikelBis.Validating += new CancelEventHandler(this.ucArtikelBis_Validating);
			// Limits the picker to article categories; OnClosing rejects a category of any other
			// type.
			this.ucKatpickerVon.KategorienTyp = KategorienTyp.ArtikelKategorien;
			this.ucKatpickerVon.User = user;
			Bearbeitung = false;
			this.ucArtikelBis.Validating -= new CancelEventHandler(ucArtikelBis_Validating);
			// The list starts hidden because cbAlleLager starts checked, so the form height is
			// reduced by the list height to match.
			this.lvLager.Empty();
			this.lvLager.NeuItem.Text = Sprachtools.Translate("Neues Lager/Lagerbereich auswählen...");
			this.Height -= this.lvLager.Height;
		}

		#endregion

		/// <summary>
		/// Must run only once, since Items.Add appends. The last criterion is a translated string
		/// rather than a VorgArt, so OnClosing and the selection handler compare against the same
		/// translated text and map it to VorgArt.Einlagerungszeitpunkt.
		/// </summary>
		public void ComboBoxFüllen()
		{
			this.cobAuswahl.Items.Add(VorgArt.Artikelnummer);
			this.cobAuswahl.Items.Add(VorgArt.Warengruppe);
			this.cobAuswahl.Items.Add(VorgArt.Mindestmenge);
			this.cobAuswahl.Items.Add(VorgArt.Mindestwert);
			this.cobAuswahl.Items.Add(Sprachtools.Translate("Letzte Einlagerung"));
			this.cobVerknüpfungen.Items.Add(Und);
			this.cobVerknüpfungen.Items.Add(Nicht);
		}

		/// <summary>
		/// Only the OK path is checked; a cancelled dialog closes without writing anything. Each
		/// failed check shows a hint and sets e.Cancel, so the dialog stays open with the input
		/// intact. The store selection is validated first, then the inputs of the chosen criterion.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				if (!this.ValidateLager())
				{
					e.Cancel = true;
					return;
				}
				// Quantity and value ranges share the decimal boxes. The typed texts go into
				// auswahl1/auswahl2 and the values into the ID fields. For example, from 10 with
				// Unendlich gives Auswahl1ID 10 and Auswahl2ID int.MaxValue.
				if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge) || this.cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert))
				{
					if (string.IsNullOrEmpty(this.dtbVon.Text))
					{
						MessageBox.Show(this, Sprachtools.Translate("Geben Sie eine Mindestmenge an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
					if (!this.cbUnendlich.Checked && string.IsNullOrEmpty(dtbBis.Text))
					{
						MessageBox.Show(this, Sprachtools.Translate("Geben Sie eine Maximalmenge an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
					inventurformular.auswahl1 = this.dtbVon.Text;
					inventurformular.auswahl2 = this.dtbBis.Text;
					inventurformular.Auswahl1ID = dtbVon.Value;
					if (this.cbUnendlich.Checked)
					{
						inventurformular.Auswahl2ID = int.MaxValue;
					}
					else
					{
						inventurformular.Auswahl2ID = dtbBis.Value;
					}
				}
				else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Warengruppe))
				{
					// A category selection stores the shown path as text and the category ID as
					// the lower bound; the second bound gets empty text and -1.
					if (this.ucKatpickerVon.Kategorie == null || this.ucKatpickerVon.KategorienTyp != KategorienTyp.ArtikelKategorien)
					{
						MessageBox.Show(this, Sprachtools.Translate("Geben Sie eine Warenkategorie an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
					inventurformular.auswahl1 = this.ucKatpickerVon.tbPath.Text;
					inventurformular.auswahl2 = "";
					inventurformular.Auswahl1ID = this.ucKatpickerVon.KategorienID;
					inventurformular.Auswahl2ID = -1;
				}
				else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Lieferant))
				{
					if (this.ucLieferantVon.Lieferant == null)
					{
						MessageBox.Show(this, Sprachtools.Translate("Geben Sie einen Lieferanten an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
					this.inventurformular.Auswahl1ID = this.ucLieferantVon.LieferantID;
					this.inventurformular.auswahl1 = this.ucLieferantVon.Lieferant.Nummer.ToString();
					// wenn bis Lieferant leer ist, den von Lieferant übernehmen
					if (this.ucLieferantBis.Lieferant == null)
					{
						this.inventurformular.Auswahl2ID = this.ucLieferantVon.LieferantID;
						this.inventurformular.auswahl2 = this.ucLieferantVon.Lieferant.Nummer.ToString();
					}
					else
					{
						this.inventurformular.Auswahl2ID = this.ucLieferantBis.LieferantID;
						this.inventurformular.auswahl2 = this.ucLieferantBis.Lieferant.Nummer.ToString();
					}
				}
				else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
				{
					// All articles overrides the article range. The criterion itself becomes
					// AlleArtikel with placeholder texts and IDs of -1, and the later criterion
					// assignment is skipped because cbAlleArtikel is checked.
					if (this.cbAlleArtikel.Checked)
					{
						this.inventurformular.indexArt = VorgArt.AlleArtikel;
						this.inventurformular.auswahl1 = "alle";
						this.inventurformular.auswahl2 = "alle";
						this.inventurformular.Auswahl1ID = -1;
						this.inventurformular.Auswahl2ID = -1;
					}
					else
					{
						if (this.ucArtikelVon.Artikel == null)
						{
							MessageBox.Show(this, Sprachtools.Translate("Geben Sie einen Artikel an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							e.Cancel = true;
							return;
						}
						// Wenn Auswahl2 lehr ist
						if (this.ucArtikelBis.Artikel == null)
						{
							// Wenn Unendlich checked ist
							if (this.cbUnendlich.Checked)
							{
								// dann wir Auswahl2 mit dem Konstant Unendlich belegt
								this.inventurformular.auswahl2 = Inventur.unendlich;
								this.dtbBis.Text = Inventur.unendlich;
							}
							else
							{
								// With no upper article and no Unendlich, the range collapses to
								// one article: the upper picker is set to the lower article, so
								// both IDs and numbers end up equal below.
								this.inventurformular.auswahl2 = this.inventurformular.auswahl1;
								this.dtbBis.Text = this.dtbVon.Text;
								this.ucArtikelBis.Artikel = this.ucArtikelVon.Artikel;
							}
						}
						if (this.ucArtikelVon.Artikel != null)
						{
							this.inventurformular.Auswahl1ID = this.ucArtikelVon.Artikel.ID;
							this.inventurformular.auswahl1 = this.ucArtikelVon.ArtikelNummer;
						}
						else
						{
							this.inventurformular.Auswahl1ID = 0;
						}

						if (this.ucArtikelBis.Artikel != null)
						{
							this.inventurformular.Auswahl2ID = this.ucArtikelBis.Artikel.ID;
							this.inventurformular.auswahl2 = this.ucArtikelBis.ArtikelNummer;
						}
						else
						{
							this.inventurformular.Auswahl2ID = 0;
						}

					}
				}
				else if (this.cobAuswahl.SelectedItem.Equals(Sprachtools.Translate("Letzte Einlagerung")))
				{
					#region minimaler Zeitpunkt
					// Wenn weder von noch bis Datum belegt ist, dann abbrechen.
					if (ucDateTimeVon.ZephirValue == ucDateTimeVon.MinDate || ucDateTimeVon.ZephirValue == null)
					{
						// Both bounds empty (null or the picker's MinDate) leave nothing to filter
						// on, so the dialog refuses to close.
						if (ucDateTimeBis.ZephirValue == ucDateTimeBis.MinDate || ucDateTimeBis.ZephirValue == null)
						{
							MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie mindestens eine terminliche Begrenzung (von oder bis) an."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							e.Cancel = true;
							return;
						}
					}
					// Wenn von Datum nicht belegt ist, dann mit einem genügend weit in der Vergangenheit liegenden Datum belegen.
					if (ucDateTimeVon.ZephirValue == null)
					{
						// A missing lower date is replaced by a date far in the past. Its ID is
						// still computed but its text stays empty, so UeberarbeiteTextboxen later
						// leaves that picker untouched because TryParse fails on it.
						ucDateTimeVon.ZephirValue = new DateTime(1001, 1, 1);
						// The ID is the date's OLE Automation day number. The value has no time
						// part, so it is a whole number that fits in an int.
						inventurformular.Auswahl1ID = Convert.ToInt32(ucDateTimeVon.ZephirValue.Date.ToOADate());
						inventurformular.auswahl1 = "";
					}
					else
					{
						// von Datum auf maximal 2038-01-01 begrenzen.
						if (ucDateTimeVon.ZephirValue.Date > new DateTime(2038, 1, 1))
						{
							// Dates beyond the cap are clamped to it before the ID and text are
							// taken, so both reflect the clamped date.
							ucDateTimeVon.ZephirValue = new DateTime(2038, 1, 1);
						}
						inventurformular.Auswahl1ID = Convert.ToInt32(ucDateTimeVon.ZephirValue.Date.ToOADate());
						inventurformular.auswahl1 = ucDateTimeVon.ZephirValue.Date.ToString();
					}
					#endregion

					#region maximaler Zeitpunkt
					// Wenn bis Datum leer ist, dann als max. Datum 2038-01-01 setzen.
					if (ucDateTimeBis.ZephirValue == null || ucDateTimeBis.ZephirValue == ucDateTimeBis.MinDate)
					{
						// An empty upper date becomes the cap, with empty text as for the lower
						// bound.
						ucDateTimeBis.ZephirValue = new DateTime(2038, 1, 1);
						inventurformular.Auswahl2ID = Convert.ToInt32(ucDateTimeBis.ZephirValue.Date.ToOADate());
						inventurformular.auswahl2 = "";
					}
					else
					{
						// bis Datum auf maximal 2038-01-01 begrenzen.
						if (ucDateTimeBis.ZephirValue.Date > new DateTime(2038, 1, 1))
						{
							ucDateTimeBis.ZephirValue = new DateTime(2038, 1, 1);
						}

						inventurformular.Auswahl2ID = Convert.ToInt32(ucDateTimeBis.ZephirValue.Date.ToOADate());
						inventurformular.auswahl2 = ucDateTimeBis.ZephirValue.Date.ToString();
					}
					#endregion
					#region Vergleich
					// Die Datumsfelder dürfen nicht rückwärts sein.
					if (ucDateTimeVon.ZephirValue > ucDateTimeBis.ZephirValue)
					{
						// The comparison runs after the defaults and caps are applied. For
						// example, a lower date beyond the cap with an empty upper bound ends as
						// two equal dates and passes.
						MessageBox.Show(this, Sprachtools.Translate("Das minimale Datum darf nicht hinter dem maximalen Datum liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						e.Cancel = true;
						return;
					}
					#endregion
				}

				// Skipped for all articles, where indexArt is already AlleArtikel. The date
				// criterion is a string item, so any non-VorgArt item maps to
				// Einlagerungszeitpunkt.
				if (!this.cbAlleArtikel.Checked)
				{
					if (this.cobAuswahl.SelectedItem.GetType() == typeof(VorgArt))
					{
						inventurformular.indexArt = (VorgArt)cobAuswahl.SelectedItem;
					}
					else
					{
						inventurformular.indexArt = VorgArt.Einlagerungszeitpunkt;
					}
				}
				// The link is stored by index: 0 for Und, 1 for Nicht, matching the order in
				// ComboBoxFüllen.
				inventurformular.indexVerküpfung = cobVerknüpfungen.SelectedIndex;
				inventurformular.alleLagerAusgewählt = cbAlleLager.Checked;
				// Assigns the list object itself, so the calling form and this dialog then refer
				// to the same List instance.
				inventurformular.lagerselektion = lagerzuordnungen;

				// Edit mode updates the existing summary row through the overridable
				// AktuallisierePosZusammenfassung; otherwise the calling form appends a new one.
				// The form then recomputes the selection and marks the inventory as modified.
				if (this.Bearbeitung == true)
				{
					this.AktuallisierePosZusammenfassung();
				}
				else
				{
					inventurformular.HinzuLvZusammenfassung();
				}

				inventurformular.SelektionNachMenge();
				inventurformular.aktInventur.modified = true;
			}

			base.OnClosing(e);
		}

		#region DatenRückliefern

		/// <summary>
		/// Counterpart of OnClosing: loads a stored selection back into the controls for editing,
		/// taking the auswahl1/auswahl2 texts written there as von and bis. Any criterion not
		/// handled here throws.
		/// </summary>
		public void UeberarbeiteTextboxen(VorgArt art, string von, string bis)
		{
			// das alle Art.
			if ((art == VorgArt.AlleArtikel) || (von == Sprachtools.Translate("Alle")))
			{
				this.cbAlleArtikel.Checked = true;
				this.cobAuswahl.SelectedItem = VorgArt.Artikelnummer;
				return;
			}
			else
			{
				// nach Warengruppe
				if (art == VorgArt.Warengruppe)
				{
					this.cobAuswahl.SelectedItem = VorgArt.Warengruppe;
					// The path is set as text and validated so the picker can resolve the category
					// from it.
					this.ucKatpickerVon.tbPath.Text = von;
					this.ucKatpickerVon.tbPath.ValidateAndAcceptChanges();
					this.ucKatpickerVon.Focus();
					if (this.ucKatpickerVon.Focused == true) // falls falscher Pfad eingegeben wurde
					{
						this.cobAuswahl.Focus();
					}
				}
					// nach Artikelnummer
				else if (art == VorgArt.Artikelnummer)
				{
					this.ucArtikelVon.Text = von;
					// The open-end marker is not an article number, so the upper picker is left
					// empty; the check box step at the end handles the marker.
					this.ucArtikelBis.Text = bis == Inventur.unendlich ? "" : bis;
					this.ucArtikelVon.ValidateAndAcceptChanges();
					this.ucArtikelBis.ValidateAndAcceptChanges();
				}
				else if (art == VorgArt.Lieferant)
				{
					// Stored supplier texts are parsed with Int32.Parse, which throws on any
					// non-numeric text, an empty string included.
					this.ucLieferantVon.Lieferant = WaWi.Geschäftspartner.Lieferant.LieferantLaden(Int32.Parse(von));
					this.ucLieferantBis.Lieferant = WaWi.Geschäftspartner.Lieferant.LieferantLaden(Int32.Parse(bis));
				}
					// nach Mindestmenge
				else if (art == VorgArt.Mindestmenge)
				{
					this.dtbVon.Text = von;
					this.dtbBis.Text = bis;
				}
					// nach Mindestwert
				else if (art == VorgArt.Mindestwert)
				{
					this.dtbVon.Text = von;
					this.dtbBis.Text = bis;
				}
					// nach Einlagerungsdatum
				else if (art == VorgArt.Einlagerungszeitpunkt)
				{
					this.cobAuswahl.SelectedItem = Sprachtools.Translate("Letzte Einlagerung");
					DateTime datum;
					// TryParse leaves a picker unchanged when the stored text is empty, as
					// OnClosing writes it for an open date bound.
					if (DateTime.TryParse(von, out datum))
					{
						ucDateTimeVon.ZephirValue = datum;
					}
					if (DateTime.TryParse(bis, out datum))
					{
						ucDateTimeBis.ZephirValue = datum;
					}
				}
				else
				{
					throw new Exception(Sprachtools.Translate("Hier funktioniert was nicht."));
				} // alle Grenzen
				this.cobAuswahl.SelectedItem = art;
				// Ticking cbUnendlich raises its handler, which writes the marker into dtbBis; the
				// next line then clears that text again.
				if ((bis == Inventur.unendlich))
				{
					this.cbUnendlich.Checked = true;
					this.dtbBis.Text = "";
				}
				return;
			}
		}

		/// <summary>
		/// Restores the link by the same index that OnClosing stored.
		/// </summary>
		public void UeberarbeiteVerk(int verk)
		{
			this.cobVerknüpfungen.SelectedIndex = verk;
		}

		/// <summary>
		/// Requires zuord to be set. Changing cbAlleLager raises its handler, which shows or hides
		/// lvLager and adjusts the form height. The store list is taken over as the same instance,
		/// and rows are added only when it has entries; otherwise the current lagerzuordnungen
		/// stays.
		/// </summary>
		public void UeberarbeiteLager()
		{
			cbAlleLager.Checked = this.zuord.alleLager;
			if (zuord.Lagerliste != null && zuord.Lagerliste.Count > 0)
			{
				lagerzuordnungen = zuord.Lagerliste;
				lvLagerfüllen();
			}
		}

		/// <summary>
		/// lädt die Lager/Lagerbereichsinformationen ins lvLager 
		/// </summary>
		public void lvLagerfüllen()
		{
			// Appends one row per entry without clearing existing rows. An area or place ID of 0
			// stands for the whole store or area and is shown as "Alle". Tag holds the entry,
			// which the edit and delete handlers read back.
			foreach (ZuordnungLagerselektion zls in lagerzuordnungen)
			{
				ListViewItem lvi = new ListViewItem(new string[lvLager.Columns.Count]);
				lvi.SubItems[chLager.Index].Text = zls.LagerBezeichnung;
				lvi.SubItems[chLagerbereich.Index].Text = zls.LagerBereichID == 0 ? Sprachtools.Translate("Alle") : zls.LagerBereichBezeichnung;
				lvi.SubItems[chLagerplatz.Index].Text = zls.lagerplatzID == 0 ? Sprachtools.Translate("Alle") : zls.LagerplatzBezeichnung;
				lvi.Tag = zls;
				lvLager.Items.Add(lvi);
			}
		}

		#endregion

		#region übergeordnete MethodenKlasse

		/// <summary>
		/// With all stores checked the check is global: a lock on any store blocks closing.
		/// Otherwise at least one store entry is required, and locks on the chosen entries are not
		/// checked here.
		/// </summary>
		public bool ValidateLager()
		{
			if (this.cbAlleLager.Checked)
			{
				if (Lager.SperrenExists())
				{
					ZephirEvents.Notification(Sprachtools.Translate("Es gibt Lager auf denen Sperren gesetzt sind. Bestandsänderungen sind dann nicht möglich."));
					return false;
				}
				return true;
			}
			else if (lagerzuordnungen.Count < 1)
			{
				MessageBox.Show(this, Sprachtools.Translate("Mindestens ein Lager/Lagerbereich muss angegeben werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Diese Methode wird nur aufgerufen falls es sich hier um eine Änderung der Selektion handelt.
		/// </summary>
		public virtual void AktuallisierePosZusammenfassung()
		{
			inventurformular.AktuallisierePosZusammenfassung(zuord);
		}

		#endregion

		/// <summary>
		/// Explicit cancel; OnClosing then skips all checks because DialogResult is not OK.
		/// </summary>
		private void buAbbrechen_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void tbVon_TextChanged(object sender, System.EventArgs e)
		{
			this.dtbBis.Protected = false;
			this.cbUnendlich.Protected = false;
		}

		/// <summary>
		/// Keeps the form height in step with lvLager visibility: hiding subtracts the list height,
		/// showing adds it back.
		/// </summary>
		private void cbAlleLager_CheckedChanged(object sender, System.EventArgs e)
		{
			// wenn alle Lager markiert sind , nach einem Lagerzugeordente Lager zu suchen ist undefiniert. Und deswegen das Suchen mit dem , Die Lagerpanel unzugänglich ist.
			if (this.cbAlleLager.Checked)
			{
				if (this.lvLager.Items.Count > 1) // wenn es mehr als eine Zeile gibt, dann nachfrage , löschen der Zeilen, ansonsten nurnoch das visible und das grössen ändern
				{
					// Answering Cancel unticks cbAlleLager again, which re-enters this handler in
					// the unchecked branch. With more than one row that branch does nothing, so
					// the list stays visible and the height is unchanged.
					if (MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten Lager und Lagerbereiche werden aus der Liste entfernt."), Sprachtools.S_Achtung, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
					{
						this.lagerzuordnungen.Clear();
						this.lvLager.Empty();
						this.lvLager.NeuItem.Text = Sprachtools.Translate("Neues Lager/Lagerbereich auswählen...");
						this.lvLager.Visible = false;
						this.Height -= this.lvLager.Height;//Grösse anpassen
					}
					else
					{
						this.cbAlleLager.Checked = false;
						return;
					}
				}
				else // else Fall nur nummer eins ändern
				{
					this.lvLager.Visible = false;
					this.Height -= this.lvLager.Height;//Grösse anpassen
				}
			}
			else if (this.lvLager.Items.Count <= 1) // wenn alle Lager markiert sind und demarkiert dann Grösse der Panel anpassen und visible bei mehr als ein Eintrag
			{
				this.lvLager.Visible = true;
				this.Height += this.lvLager.Height;
			}
		}

		/// <summary>
		/// Hides all value panels and shows the one for the selected criterion; the panels share
		/// one location, so only one may be visible. Any criterion other than article number clears
		/// and locks cbAlleArtikel. For article number it is unlocked only while the link is Und
		/// (index 0).
		/// </summary>
		private void cobAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cbUnendlich.Protected = false;
			// Unendlich is offered only for article numbers, quantities and values.
			cbUnendlich.Visible = cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer) || cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge) || cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert);

			// alle Panel unsichtbar schalten
			this.pnlArtikelnummer.Visible = false;
			this.pnlKategorie.Visible = false;
			this.pnlLieferant.Visible = false;
			this.pnlMengeWert.Visible = false;
			this.pnlDateTime.Visible = false;

			if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Warengruppe))
			{
				this.cbAlleArtikel.Checked = false;
				this.cbAlleArtikel.Protected = true;
				this.pnlKategorie.Visible = true;
				// Returns early after applying the same cbAlleArtikel lock the final block would
				// apply.
				return;
			}
			if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
			{
				if (cobVerknüpfungen.SelectedIndex == 0)
				{
					this.cbAlleArtikel.Protected = false;
				}
				this.pnlArtikelnummer.Visible = true;
			}
			else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Lieferant))
			{
				this.pnlLieferant.Visible = true;
			}
			else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert))
			{
				this.pnlMengeWert.Visible = true;
			}
			else if (this.cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge))
			{
				this.pnlMengeWert.Visible = true;
			}
			else if (this.cobAuswahl.SelectedItem.Equals(Sprachtools.Translate("Letzte Einlagerung")))
			{
				this.pnlDateTime.Visible = true;
			}
			if (!this.cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
			{
				this.cbAlleArtikel.Checked = false;
				this.cbAlleArtikel.Protected = true;
			}
		}

		/// <summary>
		/// All articles makes the range pickers read-only and disables Unendlich; OnClosing ignores
		/// them in that case.
		/// </summary>
		private void cbAlleArtikel_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.cbAlleArtikel.Checked)
			{
				this.cbUnendlich.Enabled = false;
				this.ucArtikelVon.Protected = true;
				this.ucArtikelBis.Protected = true;
			}
			else
			{
				this.cbUnendlich.Enabled = true;
				this.ucArtikelVon.Protected = false;
				this.ucArtikelBis.Protected = false;
			}
		}

		private void cobVerknüpfungen_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		#region Zusammenfassung

		/// <summary>
		/// Shows the open-end marker in the upper value box and locks it. Unticking clears the box,
		/// so an earlier upper value is lost.
		/// </summary>
		private void cbUnendlich_CheckedChanged(object sender, System.EventArgs e)
		{
		    if (cbUnendlich.Checked)
		    {
		        dtbBis.Text = Inventur.unendlich;
		        dtbBis.Protected = true;
		    }
		    else
		    {
		        dtbBis.Text = "";
		        dtbBis.Protected = false;
		    }
		}

		private bool CheckLagerForSperre(Artikel.Lagerverwaltung.Lager lager)
		{
			if (lager.Lagersperre)
			{
				throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Das Lager: {0} ist gesperrt und kann nicht verwendet werden!\nHeben Sie die Sperre auf um dieses Lager verwenden zu können!", lager.Bezeichnung));
			}

			foreach (LagerBereich bereich in lager.LagerBereiche)
			{
				if (bereich.BereichSperre)
				{
					throw new DatabaseLibrary.Base.ZephirIllegalOperationException(Sprachtools.Translate("Der Lagerbereich: {0} ist gesperrt und kann nicht verwendet werden!\nHeben Sie die Sperre auf um diesen Bereich verwenden zu können!", bereich.Bezeichnung));
				}
			}
			return false;
		}


		private void ucArtikelBis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			cbUnendlich.Checked = (this.ucArtikelBis.Artikel == null);
		}

		#endregion

		#region LagerListView Methoden

		/// <summary>
		/// Replaces the selected row with a new pick from LagerFormular. A pick that only repeats
		/// the row itself is refused with a message. Otherwise the row and its list entry are
		/// removed first, then the pick is added through Lagerredundanzprüfung, so the old row
		/// cannot count as a duplicate of its own replacement. If other rows already cover the
		/// whole pick, the old row is still gone.
		/// </summary>
		private void lvLager_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			using (LagerFormular ls = new LagerFormular(true, true, false))
			{
				DialogResult result = ls.ShowDialog(this);
				if (result == DialogResult.OK && ls.LagerSuchpanel.LagerListView.SelectedItems.Count != 0)
				{
					// True lets the replacement go ahead; it becomes false only when the pick
					// matches the current row.
					bool redundant = true;
					this.aktuelleLagerzuordnung = (ZuordnungLagerselektion)this.lvLager.SelectedItems[0].Tag;
					// Nach redundanz prüfen
					if (ls.LagerSuchpanel.LagerListView.SelectedItems.Count == 1)
					{
						// Same store, the row covers the whole store and no area is picked: the
						// pick equals the row.
						if ((this.aktuelleLagerzuordnung.LagerBereichID == 0) && (this.aktuelleLagerzuordnung.LagerID == (int)ls.LagerSuchpanel.LagerListView.SelectedItems[0].Tag) && (ls.LagerSuchpanel.BereicheListView.SelectedItems.Count == 0))
						{
							redundant = false;
						}
						// nur noch lagerbereich auswählen und nicht Lager.
						else if ((this.aktuelleLagerzuordnung.LagerBereichID != 0) && (this.aktuelleLagerzuordnung.LagerID == (int)ls.LagerSuchpanel.LagerListView.SelectedItems[0].Tag))
						{
							// The row is an area of the chosen store, so it is refused if any
							// picked area has the row's area ID. For example, row area 7 with
							// picked areas 3 and 7 is refused.
							if (ls.LagerSuchpanel.BereicheListView.SelectedItems.Count != 0)
							{
								foreach (ListViewItem lvi in ls.LagerSuchpanel.BereicheListView.SelectedItems)
								{
									this.aktuellerLagerbereich = (LagerBereich)lvi.Tag;
									if (this.aktuelleLagerzuordnung.LagerBereichID == this.aktuellerLagerbereich.ID)
									{
										redundant = false;
									}
								}
							}
						}
					}
					else
					{
						// lagerselektion
						foreach (ListViewItem lvi in ls.LagerSuchpanel.LagerListView.SelectedItems)
						{
							// With several stores picked, only a whole-store row whose store is
							// among them counts as a match.
							if (this.aktuelleLagerzuordnung.LagerID == (int)lvi.Tag && this.aktuelleLagerzuordnung.LagerBereichID == 0)
							{
								redundant = false;
							}
						}
					}
					if (redundant == true)
					{
						this.lagerzuordnungen.Remove(this.aktuelleLagerzuordnung);
						this.lvLager.SelectedItems[0].Remove();
						if (!this.Lagerredundanzprüfung(ls))
						{
							this.Meldungausgeben();
						}
					}
					else
					{
						MessageBox.Show(this, Sprachtools.Translate("Der ausgwählte Lagerbereich ist schon vorhanden und wird nicht geändert."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					// Clears the scratch reference to the edited row.
					this.aktuelleLagerzuordnung = null;
				}
			} // dispose muss sein wg. Referenz mit register.....
		}

		private void Meldungausgeben()
		{
			MessageBox.Show(this, Sprachtools.Translate("Mindestens ein Lagerbereich ist schon vorhanden und wird nicht hinzugefügt."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Adds the pick from LagerFormular, whose third constructor argument is true here but
		/// false in the edit handler. Entries already covered are skipped and reported with one
		/// message.
		/// </summary>
		private void lvLager_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			using (LagerFormular ls = new LagerFormular(true, true, true))
			{
				DialogResult result = ls.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					// Nach redundanz prüfen
					if (!this.Lagerredundanzprüfung(ls))
					{
						this.Meldungausgeben();
					}
				}
			} // dispose muss sein wg. Referenz mit register.....
		}

		/// <summary>
		/// Removes the selected row and its list entry, found through the row's Tag, so both stay
		/// in step. Requires a selected row.
		/// </summary>
		private void lvLager_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			this.aktuelleLagerzuordnung = (ZuordnungLagerselektion)this.lvLager.SelectedItems[0].Tag;
			this.lagerzuordnungen.Remove(this.aktuelleLagerzuordnung);
			this.lvLager.SelectedItems[0].Remove();
			this.aktuelleLagerzuordnung = null;
		}

		/// <summary>
		/// Adds each picked store, area or place that the list does not already cover, as a row
		/// plus a list entry. Returns true when all were added and false when at least one was
		/// skipped; callers then show one message. A store entry covers all its areas and an area
		/// entry covers all its places. A whole store is skipped if the list has any entry of that
		/// store.
		/// </summary>
		public bool Lagerredundanzprüfung(LagerFormular ls)
		{
			// redundant is the overall result; redundantInner is the per-candidate flag and is
			// reset to true after each candidate.
			bool redundant = true;
			bool redundantInner = true;
			// alles Lager überprüfen
			if (ls.LagerSuchpanel.LagerListView.SelectedItems.Count > 1)
			{
				foreach (ListViewItem lvi in ls.LagerSuchpanel.LagerListView.SelectedItems)
				{
					this.aktuelleLagerzuordnung = new ZuordnungLagerselektion(this.user);
					this.aktuellesLager = new Lager((int)lvi.Tag);
					this.aktuelleLagerzuordnung.LagerID = this.aktuellesLager.ID;
					this.aktuelleLagerzuordnung.LagerBezeichnung = this.aktuellesLager.Bezeichnung;
					this.aktuelleLagerzuordnung.LagerBereichBezeichnung = Sprachtools.Translate("Alle");
					this.aktuelleLagerzuordnung.LagerplatzBezeichnung = Sprachtools.Translate("Alle");
					// checke ob die Liste erstmal existert hat
					if (lagerzuordnungen != null && lagerzuordnungen.Count > 0)
					{
						foreach (ZuordnungLagerselektion zls in lagerzuordnungen)
						{
							// Any existing entry of the same store, even for a single area, blocks
							// the whole store. For example, an entry for area 7 of store 5 stops
							// store 5 from being added.
							if (zls.LagerID == this.aktuelleLagerzuordnung.LagerID)
							{
								redundantInner = false;
								redundant = false;
							}
						}
						if (redundantInner == true)
						{
							ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
							lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
							lvi2.SubItems[chLagerbereich.Index].Text = Sprachtools.Translate("Alle");
							lvi2.SubItems[chLagerplatz.Index].Text = Sprachtools.Translate("Alle");
							lvi2.Tag = this.aktuelleLagerzuordnung;
							this.lvLager.Items.Add(lvi2);
							this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
						}
						redundantInner = true;
					}
					else
					{
						ListViewItem lvi3 = new ListViewItem(new string[this.lvLager.Columns.Count]);
						lvi3.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
						lvi3.SubItems[chLagerbereich.Index].Text = Sprachtools.Translate("Alle");
						lvi3.SubItems[chLagerplatz.Index].Text = Sprachtools.Translate("Alle");
						lvi3.Tag = this.aktuelleLagerzuordnung;
						this.lvLager.Items.Add(lvi3);
						this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
					}
				}
			}
			else if (ls.LagerSuchpanel.LagerListView.SelectedItems.Count == 1)
			{
				aktuellesLager = new Lager((int)ls.LagerSuchpanel.LagerListView.SelectedItems[0].Tag);

				// One store with areas: several areas are checked one by one; with a single area,
				// the places picked decide the detail level.
				if (ls.LagerSuchpanel.BereicheListView.SelectedItems.Count != 0)
				{
					if (ls.LagerSuchpanel.BereicheListView.SelectedItems.Count > 1)
					{
						foreach (ListViewItem lvi in ls.LagerSuchpanel.BereicheListView.SelectedItems)
						{
							this.aktuelleLagerzuordnung = new ZuordnungLagerselektion(this.user);
							this.aktuelleLagerzuordnung.LagerID = this.aktuellesLager.ID;
							this.aktuelleLagerzuordnung.LagerBezeichnung = this.aktuellesLager.Bezeichnung;
							this.aktuellerLagerbereich = (LagerBereich)lvi.Tag;
							this.aktuelleLagerzuordnung.LagerBereichBezeichnung = this.aktuellerLagerbereich.Bezeichnung;
							this.aktuelleLagerzuordnung.LagerBereichID = this.aktuellerLagerbereich.ID;
							// checke ob die Liste erstmal existert hat
							if (lagerzuordnungen != null && lagerzuordnungen.Count > 0)
							{
								foreach (ZuordnungLagerselektion zls in lagerzuordnungen)
								{
									if (zls.LagerID == this.aktuelleLagerzuordnung.LagerID)
									{
										// An area is covered when its store is already listed as a
										// whole (area ID 0) or the same area is listed. For
										// example, with store 5 listed whole, picking areas 7 and
										// 8 of store 5 adds nothing and returns false.
										if (zls.LagerBereichID == 0 || this.aktuellerLagerbereich.ID == zls.LagerBereichID)
										{
											redundantInner = false;
											redundant = false;
										}
									}
								}
								if (redundantInner == true)
								{
									ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
									lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
									lvi2.SubItems[chLagerbereich.Index].Text = this.aktuelleLagerzuordnung.LagerBereichBezeichnung;
									lvi2.Tag = this.aktuelleLagerzuordnung;
									this.lvLager.Items.Add(lvi2);
									this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
								}
								redundantInner = true;
							}
							else
							{
								ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
								lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
								lvi2.SubItems[chLagerbereich.Index].Text = this.aktuelleLagerzuordnung.LagerBereichBezeichnung;
								lvi2.Tag = this.aktuelleLagerzuordnung;
								this.lvLager.Items.Add(lvi2);
								this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
							}
						}
					}
					else if (ls.LagerSuchpanel.BereicheListView.SelectedItems.Count == 1) // alter Fall bei nur einem lagerbereich
					{
						// checke die Selektion der aktuellenLagerbereiches
						aktuellerLagerbereich = (LagerBereich)ls.LagerSuchpanel.BereicheListView.SelectedItems[0].Tag;
						// auswahl alle Lagerplätze
						if (ls.LagerplätzeListview.SelectedItems.Count != 0)
						{
							foreach (ListViewItem lvi in ls.LagerplätzeListview.SelectedItems)
							{
								this.aktuelleLagerzuordnung = new ZuordnungLagerselektion(this.user);
								this.aktuelleLagerzuordnung.LagerID = this.aktuellesLager.ID;
								this.aktuelleLagerzuordnung.LagerBezeichnung = this.aktuellesLager.Bezeichnung;
								this.aktuelleLagerzuordnung.LagerBereichID = this.aktuellerLagerbereich.ID;
								this.aktuelleLagerzuordnung.LagerBereichBezeichnung = this.aktuellerLagerbereich.Bezeichnung;
								aktuellerLagerplatz = (LagerPlatz)lvi.Tag;
								this.aktuelleLagerzuordnung.lagerplatzID = this.aktuellerLagerplatz.ID;
								this.aktuelleLagerzuordnung.LagerplatzBezeichnung = this.aktuellerLagerplatz.Bezeichnung;
								// checke ob die Liste erstmal existert hat
								if (lagerzuordnungen != null && lagerzuordnungen.Count > 0)
								{
									foreach (ZuordnungLagerselektion zls in lagerzuordnungen)
									{
										// A place is covered by an entry of the same store and
										// area that is either the whole area (place ID 0) or the
										// same place.
										if (zls.LagerID == this.aktuelleLagerzuordnung.LagerID && zls.LagerBereichID == this.aktuelleLagerzuordnung.LagerBereichID)
										{
											if (zls.lagerplatzID == 0 || this.aktuellerLagerplatz.ID == zls.lagerplatzID)
											{
												redundantInner = false;
												redundant = false;
											}
										}
									}
									if (redundantInner == true)
									{
										ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
										lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
										lvi2.SubItems[chLagerbereich.Index].Text = this.aktuelleLagerzuordnung.LagerBereichBezeichnung;
										lvi2.SubItems[chLagerplatz.Index].Text = this.aktuelleLagerzuordnung.LagerplatzBezeichnung;
										lvi2.Tag = this.aktuelleLagerzuordnung;
										this.lvLager.Items.Add(lvi2);
										this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
									}
									redundantInner = true;
								}
								else
								{
									ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
									lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
									lvi2.SubItems[chLagerbereich.Index].Text = this.aktuelleLagerzuordnung.LagerBereichBezeichnung;
									lvi2.SubItems[chLagerplatz.Index].Text = this.aktuelleLagerzuordnung.LagerplatzBezeichnung;
									lvi2.Tag = this.aktuelleLagerzuordnung;
									this.lvLager.Items.Add(lvi2);
									this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
								}
							}
						}
						else
						{
							// A single area with no places picked is added as a whole-area entry;
							// this path adds it without comparing it to the list.
							this.aktuelleLagerzuordnung = new ZuordnungLagerselektion(this.user);
							aktuellesLager = new Lager((int)ls.LagerSuchpanel.LagerListView.SelectedItems[0].Tag);
							this.aktuelleLagerzuordnung.LagerID = this.aktuellesLager.ID;
							this.aktuelleLagerzuordnung.LagerBezeichnung = this.aktuellesLager.Bezeichnung;
							this.aktuelleLagerzuordnung.LagerBereichID = this.aktuellerLagerbereich.ID;
							this.aktuelleLagerzuordnung.LagerBereichBezeichnung = this.aktuellerLagerbereich.Bezeichnung;
							this.aktuelleLagerzuordnung.LagerplatzBezeichnung = Sprachtools.Translate("Alle");
							ListViewItem lvi3 = new ListViewItem(new string[this.lvLager.Columns.Count]);
							lvi3.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
							lvi3.SubItems[chLagerbereich.Index].Text = this.aktuelleLagerzuordnung.LagerBereichBezeichnung;
							lvi3.SubItems[chLagerplatz.Index].Text = Sprachtools.Translate("Alle");
							lvi3.Tag = this.aktuelleLagerzuordnung;
							this.lvLager.Items.Add(lvi3);
							this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
						}
					}
				}
				else
				{
					// checke nach redundanz reine lagerselektion
					this.aktuelleLagerzuordnung = new ZuordnungLagerselektion(this.user);
					// One store and no area: the same whole-store rule as for several stores
					// applies.
					aktuellesLager = new Lager((int)ls.LagerSuchpanel.LagerListView.SelectedItems[0].Tag);
					this.aktuelleLagerzuordnung.LagerID = this.aktuellesLager.ID;
					this.aktuelleLagerzuordnung.LagerBezeichnung = this.aktuellesLager.Bezeichnung;
					this.aktuelleLagerzuordnung.LagerBereichBezeichnung = Sprachtools.Translate("Alle");
					this.aktuelleLagerzuordnung.LagerplatzBezeichnung = Sprachtools.Translate("Alle");
					// checke ob die Liste erstmal existert hat
					if (lagerzuordnungen != null && lagerzuordnungen.Count > 0)
					{
						foreach (ZuordnungLagerselektion zls in lagerzuordnungen)
						{
							if (zls.LagerID == this.aktuelleLagerzuordnung.LagerID)
							{
								redundantInner = false;
								redundant = false;
							}
						}
						if (redundantInner == true)
						{
							ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
							lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
							lvi2.SubItems[chLagerbereich.Index].Text = Sprachtools.Translate("Alle");
							lvi2.SubItems[chLagerplatz.Index].Text = Sprachtools.Translate("Alle");
							lvi2.Tag = this.aktuelleLagerzuordnung;
							this.lvLager.Items.Add(lvi2);
							this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
						}
						redundantInner = true;
					}
					else
					{
						ListViewItem lvi2 = new ListViewItem(new string[this.lvLager.Columns.Count]);
						lvi2.SubItems[chLager.Index].Text = this.aktuelleLagerzuordnung.LagerBezeichnung;
						lvi2.SubItems[chLagerbereich.Index].Text = Sprachtools.Translate("Alle");
						lvi2.SubItems[chLagerplatz.Index].Text = Sprachtools.Translate("Alle");
						lvi2.Tag = this.aktuelleLagerzuordnung;
						this.lvLager.Items.Add(lvi2);
						this.lagerzuordnungen.Add(this.aktuelleLagerzuordnung);
					}
				}
			}
			// am Ende alles wieder auf null setzen !!!
			this.aktuelleLagerzuordnung = null;
			aktuellesLager = null;
			this.aktuellerLagerbereich = null;
			return redundant;
		}

		#endregion

		#region Vom Designer

		/// <summary>
		/// Disposes the container-held components before the base form releases its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Designer

		/// <summary>
		/// Builds the controls. lvLager starts hidden, cbAlleLager starts checked and cbAlleArtikel
		/// starts protected; the constructor and handlers rely on these states. The OK button
		/// closes with DialogResult.OK, which is what OnClosing checks.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpSelektion = new System.Windows.Forms.GroupBox();
			this.lvLager = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chLager = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chLagerbereich = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chLagerplatz = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.pnlDateTime = new System.Windows.Forms.Panel();
			this.ucDateTimeBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucDateTimeVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbUnendlich = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlleArtikel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlleLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.pnlArtikelnummer = new System.Windows.Forms.Panel();
			this.ucArtikelBis = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.ucArtikelVon = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobVerknüpfungen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pnlMengeWert = new System.Windows.Forms.Panel();
			this.dtbBis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbVon = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pnlKategorie = new System.Windows.Forms.Panel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKatpickerVon = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			this.pnlLieferant = new System.Windows.Forms.Panel();
			this.ucLieferantBis = new WaWi.Geschäftspartner.LieferantenPicker();
			this.ucLieferantVon = new WaWi.Geschäftspartner.LieferantenPicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.grpSelektion.SuspendLayout();
			this.pnlDateTime.SuspendLayout();
			this.pnlArtikelnummer.SuspendLayout();
			this.pnlMengeWert.SuspendLayout();
			this.pnlKategorie.SuspendLayout();
			this.pnlLieferant.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(272, 393);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(384, 393);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// grpSelektion
			// 
			this.grpSelektion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.grpSelektion.Controls.Add(this.lvLager);
			this.grpSelektion.Controls.Add(this.pnlDateTime);
			this.grpSelektion.Controls.Add(this.cbUnendlich);
			this.grpSelektion.Controls.Add(this.cbAlleArtikel);
			this.grpSelektion.Controls.Add(this.cbAlleLager);
			this.grpSelektion.Controls.Add(this.pnlArtikelnummer);
			this.grpSelektion.Controls.Add(this.label2);
			this.grpSelektion.Controls.Add(this.cobVerknüpfungen);
			this.grpSelektion.Controls.Add(this.cobAuswahl);
			this.grpSelektion.Controls.Add(this.label1);
			this.grpSelektion.Controls.Add(this.pnlMengeWert);
			this.grpSelektion.Controls.Add(this.pnlKategorie);
			this.grpSelektion.Location = new System.Drawing.Point(0, 8);
			this.grpSelektion.Name = "grpSelektion";
			this.grpSelektion.Size = new System.Drawing.Size(488, 377);
			this.grpSelektion.TabIndex = 0;
			this.grpSelektion.TabStop = false;
			this.grpSelektion.Text = "Selektionsfilter";
			// 
			// lvLager
			// 
			this.lvLager.AllowColumnReorder = true;
			this.lvLager.BackColor = System.Drawing.SystemColors.Window;
			this.lvLager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLager,
            this.chLagerbereich,
            this.chLagerplatz});
			this.lvLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvLager.FullRowSelect = true;
			this.lvLager.GridLines = true;
			this.lvLager.HideSelection = false;
			this.lvLager.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemEdit;
			this.lvLager.Location = new System.Drawing.Point(7, 152);
			this.lvLager.Name = "lvLager";
			this.lvLager.Protected = false;
			this.lvLager.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvLager.RecoverConditions = new bool[5];
			this.lvLager.RecoverIndexes = new int[] {
        -1,
        -1};
			this.lvLager.RecoverText = "";
			this.lvLager.Size = new System.Drawing.Size(475, 219);
			this.lvLager.SpalteAnpassen = true;
			this.lvLager.SpaltenGeschützt = new int[3];
			this.lvLager.TabIndex = 14;
			this.lvLager.UseCompatibleStateImageBehavior = false;
			this.lvLager.View = System.Windows.Forms.View.Details;
			this.lvLager.Visible = false;
			this.lvLager.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLager_ItemLöschen);
			this.lvLager.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLager_ItemBearbeiten);
			this.lvLager.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvLager_ItemHinzufügen);
			// 
			// chLager
			// 
			this.chLager.Text = "Lager";
			this.chLager.Width = 230;
			// 
			// chLagerbereich
			// 
			this.chLagerbereich.Text = "Lagerbereich";
			this.chLagerbereich.Width = 411;
			// 
			// chLagerplatz
			// 
			this.chLagerplatz.Text = "Lagerplatz";
			// 
			// pnlDateTime
			// 
			this.pnlDateTime.Controls.Add(this.ucDateTimeBis);
			this.pnlDateTime.Controls.Add(this.zephirLabel2);
			this.pnlDateTime.Controls.Add(this.ucDateTimeVon);
			this.pnlDateTime.Controls.Add(this.zephirLabel1);
			this.pnlDateTime.Location = new System.Drawing.Point(8, 88);
			this.pnlDateTime.Name = "pnlDateTime";
			this.pnlDateTime.Size = new System.Drawing.Size(472, 24);
			this.pnlDateTime.TabIndex = 3;
			// 
			// ucDateTimeBis
			// 
			this.ucDateTimeBis.Algorithmus = 0;
			this.ucDateTimeBis.CustomFormat = null;
			this.ucDateTimeBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDateTimeBis.LeftAllign = false;
			this.ucDateTimeBis.Location = new System.Drawing.Point(335, 0);
			this.ucDateTimeBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeBis.Name = "ucDateTimeBis";
			this.ucDateTimeBis.Protected = false;
			this.ucDateTimeBis.Size = new System.Drawing.Size(137, 21);
			this.ucDateTimeBis.TabIndex = 4;
			this.ucDateTimeBis.TopAllign = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(296, 1);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(36, 21);
			this.zephirLabel2.TabIndex = 3;
			this.zephirLabel2.Text = "bis";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucDateTimeVon
			// 
			this.ucDateTimeVon.Algorithmus = 0;
			this.ucDateTimeVon.CustomFormat = null;
			this.ucDateTimeVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDateTimeVon.LeftAllign = false;
			this.ucDateTimeVon.Location = new System.Drawing.Point(72, 1);
			this.ucDateTimeVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeVon.Name = "ucDateTimeVon";
			this.ucDateTimeVon.Protected = false;
			this.ucDateTimeVon.Size = new System.Drawing.Size(137, 21);
			this.ucDateTimeVon.TabIndex = 2;
			this.ucDateTimeVon.TopAllign = false;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(4, 0);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(40, 23);
			this.zephirLabel1.TabIndex = 1;
			this.zephirLabel1.Text = "von";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbUnendlich
			// 
			this.cbUnendlich.Location = new System.Drawing.Point(344, 128);
			this.cbUnendlich.Name = "cbUnendlich";
			this.cbUnendlich.Size = new System.Drawing.Size(136, 24);
			this.cbUnendlich.TabIndex = 13;
			this.cbUnendlich.Text = "Unendlich";
			this.cbUnendlich.CheckedChanged += new System.EventHandler(this.cbUnendlich_CheckedChanged);
			// 
			// cbAlleArtikel
			// 
			this.cbAlleArtikel.Location = new System.Drawing.Point(80, 64);
			this.cbAlleArtikel.Name = "cbAlleArtikel";
			this.cbAlleArtikel.Protected = true;
			this.cbAlleArtikel.Size = new System.Drawing.Size(397, 25);
			this.cbAlleArtikel.TabIndex = 7;
			this.cbAlleArtikel.TabStop = false;
			this.cbAlleArtikel.Text = "Alle Artikel in die Inventur einbeziehen";
			this.cbAlleArtikel.CheckedChanged += new System.EventHandler(this.cbAlleArtikel_CheckedChanged);
			// 
			// cbAlleLager
			// 
			this.cbAlleLager.Checked = true;
			this.cbAlleLager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAlleLager.Location = new System.Drawing.Point(80, 128);
			this.cbAlleLager.Name = "cbAlleLager";
			this.cbAlleLager.Size = new System.Drawing.Size(259, 24);
			this.cbAlleLager.TabIndex = 12;
			this.cbAlleLager.Text = "Alle Lager in die Inventur einbeziehen";
			this.cbAlleLager.CheckedChanged += new System.EventHandler(this.cbAlleLager_CheckedChanged);
			// 
			// pnlArtikelnummer
			// 
			this.pnlArtikelnummer.Controls.Add(this.ucArtikelBis);
			this.pnlArtikelnummer.Controls.Add(this.ucArtikelVon);
			this.pnlArtikelnummer.Controls.Add(this.label8);
			this.pnlArtikelnummer.Controls.Add(this.label7);
			this.pnlArtikelnummer.Location = new System.Drawing.Point(8, 88);
			this.pnlArtikelnummer.Name = "pnlArtikelnummer";
			this.pnlArtikelnummer.Size = new System.Drawing.Size(472, 24);
			this.pnlArtikelnummer.TabIndex = 11;
			// 
			// ucArtikelBis
			// 
			this.ucArtikelBis.Artikel = null;
			this.ucArtikelBis.ArtikelNummer = "";
			this.ucArtikelBis.ArtikelValidieren = true;
			this.ucArtikelBis.BezeichnungVisible = false;
			this.ucArtikelBis.Location = new System.Drawing.Point(336, 0);
			this.ucArtikelBis.Name = "ucArtikelBis";
			this.ucArtikelBis.Size = new System.Drawing.Size(106, 21);
			this.ucArtikelBis.Suchmodus = false;
			this.ucArtikelBis.TabIndex = 3;
			// 
			// ucArtikelVon
			// 
			this.ucArtikelVon.Artikel = null;
			this.ucArtikelVon.ArtikelNummer = "";
			this.ucArtikelVon.ArtikelValidieren = true;
			this.ucArtikelVon.BezeichnungVisible = false;
			this.ucArtikelVon.Location = new System.Drawing.Point(72, 0);
			this.ucArtikelVon.Name = "ucArtikelVon";
			this.ucArtikelVon.Size = new System.Drawing.Size(106, 21);
			this.ucArtikelVon.Suchmodus = false;
			this.ucArtikelVon.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(294, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(36, 23);
			this.label8.TabIndex = 2;
			this.label8.Text = "bis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 23);
			this.label7.TabIndex = 0;
			this.label7.Text = "von";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(237, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(103, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Verknüpfung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobVerknüpfungen
			// 
			this.cobVerknüpfungen.BackColor = System.Drawing.SystemColors.Window;
			this.cobVerknüpfungen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerknüpfungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVerknüpfungen.Location = new System.Drawing.Point(343, 26);
			this.cobVerknüpfungen.Name = "cobVerknüpfungen";
			this.cobVerknüpfungen.SelectedID = 0;
			this.cobVerknüpfungen.Size = new System.Drawing.Size(137, 23);
			this.cobVerknüpfungen.TabIndex = 6;
			this.cobVerknüpfungen.SelectedIndexChanged += new System.EventHandler(this.cobVerknüpfungen_SelectedIndexChanged);
			// 
			// cobAuswahl
			// 
			this.cobAuswahl.BackColor = System.Drawing.SystemColors.Window;
			this.cobAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAuswahl.Location = new System.Drawing.Point(80, 26);
			this.cobAuswahl.Name = "cobAuswahl";
			this.cobAuswahl.SelectedID = 0;
			this.cobAuswahl.Size = new System.Drawing.Size(154, 23);
			this.cobAuswahl.TabIndex = 4;
			this.cobAuswahl.SelectedIndexChanged += new System.EventHandler(this.cobAuswahl_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Art";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlMengeWert
			// 
			this.pnlMengeWert.Controls.Add(this.dtbBis);
			this.pnlMengeWert.Controls.Add(this.dtbVon);
			this.pnlMengeWert.Controls.Add(this.label12);
			this.pnlMengeWert.Controls.Add(this.label11);
			this.pnlMengeWert.Location = new System.Drawing.Point(8, 88);
			this.pnlMengeWert.Name = "pnlMengeWert";
			this.pnlMengeWert.Size = new System.Drawing.Size(472, 24);
			this.pnlMengeWert.TabIndex = 10;
			// 
			// dtbBis
			// 
			this.dtbBis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbBis.Format = "n4";
			this.dtbBis.Location = new System.Drawing.Point(336, 0);
			this.dtbBis.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbBis.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbBis.Name = "dtbBis";
			this.dtbBis.Size = new System.Drawing.Size(100, 21);
			this.dtbBis.TabIndex = 3;
			this.dtbBis.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// dtbVon
			// 
			this.dtbVon.BackColor = System.Drawing.SystemColors.Window;
			this.dtbVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtbVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbVon.Format = "n4";
			this.dtbVon.Location = new System.Drawing.Point(72, 0);
			this.dtbVon.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
			this.dtbVon.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
			this.dtbVon.Name = "dtbVon";
			this.dtbVon.Size = new System.Drawing.Size(100, 21);
			this.dtbVon.TabIndex = 1;
			this.dtbVon.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(294, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(36, 21);
			this.label12.TabIndex = 2;
			this.label12.Text = "bis";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(0, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 21);
			this.label11.TabIndex = 0;
			this.label11.Text = "von";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlKategorie
			// 
			this.pnlKategorie.Controls.Add(this.label5);
			this.pnlKategorie.Controls.Add(this.ucKatpickerVon);
			this.pnlKategorie.Controls.Add(this.pnlLieferant);
			this.pnlKategorie.Location = new System.Drawing.Point(8, 88);
			this.pnlKategorie.Name = "pnlKategorie";
			this.pnlKategorie.Size = new System.Drawing.Size(472, 24);
			this.pnlKategorie.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 23);
			this.label5.TabIndex = 0;
			this.label5.Text = "Artikelkategorie";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKatpickerVon
			// 
			this.ucKatpickerVon.Location = new System.Drawing.Point(152, 0);
			this.ucKatpickerVon.Name = "ucKatpickerVon";
			this.ucKatpickerVon.Size = new System.Drawing.Size(317, 22);
			this.ucKatpickerVon.TabIndex = 0;
			// 
			// pnlLieferant
			// 
			this.pnlLieferant.Controls.Add(this.ucLieferantBis);
			this.pnlLieferant.Controls.Add(this.ucLieferantVon);
			this.pnlLieferant.Controls.Add(this.label9);
			this.pnlLieferant.Controls.Add(this.label10);
			this.pnlLieferant.Location = new System.Drawing.Point(0, 0);
			this.pnlLieferant.Name = "pnlLieferant";
			this.pnlLieferant.Size = new System.Drawing.Size(472, 24);
			this.pnlLieferant.TabIndex = 9;
			// 
			// ucLieferantBis
			// 
			this.ucLieferantBis.BezeichnungVisible = false;
			this.ucLieferantBis.InStaffelpreiseRabatte = false;
			this.ucLieferantBis.Location = new System.Drawing.Point(336, 0);
			this.ucLieferantBis.Name = "ucLieferantBis";
			this.ucLieferantBis.Size = new System.Drawing.Size(105, 21);
			this.ucLieferantBis.TabIndex = 2;
			// 
			// ucLieferantVon
			// 
			this.ucLieferantVon.BezeichnungVisible = false;
			this.ucLieferantVon.InStaffelpreiseRabatte = false;
			this.ucLieferantVon.Location = new System.Drawing.Point(72, 0);
			this.ucLieferantVon.Name = "ucLieferantVon";
			this.ucLieferantVon.Size = new System.Drawing.Size(105, 21);
			this.ucLieferantVon.TabIndex = 0;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(0, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 23);
			this.label9.TabIndex = 0;
			this.label9.Text = "von";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(294, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(36, 23);
			this.label10.TabIndex = 1;
			this.label10.Text = "bis";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// SelektionFormular
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(490, 432);
			this.Controls.Add(this.grpSelektion);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "SelektionFormular";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Selektion";
			this.grpSelektion.ResumeLayout(false);
			this.pnlDateTime.ResumeLayout(false);
			this.pnlArtikelnummer.ResumeLayout(false);
			this.pnlMengeWert.ResumeLayout(false);
			this.pnlMengeWert.PerformLayout();
			this.pnlKategorie.ResumeLayout(false);
			this.pnlLieferant.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
	}
}
