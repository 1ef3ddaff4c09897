/*
 * Drives a form for browsing and editing global article options, with a search panel list on the
 * left and an edit tab on the right showing one option and its values. Picking an entry runs
 * OptionenListView_SelectedIndexChanged. That handler only continues when Speicherabfrage returns
 * true, then loads a new GlobaleOption by ID into globaleOption and fills the controls through
 * MaskenLaden. Neu, Speichern, Löschen and Verwerfen all work on that one shared record, and
 * UpdateButtons sets the toolbar from its Modified and IsNew flags and editiermodus. The inserting
 * flag mutes the selection handler while the form changes the list itself.
 */
using DatabaseLibrary.Base;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
namespace WaWi.Artikel.GlobaleOptionen
{
	public class OptionenFormular2 : ZephirBaseForm2
	{
		private GlobaleOption globaleOption;

		/// <summary>
		/// True only while the form itself inserts or updates a list item, so the selection events
		/// this causes are ignored instead of reloading the record or running Speicherabfrage.
		/// </summary>
		private bool inserting;

		private IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;

		private TabPage tabPageOptionen;

		private GroupBox gbOptionen;

		private WindowsControlLibrary.FocusableGroupBox gbWerte;

		private WindowsControlLibrary.BaseControls.ZephirLabel label2;

		private WindowsControlLibrary.BaseControls.ZephirLabel label3;

		private WindowsControlLibrary.BaseControls.ZephirLabel label4;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;

		private WindowsControlLibrary.BaseControls.ZephirLabel label1;

		private WindowsControlLibrary.BaseControls.ZephirLabel label5;

		private WindowsControlLibrary.BaseControls.ZephirLabel label6;

		private WindowsControlLibrary.BaseControls.ZephirLabel label7;

		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStellen;

		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbPosition;

		private OptionenSuchPanel2 ucSuchPanel;

		private OptionsWerteListView lvOptionsWerte;

		private WindowsControlLibrary.KategorienControls.KategorienPicker ucWarengruppe;

		private WaWi.Geschäftspartner.LieferantenPicker ucHersteller;

		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;

		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBilder;

		public GlobaleOption Option => globaleOption;

		protected override IDatensatz Datensatz => globaleOption;

		public OptionenFormular2(User User)
			: this(User, Suche: false, "")
		{
			// This constructor starts the search straight after setup; the three-argument one
			// leaves starting the search to the caller.
			ucSuchPanel.SucheBeginnen();
		}

		public OptionenFormular2(User User, bool Suche, string Searchstring)
			: base(CallaTia.LizenzTyp.Artikel, "16")
		{
			InitializeComponent();
			base.user = User;
			dbConn = base.user.Datenbankverbindung;
			ucHersteller.User = base.user;
			ucWarengruppe.User = base.user;
			InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
			tsKopieren.Enabled = false;
			tsKopieren.Visible = false;
			// The form starts with an empty mask, no loaded option and editing switched off.
			LeereMaskeLaden(this);
			UpdateButtons();
			Editiermodus(false);
			lvOptionsWerte.Empty();
			ChangedHandlerInstallieren(tcFormular);
			// This must run after ChangedHandlerInstallieren. It takes the image checkbox back out
			// of the change tracking, so toggling picture display never marks the record as
			// modified.
			cbBilder.ContentChanged -= new EventHandler(base.DatensatzWurdeVerändert);
			ucSuchPanel.OptionenListView.SelectedIndexChanged += OptionenListView_SelectedIndexChanged;
			ucSuchPanel.OptionenListView.ItemActivate += OptionenListView_ItemActivate;
			ucSuchPanel.VorauswahlSetzen(Searchstring);
			ucWarengruppe.KategorienTyp = WindowsControlLibrary.KategorienControls.KategorienTyp.ArtikelKategorien;
		}

		protected override void Bearbeiten()
		{
			// Does nothing when no option is loaded or the form is already in edit mode.
			if (globaleOption == null || editiermodus)
			{
				return;
			}
			Editiermodus(true);
		}

		protected override void Editiermodus(bool Editable)
		{
			base.Editiermodus(Editable);
			// The image checkbox stays usable in both modes because it only switches the display
			// of the values list.
			cbBilder.Protected = false;
		}

		private void KeineOptionAusgewählt()
		{
			BearbeitenVerlassen(true);
			if (!pageflag)
			{
				LeereMaskeLaden(this);
			}
			globaleOption = null;
			UpdateButtons();
		}

