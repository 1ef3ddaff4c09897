/*
 * Shows the discounts, fixed prices and surcharges of a RabattCollection in an editable list, and
 * lets the user add, edit, delete and bulk-import quantity tiers. Assigning Rabatte while a user
 * is logged in calls Maskenladen. It passes each Rabatt through RabattAnzeigen, builds a row with
 * CreateItem and UpdateItem, and sorts the rows by quantity. UpdateItem reads the unit, the
 * purchase factor and the price quantity from the database, using a cache keyed by article that
 * lives only for one load. The add and edit events of the list open the dialog returned by
 * GetRabattDialog, which a derived control has to supply. The server date read in the constructor
 * decides which rows turn red and show an expiry tooltip.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using BelegeModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul.Staffeldefinitionen;
using WindowsControlLibrary.SpecialControls;


namespace ArtikelModul.Rabatte
{   
	/// <summary>
	/// Das Control kann alle Rabatte von einem kompletten Kunden, Projekt und Lieferanten anzeigen
	/// und verändern. Sollte auch ein Katalogartikel bzw. Artikel übergeben werden, erscheinen auch
	/// nur die Rabatte von diesem Artikel.
	/// </summary>
	public class RabatteControl : WindowsControlLibrary.Base.ZephirUserControl, IEmptyableControl , IProtectableControl
	{

		/// <summary>
		/// Required field for designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Image strip loaded from the form resources; nothing in this class assigns it to the
        /// list.
        /// </summary>
        private System.Windows.Forms.ImageList stateImageList;
        /// <summary>
        /// Each discount row keeps its Rabatt in Tag. The list's own NeuItem row is skipped by the
        /// selection helpers below.
        /// </summary>
        protected WindowsControlLibrary.SpecialControls.EditableListView lvStaffelpreise;
        protected System.Windows.Forms.ColumnHeader chBemerkungen;
        protected System.Windows.Forms.ColumnHeader chDateBis;
        protected System.Windows.Forms.ColumnHeader chDateVon;
        protected System.Windows.Forms.ColumnHeader chEinheit;
        protected System.Windows.Forms.ColumnHeader chPreisRabatt;
        protected System.Windows.Forms.ColumnHeader chArtikel;
        protected System.Windows.Forms.ColumnHeader chArtikelnummer;
        protected System.Windows.Forms.ColumnHeader chHersteller;
        protected System.Windows.Forms.ColumnHeader chKunde;
        protected System.Windows.Forms.ColumnHeader chLieferant;
        protected System.Windows.Forms.ColumnHeader chLieferzeit;
        protected System.Windows.Forms.ColumnHeader chMenge;
        protected System.Windows.Forms.ColumnHeader chPreisPro;
        protected System.Windows.Forms.ColumnHeader chPreisProVK;
        protected System.Windows.Forms.ColumnHeader chPreisQuelle;
        protected System.Windows.Forms.ColumnHeader chProjekt;
        protected System.Windows.Forms.ColumnHeader chQuellBelegTyp;
        protected System.Windows.Forms.ColumnHeader chZeichnungsnummer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
                // Only the designer container is disposed here; the list and its columns belong to
                // Controls and are released by the base class.
                if (disposing && components != null)
            {
                components.Dispose();
            }
                base.Dispose(disposing);
        }
        #region Vom Komponenten-Designer generierter Code

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        ///
        #region InitializeComponent ()
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelModul.Rabatte.RabatteControl));
            this.lvStaffelpreise = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chPreisRabatt = new System.Windows.Forms.ColumnHeader();
            this.chPreisProVK = new System.Windows.Forms.ColumnHeader();
            this.chLieferzeit = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.chDateVon = new System.Windows.Forms.ColumnHeader();
            this.chDateBis = new System.Windows.Forms.ColumnHeader();
            this.chPreisQuelle = new System.Windows.Forms.ColumnHeader();
            this.chQuellBelegTyp = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chProjekt = new System.Windows.Forms.ColumnHeader();
            this.chEinheit = new System.Windows.Forms.ColumnHeader();
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lvStaffelpreise
            // 
            this.lvStaffelpreise.AllowColumnReorder = true;
            this.lvStaffelpreise.BackColor = System.Drawing.SystemColors.Window;
            this.lvStaffelpreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArtikel,
            this.chArtikelnummer,
            this.chZeichnungsnummer,
            this.chMenge,
            this.chPreisPro,
            this.chPreisRabatt,
            this.chPreisProVK,
            this.chLieferzeit,
            this.chBemerkungen,
            this.chDateVon,
            this.chDateBis,
            this.chPreisQuelle,
            this.chQuellBelegTyp,
            this.chKunde,
            this.chLieferant,
            this.chHersteller,
            this.chProjekt,
            this.chEinheit});
            this.lvStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStaffelpreise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStaffelpreise.FullRowSelect = true;
            this.lvStaffelpreise.GridLines = true;
            this.lvStaffelpreise.HideSelection = false;
            this.lvStaffelpreise.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Order;
            this.lvStaffelpreise.Location = new System.Drawing.Point(0, 0);
            this.lvStaffelpreise.MultiSelect = true;
            this.lvStaffelpreise.Name = "lvStaffelpreise";
            this.lvStaffelpreise.Protected = false;
            this.lvStaffelpreise.Size = new System.Drawing.Size(1016, 184);
            this.lvStaffelpreise.TabIndex = 0;
            this.lvStaffelpreise.UseCompatibleStateImageBehavior = false;
            this.lvStaffelpreise.View = System.Windows.Forms.View.Details;
            this.lvStaffelpreise.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelpreise_ItemLöschen);
            this.lvStaffelpreise.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvStaffelpreise_RequestToolTip);
            this.lvStaffelpreise.UserSettingsLoading += new System.EventHandler(this.lvStaffelpreise_UserSettingsLoading);
            this.lvStaffelpreise.SelectedIndexChanged += new System.EventHandler(this.lvStaffelpreise_SelectedIndexChanged);
            this.lvStaffelpreise.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffelpreise_ItemBearbeiten);
            // 
            // chArtikel
            // 
            this.chArtikel.Text = "Artikel";
            this.chArtikel.Width = 100;
            // 
            // chArtikelnummer
            // 
            this.chArtikelnummer.Text = "Artikelnummer";
            this.chArtikelnummer.Width = 100;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            this.chZeichnungsnummer.Width = 125;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 50;
            // 
            // chPreisPro
            // 
            this.chPreisPro.Text = "Preis pro";
            this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisPro.Width = 70;
            // 
            // chPreisRabatt
            // 
            this.chPreisRabatt.Text = "Preis / Rabatt";
            this.chPreisRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisRabatt.Width = 91;
            // 
            // chPreisProVK
            // 
            this.chPreisProVK.Text = "Preis pro VKE";
            this.chPreisProVK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chPreisProVK.Width = 91;
            // 
            // chLieferzeit
            // 
            this.chLieferzeit.Text = "Lieferzeit";
            this.chLieferzeit.Width = 62;
            // 
            // chBemerkungen
            // 
            this.chBemerkungen.Text = "Bemerkungen";
            this.chBemerkungen.Width = 130;
            // 
            // chDateVon
            // 
            this.chDateVon.Text = "Gilt ab";
            // 
            // chDateBis
            // 
            this.chDateBis.Text = "Gilt bis";
            // 
            // chPreisQuelle
            // 
            this.chPreisQuelle.Text = "Beleg-Nr.";
            this.chPreisQuelle.Width = 100;
            // 
            // chQuellBelegTyp
            // 
            this.chQuellBelegTyp.Text = "Belegtyp";
            this.chQuellBelegTyp.Width = 130;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 100;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 100;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            this.chHersteller.Width = 100;
            // 
            // chProjekt
            // 
            this.chProjekt.Text = "Projekt";
            this.chProjekt.Width = 100;
            // 
            // chEinheit
            // 
            this.chEinheit.Text = "Einheit";
            // 
            // stateImageList
            // 
            this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stateImageList.Images.SetKeyName(0, "");
            this.stateImageList.Images.SetKeyName(1, "");
            this.stateImageList.Images.SetKeyName(2, "");
            this.stateImageList.Images.SetKeyName(3, "");
            // 
            // RabatteControl
            // 
            this.Controls.Add(this.lvStaffelpreise);
            this.Name = "RabatteControl";
            this.Size = new System.Drawing.Size(1016, 184);
            this.ResumeLayout(false);
        }

        #endregion
        #endregion		

#endregion 

        /// <summary>
        /// Starts at the enum's default value until a caller sets the property. It is checked for
        /// every Rabatt during Maskenladen.
        /// </summary>
        private AnzeigeFilter anzeigeFilter;
        /// <summary>
        /// Server date taken in the constructor. Rows whose DateBis falls before it are painted red
        /// and get the expiry tooltip.
        /// </summary>
        private DateTime date;
		/// <summary>
		/// Source collection for every load. When it is null, CheckParam rejects add, edit and
		/// delete, and Maskenladen leaves the list empty.
		/// </summary>
		private RabattCollection rabatte;

		/// <summary>
		/// gesetzt von Control. <see cref="EmpfohlenerWert"/> sollte dann verwendet werden
		/// </summary>
		public decimal EmpfohlenerWert = 0M;

		/// <summary>
		/// Lieferant, der neuen Rabatten ohne Lieferant zugewiesen wird
		/// </summary>
		public LieferantenModul.Lieferant EmpfohlenerLieferant;
		
		/// <summary>
		/// Wenn dieses Flag gesetzt wird, werden statt den Preisprozuzügl. raus die "Kalkulierten Preisen"
		/// angezeigt
		/// </summary>
		protected bool FaktorVKzuPPSermitteln = false;

		/// <summary>
		/// Lieferantenkatalog, dessen Währung für neue Rabatte verwendet wird
		/// </summary>
		protected LieferantenkatalogModul.Lieferantenkatalog lieferantenartikel;

		/// <summary>
		/// Raised again with this control as sender whenever the inner list's selection changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Gibt an ob die CheckBoxes dargestellt werden sollen.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowCheckBoxes
		{
			get
			{
				// Delegates straight to the inner list. AusgewählteRabatte reads the resulting
				// state images to find the checked rows.
				return this.lvStaffelpreise.CheckBoxes;
			}
			set
			{
				this.lvStaffelpreise.CheckBoxes = value;
			}
		}

		/// <summary>
		/// Ref. auf die Liste
		/// </summary>
		public WindowsControlLibrary.SpecialControls.EditableListView LvStaffelpreise
		{
			get
			{
				return this.lvStaffelpreise;
			}
		}


		/// <summary>
		/// True wenn mind. eine (nicht die Spalte) Spalte "neu/Neu" vorhanden ist.
		/// </summary>
		public bool StaffelpreiseVorhanden
		{
			get
			{
				// wenn das Control leer ist oder nur den "Neu" Eintrag hat, dann gibt es keine Staffelpreise
				if (lvStaffelpreise.Items.Count == 0) return false;
				// The NeuItem row may be present, so the result is true as soon as any other row
				// is found.
				foreach (System.Windows.Forms.ListViewItem lvi in lvStaffelpreise.Items)
					if (lvi != lvStaffelpreise.NeuItem)
						return true;
				return false;
			}
		}

		/// <summary>
		/// Wenn keine Daten in diesem Control vorhanden sind, wird ein NULL zurück gegeben
		/// </summary>
		public Rabatt AusgewählterRabatt
		{
			get
			{
				// Uses only the first selected row. With several rows selected, the rest are
				// ignored.
				if (lvStaffelpreise.SelectedItems.Count == 0 || lvStaffelpreise.SelectedItems[0] == lvStaffelpreise.NeuItem)
					return null;
				else
					return lvStaffelpreise.SelectedItems[0].Tag as Rabatt;
			}
		}

		/// <summary>
		/// Gibt die Liste aller der mit einem Häkchen versehenen Rabatte zurück
		/// </summary>
		public Rabatt[] AusgewählteRabatte
		{
			get
			{
				// This local list hides the field of the same name. It collects the checked rows
				// only.
				List<Rabatt> rabatte = new List<Rabatt>();
				foreach (ListViewItem lvi in lvStaffelpreise.Items)
				{
					if (lvi != lvStaffelpreise.NeuItem)
					{
                        // With CheckBoxes on, WinForms uses state image 0 for an unchecked row, so
                        // any other index counts as checked.
                        if (lvi.StateImageIndex != 0)
                            rabatte.Add((lvi.Tag as Rabatt));
					}
				}
				return rabatte.ToArray();
			}
		}

		/// <summary>
		/// Initialisiert dieses Control. Es wird eine Liste gespeichert, bei jeder Änderung der Aussenwelt
		/// wird diese Liste neu geladen.
		/// </summary>
		public virtual RabattCollection Rabatte
		{
			get
			{
				return rabatte; 
			}
			set
			{
                // Without a logged-in user the assignment is ignored. The old collection stays and
                // the list is not reloaded.
                if (Benutzerverwaltung.User.Current == null)
                    return;
                rabatte=value; 
				// Rebuilds the entire list from the new collection, so each assignment discards
				// any unsaved row state.
				Maskenladen();
			}
		}

		/// <summary>
		/// Gibt an, ob der Menüpunkt zum Importieren von Staffeln im Kontextmenü enthalten ist
		/// </summary>
		public bool StaffelImportierenMöglich
		{
			get
			{
				// miImport and its separator exist only if a user was logged in when the control
				// was constructed. Both accessors depend on that.
				return this.lvStaffelpreise.ContextMenu.MenuItems.Contains(miImport);
			}
			set
			{
				if (value)
				{
					// The check keeps the menu item from being added twice.
					if (!this.StaffelImportierenMöglich)
						this.lvStaffelpreise.ContextMenu.MenuItems.Add(miImport);
				}
				else if (this.StaffelImportierenMöglich)
				{
					this.lvStaffelpreise.ContextMenu.MenuItems.Remove(miImport);
				}
			}
		}

		/// <summary>
        /// setze Staffelfaktor VE-->Einheit um Eingabe gleich in Einheit haben zu können. Default ist 1
		/// </summary>
		public decimal DefaultFaktorMengeZuVKE = 1.0M;

        /// <summary>
        /// setze Einheit, Default ist "" (leer)
        /// </summary>
        public string DefaultEinheit = "";
		/// <summary>
		///	Initialisiert dieses Control
		/// </summary>
		public RabatteControl()
		{
			// Everything below needs a logged-in user, because it reads the database date and
			// attaches menu entries. Without one, only AllowNew is set.
			InitializeComponent();
            if (Benutzerverwaltung.User.Current != null)
            {
                this.miImportSeparator = this.lvStaffelpreise.ContextMenu.MenuItems.Add("-");
                miImport = new MenuItem();
                miImport.Text = Sprachtools.Translate("Staffeln Importieren");
                miImport.Click += new System.EventHandler(this.miImport_Click);
                miImport.DefaultItem = true;
                this.lvStaffelpreise.ContextMenu.MenuItems.Add(miImport);

                if (Benutzerverwaltung.User.Current != null)
                {
                    // The database server's date is used instead of the local clock. It is read
                    // once, so a control kept open past midnight still compares against the old
                    // day.
                    this.date = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                }
                //Initialiserung der Items
                ZephirColumnTypes[] types = new ZephirColumnTypes[lvStaffelpreise.Columns.Count];
                types[chDateVon.Index] = ZephirColumnTypes.Date;
                types[chDateBis.Index] = ZephirColumnTypes.Date;
                types[chPreisRabatt.Index] = ZephirColumnTypes.Text;
                types[chPreisPro.Index] = ZephirColumnTypes.Float;
                types[chPreisProVK.Index] = ZephirColumnTypes.Float;
                types[chMenge.Index] = ZephirColumnTypes.Float;
                types[chLieferzeit.Index] = ZephirColumnTypes.Text;
                types[chPreisQuelle.Index] = ZephirColumnTypes.Integer;
                types[chQuellBelegTyp.Index] = ZephirColumnTypes.String;
                
                // The editable list uses these types for its cells, e.g. two date columns and a
                // numeric quantity column.
                lvStaffelpreise.SetColumnTypes(types);

                // Shows or hides the import entries each time the menu opens. See
                // ContextMenu_Popup.
                lvStaffelpreise.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            }

			// Runs even without a user, so the add handler is always attached after construction.
			AllowNew = true;
		}

		/// <summary>
        /// erzeugt ZephirColumnTypes bei Bedarf (Spalten benannt auf was sie sollten )
		/// </summary>
		/// <returns></returns>
        public ZephirColumnTypes[] GetZephirColumnTypes()
        {
            // Unlike the constructor, this builds a type for every column. It skips any column
            // whose Index is -1, because that column is not part of the list.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvStaffelpreise.Columns.Count];
            if (chArtikel.Index >= 0) types[chArtikel.Index] = ZephirColumnTypes.String;
            if (chArtikelnummer.Index >= 0) types[chArtikelnummer.Index] = ZephirColumnTypes.String;
            if (chBemerkungen.Index >= 0) types[chBemerkungen.Index] = ZephirColumnTypes.String;
            if (chDateBis.Index >= 0) types[chDateBis.Index] = ZephirColumnTypes.Date;
            if (chDateVon.Index >= 0) types[chDateVon.Index] = ZephirColumnTypes.Date;
            if (chEinheit.Index >= 0) types[chEinheit.Index] = ZephirColumnTypes.String;
            if (chHersteller.Index >= 0) types[chHersteller.Index] = ZephirColumnTypes.String;
            if (chKunde.Index >= 0) types[chKunde.Index] = ZephirColumnTypes.String;
            if (chLieferant.Index >= 0) types[chLieferant.Index] = ZephirColumnTypes.String;
            if (chLieferzeit.Index >= 0) types[chLieferzeit.Index] = ZephirColumnTypes.Text;
            if (chMenge.Index >= 0) types[chMenge.Index] = ZephirColumnTypes.Float;
            if (chPreisPro.Index >= 0) types[chPreisPro.Index] = ZephirColumnTypes.Float;
            if (chPreisProVK.Index >= 0) types[chPreisProVK.Index] = ZephirColumnTypes.Float;
            if (chPreisQuelle.Index >= 0) types[chPreisQuelle.Index] = ZephirColumnTypes.Integer;
            if (chPreisRabatt.Index >= 0) types[chPreisRabatt.Index] = ZephirColumnTypes.String;
            if (chProjekt.Index >= 0) types[chProjekt.Index] = ZephirColumnTypes.String;
            if (chQuellBelegTyp.Index >= 0) types[chQuellBelegTyp.Index] = ZephirColumnTypes.String;
            if (chZeichnungsnummer.Index >= 0) types[chZeichnungsnummer.Index] = ZephirColumnTypes.String;
         

            return types;
        }

        private ListViewEditEventHandler editHandler;

		/// <summary>
		/// Erlaubt/Verbietet das Anlegen neuer elemente.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowNew
		{
			get
			{
				// The add capability is encoded only by whether the handler delegate is stored.
				// There is no separate flag.
				return (this.editHandler != null);
			}
			set
			{
				// The early return keeps the same handler from being subscribed twice or removed
				// when it was never added.
				if (value == this.AllowNew) return;
				if (value)
				{
					this.editHandler = new ListViewEditEventHandler(this.lvStaffelpreise_ItemHinzufügen);
					this.lvStaffelpreise.ItemHinzufügen += this.editHandler;
				}
				else
				{
					this.lvStaffelpreise.ItemHinzufügen -= this.editHandler;
					this.editHandler = null;
				}
			}
		}

        #region miImport
        private void miImport_Click(object sender, EventArgs e)
        {
            // Opens the tier-definition picker. Its chosen definition is merged into the current
            // discounts by quantity.
            using (StaffeldefinitionenFormular dlg = new StaffeldefinitionenFormular(User.Current, true,""))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Staffeldefinition def = dlg.GewählteStaffeldefinition;
                    // This return leaves the using block before Maskenladen, so the list is not
                    // reloaded in this case.
                    if (def == null) { ZephirEvents.Notification(Sprachtools.Translate("Es wurde keine Staffeldefinition ausgewählt"));  return; } ;
                    // Maps each quantity to the first Rabatt found with it. Later discounts with
                    // the same quantity are never overwritten by the import.
                    Hashtable staffeln = new Hashtable();

                    foreach (Rabatt r in this.rabatte.Rabatte)
                    {
                        if ( staffeln[r.Menge] == null)
                        {
                            staffeln.Add(r.Menge, r);
                        }
                    }
                    // Once the user ticks "don't ask again", the last answer is reused for every
                    // later clash. Example: tiers 1, 10 and 100 where 10 and 100 already exist.
                    // Answering Yes at 10 with the tick set overwrites 100 silently.
                    bool nachfragen = false;
                    {
                        // Holds the latest answer. It stays false until the first clash is
                        // answered.
                        bool dieseDefinitionbesttigen = false;
                        foreach (StaffeldefinitionenEintrag e2 in def)
                        {
                            Rabatt existierenderRabatt = (Rabatt)staffeln[e2.Menge];
                            if (existierenderRabatt != null)
                            {
                                if ( ! nachfragen )
                                {
                                    StaffelpreiseImportMsgBox msg = new StaffelpreiseImportMsgBox(e2.Menge);

                                    dieseDefinitionbesttigen = (msg.ShowDialog() ==  DialogResult.Yes);
                                    if ( msg.NichtMehrFragen )
                                        nachfragen = true;
                                }

                                if (dieseDefinitionbesttigen)
                                {
                                    // Copies as many entries as the definition supplies into the
                                    // existing price list, then saves at once.
                                    for (int z = 0; z < e2.Preislisten.Length; z++ )                                    
                                        existierenderRabatt.Preisliste[z] = e2.Preislisten[z];                                    
                                        
                                    existierenderRabatt.Save();
                                }
                            }
                            else
                            {
                                // Quantities not yet present become new quantity-based discounts
                                // and are saved immediately, like overwritten existing tiers.
                                Rabatt newR = new Rabatt(rabatte);
                                newR.Menge = e2.Menge;
                                newR.RabattTyp = RabattTyp.RabattAbMenge;
                                // This loop runs to the length of the new Rabatt's price list and
                                // reads the definition's array at the same positions.
                                for (int z = 0; z < newR.Preisliste.Length; z++)                                
                                    newR.Preisliste[z]= (e2.Preislisten[z]);                                    

                                newR.Save();
                            }
                        }
                    }
                }
              
                   

                // Reached whether or not the dialog was confirmed. The list is rebuilt from
                // rabatte after every import attempt except the one with no definition selected.
                Maskenladen();
            }
        }
        #endregion

		/// <summary>
		/// Wird in der Mitte der Initialisierung des Controls aufgerufen. Fügt die DataRow Objekte in die Liste ein.
		/// </summary>
		protected virtual void Maskenladen()
		{
			// The list is always cleared first. With rabatte null it stays empty, which is how
			// Empty works.
			this.lvStaffelpreise.Empty();
			if (this.rabatte != null)
			{
				// Currency caching is switched on for the duration of the load. The earlier
				// setting is restored in finally, even if a row throws.
				bool cachingWährung = WährungsModul.Währung.CacheDataFromDB_Währung;
				WährungsModul.Währung.CacheDataFromDB_Währung = true;
				try
				{
					List<ListViewItem> liste = new List<ListViewItem>();
                    // A fresh cache for each load, so unit data is queried once per article per
                    // load and is never stale across loads.
                    this.mengeEinheitDbCache = new SortedList<int, MengeEinheitDbCache>();
					foreach (Rabatt r in rabatte.Rabatte)
					{
						if (RabattAnzeigen(r))
						{
							// The default supplier is put back on discounts that belong to it but
							// arrived without a loaded supplier object.
							if (!r.IstLieferantGeladen && r.LieferantID == this.rabatte.DefaultWerte.LieferantID)
							{
								//setze den Lieferanten (ist nach dem Laden nicht mehr gesetzt)
								r.Lieferant = this.rabatte.DefaultWerte.Lieferant;
							}
							ListViewItem lvi = CreateItem(r);
							if (r.DateBis != null && r.DateBis.Date < this.date)
							{
								this.ListViewItemBackColor(lvi, System.Drawing.Color.Red);
							}
							liste.Add(lvi);
						}
					}
					// Rows are added in one batch, then sorted ascending by the quantity column.
					this.lvStaffelpreise.Items.AddRange(liste.ToArray());
					this.lvStaffelpreise.SortBy(this.chMenge, true);
					// After sorting, the list may hold only the new-entry row followed by one
					// discount. In that case the single discount is pre-checked.
					if (this.lvStaffelpreise.Items.Count == 2 && lvStaffelpreise.Items[0] == this.lvStaffelpreise.NeuItem)
						this.lvStaffelpreise.Items[1].Checked = true;
				}
				finally
				{
					WährungsModul.Währung.CacheDataFromDB_Währung = cachingWährung;
                    // Clearing the cache means that UpdateItem calls made after the load, for
                    // example after editing, query the database each time.
                    this.mengeEinheitDbCache = null;
				}
			}
		}

		/// <summary>
		/// Sofern keine speziellen Actions notwendig sind wurde das Einfügen zusammengefaßt
		/// </summary>
		public void CreateAndAddItem(Rabatt r)
		{
			// Appends at the end of the list without applying the display filter or re-sorting.
			ListViewItem lvi = this.CreateItem(r);

			this.lvStaffelpreise.Items.Add(lvi);
		}

		/// <summary>
		/// Sofern keine speziellen Actions notwendig sind wurde das Erstellen zusammengefaßt
		/// </summary>
		private ListViewItem CreateItem(Rabatt r)
		{
            // The array is sized to the column count, so every column index used in UpdateItem has
            // a subitem.
            ListViewItem lvi = new ListViewItem(new string[lvStaffelpreise.Columns.Count]);
			// Without this, the per-subitem background colours set by ListViewItemBackColor would
			// not be displayed.
			lvi.UseItemStyleForSubItems = false;
			lvi.Tag = r;
			this.UpdateItem(lvi);
			return lvi;
		}

		/// <summary>
		/// Setzt für ein Item mehrere Farben von Subitems
		/// </summary>
		/// <param name="lvi">Item, das manipuliert wird</param>
		/// <param name="backColor">Die Farbe, die gesetzt wird</param>
		protected void ListViewItemBackColor(ListViewItem lvi, Color backColor)
		{
			// Colours every subitem, including the first one, which carries the item's main text.
			foreach (ListViewItem.ListViewSubItem lviSI in lvi.SubItems)
			{
				lviSI.BackColor = backColor;
			}
		}

		
		/// <summary>
		/// Überschrieben um andere Darstellung zu erhalten
		/// </summary>
		protected virtual void UpdateItem(ListViewItem lvi)
		{
            // Stays null when no database lookup applies. It is stored in the price-per-VKE cell's
            // Tag at the end.
            MengeEinheitDbCache meh = null;
			Rabatt r = (Rabatt) lvi.Tag;

			lvi.SubItems[this.chMenge.Index].Text = Rabatt.MengeFormat(r.Menge, r.RabattTyp);
			// Keeps the raw quantity beside the formatted text in that cell.
			lvi.SubItems[this.chMenge.Index].Tag = r.Menge;
			// Expired rows are red. All others get the protected or default background, so that
			// Protected can later swap them.
			if (r.DateBis != null && r.DateBis.Date < this.date)
				ListViewItemBackColor(lvi, System.Drawing.Color.Red);
			else
                ListViewItemBackColor(lvi, this.Protected ? WindowsControlLibrary.ZephirColors.ProtectedBackColor : WindowsControlLibrary.ZephirColors.DefaultBackColor);
			lvi.SubItems[this.chPreisRabatt.Index].Text = Rabatt.WertFormat(r.Wert, r.RabattTyp, r.Währung);
			string sel = "";
			// The defaults of 1 keep the per-VKE division valid when nothing is read from the
			// database.
			decimal vktoEinheit = 1;
			decimal erhfak = 1;
			bool bfakVkZuEk = false;
			decimal lpemenge = 1; //PPS menge
            int iArtikelId = 0; //aka neue Rabatte

			string mehrspalten = "";
			string fromJoins = "";
            // The extra column is only selected when the flag is set. It is read back further down
            // only under the same flag.
            if (this.FaktorVKzuPPSermitteln)
            {
                if (DatensatzToolkit.IsValidID(r.KatalogartikelID) && r.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
                {
                    //bei LieferantenArtikel ist vkzups im Artikel
                    mehrspalten = ",IF (b.fpfaktorvkzupps IS NULL,1,fpfaktorvkzupps) AS fpfaktorvkzupps";
                    fromJoins = " LEFT JOIN varianten v ON l.variantenid=v.variantenid LEFT JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID";
                }
                else
                {
                    //bei Artikel ist vkzups im Basisartikel
                    mehrspalten = ",b.fpfaktorvkzupps";
                }
            }

            //die Art die letzten drei Einheiten-Spalten zu bestimmen hängt von Lieferant ab / Kunde ab
			if (DatensatzToolkit.IsValidID(r.KatalogartikelID))
			{
				// Purchase discounts on a supplier catalog article read quantity, unit and factor
				// from the purchase factor record. Sales discounts read them from the base
				// article.
				if (r.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
				{
                    //Lieferant
                    sel = "SELECT f.fpEKMenge AS fpMenge,f.aEKEinheit AS eh,f.fpfaktorekzuvk AS fak, f.bFaktorVkZuEk AS bfakVkZuEk" + mehrspalten + 
                        " FROM lieferantenartikelstamm l JOIN einkauffaktor f ON f.EKFaktorID=l.EKFaktorID AND l.LieferantenArtikelstammID=" + r.KatalogartikelID +
                        fromJoins;
                    // Catalog entries use 1 minus their ID as the cache key. For KatalogartikelID
                    // 5 the key is -4, which keeps it apart from positive ArtikelID keys.
                    iArtikelId = 1- r.KatalogartikelID;
				}
				else if (r.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
				{
					// For a sales discount on a catalog article, no query is built unless
					// ArtikelID is above 1. The unit then falls back to DefaultEinheit.
					if (r.ArtikelID > 1)
					{
                        sel = "SELECT b.fpVKMenge AS fpMenge, b.aVKEinheit AS eh, 1 AS fak, 0 AS bfakVkZuEk" +mehrspalten+
                            " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + r.ArtikelID;
                        iArtikelId = r.ArtikelID;
					}
				}
			}
            // sonst Artikel
            else if (DatensatzToolkit.IsValidID(r.ArtikelID))
            {
                if (r.WaWiBereich == FiBuModul.Base.WaWiBereich.Einkauf)
                {
                    sel = "SELECT f.fpEKMenge AS fpMenge,f.aEKEinheit AS eh, f.fpfaktorekzuvk AS fak, f.bFaktorVkZuEk AS bfakVkZuEk" + mehrspalten + 
                        " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + r.ArtikelID + " JOIN einkauffaktor f ON f.EKFaktorID=b.EKFaktorID";
                    iArtikelId= r.ArtikelID;
                }
                else if (r.WaWiBereich == FiBuModul.Base.WaWiBereich.Verkauf)
                {
                    sel = "SELECT b.fpVKMenge AS fpMenge, b.aVKEinheit AS eh, 1 AS fak, 0 AS bfakVkZuEk" + mehrspalten + 
                        " FROM basisartikel b JOIN varianten v ON v.BasisartikelID=b.BasisartikelID AND v.VariantenID=" + r.ArtikelID;
                    iArtikelId= r.ArtikelID;
                }
            }
            //wenn eine Select-Anweisung resultiert, dann hole Daten aus der Datenbank
            if (sel != "")
            {
                // A cache hit gives the same values the query computed the first time, including
                // the unit text.
                if (this.mengeEinheitDbCache != null && this.mengeEinheitDbCache.TryGetValue(iArtikelId, out meh))
                {
                    vktoEinheit = meh.faktorVKEzuPPS;
                    erhfak = meh.faktorZuVKE;
                    bfakVkZuEk = meh.bfaktorVkZuEk;
                    lpemenge = meh.preisPro;
                    lvi.SubItems[this.chEinheit.Index].Text = meh.einheit;
                }
                else
                {
                    // At most one row is expected. Only the first row is read.
                    using (DataReaderEx drEx = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                        sel, 
                        new Parameter[0]))
                    {
                        if (drEx.Read())
                        {
                            // A factor of 0 or less becomes 1. When the flag is set, the factor is
                            // inverted: for example, 4 becomes 0.25.
                            erhfak = drEx.GetNullsafeDecimal("fak");
                            bfakVkZuEk = drEx.GetBoolean("bfakVkZuEk");
                            if (erhfak <= 0M)
                                erhfak = 1;
                            else if (bfakVkZuEk)
                                erhfak = 1M / erhfak;

                            // The price quantity falls back to 1, so the per-VKE division below
                            // never divides by zero.
                            lpemenge = drEx.GetNullsafeDecimal("fpMenge");
                            if (lpemenge <= 0)
                            {
                                lpemenge = 1M;
                            }
                            // The column exists only when FaktorVKzuPPSermitteln added it to the
                            // query, so it is read only in that case.
                            if (this.FaktorVKzuPPSermitteln)
                            {
                                vktoEinheit = drEx.GetNullsafeDecimal("fpfaktorvkzupps");
                                if (vktoEinheit <= 0M)
                                {
                                    vktoEinheit = 1;
                                }
                            }
                            lvi.SubItems[this.chEinheit.Index].Text = drEx.GetNullsafeString("eh");
                        }
                        else
                        {
                            //wenn nix da ist (Weil der Rabatt in der DB veraltet ist, kann es zu keinem Ergebnis kommen)
                            lvi.SubItems[this.chEinheit.Index].Text = this.DefaultEinheit;
                        }
                        //speichern Datenbankabfrageergebnis im Cache;
                        meh = new MengeEinheitDbCache();
                        meh.faktorVKEzuPPS = vktoEinheit;
                        meh.faktorZuVKE = erhfak;
                        meh.bfaktorVkZuEk = bfakVkZuEk;
                        meh.preisPro = lpemenge;
                        meh.einheit = lvi.SubItems[this.chEinheit.Index].Text;
                        // Results are stored only during Maskenladen. Because TryGetValue missed
                        // just before, this Add cannot meet an existing key.
                        if (this.mengeEinheitDbCache != null)
                        {
                            this.mengeEinheitDbCache.Add(iArtikelId, meh);
                        }
                    }
                }
			}
			else
			{
                //kein (L)Artikel bekannt: verwende Standard z.B.Verkaufsartikel
                lvi.SubItems[this.chEinheit.Index].Text = this.DefaultEinheit;
			}
			// Shows the price quantity, e.g. "x 10".
			lvi.SubItems[this.chPreisPro.Index].Text = "x " + Fenvito.Format.NKSMinAnzeige(lpemenge);

			if (r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.FestpreisBisMenge)
			{
				// The fixed price is divided by the factor times the price quantity. Wert 100,
				// factor 4 (not inverted) and fpMenge 10 give 100 / 40 = 2.5.
				lvi.SubItems[this.chPreisProVK.Index].Text = Rabatt.WertFormat(r.Wert / (erhfak * lpemenge), r.RabattTyp, r.Währung);
			}
			else if (r.RabattTyp == RabattTyp.RabattAbMenge)
			{
				lvi.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Rabatt");
			}
			else if (r.RabattTyp == RabattTyp.NachlassFestAbMenge)
			{
				lvi.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachlass");
			}
			else
			{
				lvi.SubItems[this.chPreisProVK.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zuschlag");
			}

			// Downstream code can read the unit data used for this row from this cell.
			lvi.SubItems[this.chPreisProVK.Index].Tag = meh;

			lvi.SubItems[this.chDateVon.Index].Text = (r.DateVon == null ? "" : r.DateVon.Date.ToShortDateString());
			lvi.SubItems[this.chDateBis.Index].Text = (r.DateBis == null ? "" : r.DateBis.Date.ToShortDateString());
			lvi.SubItems[this.chBemerkungen.Index].Text = r.Bemerkung;
			// A column removed from the list has Index -1, so its cell is skipped.
			if (this.chPreisQuelle.Index != -1)
			{
				// 0 and -1 both mean "no source document" and show an empty cell.
				if (r.PreisQuelle == 0 || r.PreisQuelle == -1)
				{
					lvi.SubItems[this.chPreisQuelle.Index].Text = "";
				}
				else
				{
					lvi.SubItems[this.chPreisQuelle.Index].Text = r.PreisQuelle.ToString();
				}
			}
			if (this.chQuellBelegTyp.Index != -1)
			{
				// Unknown, -1 and initialised document types show an empty cell. Any other type
				// shows its enum name.
				if (r.QuellBelegTyp == BelegTyp.ZephirUnbekannt || r.QuellBelegTyp == (BelegTyp) (-1) || r.QuellBelegTyp == BelegTyp.Initialisiert)
				{
					lvi.SubItems[this.chQuellBelegTyp.Index].Text = ("");
				}
				else
				{
					lvi.SubItems[this.chQuellBelegTyp.Index].Text = ("" + r.QuellBelegTyp);
				}
			}
            if (this.chZeichnungsnummer.Index != -1)
            {
                lvi.SubItems[this.chZeichnungsnummer.Index].Text = r.Zeichnungsnummer;
            }
            if (this.chArtikelnummer.Index != -1)
            {
                lvi.SubItems[this.chArtikelnummer.Index].Text = r.Artikelnummer;
            }
            if (this.chLieferzeit.Index != -1)
            {
                lvi.SubItems[this.chLieferzeit.Index].Text = Fenvito.Format.NKSMinAnzeige(r.Lieferzeit.Wert);
            }
			if (this.chLieferant.Index != -1)
			{
				lvi.SubItems[this.chLieferant.Index].Text = r.Lieferantenbezeichnung;
			}
			if (this.chHersteller.Index != -1)
			{
				lvi.SubItems[this.chHersteller.Index].Text = r.Herstellerbezeichnung;
			}
			if (this.chArtikel.Index != -1)
			{
				lvi.SubItems[this.chArtikel.Index].Text = r.Artikelbezeichnung;
			}
			if (this.chProjekt.Index != -1)
			{
				lvi.SubItems[this.chProjekt.Index].Text = r.Projekt == null ? "" : r.Projekt.Bezeichnung;
			}
			if (this.chKunde.Index != -1)
			{
				lvi.SubItems[this.chKunde.Index].Text = r.Kundenbezeichnung;
			}
		}


		/// <summary>
		/// Hier wird von jeder Instanz die ensprechende Subform erzeugt
		/// </summary>
		/// <param name="rabatt"></param>
		/// <returns></returns>
		protected virtual RabattDialogBase GetRabattDialog(Rabatt rabatt)
		{
			// Adding and editing both call this, so a derived control must override it. Otherwise
			// both actions fail with this exception.
			throw new NotSupportedException("GetRabattDialog muss in einer abgeleiteten Klasse überschrieben werden");
		}


		private void lvStaffelpreise_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			// Throws before any dialog is shown if no collection has been assigned.
			this.CheckParam();
			DialogResult dr;
			// Steps through the rows: after each confirmed edit the row is refreshed and the next
			// row is selected. Cancelling the dialog, or reaching the last row, ends the loop.
			do
			{
				if (this.lvStaffelpreise.SelectedItems.Count == 0) return;

				ListViewItem lvi = this.lvStaffelpreise.SelectedItems[0];
				Rabatt rabatt = (Rabatt) lvi.Tag;
				using (RabattDialogBase frmRabatt = GetRabattDialog(rabatt))
				{
                    // Carries the dialog's extended mode over to the next dialog.
                    frmRabatt.Erweitert = erweitert;
					dr = frmRabatt.ShowDialog();
                    erweitert = frmRabatt.Erweitert;
					if (dr == DialogResult.OK)
					{
						// Redraws from the edited Rabatt without re-sorting, so a changed quantity
						// keeps its old position until the next load.
						this.UpdateItem(lvi);
						if (!lvStaffelpreise.SelectNextItem())
							break;
					}
				}
			} while (dr == DialogResult.OK);
		}

		/// <summary>
		/// Prüft ob cRabatte gültig ist.
		/// </summary>
		private void CheckParam()
		{
			if (this.rabatte == null)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Initialisieren Sie erst das Control indem Sie den Rabattparameter z.B. Artikel Kunde oder Projekt zuweisen"));
			}
		}

        /// <summary>
        /// weitere Maske zeigen?
        /// </summary>
        private bool erweitert = false;

		private void lvStaffelpreise_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			CheckParam();
			DialogResult dr;
            Rabatt old = null;
			// Keeps offering new discounts while the user confirms. From the second pass on, the
			// new Rabatt is built from the previous one.
			do
			{
				Rabatt rabatt;
                if (old!= null)
                {
                    rabatt = new Rabatt(this.rabatte, old);
                }
                else
                    rabatt = new Rabatt(this.rabatte);
				if (lieferantenartikel != null)
				{
					rabatt.Währung = this.lieferantenartikel.Währung.ID;
				}
				// The quantity is reset to 1 on every pass, even when values are copied from the
				// previous discount.
				rabatt.Menge = 1;
				if (rabatt.Lieferant == null)
					rabatt.Lieferant = EmpfohlenerLieferant;
				// The recommended value is applied only when the discount has no value yet, i.e.
				// zero.
				if (rabatt.Wert == 0.0M)
					rabatt.Wert = this.EmpfohlenerWert;

				try
				{
					using (RabattDialogBase frmRabatt = GetRabattDialog(rabatt))
					{
                        frmRabatt.Erweitert = erweitert;
						dr = frmRabatt.ShowDialog();
                        erweitert = frmRabatt.Erweitert;

						if (dr == DialogResult.OK)
						{
							ListViewItem lvi = this.CreateItem(rabatt);
							// The new row is appended without re-sorting and without the display
							// filter.
							this.lvStaffelpreise.Items.Add(lvi);
						}
                        // Set even when the dialog was cancelled; the loop then ends anyway.
                        old = rabatt;
					}
				}
				catch (Exception ex)
				{
					// Any error while building or showing the dialog is reported, and the loop
					// ends as if the user had cancelled.
					MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					dr = DialogResult.Cancel;
				}
			} while (dr == DialogResult.OK);
		}

		private void lvStaffelpreise_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			CheckParam();
			// With several rows selected, one confirmation covers them all, and the event's own
			// item is ignored.
			if (lvStaffelpreise.SelectedItems.Count > 1)
			{
				if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Rabatte wirklich löschen wollen?"), Sprachtools.Translate("Rabatte Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					// The selection is copied first, because deleting rows changes SelectedItems
					// while it is being iterated.
					ArrayList alLVItems = new ArrayList(lvStaffelpreise.SelectedItems);
					foreach (ListViewItem lvi in alLVItems)
					{
						Rabatt rDelete = (Rabatt) lvi.Tag;
						rDelete.Delete();
						lvStaffelpreise.DeleteItem(rDelete);
					}
				}
				// Fertig is set on this path whether or not the user confirmed.
				e.Fertig = true;
				return;
			}
			// With one row or none selected, the row delivered by the event is the one deleted.
			Rabatt r = (Rabatt) e.Item.Tag;

			if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Rabatt wirklich löschen wollen?"), Sprachtools.Translate("Rabatt Löschen"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				r.Delete();
				lvStaffelpreise.DeleteItem(r);
			}
		}

		public void Empty()
		{
			// With rabatte null, Maskenladen only clears the list, and the add, edit and delete
			// handlers will throw until a new collection is assigned.
			this.rabatte = null;
			this.Maskenladen();
		}
		
		/// <summary>
		///	Handler: Füge der Tooltip hinzu falls der Rabatt abgelaufen oder ungültig ist
		/// </summary>
		private void lvStaffelpreise_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			ListViewItem lvi = e.Item;
			if (lvi != null)
			{
				Rabatt r = (Rabatt) lvi.Tag;
				if (r != null)
				{
					// Uses the same expiry test as the red row colour.
					if (r.DateBis != null && r.DateBis.Date < this.date)
					{
						e.SetToolTip(WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieser Rabatt ist abgelaufen"));
					}
				}
			}
		}

		private void lvStaffelpreise_UserSettingsLoading(object sender, EventArgs e)
		{
			// The list's name is derived from this control's name plus "ListView".
			this.lvStaffelpreise.Name = this.Name + "ListView";
		}

		#region IProtectableControl Members

		public bool Protected
		{
			get { return this.lvStaffelpreise.Protected; }
			set
			{
				lvStaffelpreise.Protected = value;
				if (value)
				{
					// Only default-coloured subitems are switched. Red expired rows keep their
					// colour in both directions.
					foreach (ListViewItem lvi in lvStaffelpreise.Items)
					{
						foreach (ListViewItem.ListViewSubItem sItem in lvi.SubItems)
						{
							if (sItem.BackColor == ZephirColors.DefaultBackColor)
								sItem.BackColor = ZephirColors.ProtectedBackColor;
						}
					}
				}
				else
				{
					foreach (ListViewItem lvi in lvStaffelpreise.Items)
					{
						foreach (ListViewItem.ListViewSubItem sItem in lvi.SubItems)
						{
							if (sItem.BackColor == ZephirColors.ProtectedBackColor)
								sItem.BackColor = ZephirColors.DefaultBackColor;
						}
					}
				}
			}
		}

		#endregion

		private void lvStaffelpreise_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.SelectedIndexChanged != null)
			{
				this.SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		#region miImport
		private System.Windows.Forms.MenuItem miImport;
		private MenuItem miImportSeparator;
		#endregion
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			// The import entries are shown only while the new-entry row is part of the list.
			miImport.Visible = this.lvStaffelpreise.NeuItem.Index != -1;
			this.miImportSeparator.Visible = this.lvStaffelpreise.NeuItem.Index != -1;
		}

        /// <summary>
        /// hilft bei der Berechnung der Einheitenpreise Stammdaten: einkauffaktor fpfaktorekzuvk bezieht sich auf PPS!!! Darum hier der Cache
        /// </summary>
        private SortedList<int, MengeEinheitDbCache> mengeEinheitDbCache;


        #region Vergleichsliste

        /// <summary>
        /// Legt fest, welche Rabattarten angezeigt werden, und passt die Spaltenüberschrift an
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AnzeigeFilter AnzeigeFilter
        {
            get
            {
                return this.anzeigeFilter;
            }
            set
            {
                // Only the column header changes here. The filter affects the rows at the next
                // Maskenladen, and values not listed keep the current header.
                this.anzeigeFilter = value;
                switch (this.anzeigeFilter)
                {
                    case AnzeigeFilter.Alle:
                        this.chPreisRabatt.Text = Sprachtools.Translate("Preis/Rabatt");
                        break;
                    case AnzeigeFilter.Festpreise:
                        this.chPreisRabatt.Text = Sprachtools.Translate("Preis");
                        break;
                    case AnzeigeFilter.Aufschläge:
                        this.chPreisRabatt.Text = Sprachtools.Translate("Aufschlag");
                        break;
                    case AnzeigeFilter.Rabatte:
                        this.chPreisRabatt.Text = Sprachtools.Translate("Rabatte");
                        break;
                    case AnzeigeFilter.RabatteUndAufschläge:
                        this.chPreisRabatt.Text = Sprachtools.Translate("Rabatt/Aufschlag");
                        break;
                }
            }
        }

        private bool RabattAnzeigen(Rabatt rabatt)
        {
            // Mapping: Festpreise shows both fixed-price types, and Rabatte shows RabattAbMenge
            // and AufschlagProzentBisMenge. Aufschläge shows NachlassFestAbMenge and
            // AufschlagFestBisMenge, and RabatteUndAufschläge shows both of those pairs. Any other
            // type appears only under Alle.
            if (this.AnzeigeFilter == AnzeigeFilter.Alle)
            {
                return true;
            }
            else if (this.AnzeigeFilter == AnzeigeFilter.Festpreise)
            {
                return rabatt.RabattTyp == RabattTyp.FestpreisAbMenge || rabatt.RabattTyp == RabattTyp.FestpreisBisMenge;
            }
            else if (this.AnzeigeFilter == AnzeigeFilter.RabatteUndAufschläge || this.AnzeigeFilter == AnzeigeFilter.Rabatte)
            {
                if (rabatt.RabattTyp == RabattTyp.RabattAbMenge || rabatt.RabattTyp == RabattTyp.AufschlagProzentBisMenge)
                {
                    return true;
                }
            }
            // Deliberately not an else-if, so RabatteUndAufschläge that fails the first check can
            // still match here.
            if (this.AnzeigeFilter == AnzeigeFilter.RabatteUndAufschläge || this.AnzeigeFilter == AnzeigeFilter.Aufschläge)
            {
                if (rabatt.RabattTyp == RabattTyp.NachlassFestAbMenge || rabatt.RabattTyp == RabattTyp.AufschlagFestBisMenge)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
