/*
 * Shows and edits one article variant. VarianteLaden takes the variant and its base article.
 * LoadEditor then fills the option list, a six-row price grid and the text fields. Save writes the
 * description, name, manufacturer number, delete lock and six prices back into that same variant
 * object. Setting Protected locks every protectable child except the add-on box, and a child's
 * ContentChanged is forwarded as this control's own; an OK from the configurator dialog can also
 * raise BeforeVarianteChanged before the editor reloads.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Base;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Optionen
{
	public class VariantenEditor : System.Windows.Forms.UserControl, WindowsControlLibrary.IZephirControl, 
									WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.IContentchangeableControl, WindowsControlLibrary.IValidatableControl,
                                    WindowsControlLibrary.BaseControls.IEmptyableControl
	{
        /// <summary>
        /// Raised with the variant held before the configurator ran and the variant the dialog
        /// reports as loaded.
        /// </summary>
        public delegate void BeforeVarianteChangedEventHandler(Object sender, VarianteChangedEventArgs eventArgs);

		private WaWi.Artikel.Artikelstamm.BasisArtikel basisartikel;
		private WaWi.Artikel.Artikelstamm.Artikel variante;
		private DatabaseLibrary.DB_Connection dbConn;
        /// <summary>
        /// Backing value for Protected; child controls and the grid receive it only when Protected
        /// is set, not when it is read.
        /// </summary>
        private bool ReadOnly;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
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
		private System.Windows.Forms.DataGridTextBoxColumn tbcPL;
		private System.Windows.Forms.DataGridTextBoxColumn tbcPreis;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbHerstellernummer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvOptionsWerte;
		private System.Windows.Forms.ColumnHeader chOption;
		private System.Windows.Forms.ColumnHeader chWert;
		private WindowsControlLibrary.BaseControls.ZephirButton buKonfigurieren;
		private System.Windows.Forms.ColumnHeader chKürzel;

		public event System.EventHandler ContentChanged;
		public event BeforeVarianteChangedEventHandler BeforeVarianteChanged;


		public VariantenEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Without a current user the mask is not cleared and no child ContentChanged events
            // are forwarded.
            if (User.Current == null) return;

			// zzt Editor loeschen
			LeereMaskenLaden();

			// Conctroll-Handler zuweisen
			foreach(Control C in Controls ) ChangedHandlerInstallieren(C);

		}


		public WaWi.Artikel.Artikelstamm.Artikel Variante
		{
			get{return variante;}
		}


		#region IProtectableControl Members

		public bool Protected
		{
			get
			{
				return ReadOnly;
			}
			set
			{
				ReadOnly=value;
				// Alle anderen Controls protected setzen
				SetEditable(this,!value);
                // The price grid follows the same value, as Save reads the prices back from it.
                dgVariantenpreise.Protected = value;
			}
        }

        #endregion

        /// <summary>
        /// Walks the whole control tree depth-first, so nested children forward their changes too,
        /// not only the direct ones.
        /// </summary>
        private void ChangedHandlerInstallieren(System.Windows.Forms.Control Container)
		{
			// Event registrieren
			if (Container is IContentchangeableControl) ((IContentchangeableControl)Container).ContentChanged += new EventHandler(FireModified);
			foreach( Control C in Container.Controls ) ChangedHandlerInstallieren(C);
		}


		#region IEmptyableControl Members

		public void Empty()
		{
            LeereMaskenLaden();
		}

		#endregion
	

		private void LeereMaskenLaden()
		{

			// Maske leeren
            tbAddon.Clear();
            tbVariantenBeschreibung.Clear();
            tbVariantenBezeichnung.Clear();
            tbHerstellernummer.Clear();
            lvOptionsWerte.Items.Clear();
			// Table can be null before any prices were filled, so it is only cleared when present.
			if (dgVariantenpreise.Table != null)
			{
				dgVariantenpreise.Table.Rows.Clear();
				dgVariantenpreise.DataSource = null;
			}
            cbLöschsperre.Checked = false;

			// Locked while the mask is empty; only VarianteLaden sets it again, copying the
			// current Protected value.
			buKonfigurieren.Protected = true;
		}


		/// <summary>
		/// Needs variante and basisartikel to be set first, as VarianteLaden does;
		/// buKonfigurieren_Click also calls it after the dialog to show the reconfigured variant.
		/// </summary>
		private void LoadEditor()
		{
			// Optionswerte Füllen
			OptionFüllen();
			// Variantenpreise Füllen
            VariantenpreiseFüllen();


			// Alle weiteren Werte füllen
			this.tbVariantenBeschreibung.Text=variante.Beschreibung;
			this.tbVariantenBezeichnung.Text=variante.Bezeichnung;
			this.cbLöschsperre.Checked=variante.Löschsperre;
			
			this.tbAddon.Text=variante.Addon;
			this.tbHerstellernummer.Text=variante.Herstellernummer;			
		}


		private void OnContentChanged()
		{
			if (ContentChanged != null)	ContentChanged(this, new EventArgs());
		}


		private void OptionFüllen()
		{
			// Maske leeren
			int x=0;
            lvOptionsWerte.Items.Clear();
			foreach (ArtikelOption2 AO in this.basisartikel.Optionen.Values)
			{
				// x is both the running count and the key looked up in OptionsWerte, and it
				// advances only when that key exists; with three options and keys 0, 1 and 2 each
				// option is shown with the value at x = 0, 1, 2.
				if (variante.OptionsWerte.ContainsKey(x))
				{
                    // The row gets one empty subitem per column (three), so SubItems[1] and [2]
                    // can be set directly.
                    ListViewItem LVI = new ListViewItem(new string[lvOptionsWerte.Columns.Count]);
					LVI.SubItems[0].Text = AO.Bezeichnung;
					// A null entry shows a translated placeholder and leaves the add-on column
					// empty.
					if (variante.OptionsWerte[x] == null)
						LVI.SubItems[1].Text = Sprachtools.Translate("(undefiniert)");
					else
					{
						LVI.SubItems[1].Text = variante.OptionsWerte[x].ArtikelOptionsWert.Bezeichnung;
						LVI.SubItems[2].Text = variante.OptionsWerte[x].ArtikelOptionsWert.AddOn;
					}
					lvOptionsWerte.Items.Add(LVI);
					x++;
				}
			}
		}


		#region ZephirConnectedControl Implementation
		public void Save()
		{
			variante.Beschreibung = this.tbVariantenBeschreibung.Text;
			variante.Bezeichnung  = this.tbVariantenBezeichnung.Text;
            variante.Herstellernummer = this.tbHerstellernummer.Text;
			variante.Löschsperre = cbLöschsperre.Checked;

			System.Data.DataTable DT_PL=dgVariantenpreise.Table;
			// Commits a value still being typed in the price cell, so it reaches the DataTable
			// before the rows are read.
			dgVariantenpreise.EndEdit(tbcPreis, dgVariantenpreise.CurrentRowIndex, false);
			DT_PL.AcceptChanges();

			// Rows are copied in table order into PreisListe indexes 0 to 5, matching the PL 1 to
			// 6 rows built in VariantenpreiseFüllen; a null Preis is stored as 0.
			int i=0;
			// In Variantenpreisliste eintragen
			foreach(System.Data.DataRow DR in DT_PL.Rows) 
			{variante.PreisListe[i++]=DR.IsNull("Preis") ? 0m : (decimal)(DR["Preis"]);}
		}


        /// <summary>
        /// Recurses through every descendant, including controls that are not protectable
        /// themselves.
        /// </summary>
        private void SetEditable(System.Windows.Forms.Control C, bool Editable)
		{
			// Controls rekursiv schreibschützen
			foreach (System.Windows.Forms.Control c in C.Controls)
			{
				if(c is WindowsControlLibrary.IProtectableControl) // Control ändert Bearbeitungsstatus, veränderung in Bearbeitungsstatus wird gesichert
				{
					// Because tbAddon is passed over, it keeps the protected state set in
					// InitializeComponent whatever Protected is.
					if(c!=tbAddon)((WindowsControlLibrary.IProtectableControl)c).Protected = !Editable; // !!!tbAddon nicht editierbar !!!!
				}
				SetEditable(c, Editable);
			}
		}


		/// <summary>
		/// Raises the control's Validating event with a fresh CancelEventArgs and returns false
		/// only if a handler set Cancel.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
			OnValidating(e);
			return !e.Cancel;
		}
		#endregion


		/// <summary>
		/// Replaces the edited variant and rereads every field from it; the base article is taken
		/// from the variant itself.
		/// </summary>
		public void VarianteLaden(WaWi.Artikel.Artikelstamm.Artikel Variante)
		{
			variante = Variante;
			basisartikel=variante.BasisArtikel;
            dbConn = User.Current.Datenbankverbindung;
			LoadEditor();
			buKonfigurieren.Protected = this.Protected;
		}



		private void VariantenpreiseFüllen()
		{
			if (dgVariantenpreise.Table != null) 
				dgVariantenpreise.Table.Clear();

			dgVariantenpreise.DataSource = null;
			dgVariantenpreise.FillGrid("Variantenpreise");
			
			System.Data.DataTable DT = dgVariantenpreise.Table;
			// These names match the PL and Preis mapping names of the table style, which maps to
			// Variantenpreise, the name passed to FillGrid.
			DT.Columns.Add("PL", typeof(int));
			DT.Columns.Add("Preis", typeof(decimal));

			dgVariantenpreise.FillWidth();
			DT.Rows.Clear();
			// Always six rows: PL runs from 1 to 6 and takes PreisListe[0] to [5], so the row with
			// PL 3 shows PreisListe[2].
			for (int i=0; i<6; i++)
			{
				DataRow DR = DT.NewRow();
				DR["PL"] = i+1;
				DR["Preis"] = variante.PreisListe[i];
				DT.Rows.Add(DR);
			}
			// Lesezugriff erlauben
			CurrencyManager CM = (CurrencyManager) this.BindingContext[dgVariantenpreise.DataSource, dgVariantenpreise.DataMember];
			((System.Data.DataView) CM.List).AllowNew = false;
			((System.Data.DataView) CM.List).AllowDelete = false;
		}


		private void buKonfigurieren_Click(object sender, System.EventArgs e)
		{
			// Does nothing when no variant is loaded or when the variant is the default one.
			if ((variante!=null)&&(variante.IsDefault==false))
			{
				using(VariantenKonfigurator VK = new VariantenKonfigurator(User.Current, ref variante))
				{
					if (VK.ShowDialog(this)==DialogResult.OK)
					{
						// BeforeVarianteChanged is raised only when the dialog reports a loaded
						// variant, but ContentChanged and the reload happen on every OK.
						if (VK.VarianteGeladen)
						{
							VarianteChangedEventArgs VCEA = new VarianteChangedEventArgs(variante,VK.Variante);
							OnBeforeVarianteChanged(VCEA);
						}        
						
						OnContentChanged();
						LoadEditor();
					}
				}
			}
		}

		#region "                TechKonfigurator laden                 "
		private void buTechKonfig_Click(object sender, System.EventArgs e)
		{
			// Acts only on production articles with a nonzero TechnologieID; it passes the variant
			// to a static method named by type and method string in the PPS library.
			if ( variante.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel &&variante!=null && variante.TechnologieID !=0)
			{
				ObjectSupport.InvokeStaticMethod(Dlls.PPS,"PPS.Planung.Technologien.Technologie", "CreateTechnologieFürVariante", new object[] { this.variante });
			}
		}

		#endregion


		private void FireModified(object sender, System.EventArgs e)
		{
			// Delegate
			OnContentChanged();
		}

		private void lvOptionsWerte_ItemActivate(object sender, EventArgs e)
		{
		}


		private void OnBeforeVarianteChanged(VarianteChangedEventArgs vcea)
		{
			if (BeforeVarianteChanged != null)
				BeforeVarianteChanged(this,vcea);
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		private void InitializeComponent()
		{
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
			this.chKürzel = new System.Windows.Forms.ColumnHeader();
			this.buKonfigurieren = new WindowsControlLibrary.BaseControls.ZephirButton();
			((System.ComponentModel.ISupportInitialize)(this.dgVariantenpreise)).BeginInit();
			this.SuspendLayout();
			// 
			// dgVariantenpreise
			// 
			this.dgVariantenpreise.AllowSorting = false;
			this.dgVariantenpreise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dgVariantenpreise.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgVariantenpreise.CaptionVisible = false;
			this.dgVariantenpreise.DataMember = "";
			this.dgVariantenpreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dgVariantenpreise.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgVariantenpreise.Location = new System.Drawing.Point(380, 48);
			this.dgVariantenpreise.Name = "dgVariantenpreise";
			this.dgVariantenpreise.ParentRowsVisible = false;
			this.dgVariantenpreise.Protected = false;
			this.dgVariantenpreise.RowHeadersVisible = false;
			this.dgVariantenpreise.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.dgVariantenpreise.Size = new System.Drawing.Size(124, 136);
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
			this.label18.Location = new System.Drawing.Point(6, 120);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(56, 16);
			this.label18.TabIndex = 24;
			this.label18.Text = "Option";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Location = new System.Drawing.Point(203, 81);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 20);
			this.label6.TabIndex = 27;
			this.label6.Text = "Add-on";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(6, 48);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 16);
			this.label8.TabIndex = 25;
			this.label8.Text = "Beschr.";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(6, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(56, 16);
			this.label9.TabIndex = 26;
			this.label9.Text = "Bez.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVariantenBezeichnung
			// 
			this.tbVariantenBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVariantenBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.tbVariantenBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVariantenBezeichnung.Location = new System.Drawing.Point(64, 16);
			this.tbVariantenBezeichnung.MaxLength = 32767;
			this.tbVariantenBezeichnung.Name = "tbVariantenBezeichnung";
			this.tbVariantenBezeichnung.Protected = true;
			this.tbVariantenBezeichnung.ReadOnly = true;
			this.tbVariantenBezeichnung.Size = new System.Drawing.Size(310, 20);
			this.tbVariantenBezeichnung.TabIndex = 0;
			this.tbVariantenBezeichnung.TabStop = false;
			// 
			// tbAddon
			// 
			this.tbAddon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAddon.BackColor = System.Drawing.Color.Beige;
			this.tbAddon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAddon.Location = new System.Drawing.Point(256, 80);
			this.tbAddon.MaxLength = 32767;
			this.tbAddon.Name = "tbAddon";
			this.tbAddon.Protected = true;
			this.tbAddon.ReadOnly = true;
			this.tbAddon.Size = new System.Drawing.Size(118, 20);
			this.tbAddon.TabIndex = 1;
			this.tbAddon.TabStop = false;
			// 
			// cbLöschsperre
			// 
			this.cbLöschsperre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbLöschsperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbLöschsperre.Location = new System.Drawing.Point(380, 195);
			this.cbLöschsperre.Name = "cbLöschsperre";
			this.cbLöschsperre.Size = new System.Drawing.Size(112, 21);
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
			this.tbVariantenBeschreibung.MaxLength = 32767;
			this.tbVariantenBeschreibung.Name = "tbVariantenBeschreibung";
			this.tbVariantenBeschreibung.Size = new System.Drawing.Size(310, 20);
			this.tbVariantenBeschreibung.TabIndex = 2;
			// 
			// tbHerstellernummer
			// 
			this.tbHerstellernummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tbHerstellernummer.BackColor = System.Drawing.Color.Beige;
			this.tbHerstellernummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHerstellernummer.Location = new System.Drawing.Point(64, 80);
			this.tbHerstellernummer.MaxLength = 32767;
			this.tbHerstellernummer.Name = "tbHerstellernummer";
			this.tbHerstellernummer.Protected = true;
			this.tbHerstellernummer.ReadOnly = true;
			this.tbHerstellernummer.Size = new System.Drawing.Size(136, 20);
			this.tbHerstellernummer.TabIndex = 3;
			this.tbHerstellernummer.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 82);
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
			this.chWert,
			this.chKürzel});
			this.lvOptionsWerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvOptionsWerte.FullRowSelect = true;
			this.lvOptionsWerte.GridLines = true;
			this.lvOptionsWerte.HideSelection = false;
			this.lvOptionsWerte.Location = new System.Drawing.Point(64, 112);
			this.lvOptionsWerte.Name = "lvOptionsWerte";
			this.lvOptionsWerte.Protected = false;
			this.lvOptionsWerte.Size = new System.Drawing.Size(310, 128);
			this.lvOptionsWerte.SpalteAnpassen = true;
			this.lvOptionsWerte.SpaltenGeschützt = new int[3];
			this.lvOptionsWerte.TabIndex = 5;
			this.lvOptionsWerte.UseCompatibleStateImageBehavior = false;
			this.lvOptionsWerte.View = System.Windows.Forms.View.Details;
			this.lvOptionsWerte.ItemActivate += new System.EventHandler(this.lvOptionsWerte_ItemActivate);
			// 
			// chOption
			// 
			this.chOption.Text = "Option";
			this.chOption.Width = 74;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 108;
			// 
			// chKürzel
			// 
			this.chKürzel.Text = "Add-on";
			this.chKürzel.Width = 102;
			// 
			// buKonfigurieren
			// 
			this.buKonfigurieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buKonfigurieren.Location = new System.Drawing.Point(380, 16);
			this.buKonfigurieren.Name = "buKonfigurieren";
			this.buKonfigurieren.Size = new System.Drawing.Size(124, 23);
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
	}


	/// <summary>
	/// Carries the variant before and after configuration for BeforeVarianteChanged; both values
	/// can still be replaced after construction.
	/// </summary>
	public class VarianteChangedEventArgs: EventArgs
	{
		WaWi.Artikel.Artikelstamm.Artikel newValue;
		WaWi.Artikel.Artikelstamm.Artikel oldValue;

		public VarianteChangedEventArgs(WaWi.Artikel.Artikelstamm.Artikel OldValue, WaWi.Artikel.Artikelstamm.Artikel NewValue)
		{
			this.oldValue = OldValue;
			this.newValue = NewValue;
		}

		public WaWi.Artikel.Artikelstamm.Artikel NewValue 
		{
			set {newValue = value;}
			get {return newValue;}
		}

		public WaWi.Artikel.Artikelstamm.Artikel OldValue
		{
			set {oldValue = value;}
			get {return oldValue;}
		}
	}
}
