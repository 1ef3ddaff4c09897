/*
 * Provides the dunning search panel: a filter area (search text and field, due date, currency,
 * document-type and archive check boxes) sits above four tabs, and each tab pairs a customer list
 * with an open-item list. SucheBeginnen builds an SQL FROM/WHERE tail from the filters and the
 * selected tab, stores it in a query field, shows the match count and fills that tab's customer
 * list. FillListViewOP later reuses the stored tail to fill the open-item list for one selected
 * row. The isLoading flag blocks searches while property setters change controls, and four per-tab
 * loaded flags decide whether switching tabs asks for a new search.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using DatabaseLibrary;

using WindowsControlLibrary.Benutzerverwaltung;
using BuchungModul;

using GeschäftspartnerModul;

using FiBuModul;

using WindowsControlLibrary.Mandanten;

using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using FiBuModul.FiBuEinrichtung;

namespace MahnwesenModul
{
	public class MahnwesenSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region members
		
		#region const strings
		/// <summary>
		/// Display texts of the search-field combo box. SucheBeginnen and SucheBeginnenGedruckte
		/// compare the combo's text against these same constants, so changing one changes both the
		/// visible label and the query branch taken.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Betrag = "Betrag";
		private const string KuNr = "KontoNr";
		private const string KuName = "Geschäftspartner";
		private const string MahnSt = "Mahnstufe";
		#endregion
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGutschrift;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLastschrift;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbRechnung;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		internal System.Windows.Forms.TabPage tabErinnerung;
		internal System.Windows.Forms.TabPage tabVorschlag;
		internal System.Windows.Forms.TabPage tabMahnung;
		internal System.Windows.Forms.TabPage tabRechtsfall;
		
		private WindowsControlLibrary.BaseControls.ZephirSplitter splMahnwesen;
		internal KundenOPListView lvErinnerungOP;
		internal KundenListView lvErinnerungKunden;
		private WindowsControlLibrary.FocusableGroupBox ErinnerungOPGB;
		private WindowsControlLibrary.FocusableGroupBox ErinnerungKundenGB;
		private WindowsControlLibrary.FocusableGroupBox MahnvorschlagOPGB;
		internal KundenOPListView lvMahnvorschlagOP;
		private WindowsControlLibrary.FocusableGroupBox MahnvorschlagKundenGB;
		internal KundenListView lvMahnvorschlagKunden;
		private WindowsControlLibrary.FocusableGroupBox MahnungOPGB;
		internal KundenOPListView lvMahnungOP;
		private WindowsControlLibrary.FocusableGroupBox MahnungKundenGB;
		internal KundenListView lvMahnungKunden;
		private WindowsControlLibrary.FocusableGroupBox RechtsfallOPGB;
		internal KundenOPListView lvRechtsfallOP;
		private WindowsControlLibrary.FocusableGroupBox RechtsfallKundenGB;
		internal KundenListView lvRechtsfallKunden;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAchiv;
		protected internal WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private System.Windows.Forms.Button buErweitern;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splZahlungserinnerung;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splGedruckte;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splRechtsfall;

		/// <summary>
		/// Wait window shown while the unprinted-item search runs. The finally block of
		/// SucheBeginnen allows it to close again and then closes it.
		/// </summary>
		private warteWin wawi;
		/// <summary>
		/// FROM/WHERE tail built by the last Zahlungserinnerung or Mahnvorschlag search.
		/// FillListViewOP and both OPList overloads append further conditions to it, so they follow
		/// whichever of those two tabs searched last.
		/// </summary>
		private string queryVorschlag;
		/// <summary>
		/// Tail for the printed-reminder tabs, rebuilt by each search on tabMahnung or
		/// tabRechtsfall.
		/// </summary>
		private string queryMahnung;
		/// <summary>
		/// Copy of queryVorschlag taken only after a Mahnvorschlag search. It lets the
		/// Mahnvorschlag open-item list keep its filter after a later Zahlungserinnerung search
		/// overwrites queryVorschlag.
		/// </summary>
		private string queryVorschlagMahnung;
		/// <summary>
		/// Copy kept only from a Rechtsfall search and used for that tab's open-item list.
		/// </summary>
		private string queryMahnungRechtsfall;
		/// <summary>
		/// True while the tab's customer list matches the current filters. Input handlers clear
		/// these flags, and tabControl1_SelectedIndexChanged asks for a new search only for a tab
		/// whose flag is false.
		/// </summary>
		private bool tabErinnerungLoaded;
		private bool tabVorschlagLoaded;
		private bool tabMahnungLoaded;
		private bool tabRechtsfallLoaded;
		#endregion
		
		#region AuswahlGeändert

		public event EventHandler AuswahlGeändert;
		/// <summary>
		/// Row cap, 1000 by default, used in the LIMIT clauses and in the result-count message.
		/// </summary>
		private int displayMax=1000;
		#endregion

		#region Konstruktor
		public MahnwesenSuchPanel()
		{
			InitializeComponent();

			if(DesignMode)
				return;

			// Guard against searches during setup. Setting the combo text and the selected tab
			// below raises change events, and SucheBeginnen returns early while isLoading is true.
			isLoading = true;
			
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(KuNr);
			cobSuchFelder.Items.Add(KuName);
			cobSuchFelder.Text = AlleFelder;
			tabControl1.SelectedTab = tabVorschlag;
			isLoading = false;
		}
		#endregion

		#region Eigenschaften
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				// Returns the current tab's open-item list only when that list has focus and a
				// selected row; otherwise it returns the tab's customer list.
				if (tabControl1.SelectedTab == tabErinnerung)
				{
	
				   if(lvErinnerungOP.SelectedItems.Count>0 && lvErinnerungOP.Focused)
					  return this.lvErinnerungOP;
				   else
					   return ErinnerungListView;
				}
				else if (tabControl1.SelectedTab == tabVorschlag)
				{
	
				   if(lvMahnvorschlagOP.SelectedItems.Count>0 && lvMahnvorschlagOP.Focused)
					  return this.lvMahnvorschlagOP;
				   else
					   return VorschlagKundenListView;
				}
				else if (tabControl1.SelectedTab == tabMahnung)
				{
					if(lvMahnungOP.SelectedItems.Count>0 && lvMahnungOP.Focused)
						return this.lvMahnungOP;
					else
						return GedruckteMahnListView;
				}
				else
					if(lvRechtsfallOP.SelectedItems.Count>0 && lvRechtsfallOP.Focused)
					return this.lvRechtsfallOP;
				else
			 		return RechtsfallKundenListView;
			}
		}	
			
			public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ErinnerungListView
		{
			get{return lvErinnerungKunden;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ErinnerungOPListView
		{
			get{return lvErinnerungOP;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView VorschlagKundenListView
		{
			get{return lvMahnvorschlagKunden;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView VorschlagOPListView
		{
			get{return lvMahnvorschlagOP;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView GedruckteMahnListView
		{
			get{return lvMahnungKunden;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView GedruckteOPListView
		{
			get{return lvMahnungOP;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView RechtsfallKundenListView
		{
			get{return lvRechtsfallKunden;}
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView RechtsfallOPListView
		{
			get{return lvRechtsfallOP;}
		}
	
		private FiBuModul.Base.GeschäftspartnerTyp typ;
		public FiBuModul.Base.GeschäftspartnerTyp Typ
		{
			get{return typ;}
			set
			{
				// isLoading stays set for the whole setter. Checking cbRechnung or cbGutschrift
				// raises checkBox_CheckedChanged, and the search request that follows must be
				// ignored until typ and all eight lists agree.
				isLoading = true;
				typ = value;
				// Kunde marks all eight lists as IsVerkauf and checks Rechnungen; every other type
				// clears IsVerkauf and checks Gutschriften. Neither branch unchecks the other box,
				// so after a type switch both boxes can be checked.
				if(typ == FiBuModul.Base.GeschäftspartnerTyp.Kunde)
				{
					lvErinnerungKunden.IsVerkauf = true;
					lvErinnerungOP.IsVerkauf = true;
					lvMahnungKunden.IsVerkauf = true;
					lvMahnungOP.IsVerkauf = true;
					lvMahnvorschlagKunden.IsVerkauf = true;
					lvMahnvorschlagOP.IsVerkauf = true;
					lvRechtsfallKunden.IsVerkauf = true;
					lvRechtsfallOP.IsVerkauf = true;
					cbRechnung.Checked = true;
					
					// One translated caption is shared by the four customer group boxes.
					string lbltxt = WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunden");
					MahnvorschlagKundenGB.Text = lbltxt;
					ErinnerungKundenGB.Text = lbltxt;
					RechtsfallKundenGB.Text = lbltxt;
					MahnungKundenGB.Text = lbltxt;
				}
				else
				{
					lvErinnerungKunden.IsVerkauf = false;
					lvErinnerungOP.IsVerkauf = false;
					lvMahnungKunden.IsVerkauf = false;
					lvMahnungOP.IsVerkauf = false;
					lvMahnvorschlagKunden.IsVerkauf = false;
					lvMahnvorschlagOP.IsVerkauf = false;
					lvRechtsfallKunden.IsVerkauf = false;
					lvRechtsfallOP.IsVerkauf = false;
					cbGutschrift.Checked = true;
					
					string lbltxt = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferanten");
					MahnvorschlagKundenGB.Text = lbltxt;
					ErinnerungKundenGB.Text = lbltxt;
					RechtsfallKundenGB.Text = lbltxt;
					MahnungKundenGB.Text = lbltxt;
				}
				isLoading = false;
			}
		}

		public int DisplayMax {
			get{return displayMax;}
			set{displayMax = value;}
		}

		public override User User
		{
			set
			{
				// isLoading suppresses the search that filling and preselecting the currency combo
				// would otherwise request through cobWährung_SelectedIndexChanged.
				isLoading = true;
				this.user = value;
				
				if(user!=null)
				{
					this.dbConn = value.Datenbankverbindung;
					// The due-date filter starts at the database's current date, not at the client
					// clock.
					this.dateFällig.Value = this.dbConn.GetDateTime();
					cobWährung.SetContent("Währung", user.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel");
					cobWährung.AllowEmpty = false;
					// Preselects the current Mandant's currency, which every query in this panel
					// filters on.
					cobWährung.SetSelectedValueDBKey(User.Current.Mandant.WährungID);
					// Subscribers are told that the selection changed once the connection and the
					// currency are in place.
					if(AuswahlGeändert != null)
						AuswahlGeändert(null, null);
				}
				else
					dbConn = null;
				isLoading = false;
			}
			// The getter returns User.Current rather than the field set above.
			get{return Benutzerverwaltung.User.Current;}
		}

		public System.Windows.Forms.TabControl TabControl
		{
			get{return this.tabControl1;}

		}
		#endregion

		#region Fokus
		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}
		#endregion

		#region Listenwechsel
		public override void Listenwechsel()
		{
		}
		#endregion

		#region TabLoadedReset
		/// <summary>
		/// Marks all four tabs stale, so the next visit to any of them requests a fresh search.
		/// </summary>
		public void TabLoadedReset()
		{
			tabErinnerungLoaded = false;
			tabVorschlagLoaded = false;
			tabMahnungLoaded = false;
			tabRechtsfallLoaded = false;
		}
		#endregion

		#region SucheBeginnen
		public override void SucheBeginnen()
		{
			// With no connection yet (User not set) or a property setter still running, nothing is
			// done.
			if(dbConn == null || isLoading)
				return;

			// The finally block restores the cursor and closes any wait window. This happens even
			// when an exception is reported through ZephirEvents.Notification instead of
			// propagating.
			Cursor cOld = this.Cursor;
			
			try
			{
				// The printed tabs read the gedrucktemahn tables; the other two tabs read
				// offene_posten directly.
				if(tabControl1.SelectedTab == tabMahnung || tabControl1.SelectedTab == tabRechtsfall)
				{
					SucheBeginnenGedruckte(tbSuchText.Text, cobSuchFelder.Text);
				}
				else
				{
					SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text);
				}
			}
			catch(Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
			finally
			{
				if(wawi != null)
				{
					wawi.bDenyClosing=false;
					wawi.Close();
				}
				
				this.Cursor = cOld;
			}
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a user, a due date or a partner type there is nothing to filter by.
			// Returning here also skips the wait window.
			if(user == null || dateFällig.ZephirValue == null || typ == null)
				return;
			
			if(tabControl1.SelectedTab != tabErinnerung && tabControl1.SelectedTab != tabVorschlag)
				return;

			// The wait window is shown, and Application.DoEvents lets it paint before the blocking
			// database calls below.
			this.Cursor = Cursors.WaitCursor;
			wawi = new warteWin("Die Daten werden geladen ...");
			wawi.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			wawi.timer1.Interval = 33;
			wawi.timer1.Start();
			wawi.Show();
			Application.DoEvents();

			// The clause ends in op.eOPTyp so the next step can append the type comparison. With
			// Rechnungen checked and Gutschriften unchecked it becomes IN (Rechnung,
			// ProformaRechnung). With neither checked it becomes NOT IN all three, leaving only
			// other item types.
			queryVorschlag = " FROM offene_posten op LEFT JOIN kunden ku ON ku.KundenID=op.KundenID WHERE op.eStatus<>0 AND ku.eTyp=" + typ.ID + " AND op.eOPTyp";
			if(cbRechnung.Checked)
			{	if(cbGutschrift.Checked)
					queryVorschlag += string.Format(" IN ({0},{1},{2})", FiBuModul.Base.OPTyp.Rechnung.ID, FiBuModul.Base.OPTyp.ProformaRechnung.ID, FiBuModul.Base.OPTyp.Gutschrift.ID);
				else
					queryVorschlag += string.Format(" IN ({0},{1})", FiBuModul.Base.OPTyp.Rechnung.ID, FiBuModul.Base.OPTyp.ProformaRechnung.ID);
			}
			else if(cbGutschrift.Checked)
				queryVorschlag += "=" + FiBuModul.Base.OPTyp.Gutschrift.ID;
			else
				queryVorschlag += string.Format(" NOT IN ({0},{1},{2})", FiBuModul.Base.OPTyp.Gutschrift.ID, FiBuModul.Base.OPTyp.Rechnung.ID, FiBuModul.Base.OPTyp.ProformaRechnung.ID);

			// Direct-debit items are excluded unless Lastschriften is checked.
			if(!cbLastschrift.Checked)
				queryVorschlag += " AND op.eZahlungsart<>" + FiBuModul.Base.ZahlungsArt.Lastschrift.ID;
			
			queryVorschlag += " AND op.WaehrungID="+cobWährung.GetSelectedValueDBKey();

			// Zahlungserinnerung lists items at MahnStufe 0 that are not yet proposed.
			// Mahnvorschlag lists every item flagged as a proposal, at any level.
			if(tabControl1.SelectedTab == tabErinnerung)
				queryVorschlag += " AND op.MahnStufe=0 AND op.bMahnVorschlag=0";
			else
				queryVorschlag += " AND op.bMahnVorschlag=1";

			// An item qualifies when either its debit or its credit remainder reaches the minimum
			// amount in absolute terms; with MinBetrag 5, a remainder of -7 qualifies. The
			// trailing " AND " is completed by the search condition appended next.
			string minBetrag = DbTools.ValueToDBValue(FiBuParameter.GetFibuParameter().MinBetrag);
			queryVorschlag += " AND (ABS(op.fpRestbetragSoll)>=" + minBetrag + " OR ABS(op.fpRestbetragHaben)>=" + minBetrag + ") AND op.dateFaelligOhneSK<=" + DbTools.DateToDBValue(dateFällig.Value)
						    + " AND ";

			// An empty search text becomes "*" so that GetSuchString always receives a term.
			if(search == "")
				search = "*";
			switch(searchLocation)
			{
				case MahnwesenSuchPanel.AlleFelder:
					// Amount columns are multiplied by op.fpKurs, so a typed amount is compared
					// with that product, not with the raw remainder.
					queryVorschlag += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ku.Nummer", "ku.aFirm1", "ku.aFirm2", "ABS(op.fpRestbetragSoll)*op.fpKurs", "ABS(op.fpRestbetragHaben)*op.fpKurs", "op.Mahnstufe" }, search);
					break;
				case MahnwesenSuchPanel.KuNr:
					queryVorschlag += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ku.Nummer"}, search);
					break;
				case MahnwesenSuchPanel.KuName:
					queryVorschlag += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ku.aFirm1", "ku.aFirm2"}, search);
					break;
				case MahnwesenSuchPanel.Betrag:
					queryVorschlag += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ABS(op.fpRestbetragSoll)*op.fpKurs", "ABS(op.fpRestbetragHaben)*op.fpKurs"}, search);
					break;
				case MahnwesenSuchPanel.MahnSt:
					queryVorschlag += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "op.Mahnstufe" }, search);
					break;
			}

			// The count is taken over distinct customers, to match the customer list being filled,
			// not over open items.
			DisplayResultStatus(DB_Connection.DBToInt(dbConn.gettext("select count(distinct op.KundenID) " + queryVorschlag)));

			// MahnVorschlag.DeleteAll runs before every refill of either unprinted customer list.
			MahnVorschlag.DeleteAll(dbConn);
			
			if(tabControl1.SelectedTab == tabErinnerung)
			{
				// Kundenliste aktualisieren
				lvErinnerungKunden.FillListView(user, queryVorschlag);
				// Loading one unprinted tab marks the other as stale, because both share
				// queryVorschlag.
				tabVorschlagLoaded = false;
				tabErinnerungLoaded = true;
			}
			else
			{
			    // Kundenliste aktualisieren
				lvMahnvorschlagKunden.FillListView(user, queryVorschlag);
				tabErinnerungLoaded = false;
				tabVorschlagLoaded = true;
				queryVorschlagMahnung = queryVorschlag;
			}
		}

		private void SucheBeginnenGedruckte(string search, string searchLocation)
		{
			if(user == null || typ == null)
				return;
			
			if(tabControl1.SelectedTab != tabMahnung && tabControl1.SelectedTab != tabRechtsfall)
				return;

			// Each printed reminder is joined to its assignment rows and their open items, so one
			// reminder can yield several rows. The count and the list below collapse these by
			// MahnungID.
			queryMahnung = " FROM gedrucktemahn ma LEFT JOIN  Kunden ku on ku.KundenID=ma.KundenID LEFT JOIN OPMahnungZuordnung op ON op.MahnungID=ma.MahnungID"
				+ " LEFT JOIN offene_posten o ON o.OPID=op.opID " +
				  " WHERE ku.eTyp=" + (int)typ + " AND o.WaehrungID=" + cobWährung.GetSelectedValueDBKey()+" AND ";
			
			// Rechtsfall shows reminders at or above the configured maximum level. The archive
			// filter applies only on Gedruckte Mahnungen, where an unchecked Archiv box hides
			// archived reminders.
			if(tabControl1.SelectedTab == tabRechtsfall)
				queryMahnung += " ma.MahnStufe>="+FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().MaxMahnStufe+" AND ";
			if(tabControl1.SelectedTab != tabRechtsfall&&!cbAchiv.Checked)
				queryMahnung += " ma.bArchiv=0 AND ";

			if(search == "")
				search = "*";
			switch(searchLocation)
			{
				case MahnwesenSuchPanel.AlleFelder:
					queryMahnung += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ku.Nummer",  "ma.aFirma", "ma.fpBetragM", "ma.Mahnstufe"}, search);
					break;
				case MahnwesenSuchPanel.KuNr:
					queryMahnung += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ku.Nummer"}, search);
					break;
				case MahnwesenSuchPanel.KuName:
					queryMahnung += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ma.aFirma"}, search);
					break;
				case MahnwesenSuchPanel.Betrag:
					queryMahnung += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ma.fpBetragM"}, search);
					break;
				case MahnwesenSuchPanel.MahnSt:
					queryMahnung += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"ma.Mahnstufe"}, search);
					break;
			}
			
			DisplayResultStatus(DB_Connection.DBToInt(dbConn.gettext("select count(distinct ma.MahnungID) " + queryMahnung)));
			
			// Unlike the unprinted tabs, this list gets a full SELECT with GROUP BY MahnungID and
			// LIMIT DisplayMax, which is passed to FillListViewMahnung.
			string queryAnzeigen = "SELECT ku.Nummer,ma.aFirma,ma.MahnStufe,ma.AnzahlOP,ma.fpBetragM,ma.fpZinsenM,ma.fpGebuehrM,ma.dateMahnung,ma.MahnungID" + queryMahnung 
				+ " GROUP BY ma.MahnungID ORDER BY ku.Nummer LIMIT " + DisplayMax;
			
			if(tabControl1.SelectedTab == tabMahnung)
			{
				// Kundenliste aktualisieren
				lvMahnungKunden.FillListViewMahnung(user, queryAnzeigen);
				tabMahnungLoaded = true;
			}
			else
			{
				// Kundenliste aktualisieren
				lvRechtsfallKunden.FillListViewMahnung(user, queryAnzeigen);
				tabRechtsfallLoaded = true;
				queryMahnungRechtsfall = queryMahnung;
			}
		}

		#endregion

		#region Methoden für das OPListView
		
		public void FillListViewOP(int kontoID)
		{
			// Both open-item queries are built from the stored tails on each call, but only the
			// one that matches the current tab is used.
			string queryOP = "SELECT op.OPID,op.KundenID,op.aBelegNr1,op.dateBelegDatum,(op.fpRestbetragSoll-op.fpRestbetragHaben) AS fpBetragOP,op.fpZinsen AS fpZinsenOP,op.eOPTyp,op.dateFaelligOhneSK,op.MahnStufe,op.dateLtzMahn,op.bMahnStatus,ku.Nummer ";
			if(tabControl1.SelectedTab == tabErinnerung)
				queryOP += queryVorschlag;
			else
				queryOP += queryVorschlagMahnung;
			
			// The aliases map the assignment table's columns, such as MahnStufeOP and
			// dateLtzMahnOP, onto the column names used by queryOP. This lets the same
			// FillListView read both queries.
			string queryMahnOP = "SELECT ma.KundenID,op.OPMahnungID as OPID,op.aBuchBelegNr AS aBelegNr1,op.dateBelegDatum,op.fpBetragOP,op.fpZinsenOP,op.MahnStufeOP AS Mahnstufe,op.dateFaelligOhneSK,op.eOPTyp,op.dateLtzMahnOP AS dateLtzMahn,op.OPMahnungID,op.eStatus AS bMahnStatus,ku.Nummer ";
			if(tabControl1.SelectedTab == tabMahnung)
				queryMahnOP += queryMahnung;
			else
				queryMahnOP += queryMahnungRechtsfall;

			queryOP = queryOP + " AND op.KundenID=" + kontoID + " GROUP BY op.OPID LIMIT " + DisplayMax;
			// On the printed tabs kontoID is compared with op.MahnungID, so there it must be a
			// reminder ID, not a customer ID.
			queryMahnOP = queryMahnOP + " AND op.MahnungID=" + kontoID + " GROUP BY op.OPID LIMIT " + DisplayMax;
			if(tabControl1.SelectedTab == tabErinnerung)
			{
				lvErinnerungOP.FillListView(user, queryOP);
			}
			else if(tabControl1.SelectedTab == tabVorschlag)
			{
				lvMahnvorschlagOP.FillListView(user, queryOP);
			}
			else if(tabControl1.SelectedTab == tabMahnung)
			{
				lvMahnungOP.FillListView(user, queryMahnOP);
			}
			else
			{
				lvRechtsfallOP.FillListView(user, queryMahnOP);
			}
		}
		#endregion


		public void UpdateKundenListView(Geschäftspartner aktFirma, MahnVorschlag aktVorschlag)
		{
			// Index 0 is tabErinnerung, the first page added to tabControl1. Every other index,
			// including the printed tabs, goes to the Mahnvorschlag list.
			if(this.TabControl.SelectedIndex == 0)
				lvErinnerungKunden.UpdateKundenListView(aktFirma, aktVorschlag);
			else
				lvMahnvorschlagKunden.UpdateKundenListView(aktFirma, aktVorschlag);
		}

		public void UpdateKundenOPListView(OffenePosten aktOP)
		{
			if(this.TabControl.SelectedIndex == 0)
				lvErinnerungOP.UpdateKundenOPListView(aktOP);
			else
				lvMahnvorschlagOP.UpdateKundenOPListView(aktOP);
		}

		/// <summary>
		/// Returns the OPIDs of one customer under the last unprinted-tab filter; mahnen=true keeps
		/// only items with bMahnStatus=1.
		/// </summary>
		public IList OPList(int kontoID, bool mahnen)
		{
			return dbConn.getSingleColumn("SELECT OPID " + queryVorschlag + " AND op.KundenID=" + kontoID + (mahnen ? " AND bMahnStatus=1" : "") + " GROUP BY op.OPID");
		}

		/// <summary>
		/// Returns SQL text without running it. Per customer, the query gives the highest level,
		/// the summed interest, the summed remainder (debit minus credit) and the item count,
		/// limited to proposed items with bMahnstatus=1.
		/// </summary>
		public string OPList(int kontoID)
		{
			return "SELECT MAX(op.MahnStufe) AS Stufe, SUM(fpZinsen) AS Zinsen, op.WaehrungID, SUM(fpRestbetragSoll - fpRestbetragHaben) AS Restbetrag, COUNT(OPID) AS Anzahl " 
				+ queryVorschlag + " AND op.KundenID=" + kontoID + " AND bMahnVorschlag=1 AND bMahnstatus=1 GROUP BY op.KundenID";
		}
		#region Hilfsmethoden

		/// <summary>
		/// With DisplayMax 1000, a count of 1500 gives the too-many message naming 1000, and a
		/// count of -1 gives the no-records text. Any other count up to 1000 is shown as is.
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if(count > DisplayMax)
				tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu viele Datensätze gefunden(" + count + "). Es werden nur die ersten {0} angezeigt.", DisplayMax);
			else if(count == -1)
				tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden.");
			else
				tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}", count);
		}

		#endregion

		#region Eventhandling
		/// <summary>
		/// The search field, the search text and the document-type boxes feed every tab's query.
		/// All four tabs are therefore marked stale before the change is reported to the base
		/// class.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabLoadedReset();
			base.OnBenutzereingabe(sender,e);
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			TabLoadedReset();
			base.OnBenutzereingabe(sender,e);
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Subscribers are notified on every tab change, before any reload happens.
			if(AuswahlGeändert != null)
				AuswahlGeändert(null, null);

			// A tab that is already loaded keeps its lists. An unloaded tab clears the other three
			// flags and raises the base input notification, the same path a filter change takes.
			if(tabControl1.SelectedTab == tabErinnerung && !tabErinnerungLoaded)
			{
				tabMahnungLoaded = false;
				tabRechtsfallLoaded = false;
				tabVorschlagLoaded = false;
				base.OnBenutzereingabe(sender,e);
				return;
			}
			else if(tabControl1.SelectedTab == tabMahnung && !tabMahnungLoaded)
			{
				tabErinnerungLoaded = false;
				tabRechtsfallLoaded = false;
				tabVorschlagLoaded = false;
				base.OnBenutzereingabe(sender,e);
				return;
			}
			else if(tabControl1.SelectedTab == tabRechtsfall && !tabRechtsfallLoaded)
			{
				tabErinnerungLoaded = false;
				tabMahnungLoaded = false;
				tabVorschlagLoaded = false;
				base.OnBenutzereingabe(sender,e);
				return;
			}
			else if(tabControl1.SelectedTab == tabVorschlag && !tabVorschlagLoaded)
			{
				tabErinnerungLoaded = false;
				tabMahnungLoaded = false;
				tabRechtsfallLoaded = false;
				base.OnBenutzereingabe(sender,e);
				return;
			}
		}

		private void dateFällig_Validated(object sender, System.EventArgs e)
		{
			// The due date enters only the unprinted query, so only those two tabs become stale.
			tabErinnerungLoaded = false;
			tabVorschlagLoaded = false;
			base.OnBenutzereingabe(sender, e);
		}

		private void checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			TabLoadedReset();
			base.OnBenutzereingabe(sender,e);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Both the button and outside callers go through the base OnErweitern, which is passed the
		/// button.
		/// </summary>
		public override void Erweitern()
		{
			base.OnErweitern(buErweitern);
		}

		private void cbAchiv_CheckedChanged(object sender, System.EventArgs e)
		{
			// Archiv filters only printed reminders. On those tabs the change is passed on at
			// once; elsewhere both printed tabs are only marked stale, so they reload when next
			// opened.
			if(tabControl1.SelectedTab == tabMahnung || tabControl1.SelectedTab == tabRechtsfall)
			{
				base.OnBenutzereingabe(sender, e);
				return;
			}
			tabMahnungLoaded = false;
			tabRechtsfallLoaded = false;
		}

		private void cobWährung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The currency filters every query, so all tabs become stale, and subscribers are
			// notified as well.
			TabLoadedReset();
			base.OnBenutzereingabe(sender, e);
			if(AuswahlGeändert != null)
				AuswahlGeändert(null, null);
		}
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			#region Initialisierung
			this.components = new System.ComponentModel.Container();
			this.lvErinnerungOP = new KundenOPListView();
			this.lvErinnerungKunden = new KundenListView();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobWährung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbRechnung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbLastschrift = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbGutschrift = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabErinnerung = new System.Windows.Forms.TabPage();
			this.ErinnerungOPGB = new WindowsControlLibrary.FocusableGroupBox();
			this.splZahlungserinnerung = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.ErinnerungKundenGB = new WindowsControlLibrary.FocusableGroupBox();
			this.tabVorschlag = new System.Windows.Forms.TabPage();
			this.MahnvorschlagOPGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMahnvorschlagOP = new KundenOPListView();
			this.splMahnwesen = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.MahnvorschlagKundenGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMahnvorschlagKunden = new KundenListView();
			this.tabMahnung = new System.Windows.Forms.TabPage();
			this.MahnungOPGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMahnungOP = new KundenOPListView();
			this.splGedruckte = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.MahnungKundenGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMahnungKunden = new KundenListView();
			this.tabRechtsfall = new System.Windows.Forms.TabPage();
			this.RechtsfallOPGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvRechtsfallOP = new KundenOPListView();
			this.splRechtsfall = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.RechtsfallKundenGB = new WindowsControlLibrary.FocusableGroupBox();
			this.lvRechtsfallKunden = new KundenListView();
			this.gbSuche.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabErinnerung.SuspendLayout();
			this.ErinnerungOPGB.SuspendLayout();
			this.ErinnerungKundenGB.SuspendLayout();
			this.tabVorschlag.SuspendLayout();
			this.MahnvorschlagOPGB.SuspendLayout();
			this.MahnvorschlagKundenGB.SuspendLayout();
			this.tabMahnung.SuspendLayout();
			this.MahnungOPGB.SuspendLayout();
			this.MahnungKundenGB.SuspendLayout();
			this.tabRechtsfall.SuspendLayout();
			this.RechtsfallOPGB.SuspendLayout();
			this.RechtsfallKundenGB.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvErinnerungOP
			// 
			this.lvErinnerungOP.AllowColumnReorder = true;
			this.lvErinnerungOP.BackColor = System.Drawing.SystemColors.Window;
			this.lvErinnerungOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErinnerungOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErinnerungOP.FullRowSelect = true;
			this.lvErinnerungOP.GridLines = true;
			this.lvErinnerungOP.HideSelection = false;
			this.lvErinnerungOP.IsVerkauf = false;
			this.lvErinnerungOP.Location = new System.Drawing.Point(3, 17);
			this.lvErinnerungOP.Name = "lvErinnerungOP";
			this.lvErinnerungOP.Protected = false;
			this.lvErinnerungOP.Size = new System.Drawing.Size(730, 170);
			this.lvErinnerungOP.TabIndex = 0;
			this.lvErinnerungOP.UseCompatibleStateImageBehavior = false;
			this.lvErinnerungOP.View = System.Windows.Forms.View.Details;
			// 
			// lvErinnerungKunden
			// 
			this.lvErinnerungKunden.AllowColumnReorder = true;
			this.lvErinnerungKunden.BackColor = System.Drawing.SystemColors.Window;
			this.lvErinnerungKunden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvErinnerungKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvErinnerungKunden.FullRowSelect = true;
			this.lvErinnerungKunden.GridLines = true;
			this.lvErinnerungKunden.HideSelection = false;
			this.lvErinnerungKunden.IsVerkauf = false;
			this.lvErinnerungKunden.Location = new System.Drawing.Point(3, 17);
			this.lvErinnerungKunden.Name = "lvErinnerungKunden";
			this.lvErinnerungKunden.Protected = false;
			this.lvErinnerungKunden.Size = new System.Drawing.Size(730, 252);
			this.lvErinnerungKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvErinnerungKunden.TabIndex = 0;
			this.lvErinnerungKunden.UseCompatibleStateImageBehavior = false;
			this.lvErinnerungKunden.View = System.Windows.Forms.View.Details;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobWährung);
			this.gbSuche.Controls.Add(this.label9);
			this.gbSuche.Controls.Add(this.cbAchiv);
			this.gbSuche.Controls.Add(this.cbRechnung);
			this.gbSuche.Controls.Add(this.cbLastschrift);
			this.gbSuche.Controls.Add(this.cbGutschrift);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.dateFällig);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(744, 128);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			this.buErweitern.Location = new System.Drawing.Point(264, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 23);
			this.buErweitern.TabIndex = 36;
			this.buErweitern.Text = "<>";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cobWährung
			// 
			this.cobWährung.IsReadOnly = false;
			this.cobWährung.Location = new System.Drawing.Point(520, 16);
			this.cobWährung.Name = "cobWährung";
			this.cobWährung.Size = new System.Drawing.Size(88, 23);
			this.cobWährung.Sorted = true;
			this.cobWährung.TabIndex = 34;
			this.cobWährung.SelectedIndexChanged += new System.EventHandler(this.cobWährung_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(448, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 23);
			this.label9.TabIndex = 35;
			this.label9.Text = "Währung";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAchiv
			// 
			this.cbAchiv.Location = new System.Drawing.Point(520, 48);
			this.cbAchiv.Name = "cbAchiv";
			this.cbAchiv.Size = new System.Drawing.Size(104, 23);
			this.cbAchiv.TabIndex = 25;
			this.cbAchiv.Text = "Archiv";
			this.cbAchiv.CheckedChanged += new System.EventHandler(this.cbAchiv_CheckedChanged);
			// 
			// cbRechnung
			// 
			this.cbRechnung.Location = new System.Drawing.Point(96, 80);
			this.cbRechnung.Name = "cbRechnung";
			this.cbRechnung.Size = new System.Drawing.Size(98, 23);
			this.cbRechnung.TabIndex = 4;
			this.cbRechnung.Text = "Rechnungen";
			this.cbRechnung.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// cbLastschrift
			// 
			this.cbLastschrift.Location = new System.Drawing.Point(520, 80);
			this.cbLastschrift.Name = "cbLastschrift";
			this.cbLastschrift.Size = new System.Drawing.Size(104, 23);
			this.cbLastschrift.TabIndex = 5;
			this.cbLastschrift.Text = "Lastschriften";
			this.cbLastschrift.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// cbGutschrift
			// 
			this.cbGutschrift.Location = new System.Drawing.Point(264, 80);
			this.cbGutschrift.Name = "cbGutschrift";
			this.cbGutschrift.Size = new System.Drawing.Size(104, 23);
			this.cbGutschrift.TabIndex = 3;
			this.cbGutschrift.Text = "Gutschriften";
			this.cbGutschrift.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 104);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
			this.tbSearchResult.TabIndex = 37;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 31);
			this.label2.TabIndex = 19;
			this.label2.Text = "Fälligkeits- datum bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(96, 48);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(88, 21);
			this.dateFällig.TabIndex = 2;
			this.dateFällig.Validated += new System.EventHandler(this.dateFällig_Validated);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(160, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ItemHeight = 15;
			this.cobSuchFelder.Location = new System.Drawing.Point(264, 16);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(120, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(744, 632);
			this.panel1.TabIndex = 18;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("9ace4873-eb81-4af1-8428-20e6c56014fd");
			this.tabControl1.Controls.Add(this.tabErinnerung);
			this.tabControl1.Controls.Add(this.tabVorschlag);
			this.tabControl1.Controls.Add(this.tabMahnung);
			this.tabControl1.Controls.Add(this.tabRechtsfall);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
			this.tabControl1.Location = new System.Drawing.Point(0, 128);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(744, 504);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabErinnerung
			// 
			this.tabErinnerung.Controls.Add(this.ErinnerungOPGB);
			this.tabErinnerung.Controls.Add(this.splZahlungserinnerung);
			this.tabErinnerung.Controls.Add(this.ErinnerungKundenGB);
			this.tabErinnerung.Location = new System.Drawing.Point(4, 22);
			this.tabErinnerung.Name = "tabErinnerung";
			this.tabErinnerung.Size = new System.Drawing.Size(736, 478);
			this.tabErinnerung.TabIndex = 3;
			this.tabErinnerung.Text = "Zahlungserinnerung";
			// 
			// ErinnerungOPGB
			// 
			this.ErinnerungOPGB.Controls.Add(this.lvErinnerungOP);
			this.ErinnerungOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ErinnerungOPGB.ForeColor = System.Drawing.Color.Black;
			this.ErinnerungOPGB.Location = new System.Drawing.Point(0, 288);
			this.ErinnerungOPGB.Name = "ErinnerungOPGB";
			this.ErinnerungOPGB.Size = new System.Drawing.Size(736, 190);
			this.ErinnerungOPGB.TabIndex = 1;
			this.ErinnerungOPGB.TabStop = false;
			this.ErinnerungOPGB.Text = "Offene Posten";
			// 
			// splZahlungserinnerung
			// 
			this.splZahlungserinnerung.Dock = System.Windows.Forms.DockStyle.Top;
			this.splZahlungserinnerung.Location = new System.Drawing.Point(0, 272);
			this.splZahlungserinnerung.MinExtra = 50;
			this.splZahlungserinnerung.MinSize = 50;
			this.splZahlungserinnerung.Name = "splZahlungserinnerung";
			this.splZahlungserinnerung.Size = new System.Drawing.Size(736, 16);
			this.splZahlungserinnerung.TabIndex = 6;
			this.splZahlungserinnerung.TabStop = false;
			// 
			// ErinnerungKundenGB
			// 
			this.ErinnerungKundenGB.Controls.Add(this.lvErinnerungKunden);
			this.ErinnerungKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
			this.ErinnerungKundenGB.ForeColor = System.Drawing.Color.Black;
			this.ErinnerungKundenGB.Location = new System.Drawing.Point(0, 0);
			this.ErinnerungKundenGB.Name = "ErinnerungKundenGB";
			this.ErinnerungKundenGB.Size = new System.Drawing.Size(736, 272);
			this.ErinnerungKundenGB.TabIndex = 0;
			this.ErinnerungKundenGB.TabStop = false;
			this.ErinnerungKundenGB.Text = "Kunden";
			// 
			// tabVorschlag
			// 
			this.tabVorschlag.Controls.Add(this.MahnvorschlagOPGB);
			this.tabVorschlag.Controls.Add(this.splMahnwesen);
			this.tabVorschlag.Controls.Add(this.MahnvorschlagKundenGB);
			this.tabVorschlag.Location = new System.Drawing.Point(4, 22);
			this.tabVorschlag.Name = "tabVorschlag";
			this.tabVorschlag.Size = new System.Drawing.Size(736, 478);
			this.tabVorschlag.TabIndex = 0;
			this.tabVorschlag.Text = "Mahnvorschlag";
			this.tabVorschlag.Visible = false;
			// 
			// MahnvorschlagOPGB
			// 
			this.MahnvorschlagOPGB.Controls.Add(this.lvMahnvorschlagOP);
			this.MahnvorschlagOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MahnvorschlagOPGB.ForeColor = System.Drawing.Color.Black;
			this.MahnvorschlagOPGB.Location = new System.Drawing.Point(0, 288);
			this.MahnvorschlagOPGB.Name = "MahnvorschlagOPGB";
			this.MahnvorschlagOPGB.Size = new System.Drawing.Size(736, 190);
			this.MahnvorschlagOPGB.TabIndex = 1;
			this.MahnvorschlagOPGB.TabStop = false;
			this.MahnvorschlagOPGB.Text = "Offene Posten";
			// 
			// lvMahnvorschlagOP
			// 
			this.lvMahnvorschlagOP.AllowColumnReorder = true;
			this.lvMahnvorschlagOP.BackColor = System.Drawing.SystemColors.Window;
			this.lvMahnvorschlagOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMahnvorschlagOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMahnvorschlagOP.FullRowSelect = true;
			this.lvMahnvorschlagOP.GridLines = true;
			this.lvMahnvorschlagOP.HideSelection = false;
			this.lvMahnvorschlagOP.IsVerkauf = false;
			this.lvMahnvorschlagOP.Location = new System.Drawing.Point(3, 17);
			this.lvMahnvorschlagOP.Name = "lvMahnvorschlagOP";
			this.lvMahnvorschlagOP.Protected = false;
			this.lvMahnvorschlagOP.Size = new System.Drawing.Size(730, 170);
			this.lvMahnvorschlagOP.TabIndex = 0;
			this.lvMahnvorschlagOP.UseCompatibleStateImageBehavior = false;
			this.lvMahnvorschlagOP.View = System.Windows.Forms.View.Details;
			// 
			// splMahnwesen
			// 
			this.splMahnwesen.Dock = System.Windows.Forms.DockStyle.Top;
			this.splMahnwesen.Location = new System.Drawing.Point(0, 272);
			this.splMahnwesen.MinExtra = 50;
			this.splMahnwesen.MinSize = 50;
			this.splMahnwesen.Name = "splMahnwesen";
			this.splMahnwesen.Size = new System.Drawing.Size(736, 16);
			this.splMahnwesen.TabIndex = 9;
			this.splMahnwesen.TabStop = false;
			// 
			// MahnvorschlagKundenGB
			// 
			this.MahnvorschlagKundenGB.Controls.Add(this.lvMahnvorschlagKunden);
			this.MahnvorschlagKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
			this.MahnvorschlagKundenGB.ForeColor = System.Drawing.Color.Black;
			this.MahnvorschlagKundenGB.Location = new System.Drawing.Point(0, 0);
			this.MahnvorschlagKundenGB.Name = "MahnvorschlagKundenGB";
			this.MahnvorschlagKundenGB.Size = new System.Drawing.Size(736, 272);
			this.MahnvorschlagKundenGB.TabIndex = 0;
			this.MahnvorschlagKundenGB.TabStop = false;
			this.MahnvorschlagKundenGB.Text = "Kunden";
			// 
			// lvMahnvorschlagKunden
			// 
			this.lvMahnvorschlagKunden.AllowColumnReorder = true;
			this.lvMahnvorschlagKunden.BackColor = System.Drawing.SystemColors.Window;
			this.lvMahnvorschlagKunden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMahnvorschlagKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMahnvorschlagKunden.FullRowSelect = true;
			this.lvMahnvorschlagKunden.GridLines = true;
			this.lvMahnvorschlagKunden.HideSelection = false;
			this.lvMahnvorschlagKunden.IsVerkauf = false;
			this.lvMahnvorschlagKunden.Location = new System.Drawing.Point(3, 17);
			this.lvMahnvorschlagKunden.Name = "lvMahnvorschlagKunden";
			this.lvMahnvorschlagKunden.Protected = false;
			this.lvMahnvorschlagKunden.Size = new System.Drawing.Size(730, 252);
			this.lvMahnvorschlagKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvMahnvorschlagKunden.TabIndex = 0;
			this.lvMahnvorschlagKunden.UseCompatibleStateImageBehavior = false;
			this.lvMahnvorschlagKunden.View = System.Windows.Forms.View.Details;
			// 
			// tabMahnung
			// 
			this.tabMahnung.Controls.Add(this.MahnungOPGB);
			this.tabMahnung.Controls.Add(this.splGedruckte);
			this.tabMahnung.Controls.Add(this.MahnungKundenGB);
			this.tabMahnung.Location = new System.Drawing.Point(4, 22);
			this.tabMahnung.Name = "tabMahnung";
			this.tabMahnung.Size = new System.Drawing.Size(736, 478);
			this.tabMahnung.TabIndex = 1;
			this.tabMahnung.Text = "Gedruckte Mahnungen";
			this.tabMahnung.Visible = false;
			// 
			// MahnungOPGB
			// 
			this.MahnungOPGB.Controls.Add(this.lvMahnungOP);
			this.MahnungOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MahnungOPGB.ForeColor = System.Drawing.Color.Black;
			this.MahnungOPGB.Location = new System.Drawing.Point(0, 288);
			this.MahnungOPGB.Name = "MahnungOPGB";
			this.MahnungOPGB.Size = new System.Drawing.Size(736, 190);
			this.MahnungOPGB.TabIndex = 1;
			this.MahnungOPGB.TabStop = false;
			this.MahnungOPGB.Text = "Offene Posten";
			// 
			// lvMahnungOP
			// 
			this.lvMahnungOP.AllowColumnReorder = true;
			this.lvMahnungOP.BackColor = System.Drawing.SystemColors.Window;
			this.lvMahnungOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMahnungOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMahnungOP.FullRowSelect = true;
			this.lvMahnungOP.GridLines = true;
			this.lvMahnungOP.HideSelection = false;
			this.lvMahnungOP.IsVerkauf = false;
			this.lvMahnungOP.Location = new System.Drawing.Point(3, 17);
			this.lvMahnungOP.Name = "lvMahnungOP";
			this.lvMahnungOP.Protected = false;
			this.lvMahnungOP.Size = new System.Drawing.Size(730, 170);
			this.lvMahnungOP.TabIndex = 0;
			this.lvMahnungOP.UseCompatibleStateImageBehavior = false;
			this.lvMahnungOP.View = System.Windows.Forms.View.Details;
			// 
			// splGedruckte
			// 
			this.splGedruckte.Dock = System.Windows.Forms.DockStyle.Top;
			this.splGedruckte.Location = new System.Drawing.Point(0, 272);
			this.splGedruckte.MinExtra = 50;
			this.splGedruckte.MinSize = 50;
			this.splGedruckte.Name = "splGedruckte";
			this.splGedruckte.Size = new System.Drawing.Size(736, 16);
			this.splGedruckte.TabIndex = 9;
			this.splGedruckte.TabStop = false;
			// 
			// MahnungKundenGB
			// 
			this.MahnungKundenGB.Controls.Add(this.lvMahnungKunden);
			this.MahnungKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
			this.MahnungKundenGB.ForeColor = System.Drawing.Color.Black;
			this.MahnungKundenGB.Location = new System.Drawing.Point(0, 0);
			this.MahnungKundenGB.Name = "MahnungKundenGB";
			this.MahnungKundenGB.Size = new System.Drawing.Size(736, 272);
			this.MahnungKundenGB.TabIndex = 0;
			this.MahnungKundenGB.TabStop = false;
			this.MahnungKundenGB.Text = "Kunden";
			// 
			// lvMahnungKunden
			// 
			this.lvMahnungKunden.AllowColumnReorder = true;
			this.lvMahnungKunden.BackColor = System.Drawing.SystemColors.Window;
			this.lvMahnungKunden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMahnungKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMahnungKunden.FullRowSelect = true;
			this.lvMahnungKunden.GridLines = true;
			this.lvMahnungKunden.HideSelection = false;
			this.lvMahnungKunden.IsVerkauf = false;
			this.lvMahnungKunden.Location = new System.Drawing.Point(3, 17);
			this.lvMahnungKunden.Name = "lvMahnungKunden";
			this.lvMahnungKunden.Protected = false;
			this.lvMahnungKunden.Size = new System.Drawing.Size(730, 252);
			this.lvMahnungKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvMahnungKunden.TabIndex = 0;
			this.lvMahnungKunden.UseCompatibleStateImageBehavior = false;
			this.lvMahnungKunden.View = System.Windows.Forms.View.Details;
			// 
			// tabRechtsfall
			// 
			this.tabRechtsfall.Controls.Add(this.RechtsfallOPGB);
			this.tabRechtsfall.Controls.Add(this.splRechtsfall);
			this.tabRechtsfall.Controls.Add(this.RechtsfallKundenGB);
			this.tabRechtsfall.Location = new System.Drawing.Point(4, 22);
			this.tabRechtsfall.Name = "tabRechtsfall";
			this.tabRechtsfall.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tabRechtsfall.Size = new System.Drawing.Size(736, 478);
			this.tabRechtsfall.TabIndex = 2;
			this.tabRechtsfall.Text = "Rechtsfall";
			this.tabRechtsfall.Visible = false;
			// 
			// RechtsfallOPGB
			// 
			this.RechtsfallOPGB.Controls.Add(this.lvRechtsfallOP);
			this.RechtsfallOPGB.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RechtsfallOPGB.ForeColor = System.Drawing.Color.Black;
			this.RechtsfallOPGB.Location = new System.Drawing.Point(0, 288);
			this.RechtsfallOPGB.Name = "RechtsfallOPGB";
			this.RechtsfallOPGB.Size = new System.Drawing.Size(736, 190);
			this.RechtsfallOPGB.TabIndex = 1;
			this.RechtsfallOPGB.TabStop = false;
			this.RechtsfallOPGB.Text = "Offene Posten";
			// 
			// lvRechtsfallOP
			// 
			this.lvRechtsfallOP.AllowColumnReorder = true;
			this.lvRechtsfallOP.BackColor = System.Drawing.SystemColors.Window;
			this.lvRechtsfallOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRechtsfallOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRechtsfallOP.FullRowSelect = true;
			this.lvRechtsfallOP.GridLines = true;
			this.lvRechtsfallOP.HideSelection = false;
			this.lvRechtsfallOP.IsVerkauf = false;
			this.lvRechtsfallOP.Location = new System.Drawing.Point(3, 17);
			this.lvRechtsfallOP.Name = "lvRechtsfallOP";
			this.lvRechtsfallOP.Protected = false;
			this.lvRechtsfallOP.Size = new System.Drawing.Size(730, 170);
			this.lvRechtsfallOP.TabIndex = 0;
			this.lvRechtsfallOP.UseCompatibleStateImageBehavior = false;
			this.lvRechtsfallOP.View = System.Windows.Forms.View.Details;
			// 
			// splRechtsfall
			// 
			this.splRechtsfall.Dock = System.Windows.Forms.DockStyle.Top;
			this.splRechtsfall.Location = new System.Drawing.Point(0, 272);
			this.splRechtsfall.MinExtra = 50;
			this.splRechtsfall.MinSize = 50;
			this.splRechtsfall.Name = "splRechtsfall";
			this.splRechtsfall.Size = new System.Drawing.Size(736, 16);
			this.splRechtsfall.TabIndex = 9;
			this.splRechtsfall.TabStop = false;
			// 
			// RechtsfallKundenGB
			// 
			this.RechtsfallKundenGB.Controls.Add(this.lvRechtsfallKunden);
			this.RechtsfallKundenGB.Dock = System.Windows.Forms.DockStyle.Top;
			this.RechtsfallKundenGB.ForeColor = System.Drawing.Color.Black;
			this.RechtsfallKundenGB.Location = new System.Drawing.Point(0, 0);
			this.RechtsfallKundenGB.Name = "RechtsfallKundenGB";
			this.RechtsfallKundenGB.Size = new System.Drawing.Size(736, 272);
			this.RechtsfallKundenGB.TabIndex = 0;
			this.RechtsfallKundenGB.TabStop = false;
			this.RechtsfallKundenGB.Text = "Kunden";
			// 
			// lvRechtsfallKunden
			// 
			this.lvRechtsfallKunden.AllowColumnReorder = true;
			this.lvRechtsfallKunden.BackColor = System.Drawing.SystemColors.Window;
			this.lvRechtsfallKunden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvRechtsfallKunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvRechtsfallKunden.FullRowSelect = true;
			this.lvRechtsfallKunden.GridLines = true;
			this.lvRechtsfallKunden.HideSelection = false;
			this.lvRechtsfallKunden.IsVerkauf = false;
			this.lvRechtsfallKunden.Location = new System.Drawing.Point(3, 17);
			this.lvRechtsfallKunden.Name = "lvRechtsfallKunden";
			this.lvRechtsfallKunden.Protected = false;
			this.lvRechtsfallKunden.Size = new System.Drawing.Size(730, 252);
			this.lvRechtsfallKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvRechtsfallKunden.TabIndex = 0;
			this.lvRechtsfallKunden.UseCompatibleStateImageBehavior = false;
			this.lvRechtsfallKunden.View = System.Windows.Forms.View.Details;
			//
			// MahnwesenSuchPanel
			//
			this.Controls.Add(this.panel1);
			this.Name = "MahnwesenSuchPanel";
			this.Size = new System.Drawing.Size(744, 632);
			gbSuche.ResumeLayout(false);
			gbSuche.PerformLayout();
			panel1.ResumeLayout(false);
			tabControl1.ResumeLayout(false);
			tabErinnerung.ResumeLayout(false);
			ErinnerungOPGB.ResumeLayout(false);
			ErinnerungKundenGB.ResumeLayout(false);
			tabVorschlag.ResumeLayout(false);
			MahnvorschlagOPGB.ResumeLayout(false);
			MahnvorschlagKundenGB.ResumeLayout(false);
			tabMahnung.ResumeLayout(false);
			MahnungOPGB.ResumeLayout(false);
			MahnungKundenGB.ResumeLayout(false);
			tabRechtsfall.ResumeLayout(false);
			RechtsfallOPGB.ResumeLayout(false);
			RechtsfallKundenGB.ResumeLayout(false);
			ResumeLayout(false);
		}
			#endregion
		#endregion
	}
}
