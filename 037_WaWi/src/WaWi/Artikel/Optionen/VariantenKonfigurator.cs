/*
 * Lets the user edit one product variant: pick a value for each option of its base article, watch
 * the add-on code build from those values, and see six price-list rows priced from the chosen
 * surcharges. The constructor calls LoadVariante, which builds one WerteContainer per option
 * (keyed by option ID), loads any values already stored, and fills the option list and the price
 * grid. Picking an option lists its possible values, and taking a value over updates its
 * container, the add-on segments and the surcharge sums. OnClosing checks the input when the
 * dialog is confirmed and writes name, prices and values back into the variant.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Optionen
{
	/// <summary>
	/// Dialog zur Erstellung/Bearbeitung einer Variante
	/// </summary>
	public class VariantenKonfigurator : ZephirDialog
	{
		/// <summary>
		/// Working state for one option. AO is the option itself. AOW is the chosen value, or null
		/// while none is picked. VOW is the variant's value object, loaded or created when saving,
		/// or null if none exists yet. Position is the option's key in the base article's Optionen
		/// and indexes addOn, the list view item array and variante.OptionsWerte.
		/// </summary>
		class WerteContainer
		{
			public ArtikelOption2 AO;
			public ArtikelOptionsWert2 AOW;
			public VariantenOptionsWert2 VOW;
			public int Position;
		}
		
		//
		// Constants
		//
		protected readonly string unbestimmt = Sprachtools.Translate("(unbestimmt)");
		/// <summary>
		/// Image indices into imageList: 1 marks an option without a value, 0 an option whose value
		/// is set.
		/// </summary>
		protected	const int NOKICON						= 1;
		protected	const int OKICON						= 0;
		/// <summary>
		/// One add-on segment per option at its Position; until a value is chosen the segment is
		/// 'X' repeated for the option's Stellen.
		/// </summary>
		protected	string[] addOn;
		protected const string AufschlägeEU = "AufschlägeEU";
		protected const string AufschlägePR = "AufschlägePR";
		protected const string Listenpreis = "Listenpreis";
		protected const string PL = "PL";
		protected const string VKP = "VKP";

		//
		// Members
		//
		//
		protected User user;
		protected DB_Connection dbConn;
		protected Artikelstamm.Artikel variante;
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox2;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private ZephirLabel label3;
		private ZephirLabel label4;
		private GroupBox groupBox1;
		private GroupBox groupBox3;
		/// <summary>
		/// Keyed by ArtikelOption2.ID, which is how list view items (tagged with the option) and
		/// loaded values find their container.
		/// </summary>
		private Dictionary<int, WerteContainer> werte;
		private ZephirTextBox tbAddon;
		private ZephirTextBox tbHerstellernummer;
		private ZephirTextBox tbBeschreibung;
		private ZephirTextBox tbBezeichnung;
		private ZephirDataGrid dgKalkulation;
		private DataGridTableStyle dgtsKalkulation;
		private DataGridTextBoxColumn dgtbcPL;
		private DataGridTextBoxColumn dgtbcAufschlägeEU;
		private DataGridTextBoxColumn dgtbcVKP;
		private DataGridTextBoxColumn dgtbcAufschlägePR;
		/// <summary>
		/// Speicher von Aufschlag in Euro.
		/// </summary>
		protected decimal[] sumAufschlägeEU;
		/// <summary>
		/// Speicher von Aufschlag in Prozent.
		/// </summary>
		protected decimal[] sumAufschlägePR;
		private DataGridTextBoxColumn dgtbcListenpreis;
		private ZephirListView lvArtikeloptionswerte;
		private ColumnHeader chAOW;
		private ZephirListView lvVariantenwerte;
		private ColumnHeader chOption;
		private ColumnHeader chWert;
		private ImageList imageList;
		private ZephirButton buÜbernehmen;
		private ZephirLabel label5;
		/// <summary>
		/// Grid row that was current before the last cell change, so its sales price can be
		/// recomputed once the user moves away.
		/// </summary>
		protected DataRow lastRow;
		private ImageList imageListAOW;
		/// <summary>
		/// False when the variant is already used in documents; ButtonsPrüfen then keeps the
		/// take-over button protected.
		/// </summary>
		protected bool allowWerteEdit;
		protected bool varianteGeladen;

		/// <summary>
		/// Parameterloser Konstruktor.
		/// </summary>
		public VariantenKonfigurator()
		{
			// Only builds the controls and takes the connection from the current user; no variant
			// is loaded here.
			InitializeComponent();
			
			user = User.Current;
			if(user != null)
				dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der VariantenKonfigurator-Klasse.
		/// </summary>
		public VariantenKonfigurator(User User, ref Artikelstamm.Artikel Variante)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			variante = Variante;

			// Must run before the column and list view setup below and before LoadVariante, which
			// all touch the controls it creates.
			InitializeComponent();

			if(User != null)
			{
				// Header shows the currency code WKZ, or the short name Kurzbez when WKZ is empty.
				dgtbcAufschlägeEU.HeaderText = Sprachtools.Translate("Aufschlag in ") +
					(user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);

				// Listenpreis is the only editable column; the key handler rejects the minus sign,
				// and the read-only columns get the protected background.
				dgtbcListenpreis.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
				dgtbcPL.TextBox.BackColor = ZephirColors.ProtectedBackColor;
				dgtbcAufschlägeEU.TextBox.BackColor = ZephirColors.ProtectedBackColor;
				dgtbcAufschlägePR.TextBox.BackColor = ZephirColors.ProtectedBackColor;
				dgtbcVKP.TextBox.BackColor = ZephirColors.ProtectedBackColor;

				lvVariantenwerte.SmallImageList = imageList;
				lvArtikeloptionswerte.SmallImageList = imageListAOW;

				lvArtikeloptionswerte.GridLines = false;

				varianteGeladen = false;
				// Fills the lists and the grid once; OnLoad rebuilds the grid again when the form
				// is shown.
				LoadVariante();
			}
		}

		/// <summary>
		/// Variante.
		/// </summary>
		public Artikelstamm.Artikel Variante
		{
			get { return variante; }
		}

		/// <summary>
		/// Gibt an, ob eine Variante geladen wurde.
		/// </summary>
		public bool VarianteGeladen
		{
			get { return varianteGeladen; }
		}

		/// <summary>
		/// Generiert den Add-On-String.
		/// </summary>
		/// <returns></returns>
		private string AddonString()
		{
			// Joins the segments with single spaces and drops the trailing one, e.g. {"RT", "XXX"}
			// gives "RT XXX"; no options gives "".
			StringBuilder strAddon = new StringBuilder();

			for(int i = 0; i != addOn.Length; i++)
			{
				strAddon.Append(addOn[i]);
				strAddon.Append(' ');
			}

			if(strAddon.Length > 0)
				strAddon.Remove(strAddon.Length - 1, 1);

			return strAddon.ToString();
		}

		/// <summary>
		/// Übernimmt den ausgewählten Artikeloptionswert in die ausgewählte Option.
		/// </summary>
		private void ArtikelOptionsWertÜbernehmen()
		{
			// Does nothing unless an option and one of its values are both selected.
			if(lvVariantenwerte.SelectedItems.Count > 0 && lvArtikeloptionswerte.SelectedItems.Count > 0)
			{
				lvVariantenwerte.SelectedItems[0].SubItems[chWert.Index].Text = lvArtikeloptionswerte.SelectedItems[0].Text;
				lvVariantenwerte.SelectedItems[0].ImageIndex = OKICON;

				// The option item's Tag holds the ArtikelOption2 set in
				// LoadVariantenWerteListView, which leads to its container.
				ArtikelOption2 ao = lvVariantenwerte.SelectedItems[0].Tag as ArtikelOption2;
				WerteContainer w = werte[ao.ID];

				// Only AOW changes here; creating or updating the stored VOW waits until
				// OnClosing.
				w.AOW = lvArtikeloptionswerte.SelectedItems[0].Tag as ArtikelOptionsWert2;
				addOn[w.Position] = w.AOW.AddOn;

				tbAddon.Text = AddonString();

				// Surcharges are rebuilt from all containers, so the grid reflects the new value
				// at once.
				ZuschlägeBerechnen();
			}
		}

		/// <summary>
		/// Berechnet den Verkaufspreis einer Zeile.
		/// </summary>
		private void BerechneVKP(DataRow dr)
		{
			// The casts need non-null decimals, which InitDataGrid and ZuschlägeBerechnen put into
			// every row.
			decimal pl = (decimal)dr[Listenpreis];
			decimal preisaufspr = (decimal)dr[AufschlägePR];
			decimal preisaufsEU = (decimal)dr[AufschlägeEU];

			// VKP = Listenpreis × (1 + percent / 100) + fixed surcharge; e.g. 100, 10 % and 5 give
			// 100 + 10 + 5 = 115.
			dr[VKP] = pl + pl * preisaufspr / 100 + preisaufsEU;
		}

		/// <summary>
		/// Prüft, ob die Buttons aktiv sein dürfen.
		/// </summary>
		private void ButtonsPrüfen()
		{
			// Protected if editing is locked or either list has no selection, free only when both
			// have one.
			if(!allowWerteEdit)
			{
				buÜbernehmen.Protected = true;
			}
			else if(lvVariantenwerte.SelectedItems.Count == 0 || lvArtikeloptionswerte.SelectedItems.Count == 0)
				buÜbernehmen.Protected = true;
			else if(lvVariantenwerte.SelectedItems.Count > 0 && lvArtikeloptionswerte.SelectedItems.Count > 0)
				buÜbernehmen.Protected = false;
		}

		/// <summary>
		/// Prüft, ob mindestens ein Listenpreis angegeben ist.
		/// </summary>
		private bool CheckDataGrid()
		{
			// Looks at the six rows InitDataGrid creates; one positive Listenpreis is enough.
			for(int i = 0; i != 6; i++)
			{
				if((decimal)dgKalkulation.Table.Rows[i][Listenpreis] > 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Prüft die Artikeloptionswerte der Variante.
		/// </summary>
		/// <returns></returns>
		private bool CheckWerte(ref string Message)
		{
			// At least one option must have a chosen value before the variant can be saved.
			bool isEmpty = true;	// Sind alle Werte leer?
			foreach(WerteContainer w in werte.Values)
			{
				if(w.AOW != null)
				{
					isEmpty = false;
					break;
				}
			}

			if(isEmpty)
			{
				Message = Sprachtools.Translate("Geben Sie bitte mindestens einen Artikeloptionswert an.");
				return false;
			}

			// if new variante has changed add-on string
			if((variante.Addon != AddonString()) && (BasisArtikel.VarianteExists(variante.BasisArtikel.ID, AddonString()) != 0))
			{
				// The duplicate check runs only when the add-on differs from the variant's stored
				// one; any nonzero result from VarianteExists counts as an existing variant, and
				// placeholder 'X' segments are part of the compared string.
				Message = Sprachtools.Translate("Die Variante mit dem Add-on '{0}' existiert bereits.",AddonString());
				return false;
			}

			return true;
		}

		/// <summary>
		/// Füllt die Kalkulationstabelle.
		/// </summary>
		private void InitDataGrid()
		{
			// Empties the old rows before FillGrid("Kalkulation"), whose table name matches the
			// table style's MappingName so the column styles bind.
			if (dgKalkulation.Table != null)
				dgKalkulation.Table.Clear();

			dgKalkulation.DataSource = null;
			dgKalkulation.FillGrid("Kalkulation");
			
			DataTable dt = dgKalkulation.Table;
			// These column names equal the MappingName of the column styles from the designer.
			dt.Columns.Add(AufschlägeEU, typeof(decimal));
			dt.Columns.Add(AufschlägePR, typeof(decimal));
			dt.Columns.Add(Listenpreis, typeof(decimal));
			dt.Columns.Add(VKP, typeof(decimal));
			dt.Columns.Add(PL, typeof(int));
			
			dgKalkulation.FillWidth();
			dt.Rows.Clear();
			
			// One row per price list: PL 1 to 6, Listenpreis from the base article's default
			// variant, surcharges from the current sums.
			for(int i = 0; i != 6; i++)
			{
				DataRow dr = dgKalkulation.Table.NewRow();

				dr[PL] = i + 1;
				dr[Listenpreis] = variante.BasisArtikel.DefaultVariante.PreisListe[i];

				dr[AufschlägeEU] = sumAufschlägeEU[i];
				dr[AufschlägePR] = sumAufschlägePR[i];

				BerechneVKP(dr);

				dt.Rows.Add(dr);
			}

			// Blocks adding and deleting rows so the table keeps exactly the six rows that
			// CheckDataGrid, ZuschlägeBerechnen and OnClosing index.
			CurrencyManager cm = (CurrencyManager)BindingContext[dgKalkulation.DataSource, dgKalkulation.DataMember];
			(cm.List as DataView).AllowNew = false;
			(cm.List as DataView).AllowDelete = false;
		}

		/// <summary>
		/// Lädt die Variante.
		/// </summary>
		private void LoadVariante()
		{
			// Resets all per-variant state, so the containers, segments and sums start empty each
			// time.
			allowWerteEdit = true;
			werte = new Dictionary<int, WerteContainer>();

			sumAufschlägeEU = new decimal[6];
			sumAufschlägePR = new decimal[6];

			if(!variante.IsNew)
			{
				// If either of the first two counts returned is above zero, the variant is used in
				// documents: both lists are locked and the red notice label5 is shown.
				string[] strCheck = BasisArtikel.CheckArtikelExistsInBeleg(variante.ID, PositionsTyp.Artikel);
				
				if(int.Parse(strCheck[0]) > 0 || int.Parse(strCheck[1]) > 0)
				{
					allowWerteEdit = false;
					lvArtikeloptionswerte.Protected = true;
					lvVariantenwerte.Protected = true;
					label5.Visible = true;
				}
				else
				{
					lvArtikeloptionswerte.Protected = false;
					lvVariantenwerte.Protected = false;
					label5.Visible = false;
				}

				// An existing variant keeps its own manufacturer number; a new one starts with the
				// default variant's number.
				tbHerstellernummer.Text = variante.Herstellernummer;
			}
			else
			{
				lvArtikeloptionswerte.Protected = false;
				lvVariantenwerte.Protected = false;
				label5.Visible = false;

				tbHerstellernummer.Text = variante.BasisArtikel.DefaultVariante.Herstellernummer;
			}

			// Sized by option count while indexed by each option's key, so the keys must lie in 0
			// to Count - 1.
			addOn = new string[variante.BasisArtikel.Optionen.Count];

			// Erstellen der nötigen Anzahl von Containern
			foreach(KeyValuePair<int,ArtikelOption2> kvao in variante.BasisArtikel.Optionen)
			{
				ArtikelOption2 ao = kvao.Value;
				WerteContainer wc = new WerteContainer();
				wc.AO = ao;
				wc.AOW = null;
				wc.VOW = null;
				wc.Position = Convert.ToInt32(kvao.Key);

				// With a duplicate option ID the first container stays, but each key still gets
				// its placeholder segment.
				if(!werte.ContainsKey(ao.ID))
					werte.Add(ao.ID, wc);

				// E.g. Stellen 3 gives "XXX".
				addOn[wc.Position] = new string('X', ao.Stellen);
			}

			// Stored values are read only when the variant has at least one set.
			if(variante.EinOptionswertIstGesetzt())
			{
				VariantenOptionsWerteLaden();
			}

			tbBezeichnung.Text = variante.Bezeichnung;
			tbBeschreibung.Text = variante.Beschreibung;
			tbAddon.Text = AddonString();

			// Bei laden der Variante werden AOW übernommen ( nur in der Ausgabe )
			LoadVariantenWerteListView();
			// Der vorhandene oder der aus der Variante stammende Preis wird benutzt.
			InitDataGrid();
		}

		/// <summary>
		/// Laden der ListView VariantenWerte.
		/// </summary>
		private void LoadVariantenWerteListView()
		{
			lvVariantenwerte.Items.Clear();
			lvArtikeloptionswerte.Items.Clear();

			// Indexed by Position; positions must be distinct and within range so AddRange
			// receives no empty slot.
			ListViewItem[] lvi = new ListViewItem[werte.Count];

			foreach(WerteContainer w in werte.Values)
			{
				// Variantenwert
				lvi[w.Position] = new ListViewItem(new string[lvVariantenwerte.Columns.Count]);
				lvi[w.Position].Tag = w.AO;
				lvi[w.Position].SubItems[chOption.Index].Text = w.AO.Bezeichnung;

				// Display depends on VOW; when loaded, VOW and AOW are set together, so AOW
				// supplies the text.
				if(w.VOW == null)
				{
					lvi[w.Position].SubItems[chWert.Index].Text = unbestimmt;
					lvi[w.Position].ImageIndex = NOKICON;
				}
				else
				{
					lvi[w.Position].SubItems[chWert.Index].Text = w.AOW.Bezeichnung;
					lvi[w.Position].ImageIndex = OKICON;
				}
			}

			lvVariantenwerte.Items.AddRange(lvi);
		}

		/// <summary>
		/// Laden der OWerte für die Variante.
		/// </summary>
		private void VariantenOptionsWerteLaden()
		{
			// Each stored value goes to the container of its option, found through the value's
			// Option.ID; the Dictionary indexer throws if that ID is not among the base options.
			foreach(VariantenOptionsWert2 vow in variante.OptionsWerte.Values)
			{
				//
				// VOW suchen, zu AOWert Container hinzufügen...
				//
				if(vow != null)
				{
					WerteContainer w = werte[vow.ArtikelOptionsWert.Option.ID];

					w.AOW = vow.ArtikelOptionsWert;
					w.VOW = vow;
					
					addOn[w.Position] = w.AOW.AddOn;
					
					// Percentage values add to the percent sums and the others to the fixed sums,
					// per price list; e.g. values of 5 % and 3 % give 8 in each percent slot.
					if(w.AOW.IsProzent)
					{
						sumAufschlägePR[0] += w.AOW.Preisliste[0];
						sumAufschlägePR[1] += w.AOW.Preisliste[1];
						sumAufschlägePR[2] += w.AOW.Preisliste[2];
						sumAufschlägePR[3] += w.AOW.Preisliste[3];
						sumAufschlägePR[4] += w.AOW.Preisliste[4];
						sumAufschlägePR[5] += w.AOW.Preisliste[5];
					}
					else
					{
						sumAufschlägeEU[0] += w.AOW.Preisliste[0];
						sumAufschlägeEU[1] += w.AOW.Preisliste[1];
						sumAufschlägeEU[2] += w.AOW.Preisliste[2];
						sumAufschlägeEU[3] += w.AOW.Preisliste[3];
						sumAufschlägeEU[4] += w.AOW.Preisliste[4];
						sumAufschlägeEU[5] += w.AOW.Preisliste[5];
					}
				}
			}
		}

		/// <summary>
		/// Zuschläge berechnen...
		/// </summary>
		private void ZuschlägeBerechnen()
		{
			// New arrays each time, so a replaced value's surcharge is not counted twice.
			sumAufschlägeEU = new decimal[6];
			sumAufschlägePR = new decimal[6];

			// Listenpreis immer gleich.

			foreach(WerteContainer w in werte.Values)
			{
				if(w.AOW != null && w.AOW.IsProzent)
				{
					sumAufschlägePR[0] += w.AOW.Preisliste[0];
					sumAufschlägePR[1] += w.AOW.Preisliste[1];
					sumAufschlägePR[2] += w.AOW.Preisliste[2];
					sumAufschlägePR[3] += w.AOW.Preisliste[3];
					sumAufschlägePR[4] += w.AOW.Preisliste[4];
					sumAufschlägePR[5] += w.AOW.Preisliste[5];
				}
				else if(w.AOW != null)
				{
					sumAufschlägeEU[0] += w.AOW.Preisliste[0];
					sumAufschlägeEU[1] += w.AOW.Preisliste[1];
					sumAufschlägeEU[2] += w.AOW.Preisliste[2];
					sumAufschlägeEU[3] += w.AOW.Preisliste[3];
					sumAufschlägeEU[4] += w.AOW.Preisliste[4];
					sumAufschlägeEU[5] += w.AOW.Preisliste[5];	
				}
			}

			// Rows and sums share the index, which works because the table holds exactly six rows.
			for(int i = 0; i != dgKalkulation.Table.Rows.Count; i++)
			{
				DataRow dr = dgKalkulation.Table.Rows[i];
				
				dr[AufschlägeEU] = sumAufschlägeEU[i];
				dr[AufschlägePR] = sumAufschlägePR[i];

				BerechneVKP(dr);
			}
		}

		/// <summary>
		/// Übernimmt den ausgewählten Artikeloptionswert.
		/// </summary>
		protected void buÜbernehmen_Click(object sender, System.EventArgs e)
		{
			ArtikelOptionsWertÜbernehmen();
		}

		/// <summary>
		/// Aktualisieren des Verkaufspreises nach Eingabe.
		/// </summary>
		protected void dgKalkulation_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Listenpreis may have been edited in the row just left, so its VKP is recomputed.
			if(lastRow != null)
				BerechneVKP(lastRow);

			lastRow = dgKalkulation.CurrentRow;
		}

		/// <summary>
		/// Setzt in der Datagrid die CurrentDataRow.
		/// </summary>
		protected void dgKalkulation_Enter(object sender, System.EventArgs e)
		{
			lastRow = dgKalkulation.CurrentRow;
		}

		/// <summary>
		/// Prüft die Datagrid auf Gültigkeit.
		/// </summary>
		protected void dgKalkulation_Leave(object sender, System.EventArgs e)
		{
			// Commits a pending cell edit first; otherwise the typed Listenpreis would not be in
			// the row yet.
			dgKalkulation.ValidateAndAcceptChanges();
			BerechneVKP(dgKalkulation.CurrentRow);
		}

		/// <summary>
		/// Übernimmt bei Doppelclick oder Enter aus der Artikeloptionswerte-Listview.
		/// </summary>
		protected void lvArtikeloptionswerte_ItemActivate(object sender, System.EventArgs e)
		{
			// Double-click or Enter takes the value over only while the list is not locked.
			if(!lvArtikeloptionswerte.Protected)
				ArtikelOptionsWertÜbernehmen();
		}

		/// <summary>
		/// Ermöglicht Übernahmne mit F4.
		/// </summary>
		protected void lvArtikeloptionswerte_KeyUp(object sender, KeyEventArgs e)
		{
			// F4 takes the value over and returns focus to the option list; Handled stops further
			// processing of the key.
			if(e.KeyData == Keys.F4 && !lvArtikeloptionswerte.Protected)
			{
				ArtikelOptionsWertÜbernehmen();
				lvVariantenwerte.Focus();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Prüft, ob Buttons noch aktiviert werden müssen.
		/// </summary>
		protected void lvArtikeloptionswerte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ButtonsPrüfen();
		}

		/// <summary>
		/// Liste auffüllen mittels der ArtikelOptionsWerte.
		/// </summary>
		protected void lvVariantenwerte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Items and images are cleared together so each ImageIndex returned by Images.Add
			// matches the new items.
			lvArtikeloptionswerte.Items.Clear();
			imageListAOW.Images.Clear();

			if(lvVariantenwerte.SelectedItems.Count > 0)
			{
				ArtikelOption2 ao = lvVariantenwerte.SelectedItems[0].Tag as ArtikelOption2;

				if(ao == null) return;
				
				// Gebe alle ArtikelOptionsWerte aus.
				foreach(ArtikelOptionsWert2 aow in ao.OptionsWerte)
				{
					ListViewItem lvi = new ListViewItem(aow.Bezeichnung);
					lvi.Tag = aow;
					lvi.ImageIndex = imageListAOW.Images.Add(aow.Image, Color.Transparent);
					lvArtikeloptionswerte.Items.Add(lvi);
				}

				// Gebe den aktuellen Wert im Container als ausgewählten Wert aus
				WerteContainer w = werte[ao.ID];
				
				// Preselects the value already chosen for this option.
				if(w.AOW != null)
					lvArtikeloptionswerte.FindByTag(w.AOW).Selected = true;

			}

			ButtonsPrüfen();
		}

		/// <summary>
		/// Prüfen auf Konsistenz.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Checks run only for OK, in the order name, values, prices; the first failure shows a
			// message, cancels closing and keeps the dialog open.
			if(DialogResult == DialogResult.OK)
			{
				//
				// Vorprüfungen
				//

				string msg = "";

				if(tbBezeichnung.Text == string.Empty)
				{
					MessageBox.Show(this, Sprachtools.Translate("Geben Sie eine Bezeichnung für die Variante an."),
						Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					e.Cancel = true;
					return;
				}

				if(!CheckWerte(ref msg))
				{
					MessageBox.Show(this, msg, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Cancel = true;
					return;
				}

				if(!CheckDataGrid())
				{
					MessageBox.Show(this, Sprachtools.Translate("Geben Sie mindestens einen Verkaufspreis für die Variante an."),
						Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					e.Cancel = true;
					return;
				}

				//
				// Einfügen der Positionen...
				//

				variante.Bezeichnung = tbBezeichnung.Text;
				variante.Beschreibung = tbBeschreibung.Text;
				variante.Herstellernummer = tbHerstellernummer.Text;
				
				// PreisListen eintragen
				for(int k = 0; k != 6; k++)
				{
					// The computed sales price VKP, not the base Listenpreis, becomes the
					// variant's price.
					variante.PreisListe[k] = (decimal)dgKalkulation.Table.Rows[k][VKP];
				}

				//
				// ArtikelOptionsWerte ermitteln

				foreach(WerteContainer w in werte.Values)
				{
					// A chosen value without VOW gets a new VariantenOptionsWert2 stored at its
					// Position; an existing VOW gets the current value and is saved. Containers
					// with neither are skipped.
					if(w.VOW == null)
					{
						if(w.AOW != null)
						{
							VariantenOptionsWert2 vow = new VariantenOptionsWert2(User.Current, variante, w.AOW);
							variante.OptionsWerte[w.Position] = vow;
							w.VOW = vow;

						}
					} else {
						variante.OptionsWerte[w.Position].ArtikelOptionsWert = w.AOW;
						w.VOW.Save();
					}
				}
			}

			// Reached for Cancel and after all checks passed; failed checks return earlier.
			base.OnClosing (e);
		}

		/// <summary>
		/// In OnLoad alle Funktionen aufrufen, welche vom "Sichtbarsein" der
		/// Komponenten abhängig sind. (wie zB NetDataGrid "FillWidth()")
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The grid is rebuilt after the form is shown because FillWidth needs visible
			// controls.
			base.OnLoad (e);
			InitDataGrid();
		}

		/// <summary>
		/// Verhindert die Eingabe negativer Werte.
		/// </summary>
		protected void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Typing '-' clears the whole cell text and discards the character, so no negative
			// price can be entered.
			if(e.KeyChar == '-')
			{
				(sender as TextBox).Text = string.Empty;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer components only on explicit dispose, then lets the base dialog
			// clean up.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariantenKonfigurator));
			this.groupBox2 = new GroupBox();
			this.tbAddon = new ZephirTextBox();
			this.label4 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.label2 = new ZephirLabel();
			this.label1 = new ZephirLabel();
			this.tbHerstellernummer = new ZephirTextBox();
			this.tbBeschreibung = new ZephirTextBox();
			this.tbBezeichnung = new ZephirTextBox();
			this.imageList = new ImageList(this.components);
			this.groupBox1 = new GroupBox();
			this.lvArtikeloptionswerte = new ZephirListView();
			this.chAOW = new ColumnHeader();
			this.lvVariantenwerte = new ZephirListView();
			this.chOption = new ColumnHeader();
			this.chWert = new ColumnHeader();
			this.buÜbernehmen = new ZephirButton();
			this.label5 = new ZephirLabel();
			this.imageListAOW = new ImageList(this.components);
			this.groupBox3 = new GroupBox();
			this.dgKalkulation = new ZephirDataGrid();
			this.dgtsKalkulation = new DataGridTableStyle();
			this.dgtbcPL = new DataGridTextBoxColumn();
			this.dgtbcListenpreis = new DataGridTextBoxColumn();
			this.dgtbcAufschlägeEU = new DataGridTextBoxColumn();
			this.dgtbcAufschlägePR = new DataGridTextBoxColumn();
			this.dgtbcVKP = new DataGridTextBoxColumn();
			this.buttonPanel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((ISupportInitialize)(this.dgKalkulation)).BeginInit();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new Point(452, 5);
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.buOK.Location = new Point(364, 5);
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new Point(0, 647);
			this.buttonPanel.Size = new Size(538, 40);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbAddon);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.tbHerstellernummer);
			this.groupBox2.Controls.Add(this.tbBeschreibung);
			this.groupBox2.Controls.Add(this.tbBezeichnung);
			this.groupBox2.Location = new Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(536, 168);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Variante";
			// 
			// tbAddon
			// 
			this.tbAddon.BackColor = Color.Beige;
			this.tbAddon.ForeColor = SystemColors.ControlText;
			this.tbAddon.Location = new Point(322, 136);
			this.tbAddon.MaxLength = 32767;
			this.tbAddon.Name = "tbAddon";
			this.tbAddon.Protected = true;
			this.tbAddon.ReadOnly = true;
			this.tbAddon.Size = new Size(202, 21);
			this.tbAddon.TabIndex = 6;
			this.tbAddon.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new Point(278, 134);
			this.label4.Name = "label4";
			this.label4.Size = new Size(49, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "Add-on";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new Point(8, 136);
			this.label3.Name = "label3";
			this.label3.Size = new Size(72, 23);
			this.label3.TabIndex = 3;
			this.label3.Text = "Herst.-Nr.";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new Size(88, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Beschreibung";
			this.label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new Size(88, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Bezeichnung";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// tbHerstellernummer
			// 
			this.tbHerstellernummer.BackColor = SystemColors.Window;
			this.tbHerstellernummer.ForeColor = SystemColors.ControlText;
			this.tbHerstellernummer.Location = new Point(102, 136);
			this.tbHerstellernummer.MaxLength = 32767;
			this.tbHerstellernummer.Name = "tbHerstellernummer";
			this.tbHerstellernummer.Size = new Size(170, 21);
			this.tbHerstellernummer.TabIndex = 4;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.AcceptsReturn = true;
			this.tbBeschreibung.AcceptsTab = true;
			this.tbBeschreibung.BackColor = SystemColors.Window;
			this.tbBeschreibung.ForeColor = SystemColors.ControlText;
			this.tbBeschreibung.Location = new Point(102, 56);
			this.tbBeschreibung.MaxLength = 65000;
			this.tbBeschreibung.Multiline = true;
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.ScrollBars = ScrollBars.Vertical;
			this.tbBeschreibung.Size = new Size(422, 72);
			this.tbBeschreibung.TabForwardHandling = false;
			this.tbBeschreibung.TabIndex = 2;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = SystemColors.Window;
			this.tbBezeichnung.ForeColor = SystemColors.ControlText;
			this.tbBezeichnung.Location = new Point(102, 24);
			this.tbBezeichnung.MaxLength = 32767;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new Size(422, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.lvArtikeloptionswerte);
			this.groupBox1.Controls.Add(this.lvVariantenwerte);
			this.groupBox1.Controls.Add(this.buÜbernehmen);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new Point(0, 168);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(536, 288);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Merkmale";
			// 
			// lvArtikeloptionswerte
			// 
			this.lvArtikeloptionswerte.AllowColumnReorder = true;
			this.lvArtikeloptionswerte.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.lvArtikeloptionswerte.BackColor = SystemColors.Window;
			this.lvArtikeloptionswerte.Columns.AddRange(new ColumnHeader[] {
																			   this.chAOW});
			this.lvArtikeloptionswerte.ForeColor = SystemColors.ControlText;
			this.lvArtikeloptionswerte.FullRowSelect = true;
			this.lvArtikeloptionswerte.GridLines = true;
			this.lvArtikeloptionswerte.HideSelection = false;
			this.lvArtikeloptionswerte.Location = new Point(317, 22);
			this.lvArtikeloptionswerte.Name = "lvArtikeloptionswerte";
			this.lvArtikeloptionswerte.Protected = false;
			this.lvArtikeloptionswerte.Size = new Size(208, 223);
			this.lvArtikeloptionswerte.SpalteAnpassen = true;
			this.lvArtikeloptionswerte.SpaltenGeschützt = new int[] {
																		0};
			this.lvArtikeloptionswerte.TabIndex = 7;
			this.lvArtikeloptionswerte.UseCompatibleStateImageBehavior = false;
			this.lvArtikeloptionswerte.View = View.Details;
			this.lvArtikeloptionswerte.ItemActivate += new EventHandler(this.lvArtikeloptionswerte_ItemActivate);
			this.lvArtikeloptionswerte.SelectedIndexChanged += new EventHandler(this.lvArtikeloptionswerte_SelectedIndexChanged);
			this.lvArtikeloptionswerte.KeyUp += new KeyEventHandler(this.lvArtikeloptionswerte_KeyUp);
			// 
			// chAOW
			// 
			this.chAOW.Text = "Artikeloptionswerte";
			this.chAOW.Width = 200;
			// 
			// lvVariantenwerte
			// 
			this.lvVariantenwerte.AllowColumnReorder = true;
			this.lvVariantenwerte.BackColor = SystemColors.Window;
			this.lvVariantenwerte.Columns.AddRange(new ColumnHeader[] {
																		  this.chOption,
																		  this.chWert});
			this.lvVariantenwerte.ForeColor = SystemColors.ControlText;
			this.lvVariantenwerte.FullRowSelect = true;
			this.lvVariantenwerte.GridLines = true;
			this.lvVariantenwerte.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.lvVariantenwerte.HideSelection = false;
			this.lvVariantenwerte.Location = new Point(9, 22);
			this.lvVariantenwerte.Name = "lvVariantenwerte";
			this.lvVariantenwerte.Protected = false;
			this.lvVariantenwerte.Size = new Size(264, 223);
			this.lvVariantenwerte.SpalteAnpassen = true;
			this.lvVariantenwerte.SpaltenGeschützt = new int[] {
																   0,
																   0};
			this.lvVariantenwerte.TabIndex = 5;
			this.lvVariantenwerte.UseCompatibleStateImageBehavior = false;
			this.lvVariantenwerte.View = View.Details;
			this.lvVariantenwerte.SelectedIndexChanged += new EventHandler(this.lvVariantenwerte_SelectedIndexChanged);
			// 
			// chOption
			// 
			this.chOption.Text = "Option";
			this.chOption.Width = 133;
			// 
			// chWert
			// 
			this.chWert.Text = "Wert";
			this.chWert.Width = 125;
			// 
			// buÜbernehmen
			// 
			this.buÜbernehmen.Enabled = false;
			this.buÜbernehmen.Image = ((Image)(resources.GetObject("buÜbernehmen.Image")));
			this.buÜbernehmen.Location = new Point(279, 119);
			this.buÜbernehmen.Name = "buÜbernehmen";
			this.buÜbernehmen.Size = new Size(32, 32);
			this.buÜbernehmen.TabIndex = 6;
			this.buÜbernehmen.Click += new EventHandler(this.buÜbernehmen_Click);
			// 
			// label5
			// 
			this.label5.ForeColor = Color.Red;
			this.label5.Location = new Point(8, 248);
			this.label5.Name = "label5";
			this.label5.Size = new Size(516, 32);
			this.label5.TabIndex = 3;
			this.label5.Text = "Die Merkmale der Variante können nicht geändert werden, da die Variante bereits v" +
				"erwendet wird.";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// imageListAOW
			// 
			this.imageListAOW.ColorDepth = ColorDepth.Depth32Bit;
			this.imageListAOW.ImageSize = new Size(48, 48);
			this.imageListAOW.TransparentColor = Color.Transparent;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.dgKalkulation);
			this.groupBox3.Location = new Point(0, 456);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(536, 184);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Kalkulation";
			// 
			// dgKalkulation
			// 
			this.dgKalkulation.BackgroundColor = SystemColors.Window;
			this.dgKalkulation.CaptionVisible = false;
			this.dgKalkulation.DataMember = "";
			this.dgKalkulation.Dock = DockStyle.Fill;
			this.dgKalkulation.ForeColor = SystemColors.ControlText;
			this.dgKalkulation.HeaderForeColor = SystemColors.ControlText;
			this.dgKalkulation.Location = new Point(3, 17);
			this.dgKalkulation.Name = "dgKalkulation";
			this.dgKalkulation.ParentRowsVisible = false;
			this.dgKalkulation.Protected = false;
			this.dgKalkulation.RowHeadersVisible = false;
			this.dgKalkulation.SelectionBackColor = SystemColors.Highlight;
			this.dgKalkulation.Size = new Size(530, 164);
			this.dgKalkulation.TabIndex = 0;
			this.dgKalkulation.TableStyles.AddRange(new DataGridTableStyle[] {
																				 this.dgtsKalkulation});
			this.dgKalkulation.CurrentCellChanged += new EventHandler(this.dgKalkulation_CurrentCellChanged);
			this.dgKalkulation.Enter += new EventHandler(this.dgKalkulation_Enter);
			this.dgKalkulation.Leave += new EventHandler(this.dgKalkulation_Leave);
			// 
			// dgtsKalkulation
			// 
			this.dgtsKalkulation.AllowSorting = false;
			this.dgtsKalkulation.DataGrid = this.dgKalkulation;
			this.dgtsKalkulation.GridColumnStyles.AddRange(new DataGridColumnStyle[] {
																						 this.dgtbcPL,
																						 this.dgtbcListenpreis,
																						 this.dgtbcAufschlägeEU,
																						 this.dgtbcAufschlägePR,
																						 this.dgtbcVKP});
			this.dgtsKalkulation.HeaderForeColor = SystemColors.ControlText;
			this.dgtsKalkulation.MappingName = "Kalkulation";
			// 
			// dgtbcPL
			// 
			this.dgtbcPL.Alignment = HorizontalAlignment.Center;
			this.dgtbcPL.Format = "";
			this.dgtbcPL.FormatInfo = null;
			this.dgtbcPL.HeaderText = "Preisliste";
			this.dgtbcPL.MappingName = "PL";
			this.dgtbcPL.NullText = "0,00";
			this.dgtbcPL.ReadOnly = true;
			this.dgtbcPL.Width = 70;
			// 
			// dgtbcListenpreis
			// 
			this.dgtbcListenpreis.Alignment = HorizontalAlignment.Center;
			this.dgtbcListenpreis.Format = "n2";
			this.dgtbcListenpreis.FormatInfo = null;
			this.dgtbcListenpreis.HeaderText = "Basis VK-Preis";
			this.dgtbcListenpreis.MappingName = "Listenpreis";
			this.dgtbcListenpreis.NullText = "0,00";
			this.dgtbcListenpreis.Width = 90;
			// 
			// dgtbcAufschlägeEU
			// 
			this.dgtbcAufschlägeEU.Alignment = HorizontalAlignment.Center;
			this.dgtbcAufschlägeEU.Format = "n2";
			this.dgtbcAufschlägeEU.FormatInfo = null;
			this.dgtbcAufschlägeEU.HeaderText = "Aufschlag in ?";
			this.dgtbcAufschlägeEU.MappingName = "AufschlägeEU";
			this.dgtbcAufschlägeEU.NullText = "0,00";
			this.dgtbcAufschlägeEU.ReadOnly = true;
			this.dgtbcAufschlägeEU.Width = 90;
			// 
			// dgtbcAufschlägePR
			// 
			this.dgtbcAufschlägePR.Alignment = HorizontalAlignment.Center;
			this.dgtbcAufschlägePR.Format = "n2";
			this.dgtbcAufschlägePR.FormatInfo = null;
			this.dgtbcAufschlägePR.HeaderText = "Aufschlag in %";
			this.dgtbcAufschlägePR.MappingName = "AufschlägePR";
			this.dgtbcAufschlägePR.NullText = "0,00";
			this.dgtbcAufschlägePR.ReadOnly = true;
			this.dgtbcAufschlägePR.Width = 90;
			// 
			// dgtbcVKP
			// 
			this.dgtbcVKP.Alignment = HorizontalAlignment.Center;
			this.dgtbcVKP.Format = "n2";
			this.dgtbcVKP.FormatInfo = null;
			this.dgtbcVKP.HeaderText = "Verkaufspreis";
			this.dgtbcVKP.MappingName = "VKP";
			this.dgtbcVKP.NullText = "0,00";
			this.dgtbcVKP.ReadOnly = true;
			this.dgtbcVKP.Width = 85;
			// 
			// VariantenKonfigurator
			// 
			this.AutoScaleBaseSize = new Size(6, 14);
			this.ClientSize = new Size(538, 687);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "VariantenKonfigurator";
			this.Text = "Variantenkonfigurator";
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox3, 0);
			this.buttonPanel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((ISupportInitialize)(this.dgKalkulation)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
