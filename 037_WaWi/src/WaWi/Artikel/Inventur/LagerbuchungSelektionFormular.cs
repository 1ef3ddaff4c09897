/*
 * Dialog that records one stock transfer selection: an article, a source location picked through a
 * separate selection dialog, a target area and bin, and a quantity. Both public constructors run
 * the private user constructor first, which translates the form and limits the target picker. One
 * public constructor starts empty with an optional preset target, the other fills every field from
 * an existing ZuordnungLagerbuchungselektion. The caller reads the outcome from the public fields;
 * OnClosing fills the target data and menge through ValidateLager, and only when the dialog closes
 * with OK. For articles with serial tracking in stock, the quantity is built from single objects
 * on the source bin instead of being typed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Serials;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Inventur
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;

	public class LagerbuchungSelektionFormular : Form
	{
		private User user;

		private DB_Connection dbConn;

		/// <summary>
		/// The caller reads these after an OK close. ValidateLager sets variante, the target fields
		/// of ziellager and menge; an article change also updates variante.
		/// </summary>
		public Artikel variante;

		/// <summary>
		/// Source location, either returned by the selection dialog or copied from an existing
		/// selection. A lagerbereichID of 0 means no source is chosen yet, and ValidateLager
		/// rejects that.
		/// </summary>
		public UmlagerungLagervariante ausgangslager;

		public UmlagerungLagervariante ziellager;

		public decimal menge;

		/// <summary>
		/// List handed on to the source selection dialog; this form only stores it.
		/// </summary>
		private ListView selektion;

		/// <summary>
		/// Selection record being edited. For serial-tracked articles, its object list and
		/// umlagerungsmenge are rebuilt when a source is chosen or the object dialog is confirmed.
		/// </summary>
		public ZuordnungLagerbuchungselektion lagerbuchungselektion;
		private System.ComponentModel.IContainer components;

		private GroupBox groupBox1;

		private ArtikelPicker ucArtikelPicker;

		private ZephirLabel label1;

		private ZephirLabel label2;

		private ZephirLabel label3;

		private ZephirButton buOK;

		private ZephirButton buAbbrechen;

		private Button buAusgangslagerWählen;

		private ZephirTextBox tbAusgangsLagerort;

		private ZephirTextBox tbAusgangsLagerbereich;

		private ZephirTextBox tbAusgangsLagerplatz;

		private LagerPicker ucZielLager;

		private ZephirLabel label4;

		private ZephirLabel label5;

		private ZephirLabel label6;

		private ZephirLabel label7;

		private ZephirLabel label8;

		private ZephirLabel label9;

		private DecimalTextBox tbLagermenge;

		private DecimalTextBox tbUmlagerungsmenge;

		private ZephirComboBox cobZielLagerplatz;

		public LagerbuchungSelektionFormular()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setup shared by both public constructors. The body runs only when a current user is set;
		/// without one the form keeps only the designer state, with no translation, no connection
		/// and no target type limit.
		/// </summary>
		private LagerbuchungSelektionFormular(User user) : this()
		{
			if (!(User.Current == null))
			{
				Sprachtools.ControlÜbersetzen(this);
				this.user = user;
				dbConn = user.Datenbankverbindung;
				// Adds inventory and repair stores to the store types the target picker accepts.
				ucZielLager.ZulässigeLagerTypen.Add(LagerTyp.Inventurlager);
				ucZielLager.ZulässigeLagerTypen.Add(LagerTyp.Reparaturlager);
				ActiveControl = ucArtikelPicker;
			}
		}

		// ctor() wird aufgerufen
		public LagerbuchungSelektionFormular(User user, LagerBereich ziellagerbereich, LagerPlatz ziellagerplatz, ListView lv, ZuordnungLagerbuchungselektion selek) : this(user)
		{
			if (ziellagerbereich != null)
			{
				// The preset target area is rebuilt from its store and ID.
				ucZielLager.LagerBereich = new LagerBereich(ziellagerbereich.Lager, ziellagerbereich.ID);
			}
			if (ziellagerplatz != null)
			{
				// SetLagerplatz only chooses among bins already in the combo box; if the bin is
				// not listed, nothing is selected.
				SetLagerplatz(ziellagerplatz.ID);
			}
			else
			{
				ziellager.lagerplatzID = 0;
			}
			// A source area ID of 0 marks that no source is chosen, so OK is refused until the
			// source button has been used.
			ausgangslager.lagerbereichID = 0;
			selektion = lv;
			lagerbuchungselektion = selek;
			ActiveControl = ucArtikelPicker;
		}

		// ctor() wird aufgerufen
		public LagerbuchungSelektionFormular(User user, ZuordnungLagerbuchungselektion selekt, ListView lv) : this(user)
		{
			// Edit path: each field is copied from the stored selection, and store, area and bin
			// names are looked up from their IDs for display.
			ucArtikelPicker.Artikel = Artikel.Load(selekt.artikelID);
			lagerbuchungselektion = selekt;
			ausgangslager.lagerortID = selekt.ausgangsLagerOrtID;
			Lager lager = new Lager(ausgangslager.lagerortID);
			ausgangslager.lagerbereichID = selekt.ausgangsLOBereichID;
			LagerBereich lagerBereich = new LagerBereich(lager, ausgangslager.lagerbereichID);
			ausgangslager.lagerbereich = lagerBereich.Bezeichnung;
			ausgangslager.lagerort = lagerBereich.Lager.Bezeichnung;
			ausgangslager.lagerplatzID = selekt.ausgangsLOPlatzID;
			ausgangslager.lagerplatz = LagerManager.GetLagerPlatz(ausgangslager.lagerplatzID).Bezeichnung;
			tbAusgangsLagerort.Text = ausgangslager.lagerort;
			tbAusgangsLagerbereich.Text = ausgangslager.lagerbereich;
			tbAusgangsLagerplatz.Text = ausgangslager.lagerplatz;
			ausgangslager.menge = selekt.menge;
			tbLagermenge.Value = selekt.menge;
			ziellager.lagerortID = selekt.ziellagerOrtID;
			lager = new Lager(ziellager.lagerortID);
			ziellager.lagerbereichID = selekt.zielLOBereichID;
			ucZielLager.LagerBereich = new LagerBereich(lager, ziellager.lagerbereichID);
			selektion = lv;
			// The target bin is set after the target area because selection only works on bins
			// that are present in the list.
			SetLagerplatz(selekt.zielLOPlatzID);
			ziellager.menge = selekt.umlagerungsmenge;
			tbUmlagerungsmenge.Value = selekt.umlagerungsmenge;
			ActiveControl = ucArtikelPicker;
		}

		/// <summary>
		/// Clears the source fields, both quantities and menge, and resets the stored selection if
		/// there is one. With Ziellagerneusetzen it also clears the target picker, the bin list and
		/// ziellager. It is called with false when the source dialog returns no valid store and
		/// with true when the article is cleared.
		/// </summary>
		private void LeereMaskenLaden(bool Ziellagerneusetzen)
		{
			tbAusgangsLagerort.Text = "";
			tbAusgangsLagerbereich.Text = "";
			tbAusgangsLagerplatz.Text = "";
			tbLagermenge.Value = decimal.Zero;
			tbUmlagerungsmenge.Value = decimal.Zero;
			if (Ziellagerneusetzen)
			{
				ucZielLager.DatensatzID = 0;
				cobZielLagerplatz.Items.Clear();
				cobZielLagerplatz.ResetText();
				ziellager.Reset();
			}
			ausgangslager.Reset();
			menge = 0m;
			if (lagerbuchungselektion != null)
			{
				lagerbuchungselektion.Reset();
			}
		}

		/// <summary>
		/// Scans the combo box items for the given ID and selects the first match; with no match,
		/// the current selection stays unchanged.
		/// </summary>
		private void SetLagerplatz(int platzID)
		{
			if (cobZielLagerplatz.Items != null)
			{
				foreach (LagerPlatz item in cobZielLagerplatz.Items)
				{
					if (item.ID == platzID)
					{
						cobZielLagerplatz.SelectedItem = item;
						break;
					}
				}
			}
		}

		/// <summary>
		/// The checks stop at the first failure and show a message. In order: a target area is
		/// chosen, the target is not blocked, the quantity is not zero, both source and target are
		/// given, and the source bin differs from the target bin. On success it fills ziellager and
		/// menge.
		/// </summary>
		private bool ValidateLager()
		{
			if (ucZielLager.LagerBereich == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Sie müssen ein Lager auswählen."));
				return false;
			}
			// The blocked check applies only when the target area is an auxiliary store
			// (Hilfslager).
			if (ucZielLager != null && ucZielLager.LagerBereich != null && (ucZielLager.LagerBereich.BereichSperre || ucZielLager.Lagerplatz.LagerSperre) && ucZielLager.LagerBereich.LagerTyp == LagerTyp.Hilfslager)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden."));
				return false;
			}
			if (tbUmlagerungsmenge.Value == decimal.Zero)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Umlagerungsmenge darf nicht 0 betragen."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			if (ausgangslager.lagerbereichID == 0 || ucZielLager.LagerBereich == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es muss ein Ausgangslager und ein Ziellager angegeben werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			// For the identity test, the target bin is the combo box selection if there is one,
			// otherwise the picker's bin. Example: source bin 12 with bin 12 selected stops here.
			LagerPlatz lagerPlatz = ((cobZielLagerplatz.SelectedItem == null) ? ucZielLager.Lagerplatz : ((LagerPlatz)cobZielLagerplatz.SelectedItem));
			if (ausgangslager.lagerplatzID == lagerPlatz.ID)
			{
				MessageBox.Show(this, Sprachtools.Translate("Ausgangslager und Ziellager sind identisch."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			variante = ucArtikelPicker.Artikel;
			// If the base article uses bin management and a bin is picked, that bin is used unless
			// it is reserved for another article. In every other case the area's default bin
			// becomes the target.
			if (variante.BasisArtikel.LagerplatzFührung && cobZielLagerplatz.SelectedItem != null)
			{
				LagerPlatz lagerPlatz2 = (LagerPlatz)cobZielLagerplatz.SelectedItem;
				if (lagerPlatz2.Artikel != null && lagerPlatz2.Artikel.ID != variante.ID)
				{
					MessageBox.Show(this, Sprachtools.Translate("Dieser Lagerplatz ist bereits für einen anderen Artikel reserviert."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				ziellager.lagerplatzID = lagerPlatz2.ID;
				ziellager.lagerplatz = lagerPlatz2.Bezeichnung;
			}
			else
			{
				LagerPlatz defaultLagerPlatz = ucZielLager.LagerBereich.DefaultLagerPlatz;
				ziellager.lagerplatzID = defaultLagerPlatz.ID;
				ziellager.lagerplatz = defaultLagerPlatz.Bezeichnung;
			}
			ziellager.lagerbereich = ucZielLager.LagerBereich.Bezeichnung;
			ziellager.lagerbereichID = ucZielLager.LagerBereich.ID;
			ziellager.lagerort = ucZielLager.LagerBereich.Lager.Bezeichnung;
			ziellager.lagerortID = ucZielLager.LagerBereich.Lager.ID;
			// The quantity is capped at the stock amount. For example, stock 5 and a transfer of 8
			// gives menge 5.
			if (tbUmlagerungsmenge.Value > tbLagermenge.Value)
			{
				tbUmlagerungsmenge.Value = tbLagermenge.Value;
			}
			menge = tbUmlagerungsmenge.Value;
			return true;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// OK and Cancel have CausesValidation false, so control validation for OK happens here
			// through ValidateAllControls before ValidateLager. Setting e.Cancel keeps the dialog
			// open.
			if (base.DialogResult == DialogResult.OK && (!ZephirDialogHelper.ValidateAllControls(this) || !ValidateLager()))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Opens the source selection dialog for the chosen article. The dialog is shown only if it
		/// reports stock (lagervorhanden).
		/// </summary>
		private void buAusgangslagerWählen_Click(object sender, EventArgs e)
		{
			if (ucArtikelPicker.Artikel != null)
			{
				using (LagerAuswahlFormular lagerAuswahlFormular = new LagerAuswahlFormular(user, ucArtikelPicker.Artikel, selektion))
				{
					if (lagerAuswahlFormular.lagervorhanden && lagerAuswahlFormular.ShowDialog(this) == DialogResult.OK)
					{
						// An invalid store ID from the dialog clears the source data but keeps the
						// target.
						if (!DatensatzToolkit.IsValidID(lagerAuswahlFormular.AktLagervariante.lagerortID))
						{
							LeereMaskenLaden(Ziellagerneusetzen: false);
							return;
						}
						new Lager(lagerAuswahlFormular.AktLagervariante.lagerortID);
						LagerPlatz lagerPlatz = LagerManager.GetLagerPlatz(lagerAuswahlFormular.AktLagervariante.lagerplatzID);
						// Blocked bins or areas are refused with a notice, and so are store types
						// other than normal, repair or inventory. In both cases the previous
						// source stays as it was.
						if (lagerPlatz.LagerSperre || lagerPlatz.LagerBereichSperre)
						{
							ZephirEvents.Notification(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
						}
						else if (lagerPlatz.LagerBereich.LagerTyp != LagerTyp.Reparaturlager && lagerPlatz.LagerBereich.LagerTyp != LagerTyp.Inventurlager && lagerPlatz.LagerBereich.LagerTyp != LagerTyp.Normal)
						{
							ZephirEvents.Notification(lagerPlatz.LagerBereich.LagerTyp.Bezeichnung + Sprachtools.Translate(" dürfen für diese Lagerbuchung nicht ausgewählt werden."));
						}
						else
						{
							ausgangslager = lagerAuswahlFormular.AktLagervariante;
							tbAusgangsLagerort.Text = ausgangslager.lagerort;
							tbAusgangsLagerbereich.Text = ausgangslager.lagerbereich;
							tbAusgangsLagerplatz.Text = ausgangslager.lagerplatz;
							// Stock and transfer quantity both start at the full amount on the
							// source.
							tbLagermenge.Value = ausgangslager.menge;
							tbUmlagerungsmenge.Value = ausgangslager.menge;
							// For serial-tracked articles, the quantity comes from the single
							// objects on the source bin, and the field becomes read-only. Each
							// object is appended to the selection and its quantity is added.
							// Objects listed for an earlier source are cleared first.
							if (ucArtikelPicker.Artikel != null && ausgangslager.lagerbereichID != 0 && ucArtikelPicker.Artikel.NummernverwaltungInLager)
							{
								tbUmlagerungsmenge.ReadOnly = true;
								LagerPlatz lagerPlatz2 = LagerManager.GetLagerPlatz(ausgangslager.lagerplatzID);
								lagerbuchungselektion.leoobjektliste.Clear();
								lagerbuchungselektion.umlagerungsmenge = 0m;
								foreach (LagerEinzelobjekt lagerEinzelObjekt in ucArtikelPicker.Artikel.LagerEinzelObjekte)
								{
									if (lagerEinzelObjekt.LagerplatzID == lagerPlatz2.ID)
									{
										ZuordnungLagerbuchungLeo zuordnungLagerbuchungLeo = new ZuordnungLagerbuchungLeo(User.Current);
										zuordnungLagerbuchungLeo.SelektionsID = lagerbuchungselektion.ZuordnungLagerbuchungselektionID;
										zuordnungLagerbuchungLeo.LeoID = lagerEinzelObjekt.ID;
										zuordnungLagerbuchungLeo.Umlagerungsmenge = lagerEinzelObjekt.Menge;
										lagerbuchungselektion.leoobjektliste.Add(zuordnungLagerbuchungLeo);
										lagerbuchungselektion.umlagerungsmenge += lagerEinzelObjekt.Menge;
									}
								}
								tbUmlagerungsmenge.Value = lagerbuchungselektion.umlagerungsmenge;
							}
							else
							{
								tbUmlagerungsmenge.ReadOnly = false;
							}
						}
					}
				}
			}
			else
			{
				MessageBox.Show(this, Sprachtools.Translate("Es muss zuerst ein Artikel gewählt werden"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// For a serial-tracked article with a source chosen, clicking the field opens the object
		/// transfer dialog and, on OK, takes over its selection and quantity. The field is then
		/// read-only again, so serial quantities change only through that dialog. A serial-tracked
		/// article without a source also leaves the field read-only; otherwise it stays editable.
		/// </summary>
		private void tbUmlagerungsmenge_Click(object sender, EventArgs e)
		{
			tbUmlagerungsmenge.ReadOnly = false;
			if (ucArtikelPicker.Artikel != null && ausgangslager.lagerbereichID != 0 && ucArtikelPicker.Artikel.NummernverwaltungInLager)
			{
				LagerPlatz lp = LagerManager.GetLagerPlatz(ausgangslager.lagerplatzID);
				using (ObjektÜberführungsDialog objektÜberführungsDialog = new ObjektÜberführungsDialog(ucArtikelPicker.Artikel, lp, lagerbuchungselektion))
				{
					if (objektÜberführungsDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
					{
						lagerbuchungselektion = objektÜberführungsDialog.selektion;
						tbUmlagerungsmenge.Value = lagerbuchungselektion.umlagerungsmenge;
					}
				}
				tbUmlagerungsmenge.ReadOnly = true;
			}
			else if (ucArtikelPicker.Artikel != null && ucArtikelPicker.Artikel.NummernverwaltungInLager)
			{
				tbUmlagerungsmenge.ReadOnly = true;
			}
		}

		/// <summary>
		/// Warns about a quantity above stock and caps it at the stock amount, instead of
		/// cancelling validation.
		/// </summary>
		private void tbUmlagerungsmenge_Validating(object sender, CancelEventArgs e)
		{
			if (tbUmlagerungsmenge.Value > tbLagermenge.Value)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Umlagerungsmenge ist größer als die Lagermenge."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				tbUmlagerungsmenge.Value = tbLagermenge.Value;
			}
		}

		/// <summary>
		/// Rebuilds the target bin list whenever the target area changes. A blocked store or area
		/// is removed from the picker and an exception is thrown, so the list is not rebuilt.
		/// </summary>
		private void ucZielLager_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucZielLager.LagerBereich != null && (ucZielLager.LagerBereich.Lager.Lagersperre || ucZielLager.LagerBereich.BereichSperre))
			{
				ucZielLager.LagerBereich = null;
				throw new InvalidOperationException(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
			}
			cobZielLagerplatz.SelectedItem = null;
			cobZielLagerplatz.Items.Clear();
			// The combo box stays protected unless at least one non-default bin is added.
			cobZielLagerplatz.Protected = true;
			if (ucZielLager.LagerBereich != null)
			{
				Artikel artikel = ucArtikelPicker.Artikel;
				// Bins are listed when no article is chosen yet or when the article uses bin
				// management. Default bins are never listed; with nothing selected, ValidateLager
				// uses the area's default bin.
				if (artikel == null || artikel.BasisArtikel.LagerplatzFührung)
				{
					foreach (LagerPlatz lagerplatz in ucZielLager.LagerBereich.Lagerplätze)
					{
						if (!lagerplatz.IsDefault)
						{
							cobZielLagerplatz.Items.Add(lagerplatz);
							cobZielLagerplatz.Protected = false;
						}
					}
					if (!ucZielLager.Lagerplatz.IsDefault)
					{
						cobZielLagerplatz.SelectedItem = ucZielLager.Lagerplatz;
					}
				}
			}
		}

		private void ucArtikelPicker_AuswahlGeändert(object sender, EventArgs e)
		{
			// Clearing the article resets the whole form, including the target.
			if (ucArtikelPicker.Artikel == null)
			{
				LeereMaskenLaden(Ziellagerneusetzen: true);
			}
			if (ucArtikelPicker.Artikel != null)
			{
				// For an article without bin management, the target bin list is emptied. For one
				// with it, an empty list is refilled by running the target area handler again.
				if (!ucArtikelPicker.Artikel.BasisArtikel.LagerplatzFührung)
				{
					cobZielLagerplatz.Items.Clear();
					cobZielLagerplatz.Protected = true;
					cobZielLagerplatz.ResetText();
				}
				else if (cobZielLagerplatz.Items.Count == 0)
				{
					ucZielLager_AuswahlGeändert(null, new EventArgs());
				}
			}
			if (ucArtikelPicker.Artikel != null)
			{
				variante = ucArtikelPicker.Artikel;
			}
		}

		private void ucArtikelPicker_Validating(object sender, CancelEventArgs e)
		{
			// Keeps focus on the picker while no valid article is entered.
			if (ucArtikelPicker.Artikel == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen gültigen Artikel ein."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
			}
		}

		private void LagerbuchungSelektionFormular_Load(object sender, EventArgs e)
		{
			// Both quantity fields take the configured quantity format, which replaces the
			// designer's n4.
			string mengenangabenFormat = ZephirEinrichtung.GetEinrichtung().MengenangabenFormat;
			tbUmlagerungsmenge.Format = mengenangabenFormat;
			tbLagermenge.Format = mengenangabenFormat;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys KeyData)
		{
			// The save and save-and-close keys press OK, and Escape presses Cancel; focus moves to
			// the button before the click.
			if (KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Speichern) || KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SpeichernSchliessen))
			{
				buOK.Focus();
				buOK.PerformClick();
				return true;
			}
			if (KeyData == Keys.Escape)
			{
				buAbbrechen.Focus();
				buAbbrechen.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, KeyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. OK and Cancel set DialogResult directly and skip validation, and the
		/// source text boxes and the stock quantity are read-only. The event handlers above are
		/// wired here.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			buAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
			buAusgangslagerWählen = new System.Windows.Forms.Button();
			tbAusgangsLagerort = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbAusgangsLagerbereich = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbAusgangsLagerplatz = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			cobZielLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbLagermenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			tbUmlagerungsmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			ucArtikelPicker = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			ucZielLager = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
			groupBox1.SuspendLayout();
			base.SuspendLayout();
			label1.Location = new System.Drawing.Point(12, 24);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(43, 21);
			label1.TabIndex = 26;
			label1.Text = "Artikel";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label2.Location = new System.Drawing.Point(12, 71);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(100, 20);
			label2.TabIndex = 27;
			label2.Text = "Ausgangslager";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label3.Location = new System.Drawing.Point(12, 245);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(126, 21);
			label3.TabIndex = 28;
			label3.Text = "Ziellager";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			buOK.CausesValidation = false;
			buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buOK.Location = new System.Drawing.Point(194, 361);
			buOK.Name = "buOK";
			buOK.Size = new System.Drawing.Size(88, 23);
			buOK.TabIndex = 5;
			buOK.Text = "OK";
			buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			buAbbrechen.CausesValidation = false;
			buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buAbbrechen.Location = new System.Drawing.Point(304, 361);
			buAbbrechen.Name = "buAbbrechen";
			buAbbrechen.Size = new System.Drawing.Size(88, 23);
			buAbbrechen.TabIndex = 6;
			buAbbrechen.Text = "Abbrechen";
			buAusgangslagerWählen.Location = new System.Drawing.Point(144, 70);
			buAusgangslagerWählen.Name = "buAusgangslagerWählen";
			buAusgangslagerWählen.Size = new System.Drawing.Size(88, 23);
			buAusgangslagerWählen.TabIndex = 2;
			buAusgangslagerWählen.Text = "Wählen";
			buAusgangslagerWählen.Click += new System.EventHandler(buAusgangslagerWählen_Click);
			tbAusgangsLagerort.BackColor = System.Drawing.Color.Beige;
			tbAusgangsLagerort.ForeColor = System.Drawing.SystemColors.ControlText;
			tbAusgangsLagerort.Location = new System.Drawing.Point(144, 112);
			tbAusgangsLagerort.MaxLength = 32767;
			tbAusgangsLagerort.Name = "tbAusgangsLagerort";
			tbAusgangsLagerort.Protected = true;
			tbAusgangsLagerort.ReadOnly = true;
			tbAusgangsLagerort.Size = new System.Drawing.Size(255, 21);
			tbAusgangsLagerort.TabIndex = 32;
			tbAusgangsLagerort.TabStop = false;
			tbAusgangsLagerbereich.BackColor = System.Drawing.Color.Beige;
			tbAusgangsLagerbereich.ForeColor = System.Drawing.SystemColors.ControlText;
			tbAusgangsLagerbereich.Location = new System.Drawing.Point(144, 136);
			tbAusgangsLagerbereich.MaxLength = 32767;
			tbAusgangsLagerbereich.Name = "tbAusgangsLagerbereich";
			tbAusgangsLagerbereich.Protected = true;
			tbAusgangsLagerbereich.ReadOnly = true;
			tbAusgangsLagerbereich.Size = new System.Drawing.Size(255, 21);
			tbAusgangsLagerbereich.TabIndex = 33;
			tbAusgangsLagerbereich.TabStop = false;
			tbAusgangsLagerplatz.BackColor = System.Drawing.Color.Beige;
			tbAusgangsLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
			tbAusgangsLagerplatz.Location = new System.Drawing.Point(144, 160);
			tbAusgangsLagerplatz.MaxLength = 32767;
			tbAusgangsLagerplatz.Name = "tbAusgangsLagerplatz";
			tbAusgangsLagerplatz.Protected = true;
			tbAusgangsLagerplatz.ReadOnly = true;
			tbAusgangsLagerplatz.Size = new System.Drawing.Size(255, 21);
			tbAusgangsLagerplatz.TabIndex = 34;
			tbAusgangsLagerplatz.TabStop = false;
			cobZielLagerplatz.Location = new System.Drawing.Point(144, 272);
			cobZielLagerplatz.Name = "cobZielLagerplatz";
			cobZielLagerplatz.SelectedID = 0;
			cobZielLagerplatz.Size = new System.Drawing.Size(255, 23);
			cobZielLagerplatz.TabIndex = 4;
			label4.Location = new System.Drawing.Point(12, 112);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(112, 20);
			label4.TabIndex = 35;
			label4.Text = "Lager";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label5.Location = new System.Drawing.Point(12, 136);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(120, 20);
			label5.TabIndex = 36;
			label5.Text = "Lagerbereich";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label6.Location = new System.Drawing.Point(12, 160);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(120, 20);
			label6.TabIndex = 37;
			label6.Text = "Lagerplatz";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label7.Location = new System.Drawing.Point(12, 272);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(126, 23);
			label7.TabIndex = 38;
			label7.Text = "Lagerplatz";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label8.Location = new System.Drawing.Point(12, 185);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(100, 21);
			label8.TabIndex = 39;
			label8.Text = "Lagermenge";
			label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label9.Location = new System.Drawing.Point(12, 209);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(126, 21);
			label9.TabIndex = 40;
			label9.Text = "Umlagerungsmenge";
			label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			tbLagermenge.BackColor = System.Drawing.Color.Beige;
			tbLagermenge.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			tbLagermenge.ForeColor = System.Drawing.SystemColors.ControlText;
			tbLagermenge.Format = "n4";
			tbLagermenge.Location = new System.Drawing.Point(144, 185);
			tbLagermenge.MaxValue = new decimal(new int[4] { 1316134902, 2328, 0, 65536 });
			tbLagermenge.MinValue = new decimal(new int[4] { 1316134902, 2328, 0, -2147418112 });
			tbLagermenge.Name = "tbLagermenge";
			tbLagermenge.Protected = true;
			tbLagermenge.ReadOnly = true;
			tbLagermenge.Size = new System.Drawing.Size(255, 21);
			tbLagermenge.TabIndex = 41;
			tbLagermenge.TabStop = false;
			tbLagermenge.Value = new decimal(new int[4] { 0, 0, 0, 262144 });
			tbUmlagerungsmenge.BackColor = System.Drawing.SystemColors.Window;
			tbUmlagerungsmenge.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			tbUmlagerungsmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			tbUmlagerungsmenge.Format = "n4";
			tbUmlagerungsmenge.Location = new System.Drawing.Point(144, 209);
			tbUmlagerungsmenge.MaxValue = new decimal(new int[4] { 1316134902, 2328, 0, 65536 });
			tbUmlagerungsmenge.MinValue = new decimal(new int[4] { 1316134902, 2328, 0, -2147418112 });
			tbUmlagerungsmenge.Name = "tbUmlagerungsmenge";
			tbUmlagerungsmenge.Size = new System.Drawing.Size(255, 21);
			tbUmlagerungsmenge.TabIndex = 42;
			tbUmlagerungsmenge.Value = new decimal(new int[4] { 0, 0, 0, 262144 });
			tbUmlagerungsmenge.Click += new System.EventHandler(tbUmlagerungsmenge_Click);
			tbUmlagerungsmenge.Validating += new System.ComponentModel.CancelEventHandler(tbUmlagerungsmenge_Validating);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(label8);
			groupBox1.Controls.Add(label9);
			groupBox1.Controls.Add(tbLagermenge);
			groupBox1.Controls.Add(tbUmlagerungsmenge);
			groupBox1.Controls.Add(ucArtikelPicker);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(buAusgangslagerWählen);
			groupBox1.Controls.Add(tbAusgangsLagerort);
			groupBox1.Controls.Add(tbAusgangsLagerbereich);
			groupBox1.Controls.Add(tbAusgangsLagerplatz);
			groupBox1.Controls.Add(ucZielLager);
			groupBox1.Controls.Add(cobZielLagerplatz);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(label1);
			groupBox1.Location = new System.Drawing.Point(4, 4);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(407, 348);
			groupBox1.TabIndex = 43;
			groupBox1.TabStop = false;
			ucArtikelPicker.AllowEmpty = false;
			ucArtikelPicker.Artikel = null;
			ucArtikelPicker.ArtikelNummer = "";
			ucArtikelPicker.ArtikelValidieren = true;
			ucArtikelPicker.Location = new System.Drawing.Point(144, 24);
			ucArtikelPicker.Name = "ucArtikelPicker";
			ucArtikelPicker.Size = new System.Drawing.Size(255, 21);
			ucArtikelPicker.Suchmodus = false;
			ucArtikelPicker.TabIndex = 1;
			ucArtikelPicker.AuswahlGeändert += new System.EventHandler(ucArtikelPicker_AuswahlGeändert);
			ucArtikelPicker.Validating += new System.ComponentModel.CancelEventHandler(ucArtikelPicker_Validating);
			ucZielLager.LagerAuswahlAusInventur = false;
			ucZielLager.Location = new System.Drawing.Point(144, 245);
			ucZielLager.Name = "ucZielLager";
			ucZielLager.Size = new System.Drawing.Size(255, 21);
			ucZielLager.TabIndex = 3;
			ucZielLager.AuswahlGeändert += new System.EventHandler(ucZielLager_AuswahlGeändert);
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(415, 393);
			base.Controls.Add(groupBox1);
			base.Controls.Add(buOK);
			base.Controls.Add(buAbbrechen);
			base.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "LagerbuchungSelektionFormular";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.Text = "Lagerbuchung Auswahl";
			base.Load += new System.EventHandler(LagerbuchungSelektionFormular_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
