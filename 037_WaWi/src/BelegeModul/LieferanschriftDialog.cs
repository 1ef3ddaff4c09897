/*
 * Edits one delivery address of a document in a modal dialog. The constructor sets up the controls
 * by document type, then MaskenLaden copies the object's fields into them with isLoading set, so
 * change handlers ignore that filling. Address edits go to a copy, and only OnClosing with OK
 * validates the form and writes everything back. Picking a partner or contact person overwrites
 * the text fields and the address copy. A hand-edited delivery date can, once confirmed, be pushed
 * into the document's positions.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using DatabaseLibrary.Base;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Globalization;
using Fenvito;
using WindowsControlLibrary.SpecialControls;
using GeschäftspartnerModul;
using Logistik.Lieferbedingungen;
using WaWi.Belege.Allgemein;
using WaWi.Geschäftspartner;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Derives from ZephirDialog, which supplies the OK/cancel DialogResult that OnClosing checks.
	/// </summary>
	public class LieferanschriftDialog : ZephirDialog
	{
		/// <summary>
		/// The object being edited. Apart from the date pushed to positions, it changes only when
		/// the dialog closes with OK.
		/// </summary>
		private Lieferanschrift lieferAnschrift;
		// The address shown and edited in the dialog: a copy, written back into lieferAnschrift only on OK.
		private Anschrift anschrift;
		/// <summary>
		/// Captured from User.Current once and handed to every picker and to the Versandinfo
		/// lookup.
		/// </summary>
		private User user;
		/// <summary>
		/// True only while MaskenLaden runs, so events raised while the controls are filled neither
		/// overwrite fields nor mark the date as changed.
		/// </summary>
		private bool isLoading;
		/// <summary>
		/// Set by dateLieferfrist_ContentChanged and consumed and reset by
		/// dateLieferfrist_Validating, so each hand edit asks about the positions once.
		/// </summary>
		private bool fälligkeitsdatumGeändert;

		#region Windows-Code
		private ZephirLabel label45;
		private ZephirLabel label25;
		private ZephirLabel label34;
		private AnschriftsFeld ucLieferanschrift;
		private Logistik.Transportdienste.TransportdienstPicker ucTransportdienst;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirComboBox cobTransportart;
		private ZephirDatePicker dateLieferfrist;
		private ZephirTextBox tbPaketnummer;
		private LieferbedingungsPicker ucLieferbedingungen;
		private EditableComboBox cobVersandInfo;
		private ZephirLabel label4;
		private ZephirCheckBox cbStandardAnschrift;
		private ZephirLabel label5;
		private GeschäftspartnerPicker ucKunde;
		private ZephirLabel laGeschäftspartner;
		private ZephirLabel label3;
		private ZephirTextBox tbTelefon;
		private ZephirTextBox tbAnsprechpartner;
		private ZephirTextBox tbBezeichnung1;
		private ZephirTextBox tbBezeichnung2;
		private ZephirLabel label6;
		private ZephirLabel label7;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private ZephirTextBox tbMandant;
		private ZephirLabel laTransportversicherung;
		private EditableComboBox cobTransportversicherung;
		private ZephirLabel zephirLabel1;
		private ZephirTextBox tbBezeichnung3;
		private ZephirTextBox tbVDAas;
		private ZephirTextBox tbVDAwk;
		private ZephirLabel zephirLabel3;
		private ZephirLabel zephirLabel2;
		private System.Windows.Forms.Panel panVDA;
		private ZephirLabel zephirLabel4;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		/// Opens the dialog on the given address. isDefault only matters for purchase documents,
		/// where it locks the recipient to the company's own data.
		/// </summary>
		/// <summary>
		/// The newer callers also pass whether the document is an LBS with more than one delivery
		/// address; no copy of the dialog says what it changes, so the dialog opens as with two arguments.
		/// </summary>
		public LieferanschriftDialog(Lieferanschrift lieferAnschrift, bool isDefault, bool mehrereLBSAnschriften)
			: this(lieferAnschrift, isDefault)
		{
		}

		public LieferanschriftDialog(Lieferanschrift lieferAnschrift, bool isDefault)
		{
			InitializeComponent();
			// The "set as default" box is shown only for main document types. For the rest its
			// unchanged state is still written back on OK.
			cbStandardAnschrift.Visible = BelegTypen.IsHauptbeleg(lieferAnschrift.Beleg.BelegTyp);
			this.lieferAnschrift = lieferAnschrift;
			this.user = User.Current;
			ucLieferanschrift.User = user;
			ucLieferbedingungen.User = user;
			ucTransportdienst.User = user;
			// The transport-type combo is protected and has no tab stop, so the transport service
			// picker drives it.
			ucTransportdienst.ComboBox = cobTransportart;
			ucKunde.User = this.user;
			// For shipping cartons the dialog edits the sender, not the recipient, so the title
			// and label change.
			if (lieferAnschrift.Beleg.BelegTyp == BelegTyp.Versandkarton || lieferAnschrift.Beleg.BelegTyp == BelegTyp.eVersandkarton)
			{
				this.Text = "Absenderanschrift";
				laGeschäftspartner.Text = "Absender";
			}
			// E-mail documents restrict the picker to suppliers; every other type uses
			// GeschäftspartnerTyp.Kein.
			if (lieferAnschrift.Beleg.BelegTyp == BelegTyp.EMail || lieferAnschrift.Beleg.BelegTyp == BelegTyp.eMail)
				ucKunde.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
			else
				ucKunde.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kein;

			// groupBox1 is anchored top and bottom, so 30 pixels less height shrinks it from 215
			// to 185. That leaves no room for the VDA panel at y 184, which is why the panel is
			// hidden.
			if (BelegTypen.IsEinkaufbeleg(lieferAnschrift.Beleg.BelegTyp))
			{
				// die Einkaufsbelege müssen nicht zwingend einen Kunden angeben -> Abmessungen kleiner
				this.ClientSize = new Size(608, 485);
				panVDA.Visible = false;
			}

			// The company's own address cannot be swapped for a partner's. The picker is replaced
			// by the fixed "Mandant" box, may stay empty, and the address block is locked.
			if ((isDefault && BelegTypen.IsEinkaufbeleg(lieferAnschrift.Beleg.BelegTyp)) || lieferAnschrift.Anschrift.ID == User.Current.Mandant.AnschriftID)
			{
				// Kunde ohne Nummer nicht änderbar
				ucKunde.Visible = false;
				tbMandant.Visible = true;
				ucKunde.AllowEmpty = true;
				ucLieferanschrift.Protected = true;
			}
			else
			{
				ucKunde.Visible = true;
				// An empty partner passes validation only for e-mail documents.
				ucKunde.AllowEmpty = (lieferAnschrift.Beleg.BelegTyp == BelegTyp.EMail || lieferAnschrift.Beleg.BelegTyp == BelegTyp.eMail);
			}

			cobVersandInfo.SetContent("Versandinfo", user.Datenbankverbindung, "VersandInfo", "VersandInfoID", "aBez");
			cobTransportversicherung.SetContent("Transportversicherung", User.Current.Datenbankverbindung, "Transportversicherung", "TransportversicherungID", "aTransportversicherung");

			// Preselects the document's partner by number in the picker.
			if(lieferAnschrift.Beleg.Geschäftspartner != null)
				ucKunde.KundenVorauswahl = lieferAnschrift.Beleg.Geschäftspartner.Nummer.ToString();

			// Runs after all pickers have their user and mode, so the values load into fully
			// configured controls.
			MaskenLaden();

			this.ActiveControl = tbBezeichnung1;
		}

		private void MaskenLaden()
		{
			isLoading = true;

			tbBezeichnung1.Text = lieferAnschrift.Bezeichnung;
			tbBezeichnung2.Text = lieferAnschrift.Bezeichnung2;
			tbBezeichnung3.Text = lieferAnschrift.Bezeichnung3;
			tbAnsprechpartner.Text = lieferAnschrift.AnsprechpartnerName;
			tbVDAas.Text = lieferAnschrift.VDAas;
			tbVDAwk.Text = lieferAnschrift.VDAwk;
			// The block edits a new Anschrift built from the stored one. The stored address is
			// untouched until OnClosing copies the edits back.
			ucLieferanschrift.Anschrift = anschrift = new Anschrift(lieferAnschrift.Anschrift);
			ucKunde.Geschäftspartner = lieferAnschrift.Geschäftspartner;
			ucTransportdienst.Transportart = lieferAnschrift.Transportart;
			// With no transport type, the combo keeps its empty text.
			if (lieferAnschrift.Transportart != null)
				cobTransportart.Text = lieferAnschrift.Transportart.Bezeichnung;
			dateLieferfrist.ZephirValue = lieferAnschrift.Lieferfrist;
			cobVersandInfo.Text = lieferAnschrift.VersandInfo;
			tbPaketnummer.Text = lieferAnschrift.PaketNummer;
			ucLieferbedingungen.Lieferbedingung = lieferAnschrift.Lieferbedingung;
			cbStandardAnschrift.Checked = lieferAnschrift.IsDefault;
			tbTelefon.Text = lieferAnschrift.Telefon;
			cobTransportversicherung.Text = lieferAnschrift.Transportversicherung;

			isLoading = false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			if (DialogResult == DialogResult.OK)
			{
				// A failed validation sets Cancel, which keeps the dialog open with nothing
				// written back.
				if (!ZephirDialogHelper.ValidateAllControls(this))
				{
					e.Cancel = true;
					return;
				}

				// All later assignments run after SetGeschäftspartner, so the values shown in the
				// dialog are what remain in these fields.
				lieferAnschrift.SetGeschäftspartner(ucKunde.Geschäftspartner, true);
				lieferAnschrift.Ansprechpartner = ucKunde.Ansprechpartner;
				lieferAnschrift.AnsprechpartnerName = tbAnsprechpartner.Text;
				lieferAnschrift.VDAas = tbVDAas.Text;
				lieferAnschrift.VDAwk = tbVDAwk.Text;
				lieferAnschrift.Bezeichnung = tbBezeichnung1.Text;
				lieferAnschrift.Bezeichnung2 = tbBezeichnung2.Text;
				lieferAnschrift.Bezeichnung3 = tbBezeichnung3.Text;
				lieferAnschrift.Transportart = ucTransportdienst.Transportart;
				lieferAnschrift.Lieferfrist = dateLieferfrist.ZephirValue;
				lieferAnschrift.VersandInfo = cobVersandInfo.Text;
				lieferAnschrift.PaketNummer = tbPaketnummer.Text;
				lieferAnschrift.Lieferbedingung = ucLieferbedingungen.Lieferbedingung;
				lieferAnschrift.Transportversicherung = cobTransportversicherung.Text;
				lieferAnschrift.Telefon = tbTelefon.Text;
				lieferAnschrift.IsDefault = cbStandardAnschrift.Checked;
				// Runs before the copy below, which reads the same Anschrift object that this
				// block was given.
				ucLieferanschrift.ValidateAndAcceptChanges();
				// A protected address block took no edits, so the address stays as set above.
				if (!ucLieferanschrift.Protected)
					lieferAnschrift.Anschrift.Übernehmen(anschrift);
			}
		}

		/// <summary>
		/// A contact person takes precedence over the partner's own data. The chosen address is
		/// copied into the dialog's copy of the address, which only OK writes back.
		/// </summary>
		private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
		{
			// Ignores selections made while MaskenLaden fills the controls.
			if (isLoading)
				return;

			// A contact person wins over the partner. Name, phone, three designations and VDA
			// codes come from the contact, while Versandinfo is read from the partner.
			if (ucKunde.Ansprechpartner != null)
			{
				var ap = ucKunde.Ansprechpartner;

				anschrift.Übernehmen(ap.Anschrift);

				tbAnsprechpartner.Text = ap.VollName;
				tbTelefon.Text = Format.Telefonnummer(ap.Vorw, ap.Telefon);
				tbBezeichnung1.Text = ap.FirmBez1;
				tbBezeichnung2.Text = ap.FirmBez2;
                tbBezeichnung3.Text = ap.FirmBez3;
				cobVersandInfo.Text = ucKunde.Geschäftspartner.VersandInfo;
				tbVDAwk.Text = ap.VDAwk;
				tbVDAas.Text = ap.VDAas;
			}
			else if (ucKunde.Geschäftspartner != null)
			{
                var gp = ucKunde.Geschäftspartner;

				anschrift.Übernehmen(ucKunde.Geschäftspartner.Anschrift);

				tbAnsprechpartner.Text = Sprachtools.Translate("");
				tbTelefon.Text = Format.Telefonnummer(gp.TelefonVorw, gp.Telefon);
				tbBezeichnung1.Text = ucKunde.Geschäftspartner.FirmBez1;
				tbBezeichnung2.Text = ucKunde.Geschäftspartner.FirmBez2;
				tbBezeichnung3.Text = "";
			}
			// Reassigned even when neither branch ran, so the block shows the current copy again.
			ucLieferanschrift.Anschrift = anschrift;
		}

		private void dateLieferfrist_ContentChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;

			// Counts a change only while the date control holds focus, so values set by code never
			// lead to the question below.
			if (((Control)sender).ContainsFocus)
				fälligkeitsdatumGeändert = true;
		}

		private void dateLieferfrist_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Validating fires on every focus loss. Without a hand edit since the last check,
			// nothing is asked.
			if(!fälligkeitsdatumGeändert)
				return;

			// Reset before asking, so leaving the field again without a new edit does not repeat
			// the question.
			fälligkeitsdatumGeändert = false;

			// A document without positions has nothing to update, so no question is shown.
			if (lieferAnschrift.Beleg.Positionen.Count > 0)
			{
				string msg = Sprachtools.Translate("{0} wurde geändert. Sollen die {1} der einzelnen Positionen neu generiert werden?", 
					BelegeToolkit.FälligkeitsdatumMitArtikelBez(lieferAnschrift.Beleg.BelegTyp), BelegeToolkit.FälligkeitsdatumPluralBez(lieferAnschrift.Beleg.BelegTyp));
				if (MessageBox.Show(msg, Sprachtools.Translate("{0} aktualisieren?", BelegeToolkit.FälligkeitsdatumPluralBez(lieferAnschrift.Beleg.BelegTyp)), MessageBoxButtons.YesNo) ==
						DialogResult.Yes)
				{
					// die Lieferdaten aller Belegpositionen ändern, die diese Lieferadresse benutzen
					foreach (IArtikelPosition pos in lieferAnschrift.Beleg.ArtikelPositionen)
					{
						// Compares references: only positions holding this very address object get
						// the new date.
						if (pos.Lieferanschrift == lieferAnschrift)
						{
							pos.FälligkeitsDatum = dateLieferfrist.ZephirValue;
							// Each position is saved at once. The save does not wait for the
							// dialog to close with OK.
							pos.Save();
						}
					}

					// Marks the document as changed after the saves.
					lieferAnschrift.Beleg.SetModified();
				}
			}
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer-owned components are released only on an explicit dispose.
			if (disposing )
			{
				if (components != null )
				{
					components.Dispose();
				}
			}
			// Always called, so the base dialog frees its own resources as well.
			base.Dispose(disposing);
		}


		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPaketnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLieferanschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.ucTransportdienst = new Logistik.Transportdienste.TransportdienstPicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobTransportart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laGeschäftspartner = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateLieferfrist = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucLieferbedingungen = new Logistik.Lieferbedingungen.LieferbedingungsPicker();
			this.cobVersandInfo = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbStandardAnschrift = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbAnsprechpartner = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTelefon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBezeichnung2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panVDA = new System.Windows.Forms.Panel();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVDAwk = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVDAas = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung3 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbMandant = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucKunde = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.laTransportversicherung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobTransportversicherung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.groupBox1.SuspendLayout();
			this.panVDA.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(368, 152);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(62, 21);
			this.label45.TabIndex = 212;
			this.label45.Text = "Paket-Nr.";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPaketnummer
			// 
			this.tbPaketnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbPaketnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPaketnummer.Location = new System.Drawing.Point(448, 152);
			this.tbPaketnummer.Name = "tbPaketnummer";
			this.tbPaketnummer.Size = new System.Drawing.Size(152, 21);
			this.tbPaketnummer.TabIndex = 3;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(184, 24);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(78, 21);
			this.label25.TabIndex = 208;
			this.label25.Text = "Liefertermin";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 184);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(66, 21);
			this.label34.TabIndex = 203;
			this.label34.Text = "Lieferbed.";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLieferanschrift
			// 
			this.ucLieferanschrift.Location = new System.Drawing.Point(8, 24);
			this.ucLieferanschrift.Name = "ucLieferanschrift";
			this.ucLieferanschrift.Size = new System.Drawing.Size(592, 95);
			this.ucLieferanschrift.TabIndex = 0;
			// 
			// ucTransportdienst
			// 
			this.ucTransportdienst.ComboBox = null;
			this.ucTransportdienst.Location = new System.Drawing.Point(96, 120);
			this.ucTransportdienst.Name = "ucTransportdienst";
			this.ucTransportdienst.Size = new System.Drawing.Size(256, 22);
			this.ucTransportdienst.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 212;
			this.label1.Text = "Transp.-dienst";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(368, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 21);
			this.label2.TabIndex = 205;
			this.label2.Text = "Transportart";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTransportart
			// 
			this.cobTransportart.BackColor = System.Drawing.Color.Beige;
			this.cobTransportart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobTransportart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobTransportart.Location = new System.Drawing.Point(448, 120);
			this.cobTransportart.Name = "cobTransportart";
			this.cobTransportart.Protected = true;
			this.cobTransportart.Size = new System.Drawing.Size(152, 23);
			this.cobTransportart.TabIndex = 2;
			this.cobTransportart.TabStop = false;
			// 
			// laGeschäftspartner
			// 
			this.laGeschäftspartner.Location = new System.Drawing.Point(8, 24);
			this.laGeschäftspartner.Name = "laGeschäftspartner";
			this.laGeschäftspartner.Size = new System.Drawing.Size(70, 21);
			this.laGeschäftspartner.TabIndex = 14;
			this.laGeschäftspartner.Text = "Empfänger";
			this.laGeschäftspartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLieferfrist
			// 
			this.dateLieferfrist.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLieferfrist.Location = new System.Drawing.Point(264, 24);
			this.dateLieferfrist.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLieferfrist.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLieferfrist.Name = "dateLieferfrist";
			this.dateLieferfrist.Size = new System.Drawing.Size(88, 21);
			this.dateLieferfrist.TabIndex = 1;
			this.dateLieferfrist.ContentChanged += new EventHandler(dateLieferfrist_ContentChanged);
			this.dateLieferfrist.Validating += new System.ComponentModel.CancelEventHandler(this.dateLieferfrist_Validating);
			// 
			// ucLieferbedingungen
			// 
			this.ucLieferbedingungen.Lieferbedingung = null;
			this.ucLieferbedingungen.Location = new System.Drawing.Point(96, 184);
			this.ucLieferbedingungen.Name = "ucLieferbedingungen";
			this.ucLieferbedingungen.Size = new System.Drawing.Size(504, 21);
			this.ucLieferbedingungen.TabIndex = 5;
			// 
			// cobVersandInfo
			// 
			this.cobVersandInfo.IsReadOnly = false;
			this.cobVersandInfo.Location = new System.Drawing.Point(96, 152);
			this.cobVersandInfo.Name = "cobVersandInfo";
			this.cobVersandInfo.Size = new System.Drawing.Size(256, 23);
			this.cobVersandInfo.Sorted = true;
			this.cobVersandInfo.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 21);
			this.label4.TabIndex = 205;
			this.label4.Text = "Versandinfo";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbStandardAnschrift
			// 
			this.cbStandardAnschrift.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbStandardAnschrift.BackColor = System.Drawing.Color.FromArgb(((byte)(212)), ((byte)(208)), ((byte)(200)));
			this.cbStandardAnschrift.Location = new System.Drawing.Point(16, 487);
			this.cbStandardAnschrift.Name = "cbStandardAnschrift";
			this.cbStandardAnschrift.Size = new System.Drawing.Size(167, 21);
			this.cbStandardAnschrift.TabIndex = 0;
			this.cbStandardAnschrift.Text = "als Standard übernehmen";
			this.cbStandardAnschrift.UseVisualStyleBackColor = false;
			// 
			// tbAnsprechpartner
			// 
			this.tbAnsprechpartner.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnsprechpartner.Location = new System.Drawing.Point(96, 152);
			this.tbAnsprechpartner.Name = "tbAnsprechpartner";
			this.tbAnsprechpartner.Size = new System.Drawing.Size(296, 21);
			this.tbAnsprechpartner.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 152);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(41, 21);
			this.label5.TabIndex = 221;
			this.label5.Text = "Ansp.";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung1
			// 
			this.tbBezeichnung1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung1.Location = new System.Drawing.Point(96, 56);
			this.tbBezeichnung1.Name = "tbBezeichnung1";
			this.tbBezeichnung1.Size = new System.Drawing.Size(504, 21);
			this.tbBezeichnung1.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(408, 152);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 21);
			this.label3.TabIndex = 208;
			this.label3.Text = "Tel.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTelefon
			// 
			this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(452, 152);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Size = new System.Drawing.Size(148, 21);
			this.tbTelefon.TabIndex = 6;
			// 
			// tbBezeichnung2
			// 
			this.tbBezeichnung2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung2.Location = new System.Drawing.Point(96, 88);
			this.tbBezeichnung2.Name = "tbBezeichnung2";
			this.tbBezeichnung2.Size = new System.Drawing.Size(504, 21);
			this.tbBezeichnung2.TabIndex = 3;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 21);
			this.label6.TabIndex = 11;
			this.label6.Text = "Bez. 1";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 21);
			this.label7.TabIndex = 221;
			this.label7.Text = "Bez. 2";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.panVDA);
			this.groupBox1.Controls.Add(this.label25);
			this.groupBox1.Controls.Add(this.dateLieferfrist);
			this.groupBox1.Controls.Add(this.tbAnsprechpartner);
			this.groupBox1.Controls.Add(this.zephirLabel1);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.tbBezeichnung3);
			this.groupBox1.Controls.Add(this.tbBezeichnung1);
			this.groupBox1.Controls.Add(this.tbBezeichnung2);
			this.groupBox1.Controls.Add(this.laGeschäftspartner);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbTelefon);
			this.groupBox1.Controls.Add(this.tbMandant);
			this.groupBox1.Controls.Add(this.ucKunde);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(608, 215);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Allgemein";
			// 
			// panVDA
			// 
			this.panVDA.Controls.Add(this.zephirLabel2);
			this.panVDA.Controls.Add(this.zephirLabel4);
			this.panVDA.Controls.Add(this.tbVDAwk);
			this.panVDA.Controls.Add(this.zephirLabel3);
			this.panVDA.Controls.Add(this.tbVDAas);
			this.panVDA.Location = new System.Drawing.Point(8, 184);
			this.panVDA.Name = "panVDA";
			this.panVDA.Size = new System.Drawing.Size(408, 24);
			this.panVDA.TabIndex = 227;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(0, 0);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(72, 21);
			this.zephirLabel2.TabIndex = 224;
			this.zephirLabel2.Text = "VDA Codes";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel4
			// 
			this.zephirLabel4.Location = new System.Drawing.Point(244, 0);
			this.zephirLabel4.Name = "zephirLabel4";
			this.zephirLabel4.Size = new System.Drawing.Size(80, 21);
			this.zephirLabel4.TabIndex = 226;
			this.zephirLabel4.Text = "Abladestelle";
			this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVDAwk
			// 
			this.tbVDAwk.BackColor = System.Drawing.SystemColors.Window;
			this.tbVDAwk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVDAwk.Location = new System.Drawing.Point(184, 0);
			this.tbVDAwk.MaxLength = 3;
			this.tbVDAwk.Name = "tbVDAwk";
			this.tbVDAwk.Size = new System.Drawing.Size(32, 21);
			this.tbVDAwk.TabIndex = 222;
			// 
			// zephirLabel3
			// 
			this.zephirLabel3.Location = new System.Drawing.Point(88, 0);
			this.zephirLabel3.Name = "zephirLabel3";
			this.zephirLabel3.Size = new System.Drawing.Size(88, 21);
			this.zephirLabel3.TabIndex = 225;
			this.zephirLabel3.Text = "Werk Kunde";
			this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVDAas
			// 
			this.tbVDAas.BackColor = System.Drawing.SystemColors.Window;
			this.tbVDAas.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVDAas.Location = new System.Drawing.Point(332, 0);
			this.tbVDAas.MaxLength = 5;
			this.tbVDAas.Name = "tbVDAas";
			this.tbVDAas.Size = new System.Drawing.Size(52, 21);
			this.tbVDAas.TabIndex = 223;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(8, 120);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(45, 21);
			this.zephirLabel1.TabIndex = 221;
			this.zephirLabel1.Text = "Bez. 3";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung3
			// 
			this.tbBezeichnung3.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung3.Location = new System.Drawing.Point(96, 120);
			this.tbBezeichnung3.Name = "tbBezeichnung3";
			this.tbBezeichnung3.Size = new System.Drawing.Size(504, 21);
			this.tbBezeichnung3.TabIndex = 4;
			// 
			// tbMandant
			// 
			this.tbMandant.BackColor = System.Drawing.Color.Beige;
			this.tbMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandant.Location = new System.Drawing.Point(96, 23);
			this.tbMandant.Name = "tbMandant";
			this.tbMandant.Protected = true;
			this.tbMandant.ReadOnly = true;
			this.tbMandant.Size = new System.Drawing.Size(80, 21);
			this.tbMandant.TabIndex = 1;
			this.tbMandant.TabStop = false;
			this.tbMandant.Text = "Mandant";
			this.tbMandant.Visible = false;
			// 
			// ucKunde
			// 
			this.ucKunde.AllowEmpty = false;
			this.ucKunde.BezeichnungVisible = false;
			this.ucKunde.GeschäftspartnerÄnderbar = true;
			this.ucKunde.Location = new System.Drawing.Point(96, 24);
			this.ucKunde.Name = "ucKunde";
			this.ucKunde.NummerValidieren = true;
			this.ucKunde.Size = new System.Drawing.Size(67, 21);
			this.ucKunde.TabIndex = 0;
			this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.laTransportversicherung);
			this.groupBox2.Controls.Add(this.cobTransportversicherung);
			this.groupBox2.Controls.Add(this.label34);
			this.groupBox2.Controls.Add(this.ucLieferanschrift);
			this.groupBox2.Controls.Add(this.ucLieferbedingungen);
			this.groupBox2.Controls.Add(this.cobVersandInfo);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label45);
			this.groupBox2.Controls.Add(this.tbPaketnummer);
			this.groupBox2.Controls.Add(this.ucTransportdienst);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.cobTransportart);
			this.groupBox2.Location = new System.Drawing.Point(0, 215);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(608, 256);
			this.groupBox2.TabIndex = 225;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Versand";
			// 
			// laTransportversicherung
			// 
			this.laTransportversicherung.Location = new System.Drawing.Point(8, 216);
			this.laTransportversicherung.Name = "laTransportversicherung";
			this.laTransportversicherung.Size = new System.Drawing.Size(82, 37);
			this.laTransportversicherung.TabIndex = 218;
			this.laTransportversicherung.Text = "Transport- versicherung";
			this.laTransportversicherung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobTransportversicherung
			// 
			this.cobTransportversicherung.IsReadOnly = false;
			this.cobTransportversicherung.Location = new System.Drawing.Point(96, 216);
			this.cobTransportversicherung.Name = "cobTransportversicherung";
			this.cobTransportversicherung.Size = new System.Drawing.Size(504, 23);
			this.cobTransportversicherung.Sorted = true;
			this.cobTransportversicherung.TabIndex = 6;
			// 
			// LieferanschriftDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(608, 515);
			this.Controls.Add(this.cbStandardAnschrift);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "LieferanschriftDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lieferanschrift";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.cbStandardAnschrift, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panVDA.ResumeLayout(false);
			this.panVDA.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
