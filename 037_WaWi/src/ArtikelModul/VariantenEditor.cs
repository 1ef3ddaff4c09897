/*
 * Shows and edits one article variant in a WinForms user control: text fields, a deletion lock,
 * the option values taken from its base article, and a six-row price grid. VarianteLaden stores
 * the variant and its base article, then LoadEditor fills every field from them. Save writes the
 * edited texts, the lock and the grid prices back into that same variant object. The Protected
 * setter walks all nested child controls to switch editing on or off, but the addon box stays
 * read-only. Changes in any child control are passed on as ContentChanged, and the configure
 * button opens a dialog whose OK result can raise BeforeVarianteChanged before the editor reloads.
 */
using WindowsControlLibrary.BaseControls;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Eine Usercontrol, die zum Editieren einer Variante benutzt wird.
	/// </summary>
	public class VariantenEditor : UserControl, IZephirControl, IProtectableControl, IContentchangeableControl, IValidatableControl, IEmptyableControl
	{
		private System.ComponentModel.IContainer components;
		public WindowsControlLibrary.BaseControls.ZephirDataGrid dgVariantenpreise;
		private System.Windows.Forms.DataGridTableStyle dgtsVariantenpreise;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbVariantenBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAddon;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLöschsperre;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVariantenBeschreibung;
		private DataGridTextBoxColumn tbcPL;
		private DataGridTextBoxColumn tbcPreis;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbHerstellernummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvOptionsWerte;
		private WindowsControlLibrary.BaseControls.ZephirButton buKonfigurieren;
		private ColumnHeader chOption;
		private ColumnHeader chWert;
		private EventHandler contentChangedHandler;
		/// <summary>
		/// Backing delegates for the two events; each is null while nobody subscribes, so every
		/// raise checks for null first.
		/// </summary>
		private BeforeVarianteChangedEventHandler beforeVarianteChangedHandler;
		private BasisArtikel basisartikel;
		private Artikel variante;
		private DB_Connection dbConn;
		/// <summary>
		/// Backing store for the Protected property; it only records the last value set and does
		/// not itself lock any control.
		/// </summary>
		private bool ReadOnly;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierten Code

		private void InitializeComponent() {
			this.dgVariantenpreise = new WindowsControlLibrary.BaseControls.ZephirDataGrid();
			this.dgtsVariantenpreise = new System.Windows.Forms.DataGridTableStyle();
			this.tbcPL = new System.Windows.Forms.DataGridTextBoxColumn();
			this.tbcPreis = new System.Windows.Forms.DataGridTextBoxColumn();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVariantenBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAddon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.cbLöschsperre = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbVariantenBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbHerstellernummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvOptionsWerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chOption = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.buKonfigurieren = new WindowsControlLibrary.BaseControls.ZephirButton();
			((System.ComponentModel.ISupportInitialize)(this.dgVariantenpreise)).BeginInit();
			this.SuspendLayout();
			// 
			// dgVariantenpreise
			// 
			this.dgVariantenpreise.AllowSorting = false;
			this.dgVariantenpreise.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.dgVariantenpreise.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgVariantenpreise.CaptionVisible = false;
			this.dgVariantenpreise.DataMember = "";
			this.dgVariantenpreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgVariantenpreise.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgVariantenpreise.Location = new System.Drawing.Point(392, 48);
			this.dgVariantenpreise.Name = "dgVariantenpreise";
			this.dgVariantenpreise.ParentRowsVisible = false;
			this.dgVariantenpreise.Protected = false;
			this.dgVariantenpreise.RowHeadersVisible = false;
			this.dgVariantenpreise.Size = new System.Drawing.Size(112, 136);
			this.dgVariantenpreise.TabIndex = 6;
			this.dgVariantenpreise.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dgtsVariantenpreise});
			// 
			// dgtsVariantenpreise
			// 
			this.dgtsVariantenpreise.AllowSorting = false;
			this.dgtsVariantenpreise.DataGrid = this.dgVariantenpreise;
			this.dgtsVariantenpreise.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.tbcPL,
            this.tbcPreis});
			this.dgtsVariantenpreise.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgtsVariantenpreise.MappingName = "Variantenpreise";
			// 
			// tbcPL
			// 
			this.tbcPL.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbcPL.Format = "";
			this.tbcPL.FormatInfo = null;
			this.tbcPL.HeaderText = "PL";
			this.tbcPL.MappingName = "PL";
			this.tbcPL.NullText = "";
			this.tbcPL.ReadOnly = true;
			this.tbcPL.Width = 25;
			// 
			// tbcPreis
			// 
			this.tbcPreis.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.tbcPreis.Format = "n2";
			this.tbcPreis.FormatInfo = null;
			this.tbcPreis.HeaderText = "Preis";
			this.tbcPreis.MappingName = "Preis";
			this.tbcPreis.NullText = "0,00";
			this.tbcPreis.Width = 75;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 120);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(56, 16);
			this.label18.TabIndex = 24;
			this.label18.Text = "Option";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.label6.Location = new System.Drawing.Point(208, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 16);
			this.label6.TabIndex = 27;
			this.label6.Text = "Addon";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 16);
			this.label8.TabIndex = 25;
			this.label8.Text = "Beschr.";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 16);
			this.label9.TabIndex = 26;
			this.label9.Text = "Bez.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVariantenBezeichnung
			// 
			this.tbVariantenBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVariantenBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbVariantenBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVariantenBezeichnung.Location = new System.Drawing.Point(64, 16);
			this.tbVariantenBezeichnung.Name = "tbVariantenBezeichnung";
			this.tbVariantenBezeichnung.Size = new System.Drawing.Size(320, 20);
			this.tbVariantenBezeichnung.TabIndex = 0;
			// 
			// tbAddon
			// 
			this.tbAddon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAddon.BackColor = System.Drawing.Color.Beige;
			this.tbAddon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAddon.Location = new System.Drawing.Point(256, 80);
			this.tbAddon.Name = "tbAddon";
			this.tbAddon.Protected = true;
			this.tbAddon.ReadOnly = true;
			this.tbAddon.Size = new System.Drawing.Size(128, 20);
			this.tbAddon.TabIndex = 1;
			this.tbAddon.TabStop = false;
			// 
			// cbLöschsperre
			// 
			this.cbLöschsperre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbLöschsperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbLöschsperre.Location = new System.Drawing.Point(392, 192);
			this.cbLöschsperre.Name = "cbLöschsperre";
			this.cbLöschsperre.Size = new System.Drawing.Size(112, 16);
			this.cbLöschsperre.TabIndex = 4;
			this.cbLöschsperre.Text = "Löschsperre";
			// 
			// tbVariantenBeschreibung
			// 
			this.tbVariantenBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVariantenBeschreibung.BackColor = System.Drawing.SystemColors.Window;
			this.tbVariantenBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVariantenBeschreibung.Location = new System.Drawing.Point(64, 48);
			this.tbVariantenBeschreibung.Name = "tbVariantenBeschreibung";
			this.tbVariantenBeschreibung.Size = new System.Drawing.Size(320, 20);
			this.tbVariantenBeschreibung.TabIndex = 2;
			// 
			// tbHerstellernummer
			// 
			this.tbHerstellernummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHerstellernummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbHerstellernummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHerstellernummer.Location = new System.Drawing.Point(64, 80);
			this.tbHerstellernummer.Name = "tbHerstellernummer";
			this.tbHerstellernummer.Size = new System.Drawing.Size(136, 20);
			this.tbHerstellernummer.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 24;
			this.label1.Text = "Herst-Nr.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvOptionsWerte
			// 
			this.lvOptionsWerte.AllowColumnReorder = true;
			this.lvOptionsWerte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvOptionsWerte.BackColor = System.Drawing.SystemColors.Window;
			this.lvOptionsWerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOption,
            this.chWert});
			this.lvOptionsWerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvOptionsWerte.FullRowSelect = true;
			this.lvOptionsWerte.GridLines = true;
			this.lvOptionsWerte.HideSelection = false;
			this.lvOptionsWerte.Location = new System.Drawing.Point(64, 112);
			this.lvOptionsWerte.Name = "lvOptionsWerte";
			this.lvOptionsWerte.Protected = false;
			this.lvOptionsWerte.Size = new System.Drawing.Size(320, 128);
			this.lvOptionsWerte.TabIndex = 5;
			this.lvOptionsWerte.UseCompatibleStateImageBehavior = false;
			this.lvOptionsWerte.View = System.Windows.Forms.View.Details;
			this.lvOptionsWerte.ItemActivate += new System.EventHandler(this.lvOptionsWerte_ItemActivate);
			// 
			// chOption
			// 
			this.chOption.Text = "Option";
			this.chOption.Width = 140;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 140;
			// 
			// buKonfigurieren
			// 
			this.buKonfigurieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buKonfigurieren.Location = new System.Drawing.Point(392, 16);
			this.buKonfigurieren.Name = "buKonfigurieren";
			this.buKonfigurieren.Size = new System.Drawing.Size(112, 23);
			this.buKonfigurieren.TabIndex = 28;
			this.buKonfigurieren.Text = "Var. konfigurieren";
			this.buKonfigurieren.Click += new System.EventHandler(this.buKonfigurieren_Click);
			// 
			// VariantenEditor
			// 
			this.Controls.Add(this.buKonfigurieren);
			this.Controls.Add(this.lvOptionsWerte);
			this.Controls.Add(this.tbVariantenBeschreibung);
			this.Controls.Add(this.cbLöschsperre);
			this.Controls.Add(this.tbAddon);
			this.Controls.Add(this.tbVariantenBezeichnung);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.dgVariantenpreise);
			this.Controls.Add(this.tbHerstellernummer);
			this.Controls.Add(this.label1);
			this.Name = "VariantenEditor";
			this.Size = new System.Drawing.Size(512, 248);
			((System.ComponentModel.ISupportInitialize)(this.dgVariantenpreise)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Wird gefeuert, wenn sich der Inhalt des Controls (oder seiner Unterelemente) ändert.
		/// </summary>
		public event EventHandler ContentChanged {
			// Subscribers are stored in the private delegate so OnContentChanged can invoke them
			// directly.
			add { this.contentChangedHandler += value; }
			remove { this.contentChangedHandler -= value; }
		}

		/// <summary>
		/// Wird gefeuert kurz bevor eine Variante geändert wird.
		/// </summary>
		public event BeforeVarianteChangedEventHandler BeforeVarianteChanged {
			add { this.beforeVarianteChangedHandler += value; }
			remove { this.beforeVarianteChangedHandler -= value; }
		}

		/// <summary>
		/// Standardkonstruktor
		/// </summary>
		public VariantenEditor()
		{
			// The blank mask is loaded before the change handlers are installed, so clearing the
			// fields here raises no ContentChanged.
			this.InitializeComponent();
			this.LeereMaskenLaden();
			// Only direct children are iterated here; ChangedHandlerInstallieren recurses into
			// nested containers itself.
			foreach (Control control in this.Controls) {
				this.ChangedHandlerInstallieren(control);
			}
		}

		/// <summary>
		/// Property, der angibt, ob die Felder nicht veränderbar sind.
		/// </summary>
		public bool Protected {
			get {
				return this.ReadOnly;
			}
			set {
				this.ReadOnly = value;
				// Passing !value means Protected = true makes the children non-editable; the price
				// grid's own Protected flag is also set directly.
				this.SetEditable(this, !value);
				this.dgVariantenpreise.Protected = value;
			}
		}

		/// <summary>
		/// Gibt die aktive Variante zurück.
		/// </summary>
		public Artikel Variante {
			get {
				return this.variante;
			}
		}

		/// <summary>
		/// Diese Methode läd den Editor entsprechend der aktuell gesetzten Variante.
		/// </summary>
		private void LoadEditor()
		{
			// Both fill methods and the field assignments read variante and basisartikel, so
			// VarianteLaden must set them before this runs.
			this.OptionFüllen();
			this.VariantenpreiseFüllen();

			this.tbVariantenBeschreibung.Text = this.variante.Beschreibung;
			this.tbVariantenBezeichnung.Text = this.variante.Bezeichnung;
			this.cbLöschsperre.Checked = this.variante.Löschsperre;
			this.tbAddon.Text = this.variante.Addon;
			this.tbHerstellernummer.Text = this.variante.Herstellernummer;
		}

		/// <summary>
		/// Diese Methode läd die Optionen und Optionswerte.
		/// </summary>
		private void OptionFüllen()
		{
			int i = 0;
			this.lvOptionsWerte.Items.Clear();
			ListViewItem item;
			String optionswert;
			// Options and values are paired by position: the i-th option of the base article gets
			// variante.OptionsWerte[i]. For example, with three options and OptionsWerte[1] null,
			// the second row shows "(undefiniert)".
			foreach (ArtikelOption2 option in this.basisartikel.Optionen.Values)
			{
				item = new ListViewItem(option.Bezeichnung);
				if (this.variante.OptionsWerte[i] == null)
				{
					optionswert = "(undefiniert)";
				}
				else
				{
					// A non-null entry is cast to VariantenOptionsWert2, and the displayed text is
					// the name of the option value it refers to.
					optionswert = ((VariantenOptionsWert2)this.variante.OptionsWerte[i]).ArtikelOptionsWert.Bezeichnung;
				}
				item.SubItems.Add(optionswert);
				this.lvOptionsWerte.Items.Add(item);
				i++;
			}
		}

		/// <summary>
		/// Diese Methode läd die Preise in die ZephirDataGrid.
		/// </summary>
		private void VariantenpreiseFüllen()
		{
			// Datagrid zurückstetzen
			if (this.dgVariantenpreise.Table != null)
			{
				this.dgVariantenpreise.Table.Clear();
			}
			// DataSource is cleared so FillGrid can rebuild the table named "Variantenpreise".
			// That name matches the table style's MappingName, and the column names added below
			// match the PL and Preis column styles.
			this.dgVariantenpreise.DataSource = null;
			this.dgVariantenpreise.FillGrid("Variantenpreise");
			
			DataTable tab = this.dgVariantenpreise.Table;
			// Spalten definieren
			tab.Columns.Add("PL", typeof(int));
			tab.Columns.Add("Preis", typeof(decimal));
			this.dgVariantenpreise.FillWidth();
			//Zeilen löschen
			tab.Rows.Clear();
			
			// Werte einfügen
			DataRow row;
			// Always six rows: pass i = 0 gives PL 1 with PreisListe[0], and pass i = 5 gives PL 6
			// with PreisListe[5]. The DataView is then set to forbid adding and deleting rows, so
			// Save always sees these six rows in this order.
			for (int i = 0; i < 6; i++)
			{
				row = tab.NewRow();
				row["PL"] = i+1;
				row["Preis"] = this.variante.PreisListe[i];
				tab.Rows.Add(row);
			}

			// Keine Zeilen hinzufügen oder löschen lassen
			((DataView)((CurrencyManager)this.BindingContext[this.dgVariantenpreise.DataSource, this.dgVariantenpreise.DataMember]).List).AllowNew = false;
			((DataView)((CurrencyManager)this.BindingContext[this.dgVariantenpreise.DataSource, this.dgVariantenpreise.DataMember]).List).AllowDelete = false;
		}

		/// <summary>
		/// Diese Methode setzt rekursiv alle Kind-Elemente des übergebenen Elements auf editierbar (true)
		/// bzw. nicht editierbar (false).
		/// </summary>
		/// <param name="c">das Eltern-Steuerelement </param>
		/// <param name="editable">true für editierbar, false für nicht editierbar</param>
		private void SetEditable(Control c, bool editable)
		{
			foreach (Control co in c.Controls) {
				IProtectableControl ipc = co as IProtectableControl;
				// tbAddon is skipped so it stays read-only even when the editor is unprotected.
				if (ipc != null && ipc != this.tbAddon) {
					ipc.Protected = !editable;
				}
				// Recursion runs for every child, protectable or not, so controls nested inside
				// containers are reached too.
				this.SetEditable(co, editable);
			}
		}

		private void OnBeforeVarianteChanged(VarianteChangedEventArgs vcea)
		{
			if (this.beforeVarianteChangedHandler != null) {
				this.beforeVarianteChangedHandler(this, vcea);
			}
		}

		/// <summary>
		/// Fired bei Änderungen des Inhalts.
		/// </summary>
		private void OnContentChanged()
		{
			if (this.contentChangedHandler != null) {
				this.contentChangedHandler(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// Feuert ContentChanged
		/// </summary>
		private void FireModified(object sender, EventArgs e)
		{
			this.OnContentChanged();
		}

		/// <summary>
		/// Installiert den ContentChangedHandler sämtlichen IContentchangeableControls.
		/// </summary>
		/// <param name="container">Theoretisch das gesamte Formular (für die ersten Aufrufe)</param>
		private void ChangedHandlerInstallieren(Control container)
		{
			// The control passed in is checked first and then each of its children, so every
			// IContentchangeableControl at any depth forwards its changes through FireModified.
			IContentchangeableControl icc = container as IContentchangeableControl;
			if (icc != null) {
				icc.ContentChanged += new EventHandler(this.FireModified);
			}
			foreach (Control neuerContainer in container.Controls) {
				this.ChangedHandlerInstallieren(neuerContainer);
			}
		}

		#region Implementierung des Interface
		/// <summary>
		/// Läd den ganzen Editor anhand einer übergebenen Variante
		/// </summary>
		/// <param name="variante">Die zu ladende Variante</param>
		public void VarianteLaden(Artikel variante) 
		{
			this.variante = variante;
			this.basisartikel = variante.BasisArtikel;
			// Reads the current user's database connection each time a variant is loaded.
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.LoadEditor();
			// Set after loading so the configure button follows the current protection state;
			// LeereMaskenLaden locks it.
			this.buKonfigurieren.Protected = this.Protected;
		}

		public delegate void BeforeVarianteChangedEventHandler(
			object sender, VarianteChangedEventArgs eventArgs);

		private void LeereMaskenLaden()
		{
			this.tbAddon.Clear();
			this.tbVariantenBeschreibung.Clear();
			this.tbVariantenBezeichnung.Clear();
			this.tbHerstellernummer.Clear();

			this.lvOptionsWerte.Items.Clear();
			// The grid's DataSource is only reset when a table already exists, so an empty mask
			// before the first load leaves the grid untouched.
			if (this.dgVariantenpreise.Table != null)
			{
				this.dgVariantenpreise.Table.Rows.Clear();
				this.dgVariantenpreise.DataSource = null;
			}

			this.cbLöschsperre.Checked = false;

			// The configure button stays locked until VarianteLaden enables it.
			this.buKonfigurieren.Protected = true;
		}

		/// <summary>
		/// Speichert den Editor.
		/// </summary>
		public void Save()
		{
			// Beschreibung etc
			this.variante.Beschreibung = this.tbVariantenBeschreibung.Text;
			// The addon text is not written back; it is display-only.
			this.variante.Bezeichnung = this.tbVariantenBezeichnung.Text;
			this.variante.Herstellernummer = this.tbHerstellernummer.Text;
			this.variante.Löschsperre = this.cbLöschsperre.Checked;
			

			// Preise
			System.Data.DataTable tab = this.dgVariantenpreise.Table;
			tab.AcceptChanges(); // sorgt für das aktuelle Datenbinding
			int i = 0;
			// Rows map by position onto PreisListe, so row 1 (PL 1) goes to index 0. The cast
			// requires every Preis cell to hold a decimal value.
			foreach (DataRow row in tab.Rows)
			{
				this.variante.PreisListe[i++] = (decimal)row["Preis"];
			}
		}

		/// <summary>
		/// Überprüft die Eingabe auf Gültigkeit.
		/// </summary>
		/// <returns>true wenn alle gültig sind, false wenn nicht.</returns>
		public bool ValidateAndAcceptChanges()
		{
			// Raises this control's Validating event; if any handler sets Cancel, the method
			// returns false.
			CancelEventArgs args = new CancelEventArgs();
			this.OnValidating(args);
			return !args.Cancel;
		}
		#endregion

		private void lvOptionsWerte_ItemActivate(object sender, EventArgs e)
		{
		}

		private void buKonfigurieren_Click(object sender, EventArgs e)
		{
			// Nothing happens without a loaded variant or when the loaded variant is the default
			// one.
			if (this.variante != null && !this.variante.IsDefault)
			{
				// The variant field is passed by ref, so the dialog can replace it, and LoadEditor
				// below redisplays whatever the field holds afterwards.
				using (VariantenKonfigurator dialog =
					new VariantenKonfigurator(Benutzerverwaltung.User.Current, ref this.variante))
				{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
                    // BeforeVarianteChanged is raised only when the dialog reports
                    // VarianteGeladen, whereas ContentChanged follows every OK result.
                    if (dialog.VarianteGeladen)
                    {
                        VarianteChangedEventArgs eventArgs =
                            new VarianteChangedEventArgs(this.variante, dialog.Variante);
                        this.OnBeforeVarianteChanged(eventArgs);
                    }

					this.OnContentChanged();
					this.LoadEditor();
				}
				}
			}
		}

		#region IEmptyableControl implementation
		public void Empty()
		{
			// Only the displayed fields are cleared; the variante and basisartikel fields keep
			// their previous references.
			this.LeereMaskenLaden();
		}
		#endregion
	}

	/// <summary>
	/// Dies ist eine spezielle Eventargs-Klasse, die alte und neue Variante
	/// enthält.
	/// </summary>
	public class VarianteChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// In buKonfigurieren_Click, oldValue receives the editor's variant field and newValue the
		/// dialog's Variante.
		/// </summary>
		private Artikel oldValue;
		private Artikel newValue;

		public VarianteChangedEventArgs(Artikel oldValue, Artikel newValue)
		{
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public Artikel OldValue
		{
			get
			{
				return this.oldValue;
			}
			set
			{
				this.oldValue = value;
			}
		}

		public Artikel NewValue
		{
			get
			{
				return this.newValue;
			}
			set
			{
				this.newValue = value;
			}
		}
	}

}