		protected override void LeereMaskeLaden(Control Container)
		{
			// The checkbox state is a view setting, so it is saved before the base class clears
			// the controls and restored afterwards.
			bool @checked = cbBilder.Checked;
			base.LeereMaskeLaden(Container);
			cbBilder.Checked = @checked;
			Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikeloptionen");
		}

		protected override void Löschen()
		{
			if (!tsLöschen.Enabled)
			{
				return;
			}
			// Deleting needs exactly one selected list item and a Yes answer to the prompt.
			if (ucSuchPanel.OptionenListView.SelectedItems.Count == 1 && MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Wollen Sie diese Option mit ihren zugehörigen Werten wirklich löschen?"), WindowsControlLibrary.Globalization.Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					globaleOption.Delete();
					// The list item is removed only after Delete succeeds. On
					// ZephirConstraintException the item and the loaded record both stay.
					ucSuchPanel.OptionenListView.DeleteItem(globaleOption.ID);
				}
				catch (ZephirConstraintException)
				{
					MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Option kann nicht gelöscht werden da sie noch verwendet wird."), WindowsControlLibrary.Globalization.Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		protected override void MaskenLaden()
		{
			tbBezeichnung.Text = globaleOption.Bezeichnung;
			tbStellen.Text = globaleOption.Stellen.ToString();
			tbNummer.Text = globaleOption.Nummer.Nummer;
			tbPosition.Text = globaleOption.Position.ToString();
			tbBeschreibung.Text = globaleOption.Bemerkung;
			ucHersteller.Lieferant = globaleOption.Hersteller;
			ucWarengruppe.KategorienID = globaleOption.WarengruppeID;
			// Reloads the values list with or without pictures, depending on the checkbox.
			lvOptionsWerte.Load(globaleOption, cbBilder.Checked);
			Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikeloptionen - {0}", globaleOption.Bezeichnung);
			UpdateButtons();
		}

		protected override void Neu()
		{
			// Skipped while an insert is already running, and also when Speicherabfrage returns
			// false.
			if (tsNeu.Enabled && !inserting && Speicherabfrage())
			{
				LeereMaskeLaden(this);
				globaleOption = new GlobaleOption(base.user);
				// InsertNewItem can raise a selection change. The flag stops the handler from
				// replacing the new, unsaved record with one loaded from the database.
				inserting = true;
				ucSuchPanel.OptionenListView.InsertNewItem(globaleOption.ID);
				UpdateSuchPanelLVI();
				inserting = false;
				MaskenLaden();
				Editiermodus(true);
			}
		}

		private void OptionAusgewählt(int OptionID)
		{
			BearbeitenVerlassen(true);
			// Each selection builds a new instance from the ID, so nothing unsaved on the previous
			// object carries over.
			globaleOption = new GlobaleOption(base.user, OptionID);
			MaskenLaden();
		}

		protected override bool Speichern()
		{
			if (!tsSpeichern.Enabled || !ValidateAllControls(this) || Datensatz == null)
			{
				return false;
			}
			// Required fields are checked before anything is written to the record.
			if (tbBezeichnung.Text == string.Empty)
			{
				MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie eine Bezeichnung für die Option an."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			if (tbStellen.Text == string.Empty)
			{
				MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Bitte geben Sie die Anzahl der Stellen für den Artikelnummerzusatz an."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			try
			{
				globaleOption.Bezeichnung = tbBezeichnung.Text;
				// If the number is taken, the method returns here. The Bezeichnung assigned just
				// above stays on the object, unsaved.
				if (!globaleOption.Nummer.VersuchenummerÄnderung(tbNummer.Text))
				{
					MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die von Ihnen gewählte Nummer ist bereits belegt! Bitte geben Sie eine andere ein."), WindowsControlLibrary.Globalization.Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}
				// Value is limited by the control's MinValue and MaxValue, which are 1 and 5 for
				// Stellen.
				globaleOption.Stellen = tbStellen.Value;
				globaleOption.Position = tbPosition.Value;
				globaleOption.Bemerkung = tbBeschreibung.Text;
				globaleOption.WarengruppeID = ucWarengruppe.KategorienID;
				globaleOption.Hersteller = ucHersteller.Lieferant;
				globaleOption.Save();
				// After a successful Save, the selected list item is refreshed with the saved
				// values.
				UpdateSuchPanelLVI();
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				// An ApplicationException from setting or saving is shown as a notification, and
				// the method reports failure.
				ZephirEvents.Notification(ex, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingabefehler"));
				return false;
			}
			UpdateButtons();
			return true;
		}

		protected override void UpdateButtons()
		{
			// In edit mode, Save and Discard follow Modified, and Delete is allowed only for
			// records already stored. Example: a fresh, unchanged new option gets Save, Discard
			// and Delete all disabled. Outside edit mode, Delete and Edit only need a loaded
			// record.
			if (Datensatz != null && editiermodus)
			{
				tsNeu.Enabled = true;
				tsSpeichern.Enabled = Datensatz.Modified;
				tsLöschen.Enabled = !Datensatz.IsNew;
				tsBearbeiten.Enabled = true;
				tsVerwerfen.Enabled = Datensatz.Modified;
				return;
			}
			tsNeu.Enabled = true;
			tsSpeichern.Enabled = false;
			tsVerwerfen.Enabled = false;
			tsLöschen.Enabled = Datensatz != null;
			tsBearbeiten.Enabled = Datensatz != null;
		}

		private void UpdateSuchPanelLVI()
		{
			if (globaleOption != null)
			{
				// Guards the selection handler while the list item is rewritten.
				inserting = true;
				ucSuchPanel.UpdateSelectedLVI(globaleOption);
				inserting = false;
			}
		}

		protected override void Verwerfen()
		{
			if (Datensatz != null)
			{
				Datensatz.Reject();
				// After Reject a new, never saved option reports itself as deleted, so its
				// placeholder item is removed; the list then selects the neighbouring option,
				// which OptionenListView_SelectedIndexChanged loads (with none left it empties the form).
				if (globaleOption.IsDeleted)
				{
					ucSuchPanel.OptionenListView.DeleteItem(globaleOption.ID);
					Editiermodus(false);
					UpdateButtons();
				}
				else
				{
					Editiermodus(false);
					MaskenLaden();
				}
			}
		}

		private void cbBilder_CheckedChanged(object sender, EventArgs e)
		{
			// With no option loaded, toggling only changes the checkbox.
			if (globaleOption != null)
			{
				lvOptionsWerte.Load(globaleOption, cbBilder.Checked);
			}
		}

		private void OptionenListView_ItemActivate(object sender, EventArgs e)
		{
			// Activating a list item (for example by double-click) switches the loaded option into
			// edit mode.
			Bearbeiten();
		}

		private void OptionenListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored during the form's own list changes. An empty selection clears the record
			// through KeineOptionAusgewählt.
			if (!inserting && Speicherabfrage())
			{
				if (ucSuchPanel.OptionenListView.SelectedItems.Count > 0)
				{
					// Edit mode is left before loading, except when pageflag is set and no option
					// is loaded yet.
					if (!pageflag || globaleOption != null)
					{
						Editiermodus(false);
					}
					// The item Tag holds the option ID as an int.
					OptionAusgewählt((int)ucSuchPanel.OptionenListView.SelectedItems[0].Tag);
				}
				else
				{
					KeineOptionAusgewählt();
				}
			}
		}

		private void tbNummer_Validating(object sender, CancelEventArgs e)
		{
			WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha laufnummer = new WindowsControlLibrary.LaufendeNummern.LaufnummerAlpha(WindowsControlLibrary.LaufendeNummern.NummerTyp.Optionsnummer, "globaleoptionen", "aNummer");
			// The check runs only when the number field is editable and numbering is numeric.
			// Example: "A12" makes int.Parse throw FormatException, the user is told, and focus
			// stays in the field.
			if (!tbNummer.Protected && !laufnummer.IsAlpha)
			{
				try
				{
					int.Parse(tbNummer.Text);
				}
				catch (FormatException)
				{
					ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Alphanumerische Eingaben der Artikeloptionennummern sind nicht möglich.\nÄndern Sie dafür die Einstellung in Nummernkreise."));
					e.Cancel = true;
				}
			}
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
		/// Builds the layout. The number field starts protected and read-only, and the places count
		/// takes 1 to 5 with a default of 2.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Artikel.GlobaleOptionen.OptionenFormular2));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageOptionen = new System.Windows.Forms.TabPage();
			this.gbWerte = new WindowsControlLibrary.FocusableGroupBox();
			this.cbBilder = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lvOptionsWerte = new WaWi.Artikel.GlobaleOptionen.OptionsWerteListView();
			this.gbOptionen = new System.Windows.Forms.GroupBox();
			this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
			this.ucWarengruppe = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbStellen = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbPosition = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new WaWi.Artikel.GlobaleOptionen.OptionenSuchPanel2();
			this.tcFormular.SuspendLayout();
			this.tabPageOptionen.SuspendLayout();
			this.gbWerte.SuspendLayout();
			this.gbOptionen.SuspendLayout();
			base.SuspendLayout();
			this.buAbbrechen.Location = new System.Drawing.Point(272, 568);
			this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.buErweitern.Location = new System.Drawing.Point(352, 568);
			this.buOK.Location = new System.Drawing.Point(192, 568);
			this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tcFormular.ControlGuid = new System.Guid("6d12962d-0bf8-41cc-b159-f17cb866224a");
			this.tcFormular.Controls.Add(this.tabPageOptionen);
			this.tcFormular.Location = new System.Drawing.Point(384, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(544, 536);
			this.tcFormular.TabIndex = 47;
			this.tabPageOptionen.Controls.Add(this.gbWerte);
			this.tabPageOptionen.Controls.Add(this.gbOptionen);
			this.tabPageOptionen.Location = new System.Drawing.Point(4, 24);
			this.tabPageOptionen.Name = "tabPageOptionen";
			this.tabPageOptionen.Size = new System.Drawing.Size(536, 508);
			this.tabPageOptionen.TabIndex = 0;
			this.tabPageOptionen.Text = "Optionen";
			this.gbWerte.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gbWerte.Controls.Add(this.cbBilder);
			this.gbWerte.Controls.Add(this.lvOptionsWerte);
			this.gbWerte.ForeColor = System.Drawing.Color.Black;
			this.gbWerte.Location = new System.Drawing.Point(8, 256);
			this.gbWerte.Name = "gbWerte";
			this.gbWerte.Size = new System.Drawing.Size(520, 240);
			this.gbWerte.TabIndex = 1;
			this.gbWerte.TabStop = false;
			this.gbWerte.Text = "Optionswerte";
			this.cbBilder.Location = new System.Drawing.Point(11, 20);
			this.cbBilder.Name = "cbBilder";
			this.cbBilder.Size = new System.Drawing.Size(152, 23);
			this.cbBilder.TabIndex = 1;
			this.cbBilder.Text = "Bilder anzeigen";
			this.cbBilder.ContentChanged += new System.EventHandler(cbBilder_CheckedChanged);
			this.lvOptionsWerte.AllowColumnReorder = true;
			this.lvOptionsWerte.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lvOptionsWerte.BackColor = System.Drawing.SystemColors.Window;
			this.lvOptionsWerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvOptionsWerte.FullRowSelect = true;
			this.lvOptionsWerte.GridLines = true;
			this.lvOptionsWerte.HideSelection = false;
			this.lvOptionsWerte.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.BearbeitenOeffnen;
			this.lvOptionsWerte.Location = new System.Drawing.Point(8, 49);
			this.lvOptionsWerte.Name = "lvOptionsWerte";
			this.lvOptionsWerte.Protected = false;
			this.lvOptionsWerte.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvOptionsWerte.RecoverConditions = new bool[5];
			this.lvOptionsWerte.RecoverIndexes = new int[2]
			{
				-1,
				-1
			};
			this.lvOptionsWerte.RecoverText = "";
			this.lvOptionsWerte.Size = new System.Drawing.Size(504, 183);
			this.lvOptionsWerte.SpalteAnpassen = true;
			this.lvOptionsWerte.SpaltenGeschützt = new int[9];
			this.lvOptionsWerte.TabIndex = 0;
			this.lvOptionsWerte.UseCompatibleStateImageBehavior = false;
			this.lvOptionsWerte.View = System.Windows.Forms.View.Details;
			this.gbOptionen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.gbOptionen.Controls.Add(this.tbBeschreibung);
			this.gbOptionen.Controls.Add(this.ucHersteller);
			this.gbOptionen.Controls.Add(this.ucWarengruppe);
			this.gbOptionen.Controls.Add(this.label7);
			this.gbOptionen.Controls.Add(this.label6);
			this.gbOptionen.Controls.Add(this.label5);
			this.gbOptionen.Controls.Add(this.tbStellen);
			this.gbOptionen.Controls.Add(this.tbPosition);
			this.gbOptionen.Controls.Add(this.tbBezeichnung);
			this.gbOptionen.Controls.Add(this.tbNummer);
			this.gbOptionen.Controls.Add(this.label4);
			this.gbOptionen.Controls.Add(this.label3);
			this.gbOptionen.Controls.Add(this.label2);
			this.gbOptionen.Controls.Add(this.label1);
			this.gbOptionen.Location = new System.Drawing.Point(8, 8);
			this.gbOptionen.Name = "gbOptionen";
			this.gbOptionen.Size = new System.Drawing.Size(520, 240);
			this.gbOptionen.TabIndex = 0;
			this.gbOptionen.TabStop = false;
			this.tbBeschreibung.AcceptsReturn = true;
			this.tbBeschreibung.AcceptsTab = true;
			this.tbBeschreibung.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.tbBeschreibung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeschreibung.Location = new System.Drawing.Point(104, 160);
			this.tbBeschreibung.MaxLength = 65000;
			this.tbBeschreibung.Multiline = true;
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbBeschreibung.Size = new System.Drawing.Size(408, 72);
			this.tbBeschreibung.TabForwardHandling = false;
			this.tbBeschreibung.TabIndex = 14;
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(104, 96);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Size = new System.Drawing.Size(408, 21);
			this.ucHersteller.TabIndex = 13;
			this.ucWarengruppe.Location = new System.Drawing.Point(104, 128);
			this.ucWarengruppe.Name = "ucWarengruppe";
			this.ucWarengruppe.Size = new System.Drawing.Size(409, 21);
			this.ucWarengruppe.TabIndex = 12;
			this.label7.Location = new System.Drawing.Point(8, 160);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(93, 21);
			this.label7.TabIndex = 10;
			this.label7.Text = "Beschreibung";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label6.Location = new System.Drawing.Point(8, 128);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(93, 21);
			this.label6.TabIndex = 9;
			this.label6.Text = "Artikelkategorie";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Location = new System.Drawing.Point(8, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(93, 21);
			this.label5.TabIndex = 8;
			this.label5.Text = "Hersteller";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tbStellen.BackColor = System.Drawing.SystemColors.Window;
			this.tbStellen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStellen.Location = new System.Drawing.Point(408, 64);
			this.tbStellen.MaxLength = 1;
			this.tbStellen.MaxValue = 5;
			this.tbStellen.MinValue = 1;
			this.tbStellen.Name = "tbStellen";
			this.tbStellen.Size = new System.Drawing.Size(40, 21);
			this.tbStellen.TabIndex = 7;
			this.tbStellen.Value = 2;
			this.tbPosition.BackColor = System.Drawing.SystemColors.Window;
			this.tbPosition.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPosition.Location = new System.Drawing.Point(288, 64);
			this.tbPosition.MaxLength = 10;
			this.tbPosition.MinValue = 1;
			this.tbPosition.Name = "tbPosition";
			this.tbPosition.Size = new System.Drawing.Size(40, 21);
			this.tbPosition.TabIndex = 6;
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(104, 32);
			this.tbBezeichnung.MaxLength = 32767;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(408, 21);
			this.tbBezeichnung.TabIndex = 5;
			this.tbNummer.BackColor = System.Drawing.Color.Beige;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(104, 64);
			this.tbNummer.MaxLength = 32767;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Protected = true;
			this.tbNummer.ProtectedSperre = true;
			this.tbNummer.ReadOnly = true;
			this.tbNummer.Size = new System.Drawing.Size(96, 21);
			this.tbNummer.TabIndex = 4;
			this.tbNummer.TabStop = false;
			this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(tbNummer_Validating);
			this.label4.Location = new System.Drawing.Point(203, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(82, 21);
			this.label4.TabIndex = 3;
			this.label4.Text = "Position";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label3.Location = new System.Drawing.Point(332, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(73, 21);
			this.label3.TabIndex = 2;
			this.label3.Text = "Stellen";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 21);
			this.label2.TabIndex = 1;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(93, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nummer";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ucSuchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(376, 512);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			base.ClientSize = new System.Drawing.Size(936, 597);
			base.Controls.Add(this.tcFormular);
			base.Controls.Add(this.ucSuchPanel);
			base.Name = "OptionenFormular2";
			this.Text = "Artikeloptionen";
			base.Controls.SetChildIndex(this.ucSuchPanel, 0);
			base.Controls.SetChildIndex(this.tcFormular, 0);
			base.Controls.SetChildIndex(this.buErweitern, 0);
			base.Controls.SetChildIndex(this.buOK, 0);
			base.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPageOptionen.ResumeLayout(false);
			this.gbWerte.ResumeLayout(false);
			this.gbOptionen.ResumeLayout(false);
			this.gbOptionen.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
