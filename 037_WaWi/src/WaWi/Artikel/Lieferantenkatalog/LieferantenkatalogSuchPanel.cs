/*
 * Provides a search panel over the supplier catalogue table lieferantenartikelstamm, filtered by
 * search text, a chosen search field, supplier, article, goods group, article category and archive
 * state. Each public SucheBeginnen overload ends in the private SucheBeginnen(string, string),
 * which clears the virtual list, builds the query with SucheBeginnen_SQL_bauen and passes it to
 * lvLfKatArtikel.Init. The list then fills each row through lvLfKatArtikel_QueryItem. The flags
 * isLoading and initialisiere stop searches while controls are set by code, and
 * lieferantenKatalogID pins the query to one catalogue entry until the user changes a filter. The
 * archive state and the chosen search field are loaded from the user settings and saved back to
 * them.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.KategorienControls;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Globalization;
using ListViewControl = WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Artikel.Lieferantenkatalog
{
	public partial class LieferantenkatalogSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Fields

		/// <summary>
		/// True only while LoadUserSettings restores controls, so the change events raised by that
		/// restore start no search; every SucheBeginnen overload returns at once while it is set.
		/// </summary>
		private bool initialisiere = false;
		/// <summary>
		/// Gibt die Anzahl der anzuzeigenden Artikel vor.
		/// </summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		/// <summary>
		/// 0: nur aktive; 1: nur archivierte; 2: alle
		/// </summary>
		public int NurArchiv
		{
			// The three-state checkbox maps directly onto the documented values: Unchecked is 0,
			// Checked is 1 and Indeterminate is 2, which matches the bArchiv filter built in
			// SucheBeginnen_SQL_bauen.
			get { return (int)zcbNurArchiv.CheckState; }
		}

		private int displayMax;

		#endregion

		public LieferantenkatalogSuchPanel()
		{
			InitializeComponent();
			// The item order matters, because the selected index is saved as "ArtFormularSuchArt"
			// and the selected text is compared with these labels when the query is built;
			// NachIDSuchen is not offered here and is only passed by code.
			cobSuchFelder.Items.AddRange( new object[] { AlleFelder, Bestellnummer, Bezeichnung, Herstellernummer } );
			cobSuchFelder.SelectedIndex = 0;
		}

		#region Methods
		/// <summary>
		/// Setzt alle Radiobuttons etc. für eine vorgegebene Auswahl sofern möglich
		/// </summary>
		public void Auswählen( Lieferantenkatalog LK )
		{
			// With isLoading set, the picker change handlers keep lieferantenKatalogID and the
			// private search returns early, so only the explicit search below runs.
			isLoading = true;
			// Only a VariantenID of zero or more loads an article; for a negative one the article
			// picker keeps its current value.
			if( LK.VariantenID >= 0 )
			{
				ucArtikel.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load( LK.VariantenID );
			}
			ucLieferant.LieferantID = LK.LieferantenID;
			// Set after the pickers so that their handlers cannot clear it; the query then matches
			// just this entry, and row 0 is selected.
			lieferantenKatalogID = LK.ID;
			isLoading = false;
			SucheBeginnen();
			lvLfKatArtikel.SetSelection( 0, true );
		}

		/// <summary>
		/// Durch diese Property kann der Anwender dem Suchpanel eine aktive Liste zuteilen
		/// </summary>
		public override ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvLfKatArtikel;
			}
		}

		/// <summary>
		/// Erweitert das Suchpanel (optisch)
		/// </summary>
		public override void Erweitern()
		{

		}

		/// <summary>
		/// Initialisiert Lieferantenkatalog
		/// </summary>
		/// <param name="User">Benutzer, auch für den Lieferanten Picker</param>
		public void Init( User User)
		{
			this.User = User;
			ucLieferant.User = this.User;
		}

		/// <summary>
		/// handler für manuellen Listenwechsel (z.b. Ctrl+Tab)
		/// </summary>
		public override void Listenwechsel()
		{
			this.lvLfKatArtikel.Focus();
		}

		public void LoadUserSettings()
		{
			// Without a user, nothing is restored and the defaults from the constructor remain.
			if( user != null )
			{
				initialisiere = true;
				// A missing setting gives 0, that is Unchecked, which limits the search to
				// non-archived entries.
				zcbNurArchiv.CheckState = (CheckState)user.GetIntValue(GetType(), "ArchivSuchArt", 0);
				int artformsuchart = user.GetIntValue(GetType(), "ArtFormularSuchArt", -1);
				// Index 0 is already selected by the constructor, so only a stored index from 1 up
				// to the last item is applied; the default -1 or an out-of-range value changes
				// nothing.
				if (artformsuchart > 0 && artformsuchart < cobSuchFelder.Items.Count)
				{
					cobSuchFelder.SelectedIndex = artformsuchart;
				}
				initialisiere = false;
			}
		}

		public bool AllesSortierbar
		{
			get { return cbJoins.Checked; }
			set
			{
				cbJoins.Checked = value;
				// The handler is called directly so that the Sortable flags are rebuilt even when
				// Checked already had this value and CheckedChanged does not fire.
				cbJoins_CheckedChanged( null, null );
			}
		}

		/// <summary>
		/// löst die eigentliche Suche aus
		/// </summary>
		public override void SucheBeginnen()
		{
			if( initialisiere )
				return;

			SucheBeginnen( tbSuchText.Text, cobSuchFelder.Text );
		}


		/// <summary>
		/// startet die Suche und übergibt einen Suchbegriff
		/// </summary>
		/// <param name="Nummer">zu suchende Nummer</param>
		public void SucheBeginnen( string Nummer )
		{
			if( initialisiere )
				return;

			// The previous isLoading value is restored rather than cleared, so a caller that is
			// itself loading stays in that state, and the private search then does nothing.
			bool set = isLoading;
			isLoading = true;
			tbSuchText.Text = Nummer;
			isLoading = set;
			SucheBeginnen( tbSuchText.Text, cobSuchFelder.Text );
		}


		/// <summary>
		/// startet die Suche und übergibt einen Suchbegriff (ID für eindeutige Suche)
		/// </summary>
		/// <param name="ID">ID des Suchbegriffs</param>
		/// <param name="Nummer">zu suchende Nummer</param>
		public void SucheBeginnen( int ID, string Nummer )
		{
			if( initialisiere )
				return;

			bool set = isLoading;
			isLoading = true;
			tbSuchText.Text = Nummer;
			isLoading = set;
			// The ID becomes the search text and NachIDSuchen the search field, which limits the
			// query to LieferantenartikelstammID; Nummer only appears in the text box.
			SucheBeginnen( ID.ToString(), NachIDSuchen );
		}

		/// <summary>
		/// Refreshes one row from a loaded entity without querying again; an entry without an
		/// article shows an empty article number.
		/// </summary>
		public void UpdateListViewItem( ListViewItem LVI, Lieferantenkatalog Lieferantenkatalog )
		{
			if( LVI != null )
			{
				LVI.SubItems[chHerstellerNr.Index].Text = Lieferantenkatalog.Herstellernummer;
				LVI.SubItems[chArtikelNr.Index].Text = ( Lieferantenkatalog.Artikel == null ) ? "" : Lieferantenkatalog.Artikel.Artikelnummer;
				LVI.SubItems[chLieferantenNr.Index].Text = Lieferantenkatalog.Lieferant.Nummer.ToString();
				LVI.SubItems[chLieferantenBez.Index].Text = Lieferantenkatalog.Lieferant.FirmBez1;
				LVI.SubItems[chBezeichnung.Index].Text = Lieferantenkatalog.Bezeichnung1;
				LVI.SubItems[chBezeichnung2.Index].Text = Lieferantenkatalog.Bezeichnung2;
				LVI.SubItems[chBestellNr.Index].Text = Lieferantenkatalog.Bestellnummer;
				LVI.SubItems[chLtzEinkauf.Index].Text = ZephirDate.ToShortDateString(Lieferantenkatalog.LtzEinkauf);
				LVI.SubItems[chLtzVerkauf.Index].Text = ZephirDate.ToShortDateString(Lieferantenkatalog.LtzVerkauf);

				// Repaints the list so that the changed subitems become visible.
				this.lvLfKatArtikel.BeginUpdate();
				this.lvLfKatArtikel.Update();
				this.lvLfKatArtikel.EndUpdate();
			}
		}

		/// <summary>
		/// startet die Suche und übergibt Such- und SuchOrt
		/// </summary>
		/// <param name="Search">enthält die zu suchenden Zeichen</param>
		/// <param name="SearchLocation">enthält die ausgewählten Suchorte als String</param>
		private void SucheBeginnen( string Search, string SearchLocation )
		{
			// Searches started while controls are being set by code are dropped here.
			if( isLoading || initialisiere )
				return;
			
			lvLfKatArtikel.Items.Clear();
			// The list is given the SQL and the key column name, and it fetches its rows itself.
			lvLfKatArtikel.Init( dbConn, SucheBeginnen_SQL_bauen( Search, SearchLocation, cbJoins.Checked ), "LieferantenArtikelstammID", 250 );

			DisplayResultStatus( tbSearchResult, lvLfKatArtikel.ItemCount );
		}

		private string SucheBeginnen_SQL_bauen( string Search, string SearchLocation, bool MitJOINs )
		{
			// Kept so that the Excel export can rebuild the same filter later.
			last_search = Search;
			last_searchLocation = SearchLocation;
			// With joins, the supplier and article values come from kunden and varianten, and the
			// LEFT JOIN keeps entries that have no article. Without joins, the same aliases hold
			// raw IDs so that the column names stay the same, and QueryItem looks up the display
			// values row by row.
			string WHERE = MitJOINs
				? "SELECT las.aBestellnummer,las.aBezeichnung1,las.aBezeichnung2,l.Nummer as lieferantennummer,las.aHerstellernummer,l.aFirm1 as lieferant,a.aArtikelnummer as artikel,a.aBez as stammartikelbezeichnung,las.dateLtzEinkauf,las.dateLtzVerkauf,las.LieferantenArtikelstammID  FROM lieferantenartikelstamm las JOIN kunden l on l.kundenID=las.LieferantID LEFT JOIN varianten a ON a.VariantenID=las.VariantenID "
				: "SELECT las.aBestellnummer, las.aBezeichnung1, las.aBezeichnung2,las.LieferantID as lieferantennummer, las.aHerstellernummer,las.LieferantID as lieferant,las.VariantenID as artikel, las.VariantenID as stammartikelbezeichnung,las.dateLtzEinkauf,las.dateLtzVerkauf,las.LieferantenArtikelstammID  FROM lieferantenartikelstamm las ";

			// A picker whose KategorienID equals its KategorienTyp value counts as having no
			// selection. Otherwise the nested-set range matches the chosen node and its
			// descendants: with Left 10, Right 20 and Root 1, a category with lft 12 and rgt 13 in
			// root 1 matches.
			if (ucWarengruppe.Kategorie != null && ucWarengruppe.KategorienID != (int)ucWarengruppe.KategorienTyp)
			{
				WHERE += string.Format(" JOIN kategorien kat ON kat.lft>={0} AND kat.rgt<={1} AND kat.root={2} AND las.WarengruppenID=kat.kategorienID ",
					ucWarengruppe.Kategorie.Left, ucWarengruppe.Kategorie.Right, ucWarengruppe.Kategorie.Root);
			}
			if (ucArtikelKat.Kategorie != null && ucArtikelKat.KategorienID != (int)ucArtikelKat.KategorienTyp)
			{
				// Article categories are linked through the assignment table, so the same
				// nested-set range is applied to each category assigned to the entry.
				WHERE += string.Format(" JOIN lieferantenartikelkategorienzuordnung lkzuo ON las.LieferantenArtikelstammID=lkzuo.LieferantenArtikelstammID JOIN kategorien kat1 ON kat1.lft>={0} AND kat1.rgt<={1} AND kat1.root={2} AND lkzuo.KategorienID=kat1.KategorienID ",
					ucArtikelKat.Kategorie.Left, ucArtikelKat.Kategorie.Right, ucArtikelKat.Kategorie.Root);
			}
			// Each filter below appends its condition followed by " AND ", so that the field
			// clause from GetSuchString, added last, completes the expression.
			WHERE += "WHERE ";
			if( ucArtikel.Artikel != null)
				WHERE += "las.VariantenID=" + ucArtikel.Artikel.ID.ToString() + " AND ";

			if (ucLieferant.Lieferant != null)
				WHERE += "las.LieferantID=" + ucLieferant.Lieferant.ID.ToString() + " AND ";

			// Indeterminate adds no archive condition, so both archived and active entries match.
			if (zcbNurArchiv.CheckState != CheckState.Indeterminate)
			{
				WHERE += "las.bArchiv=" + (zcbNurArchiv.CheckState == CheckState.Checked ? 1 : 0).ToString() + " AND ";
			}

			// Zero means that no single entry is pinned.
			if( lieferantenKatalogID != 0 )
				WHERE += "las.LieferantenArtikelstammID=" + lieferantenKatalogID.ToString() + " AND ";

			// The search field is chosen by comparing the combo text with the label fields.
			if( SearchLocation == AlleFelder )
			{
				WHERE += SucheToolkit.GetSuchString( new string[] { "las.aBestellnummer", "las.aBezeichnung1", "las.aBezeichnung2", "las.aLiefmatchcode", "las.aHerstellernummer" }, Search );
			}
			else if( SearchLocation == Herstellernummer )
			{
				WHERE += SucheToolkit.GetSuchString( new string[] { "las.aHerstellernummer" }, Search );
			}
			else if( SearchLocation == Bestellnummer )
			{
				WHERE += SucheToolkit.GetSuchString( new string[] { "las.aBestellnummer" }, Search );
			}
			else if( SearchLocation == Bezeichnung )
			{
				WHERE += SucheToolkit.GetSuchString( new string[] { "las.aBezeichnung1", "las.aBezeichnung2" }, Search );
			}
			else if( SearchLocation == NachIDSuchen )
			{
				WHERE += SucheToolkit.GetSuchString( new string[] { "las.LieferantenartikelstammID" }, Search );
			}
			return WHERE;
		}

		/// <summary>
		/// Setzt den Fokus auf das Suchfeld (propagiert vom Parent)
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
		#endregion

		#region EventHandlers
		/// <summary>
		/// Zeigt die erweiterten Sucheinstellungen an
		/// </summary>
		private void buErwSuchEinst_Click( object sender, EventArgs e )
		{
			// Changes to SucheBeimStart and automatischeSuche only take effect later; only a
			// changed AllesSortierbar searches at once, because it changes the shape of the query.
			using( LieferantenkatalogErwEinstDlg dlg = new LieferantenkatalogErwEinstDlg() )
			{
				dlg.SucheBeimStart = SucheBeimStart;
				dlg.AutomatischeSuche = automatischeSuche;
				dlg.AllesSortierbar = AllesSortierbar;
				dlg.ShowDialog( this );
				SucheBeimStart = dlg.SucheBeimStart;
				automatischeSuche = dlg.AutomatischeSuche;

				// Compared before the assignment, because the assignment overwrites the old value.
				bool set = ( AllesSortierbar != dlg.AllesSortierbar );
				AllesSortierbar = dlg.AllesSortierbar;

				if( set )
					SucheBeginnen();
			}
		}

		private void tbSuchText_TextChanged( object sender, EventArgs e )
		{
			OnBenutzereingabe( sender, e );
		}

		private void ucArtikelKat_AuswahlGeändert(object sender, EventArgs e)
		{
			// A filter change by the user drops the pin to a single catalogue entry.
			if (!isLoading)
				lieferantenKatalogID = 0;
			SucheBeginnenBeiAutoSuche();
		}

		private void ucWarengruppe_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!isLoading)
				lieferantenKatalogID = 0;
			SucheBeginnenBeiAutoSuche();
		}

		private void zcbNurArchiv_CheckStateChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// Both Checked and Unchecked show "Nur Archivierte"; only Indeterminate shows the
				// ignore text. While loading, neither the text nor the search is updated.
				zcbNurArchiv.Text = zcbNurArchiv.CheckState == CheckState.Indeterminate
					? Sprachtools.Translate("Archiv-Status ignorieren")
					: Sprachtools.Translate("Nur Archivierte");
				SucheBeginnen();
			}
		}

		private void cbJoins_CheckedChanged(object sender, EventArgs e)
		{
			// The flags follow the column order set in InitializeComponent. Positions 3, 5, 6 and
			// 7 (supplier number, supplier, article number and article description) are only
			// sortable with joins, because without joins the query holds IDs in those columns.
			lvLfKatArtikel.Sortable = new bool[] {true, true, true, cbJoins.Checked,
				true,
				cbJoins.Checked,
				cbJoins.Checked,
				cbJoins.Checked,
				true};
		}

		/// <summary>
		/// Spezialroutine, damit beim Lookup kein AutoSuche gestartet wird, 
		/// da sich sonst ein Fehler einschleicht
		/// </summary>
		internal bool bParentIsLoading = false;
		/// <summary>
		/// Scopes the goods group picker to the chosen supplier and resets its selection. Without a
		/// supplier, the picker is protected and gets LieferantID -1. bParentIsLoading lets a
		/// parent suppress the automatic search during a lookup.
		/// </summary>
		private void lieferantenPicker_AndererLieferantAusgewählt(object sender, EventArgs e)
		{
			if (ucLieferant.Lieferant != null)
			{
				ucWarengruppe.LieferantID = ucLieferant.LieferantID;
				ucWarengruppe.KategorienID = (int)ucWarengruppe.KategorienTyp;	//evtl hatten wir noch eine Warengruppe aus einem früheren Lieferanten
				ucWarengruppe.Protected = false;
			}
			else
			{
				ucWarengruppe.LieferantID = -1;
				ucWarengruppe.KategorienID = (int)ucWarengruppe.KategorienTyp;
				ucWarengruppe.Protected = true;
			}
			if (!isLoading)
				lieferantenKatalogID = 0;
			if (!bParentIsLoading)
				SucheBeginnenBeiAutoSuche();
		}

		private string last_search;
		private string last_searchLocation;
		private void lvLfKatArtikel_OnPrepareExcelExport( object sender, EventArgs e )
		{
			// The export always uses joins, so the exported columns contain names instead of IDs.
			lvLfKatArtikel.SQL = SucheBeginnen_SQL_bauen( last_search, last_searchLocation, true );
		}

		private void lvLfKatArtikel_QueryItem( ListViewItem lvi, DataRecordEx rd )
		{
			// Called by the virtual list for each row it displays; the catalogue's own columns are
			// always taken from the record.
			lvi.SubItems[chHerstellerNr.Index].Text = rd.GetString( "aHerstellernummer" );
			lvi.SubItems[chBezeichnung.Index].Text = rd.GetString( "aBezeichnung1" );
			lvi.SubItems[chBezeichnung2.Index].Text = rd.GetString( "aBezeichnung2" );
			lvi.SubItems[chBestellNr.Index].Text = rd.GetString( "aBestellnummer" );
			lvi.SubItems[chLtzEinkauf.Index].Text = ZephirDate.ToShortDateString(rd.GetZephirDate("dateLtzEinkauf"));
			lvi.SubItems[chLtzVerkauf.Index].Text = ZephirDate.ToShortDateString(rd.GetZephirDate("dateLtzVerkauf"));
			// With joins, the supplier and article values are already in the record.
			if( cbJoins.Checked )
			{
				lvi.SubItems[chArtikelNr.Index].Text = rd.GetString( "artikel" );
				lvi.SubItems[chLieferantenBez.Index].Text = rd.GetString( "lieferant" );
				lvi.SubItems[chLieferantenNr.Index].Text = rd.GetString( "lieferantennummer" );
				lvi.SubItems[chStammartikelBezeichnung.Index].Text = rd.GetString( "stammartikelbezeichnung" );
			}
			else
			{
				// Without joins, each displayed row runs one extra query by its key; per the
				// tooltip, this makes the list load faster for large results.
				string sqlLa = "SELECT l.Nummer AS Lieferantennummer,l.aFirm1 AS Lieferant,a.aArtikelnummer AS Artikel,a.aBez AS Stammartikelbezeichnung" +
				               " FROM lieferantenartikelstamm las " +
				               " JOIN kunden l on l.KundenID=las.LieferantID " +
				               " left JOIN varianten a ON a.VariantenID=las.VariantenID " +
				               " WHERE las.LieferantenArtikelstammID=" + rd.GetInt32("LieferantenArtikelstammID").ToString() + " LIMIT 1";
				using (IDataReaderEx myReader = dbConn.getResultReaderEx(sqlLa))
				{
					// If no row is found, these four subitems are left unset.
					if (myReader.Read())
					{
						lvi.SubItems[chArtikelNr.Index].Text = myReader.GetString("artikel");
						lvi.SubItems[chLieferantenBez.Index].Text = myReader.GetString("lieferant");
						lvi.SubItems[chLieferantenNr.Index].Text = myReader.GetString("lieferantennummer");
						lvi.SubItems[chStammartikelBezeichnung.Index].Text = myReader.GetString("Stammartikelbezeichnung");
					}
				}
			}
		}

		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
		{
			if (!isLoading)
				lieferantenKatalogID = 0;
			SucheBeginnenBeiAutoSuche();
		}

		#endregion

		#region Überschriebene Events

		public event EventHandler OnArchivierenClick;
		private void miArchivieren_Click(object sender, EventArgs e)
		{
			// The event is only raised when something has subscribed to it.
			if (OnArchivierenClick != null)
				OnArchivierenClick(sender, e);
		}

		protected override void OnHandleDestroyed( EventArgs e )
		{
			// Saves the archive state and the combo index, which LoadUserSettings reads back under
			// the same keys.
			base.OnHandleDestroyed( e );
			if( user != null )
			{
				user.SetIntValue(GetType(), "ArchivSuchArt", (int)zcbNurArchiv.CheckState);
				user.SetIntValue(GetType(), "ArtFormularSuchArt", cobSuchFelder.SelectedIndex);
			}
		}
		#endregion

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Lieferant Lieferant
		{
			get { return ucLieferant.Lieferant; }
			set { ucLieferant.Lieferant = value; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Artikel.Artikelstamm.Artikel Artikel
		{
			get { return ucArtikel.Artikel; }
			set { ucArtikel.Artikel = value; }
		}

		#region Constants
		/// <summary>
		/// These labels serve both as combo items and as the keys that SucheBeginnen_SQL_bauen
		/// compares against.
		/// </summary>
		private string AlleFelder = "Alle Felder";
		private string Bestellnummer = "Bestellnummer";
		private string Bezeichnung = "Bezeichnung";
		private string Herstellernummer = "Herstellernummer";
		private string NachIDSuchen = "LieferantenkatalogID";

		/// <summary>
		/// Nonzero only after Auswählen; the picker handlers reset it to 0 when the user changes a
		/// filter.
		/// </summary>
		int lieferantenKatalogID = 0;

		#endregion

		#region Designer

		private System.ComponentModel.IContainer components = null;
		public GroupBox grpSuche;
		public ZephirComboBox cobSuchFelder;
		private ZephirTextBox tbSuchText;
		private ZephirLabel Label1;
		private ZephirLabel Label2;
		protected SuchergebnisLabel tbSearchResult;
		public GroupBox grpKatalogartikel;
		public ZephirVirtualListView lvLfKatArtikel;
		private ColumnHeader chBezeichnung;
		private ArtikelPicker ucArtikel;
		private ZephirLabel label3;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chHerstellerNr;
		private ColumnHeader chArtikelNr;
		private ColumnHeader chBestellNr;
		private ColumnHeader chLieferantenBez;
		private ColumnHeader chLieferantenNr;
		private KategorienPicker ucWarengruppe;
		private ZephirLabel label4;
		private ColumnHeader chStammartikelBezeichnung;
		private CheckBox cbJoins;
		private Button buErwSuchEinst;
		public LieferantenPicker ucLieferant;
		private ZephirCheckBox zcbNurArchiv;
		private KategorienPicker ucArtikelKat;
		private ZephirLabel laArtikelKat;
		private ColumnHeader chLtzEinkauf;
		private ColumnHeader chLtzVerkauf;
		private Label label5;

		/// <summary>
		/// Disposes the designer components before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the designer layout. ThreeState on zcbNurArchiv enables the Indeterminate state.
		/// cbJoins is hidden, so only AllesSortierbar or the settings dialog changes it. The order
		/// in which the columns are added defines the indices used by cbJoins_CheckedChanged.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager( typeof( LieferantenkatalogSuchPanel ) );
			this.grpSuche = new GroupBox();
			this.zcbNurArchiv = new ZephirCheckBox();
			this.ucArtikelKat = new KategorienPicker();
			this.laArtikelKat = new ZephirLabel();
			this.buErwSuchEinst = new Button();
			this.label4 = new ZephirLabel();
			this.ucWarengruppe = new KategorienPicker();
			this.ucArtikel = new ArtikelPicker();
			this.tbSearchResult = new SuchergebnisLabel();
			this.Label2 = new ZephirLabel();
			this.ucLieferant = new LieferantenPicker();
			this.cobSuchFelder = new ZephirComboBox();
			this.tbSuchText = new ZephirTextBox();
			this.Label1 = new ZephirLabel();
			this.label3 = new ZephirLabel();
			this.cbJoins = new CheckBox();
			this.grpKatalogartikel = new GroupBox();
			this.lvLfKatArtikel = new ZephirVirtualListView();
			this.chBestellNr = new ColumnHeader();
			this.chBezeichnung = new ColumnHeader();
			this.chBezeichnung2 = new ColumnHeader();
			this.chLieferantenNr = new ColumnHeader();
			this.chHerstellerNr = new ColumnHeader();
			this.chLieferantenBez = new ColumnHeader();
			this.chArtikelNr = new ColumnHeader();
			this.chStammartikelBezeichnung = new ColumnHeader();
			this.chLtzEinkauf = new ColumnHeader();
			this.chLtzVerkauf = new ColumnHeader();
			this.label5 = new Label();
			this.grpSuche.SuspendLayout();
			this.grpKatalogartikel.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSuche
			// 
			this.grpSuche.Controls.Add( this.label5 );
			this.grpSuche.Controls.Add( this.zcbNurArchiv );
			this.grpSuche.Controls.Add( this.ucArtikelKat );
			this.grpSuche.Controls.Add( this.laArtikelKat );
			this.grpSuche.Controls.Add( this.buErwSuchEinst );
			this.grpSuche.Controls.Add( this.label4 );
			this.grpSuche.Controls.Add( this.ucWarengruppe );
			this.grpSuche.Controls.Add( this.ucArtikel );
			this.grpSuche.Controls.Add( this.tbSearchResult );
			this.grpSuche.Controls.Add( this.Label2 );
			this.grpSuche.Controls.Add( this.ucLieferant );
			this.grpSuche.Controls.Add( this.cobSuchFelder );
			this.grpSuche.Controls.Add( this.tbSuchText );
			this.grpSuche.Controls.Add( this.Label1 );
			this.grpSuche.Controls.Add( this.label3 );
			this.grpSuche.Controls.Add( this.cbJoins );
			this.grpSuche.Dock = DockStyle.Top;
			this.grpSuche.ForeColor = Color.Black;
			this.grpSuche.Location = new Point( 0, 0 );
			this.grpSuche.Name = "grpSuche";
			this.grpSuche.Size = new Size( 1189, 124 );
			this.grpSuche.TabIndex = 2;
			this.grpSuche.TabStop = false;
			this.grpSuche.Text = "Suche";
			// 
			// zcbNurArchiv
			// 
			this.zcbNurArchiv.AutoSize = true;
			this.zcbNurArchiv.Location = new Point( 89, 76 );
			this.zcbNurArchiv.Name = "zcbNurArchiv";
			this.zcbNurArchiv.Size = new Size( 104, 19 );
			this.zcbNurArchiv.TabIndex = 41;
			this.zcbNurArchiv.Text = "Nur Archivierte";
			this.zcbNurArchiv.ThreeState = true;
			this.zcbNurArchiv.UseVisualStyleBackColor = true;
			this.zcbNurArchiv.CheckStateChanged += new EventHandler( this.zcbNurArchiv_CheckStateChanged );
			// 
			// ucArtikelKat
			// 
			this.ucArtikelKat.Location = new Point( 535, 24 );
			this.ucArtikelKat.Name = "ucArtikelKat";
			this.ucArtikelKat.Protectable = false;
			this.ucArtikelKat.Size = new Size( 430, 21 );
			this.ucArtikelKat.TabIndex = 22;
			this.ucArtikelKat.AuswahlGeändert += new EventHandler( this.ucArtikelKat_AuswahlGeändert );
			// 
			// laArtikelKat
			// 
			this.laArtikelKat.Location = new Point( 406, 24 );
			this.laArtikelKat.Name = "laArtikelKat";
			this.laArtikelKat.Size = new Size( 123, 21 );
			this.laArtikelKat.TabIndex = 21;
			this.laArtikelKat.Text = "Artikelkategorie";
			this.laArtikelKat.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// buErwSuchEinst
			// 
			this.buErwSuchEinst.Image = (Image)resources.GetObject( "buErwSuchEinst.Image" );
			this.buErwSuchEinst.Location = new Point( 971, 24 );
			this.buErwSuchEinst.Name = "buErwSuchEinst";
			this.buErwSuchEinst.Size = new Size( 28, 28 );
			this.buErwSuchEinst.TabIndex = 20;
			this.toolTip.SetToolTip( this.buErwSuchEinst, "erweiterte Sucheinstellungen" );
			this.buErwSuchEinst.Click += new EventHandler( this.buErwSuchEinst_Click );
			// 
			// label4
			// 
			this.label4.ImageAlign = ContentAlignment.MiddleLeft;
			this.label4.Location = new Point( 406, 50 );
			this.label4.Name = "label4";
			this.label4.Size = new Size( 123, 21 );
			this.label4.TabIndex = 9;
			this.label4.Text = "Warengruppe";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ucWarengruppe
			// 
			this.ucWarengruppe.Location = new Point( 535, 50 );
			this.ucWarengruppe.Name = "ucWarengruppe";
			this.ucWarengruppe.Protected = true;
			this.ucWarengruppe.Size = new Size( 430, 21 );
			this.ucWarengruppe.TabIndex = 8;
			this.ucWarengruppe.AuswahlGeändert += new EventHandler( this.ucWarengruppe_AuswahlGeändert );
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = true;
			this.ucArtikel.Location = new Point( 535, 76 );
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new Size( 430, 21 );
			this.ucArtikel.TabIndex = 7;
			this.ucArtikel.AuswahlGeändert += new EventHandler( this.ucArtikel_AuswahlGeändert );
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new Point( 9, 97 );
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new Size( 304, 21 );
			this.tbSearchResult.TabIndex = 5;
			// 
			// Label2
			// 
			this.Label2.ImageAlign = ContentAlignment.MiddleLeft;
			this.Label2.Location = new Point( 9, 49 );
			this.Label2.Name = "Label2";
			this.Label2.Size = new Size( 71, 21 );
			this.Label2.TabIndex = 4;
			this.Label2.Text = "Lieferant";
			this.Label2.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ucLieferant
			// 
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new Point( 89, 50 );
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new Size( 301, 21 );
			this.ucLieferant.TabIndex = 3;
			this.ucLieferant.AuswahlGeändert += new EventHandler( this.lieferantenPicker_AndererLieferantAusgewählt );
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new Point( 286, 24 );
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.SelectedID = 0;
			this.cobSuchFelder.Size = new Size( 104, 23 );
			this.cobSuchFelder.TabIndex = 2;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = SystemColors.Window;
			this.tbSuchText.ForeColor = SystemColors.ControlText;
			this.tbSuchText.Location = new Point( 89, 24 );
			this.tbSuchText.MaxLength = 32767;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new Size( 196, 21 );
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.TextChanged += new EventHandler( this.tbSuchText_TextChanged );
			// 
			// Label1
			// 
			this.Label1.Location = new Point( 9, 24 );
			this.Label1.Name = "Label1";
			this.Label1.Size = new Size( 78, 21 );
			this.Label1.TabIndex = 0;
			this.Label1.Text = "Suchbegriffe";
			this.Label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.ImageAlign = ContentAlignment.MiddleLeft;
			this.label3.Location = new Point( 406, 77 );
			this.label3.Name = "label3";
			this.label3.Size = new Size( 123, 21 );
			this.label3.TabIndex = 4;
			this.label3.Text = "Artikel";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// cbJoins
			// 
			this.cbJoins.AutoSize = true;
			this.cbJoins.Location = new Point( 535, 101 );
			this.cbJoins.Name = "cbJoins";
			this.cbJoins.Size = new Size( 230, 19 );
			this.cbJoins.TabIndex = 12;
			this.cbJoins.Text = "Lieferant und Stammartikel sortierbar";
			this.toolTip.SetToolTip( this.cbJoins, "wenn deaktiviert lädt die Liste bei großen Ergebnismengen schneller" );
			this.cbJoins.UseVisualStyleBackColor = true;
			this.cbJoins.Visible = false;
			this.cbJoins.CheckedChanged += new EventHandler( this.cbJoins_CheckedChanged );
			// 
			// grpKatalogartikel
			// 
			this.grpKatalogartikel.Controls.Add( this.lvLfKatArtikel );
			this.grpKatalogartikel.Dock = DockStyle.Fill;
			this.grpKatalogartikel.ForeColor = Color.Black;
			this.grpKatalogartikel.Location = new Point( 0, 124 );
			this.grpKatalogartikel.Name = "grpKatalogartikel";
			this.grpKatalogartikel.Size = new Size( 1189, 324 );
			this.grpKatalogartikel.TabIndex = 3;
			this.grpKatalogartikel.TabStop = false;
			this.grpKatalogartikel.Text = "Katalogartikel";
			// 
			// lvLfKatArtikel
			// 
			this.lvLfKatArtikel.AllowColumnReorder = true;
			this.lvLfKatArtikel.BackColor = SystemColors.Window;
			this.lvLfKatArtikel.Columns.AddRange( new ColumnHeader[] {
				this.chBestellNr,
				this.chBezeichnung,
				this.chBezeichnung2,
				this.chLieferantenNr,
				this.chHerstellerNr,
				this.chLieferantenBez,
				this.chArtikelNr,
				this.chStammartikelBezeichnung,
				this.chLtzEinkauf,
				this.chLtzVerkauf} );
			this.lvLfKatArtikel.Dock = DockStyle.Fill;
			this.lvLfKatArtikel.ForeColor = SystemColors.ControlText;
			this.lvLfKatArtikel.FullRowSelect = true;
			this.lvLfKatArtikel.GridLines = true;
			this.lvLfKatArtikel.HideSelection = false;
			this.lvLfKatArtikel.Location = new Point( 3, 17 );
			this.lvLfKatArtikel.Name = "lvLfKatArtikel";
			this.lvLfKatArtikel.Protected = false;
			this.lvLfKatArtikel.RecoverBackgroundColor = Color.Empty;
			this.lvLfKatArtikel.RecoverConditions = new bool[5];
			this.lvLfKatArtikel.RecoverIndexes = new int[] { -1, -1 };
			this.lvLfKatArtikel.RecoverText = "";
			this.lvLfKatArtikel.SekundärSortierung = null;
			this.lvLfKatArtikel.Size = new Size( 1183, 304 );
			this.lvLfKatArtikel.Sorting = SortOrder.Ascending;
			this.lvLfKatArtikel.SpalteAnpassen = true;
			this.lvLfKatArtikel.SpaltenGeschützt = new int[10];
			this.lvLfKatArtikel.TabIndex = 0;
			this.lvLfKatArtikel.UseCompatibleStateImageBehavior = false;
			this.lvLfKatArtikel.View = View.Details;
			this.lvLfKatArtikel.ZweiteSortierungZulassen = true;
			this.lvLfKatArtikel.QueryItem += new QueryItemHandler( this.lvLfKatArtikel_QueryItem );
			// 
			// chBestellNr
			// 
			this.chBestellNr.Text = "Bestellnummer";
			this.chBestellNr.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 180;
			// 
			// chBezeichnung2
			// 
			this.chBezeichnung2.Text = "Bezeichnung 2";
			this.chBezeichnung2.Width = 100;
			// 
			// chLieferantenNr
			// 
			this.chLieferantenNr.Text = "Lief.-Nr.";
			this.chLieferantenNr.Width = 70;
			// 
			// chHerstellerNr
			// 
			this.chHerstellerNr.Text = "Herst.-Nr.";
			this.chHerstellerNr.Width = 70;
			// 
			// chLieferantenBez
			// 
			this.chLieferantenBez.Text = "Lieferant";
			this.chLieferantenBez.Width = 100;
			// 
			// chArtikelNr
			// 
			this.chArtikelNr.Text = "Stammart.-Nr.";
			this.chArtikelNr.Width = 92;
			// 
			// chStammartikelBezeichnung
			// 
			this.chStammartikelBezeichnung.Text = "Stammart.-Bez.";
			this.chStammartikelBezeichnung.Width = 100;
			// 
			// chLtzEinkauf
			// 
			this.chLtzEinkauf.Text = "Ltz. Einkauf";
			this.chLtzEinkauf.Width = 76;
			// 
			// chLtzVerkauf
			// 
			this.chLtzVerkauf.Text = "Ltz. Verkauf";
			this.chLtzVerkauf.Width = 76;
			// 
			// label5
			// 
			this.label5.BackColor = SystemColors.Control;
			this.label5.ForeColor = Color.Red;
			this.label5.Location = new Point( 324, 103 );
			this.label5.Name = "label5";
			this.label5.Size = new Size( 170, 17 );
			this.label5.TabIndex = 42;
			this.label5.Text = "<-- unsichtbares Result Label";
			this.label5.UseMnemonic = false;
			this.label5.Visible = false;
			// 
			// LieferantenkatalogSuchPanel
			// 
			this.Controls.Add( this.grpKatalogartikel );
			this.Controls.Add( this.grpSuche );
			this.Name = "LieferantenkatalogSuchPanel";
			this.Size = new Size( 1189, 448 );
			this.grpSuche.ResumeLayout( false );
			this.grpSuche.PerformLayout();
			this.grpKatalogartikel.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion
	}
}
