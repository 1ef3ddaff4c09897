/*
 * Shows the change history of one record in a read-only dialog. A constructor stores the history
 * table type, the record ID and an optional full number. Init then fills a filter combo box with
 * "Alle" plus property names that depend on that table type, and LogControl loads the entries.
 * Picking a filter entry runs cobAnzeigeFilter_SelectedIndexChanged, which either reloads
 * everything through logControl1.Init or narrows the list through logControl1.Filtern to one
 * property name. The table type is recognised by comparing Bezeichnung strings, and his, ID and
 * volleFAnr must be set before Init, because selecting the first entry there can already reach the
 * handler that reads them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;

using PPS.Konstanten;

namespace PPS.Planung.Technologien.Logging
{
	public class PPSHistoryAnzeigeDialog : ZephirDialog
	{	
		private IContainer components;
		/// <summary>
		/// Holds the translated "Alle" at index 0 and, after it, untranslated property-name
		/// constants. The handler finds the chosen filter by comparing SelectedItem.ToString() with
		/// these same strings, so an entry added here needs a matching branch there.
		/// </summary>
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAnzeigeFilter;

		/// <summary>
		/// Wraps his. Every branch in Init and in the handler compares its Bezeichnung, not the
		/// object itself, so two table entries with equal Bezeichnung would be handled alike.
		/// </summary>
		private HistoryTables HistoryEnumTable
		{
			get
			{
				return this.his;
			}
			set
			{
				this.his = value;
			}
		}

		/// <summary>
		/// Wraps ID. The handler passes this record ID to every LogControl call.
		/// </summary>
		private int DatensatzID
		{
			get
			{
				return this.ID;
			}
			set
			{
				this.ID = value;
			}
		}


		/// <summary>
		/// Uses Werkbereich as the table type and chains to the two-argument constructor, which
		/// leaves volleFAnr null.
		/// </summary>
		public PPSHistoryAnzeigeDialog(int ID):this(HistoryTables.Werkbereich,ID)
		{

		}


		/// <summary>
		/// This constructor is for normal tables
		/// </summary>
		public PPSHistoryAnzeigeDialog(HistoryTables histable, int dsID)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			
			// Without a current user the constructor stops right after InitializeComponent. The
			// dialog then keeps its designer state: the filter list is empty, OK stays visible and
			// no history is loaded.
			if(User.Current == null)
			{
				return;
			}

			
			// These three assignments must come before Init(), because the handler reached from
			// Init reads DatensatzID, HistoryEnumTable and volleFAnr.
			this.ID = dsID;
			this.his = histable;
			// The production-order branch of the handler forwards this null to LogControl. Every
			// other branch passes "" instead.
			this.volleFAnr = null;
			
			// The dialog only displays history, so there is nothing to confirm. OK is hidden and
			// Cancel is relabelled as the close button.
			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
			// The format argument puts the table's Bezeichnung into the translated window title.
			this.Text = Sprachtools.Translate("Änderungen verfolgen {0}",histable.Bezeichnung);

			//Die Bedienelemente initialisieren
			Init();

			// Loads the full history. For production orders and routings the handler already
			// loaded it once, when Init() selected "Alle".
			logControl1.Init(dsID, histable, null);
		}
		
		/// <summary>
		/// Same steps as the two-argument constructor, except that volleNummer is kept in
		/// volleFAnr. The production-order branch of the filter handler passes it on to both Init
		/// and Filtern.
		/// </summary>
		public PPSHistoryAnzeigeDialog(HistoryTables histable, int dsID, string volleNummer)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			
			if(User.Current == null)
			{
				return;
			}

			
			this.ID = dsID;
			this.his = histable;
			this.volleFAnr = volleNummer;
			
			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
			this.Text = Sprachtools.Translate("Änderungen verfolgen {0}",histable.Bezeichnung);

			//Die Bedienelemente initialisieren
			Init();

			// Loads the unfiltered list with the full number, matching what the handler's "Alle"
			// case does for production orders.
			logControl1.Init(dsID, histable, volleNummer);
		}

		/// <summary>
		/// Initialisiert das Formular und zeigt die Sammlung der Konstanten im Combobox.
		/// </summary>
		private void Init()
		{
			// "Alle" is added first so that index 0 always means "no filter", whatever the table
			// type. A table type that no branch below matches gets only this entry, and its
			// history is loaded solely by the constructor's logControl1.Init call.
			this.cobAnzeigeFilter.Items.Add(Sprachtools.Translate("Alle"));
			// At this moment "Alle" is the only item. Through the handler, every table type that
			// the handler names reloads the full list with logControl1.Init.
			this.cobAnzeigeFilter.SelectedIndex = 0;
			// Production orders get a fixed, hand-ordered list of property names, which is not
			// sorted. Every other branch below sorts a constant array before adding it.
			if(HistoryEnumTable.Bezeichnung == HistoryTables.Fertigungsauftrag.Bezeichnung)
			{//zeige für FA die Felder angelegt, Einsteuern bis, MengeBZlAusschuss, SollMenge, Zusatzmenge, Status, FAStart, FAEnde
			
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGERSTELLT);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.STATUS);
				this.cobAnzeigeFilter.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_SOLLMENGE);

				this.cobAnzeigeFilter.Items.Add(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_ZUSATZMENGE);

				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_FASTART);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_FAENDE);

				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_EINSTEUERNBIS);

				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_MENGEBZLAUSSCHUSS);

				// The entries from here on have their own Filtern branches in the handler, just
				// like the date, quantity and status entries above.
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE);

				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_EINGELAGERT);
				this.cobAnzeigeFilter.Items.Add(FertigungsauftragKonstanten.PROPERTYNAME_AUSGELAGERT);
			}
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.Technologie.Bezeichnung)
			{
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_NUMMER);
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG);
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG);
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_ENDPRODUKT);
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_STATUS);
				this.cobAnzeigeFilter.Items.Add(TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE);
			}
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.Maschine.Bezeichnung)
			{
				// Array.Sort reorders the static konstArray in place with the default
				// culture-sensitive string comparison, so every other reader of this array sees
				// the sorted order too. The handler only compares strings, so the order does not
				// affect matching.
				System.Array.Sort(PPS.Konstanten.MaschinenKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.MaschinenKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}

			else if(HistoryEnumTable.Bezeichnung == HistoryTables.MaschinenPool.Bezeichnung || HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftPool.Bezeichnung)
			{
				// Machine pools and labour pools share one constant array, so both get the same
				// filter entries.
				System.Array.Sort(PPS.Konstanten.PoolKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.PoolKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.Werkbereich.Bezeichnung)
			{
				// Werkbereich is also the table type the one-argument constructor uses.
				System.Array.Sort(PPS.Konstanten.WerkbereichKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.WerkbereichKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}
			
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftGruppe.Bezeichnung)
			{
				System.Array.Sort(PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.Werkzeug.Bezeichnung)
			{
				System.Array.Sort(PPS.Konstanten.WerkzeugKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.WerkzeugKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}
			else if(HistoryEnumTable.Bezeichnung == HistoryTables.Arbeitskraft.Bezeichnung)
			{
				System.Array.Sort(PPS.Konstanten.ArbeitskraftKonstanten.konstArray);
				foreach(string konst in PPS.Konstanten.ArbeitskraftKonstanten.konstArray)
				{
					this.cobAnzeigeFilter.Items.Add(konst);
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only for an explicit Dispose call. Only then are managed
			// components released, before the base dialog cleans up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cobAnzeigeFilter = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.logControl1 = new PPS.Planung.Technologien.Logging.LogControl();
			this.buttonPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(607, 8);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(519, 8);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 472);
			this.buttonPanel.Size = new System.Drawing.Size(693, 40);
			// 
			// cobAnzeigeFilter
			// 
			this.cobAnzeigeFilter.BackColor = System.Drawing.SystemColors.Window;
			this.cobAnzeigeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAnzeigeFilter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAnzeigeFilter.Location = new System.Drawing.Point(162, 20);
			this.cobAnzeigeFilter.Name = "cobAnzeigeFilter";
			this.cobAnzeigeFilter.SelectedID = 0;
			this.cobAnzeigeFilter.Size = new System.Drawing.Size(248, 23);
			this.cobAnzeigeFilter.TabIndex = 1001;
			this.cobAnzeigeFilter.SelectedIndexChanged += new System.EventHandler(this.cobAnzeigeFilter_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(14, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(116, 26);
			this.label1.TabIndex = 1002;
			this.label1.Text = "Anzeigefilter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.cobAnzeigeFilter);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(693, 56);
			this.groupBox1.TabIndex = 1004;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.logControl1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 56);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(693, 416);
			this.groupBox2.TabIndex = 1005;
			this.groupBox2.TabStop = false;
			// 
			// logControl1
			// 
			this.logControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logControl1.Location = new System.Drawing.Point(3, 17);
			this.logControl1.Name = "logControl1";
			this.logControl1.Size = new System.Drawing.Size(687, 396);
			this.logControl1.TabIndex = 1003;
			// 
			// PPSHistoryAnzeigeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 512);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PPSHistoryAnzeigeDialog";
			this.Text = "Historie anzeigen";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		

		/// <summary>
		/// Assumes an item is selected, because SelectedItem is dereferenced directly. The
		/// DropDownList style and the index set in Init make the combo box start with "Alle". Each
		/// branch checks the table type first and then the chosen text: "Alle" calls Init, and a
		/// property name calls Filtern with that name.
		/// </summary>
		private void cobAnzeigeFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only this branch passes volleFAnr on, which is null when the dialog came from the
			// one- or two-argument constructor.
			if(this.HistoryEnumTable.Bezeichnung == HistoryTables.Fertigungsauftrag.Bezeichnung)
			{
				// The chosen text is compared with each constant in turn, and the first equal one
				// is passed unchanged to Filtern as the property to filter by.
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE,this.volleFAnr);
				}

				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE,this.volleFAnr);
				}

				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGERSTELLT)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGERSTELLT,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_FASTART)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_FASTART,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_FAENDE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_FAENDE,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_EINSTEUERNBIS)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_EINSTEUERNBIS,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_MENGEBZLAUSSCHUSS)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_MENGEBZLAUSSCHUSS,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_SOLLMENGE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_SOLLMENGE,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_ZUSATZMENGE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_ZUSATZMENGE,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.STATUS)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.STATUS,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_EINGELAGERT)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_EINGELAGERT,this.volleFAnr);
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == FertigungsauftragKonstanten.PROPERTYNAME_AUSGELAGERT)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, FertigungsauftragKonstanten.PROPERTYNAME_AUSGELAGERT,this.volleFAnr);
				}
			}
			else if(this.HistoryEnumTable.Bezeichnung == HistoryTables.Technologie.Bezeichnung)
			{
				// "Alle" reloads the full list. Every other entry filters by its property.
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					// Reloads the full Technologie history. As in every branch below, "" is passed
					// where production orders pass volleFAnr.
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_NUMMER)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_NUMMER,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_BEZEICHNUNG,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_BESCHREIBUNG,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_ENDPRODUKT)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_ENDPRODUKT,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_STATUS)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_STATUS,"");
				}
				else if(this.cobAnzeigeFilter.SelectedItem.ToString() == TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE)
				{
					logControl1.Filtern(DatensatzID, this.HistoryEnumTable, TechnologieKonstanten.PROPERTYNAME_LOSGRÖßE,"");
				}
			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.Maschine.Bezeichnung)
			{
				// There is no else here, so the loop below also runs after a reload. It finds a
				// match only if one of the machine constants is equal to the translated "Alle"
				// text.
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// Matches the chosen text against the same array Init added, so any constant in
				// konstArray is accepted without its own branch. For example, choosing the third
				// entry compares it with every element and filters on the element that is equal to
				// it.
				foreach(string konst in PPS.Konstanten.MaschinenKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.MaschinenPool.Bezeichnung ||
				this.HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftPool.Bezeichnung)
			{
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// Both pool table types use PoolKonstanten, which mirrors how Init filled the list
				// for them.
				foreach(string konst in PPS.Konstanten.PoolKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.Werkbereich.Bezeichnung)
			{
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// The Werkbereich constants used for filtering come from the same array that Init
				// added to the list.
				foreach(string konst in PPS.Konstanten.WerkbereichKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.ArbeitskraftGruppe.Bezeichnung)
			{
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// The ArbeitskraftGruppe constants used for filtering come from the same array
				// that Init added to the list.
				foreach(string konst in PPS.Konstanten.ArbeitskraftGruppeKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.Werkzeug.Bezeichnung)
			{
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// The Werkzeug constants used for filtering come from the same array that Init
				// added to the list.
				foreach(string konst in PPS.Konstanten.WerkzeugKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
			else if (this.HistoryEnumTable.Bezeichnung == HistoryTables.Arbeitskraft.Bezeichnung)
			{
				if(this.cobAnzeigeFilter.SelectedItem.ToString() == Sprachtools.Translate("Alle"))
				{
					logControl1.Init(DatensatzID, this.HistoryEnumTable,"");
				}
				// The Arbeitskraft constants used for filtering come from the same array that Init
				// added to the list.
				foreach(string konst in PPS.Konstanten.ArbeitskraftKonstanten.konstArray)
				{
					if(this.cobAnzeigeFilter.SelectedItem.ToString() == konst)
					{
						logControl1.Filtern(DatensatzID, this.HistoryEnumTable, konst,"");
					}
				}

			}
		}

		/// <summary>
		/// Set once by a constructor and read afterwards only through HistoryEnumTable. It decides
		/// which filter entries exist and which handler branch runs.
		/// </summary>
		private HistoryTables his;
		/// <summary>
		/// The ID of the record whose history is shown. It is read through DatensatzID in the
		/// handler.
		/// </summary>
		private int ID;
		/// <summary>
		/// The optional full number. It is used only on the production-order path and is null
		/// unless the three-argument constructor supplied it.
		/// </summary>
		private string volleFAnr;

		private Label label1;
		/// <summary>
		/// Loads and displays the history entries. It is docked to fill groupBox2 beneath the
		/// filter group.
		/// </summary>
		private LogControl logControl1;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		}
}
