/*
 * Search panel for tax advance returns that, depending on its mode, lists either existing returns
 * or the booking months or quarters that still lack a reported return. The caller sets
 * UStVoranmeldung and IsNew, and then SucheBeginnen uses them to keep one tab and run the matching
 * loader. Each loader builds SQL from the search text and the field chosen in the combo box. It
 * reads rows through the inherited dbConn, builds one ListViewItem per row with an ID in Tag, and
 * replaces the list's items in a single update. A change of combo selection searches at once,
 * while text and checkbox changes are passed to the base class's OnBenutzereingabe.
 */
namespace PeriodenAbschluss
{
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using DatabaseLibrary;

	using WindowsControlLibrary;
using FiBuModul.Base;


	public class UStVASuchPanel:SuchPanel
	{
		/// <summary>
		/// These strings serve as combo box items and also as the switch labels in the loaders, so
		/// renaming one changes both. Periode and Jahr are also used directly as SQL column names
		/// and reader field names.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Periode = "Periode";
		private const string Jahr = "Jahr";		
		private const string Datum = "DatumAbschl";

		private int displayMax=5000;
		/// <summary>
		/// The return kind used by the parameterless SucheBeginnen and by the tab selection. It is
		/// write-only from outside, so it must be set before a search.
		/// </summary>
		private FiBuModul.Base.UStVoranmeldungArt uStVoranmeldung;
		/// <summary>
		/// Combined with uStVoranmeldung, this chooses between offering open months or quarters
		/// (true) and listing existing returns.
		/// </summary>
		private bool isNew;
		
		private System.ComponentModel.IContainer components;
		private Panel panel1;
		public GroupBox groupBox1;
		public ZephirTextBox tbSuchText;
		private ZephirLabel label1;
		private ZephirComboBox cobSuchFelder;
		public ZephirTabControl tabControl1;
		private GroupBox groupBox3;
		private GroupBox gbPeriode;
		private ColumnHeader chJahr;
		public TabPage tabUStVa;
		private ColumnHeader chUStVAID;
		private ColumnHeader chWiderruf;
		private ColumnHeader chPeriode;
		private ColumnHeader chZeitraum;
		private ColumnHeader chBerichtigt;
		private ColumnHeader chZahllast;
		private ColumnHeader chVerrechnung;
		private ZephirListView lvUStVAListView;
		public TabPage tabPeriode;
		public TabPage tabJahr;
		private GroupBox gbBuchungsperioden;
		private ZephirListView lvPeriodeListView;
		private GroupBox groupBox2;
		private ZephirListView lvGeschäftsjahrListView;
		private ColumnHeader chNr;
		private ColumnHeader chBeginn;
		private ColumnHeader chEnde;
		private ColumnHeader chBearbID;
		public TabPage tabQuartal;
		private GroupBox groupBox4;
		private ZephirListView lvQuartalListView;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chMonat;
		private ColumnHeader chJahrPeriode;
		private ColumnHeader chStatus;
		private ColumnHeader chGesperrt;
		private ColumnHeader chDatumAbsch;
		private ColumnHeader chJahresabschluss;
		private ColumnHeader chDatumAbschluss;
		private ColumnHeader chJAbschluss;
		private ColumnHeader chQuartal;
		private ColumnHeader chJahrQ;
		private ColumnHeader chDateBeginnQ;
		private ColumnHeader chDateEndeQ;
		private ZephirCheckBox cbOffene;
		private ColumnHeader chDateAbgeschl;
		private ColumnHeader chJahresabschl;
		private ColumnHeader chBearbeiter;
		private ColumnHeader chDatumGesendet;
		private ColumnHeader chDatumAbschl;


		/// <summary>
		/// Setting the combo Text selects the matching item, so SelectedIndexChanged can already
		/// reach SucheBeginnen here. Whether anything loads then depends on the dbConn check.
		/// </summary>
		public UStVASuchPanel()
		{
			InitializeComponent();

			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Periode);
			cobSuchFelder.Items.Add(Jahr);
			cobSuchFelder.Items.Add(Datum);
			cobSuchFelder.Text=AlleFelder;

			// Each type array must match its list's column count and order from
			// InitializeComponent: 10, 8, 7 and 6 entries.
			this.lvUStVAListView.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Integer, ZephirColumnTypes.Integer, ZephirColumnTypes.Integer,ZephirColumnTypes.String,ZephirColumnTypes.Currency,ZephirColumnTypes.String,ZephirColumnTypes.String,ZephirColumnTypes.String,ZephirColumnTypes.Date, ZephirColumnTypes.Date});
			this.lvPeriodeListView.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Integer, ZephirColumnTypes.String, ZephirColumnTypes.Integer, ZephirColumnTypes.Integer, ZephirColumnTypes.String,ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.Date});
			this.lvQuartalListView.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Integer, ZephirColumnTypes.Integer,  ZephirColumnTypes.Date, ZephirColumnTypes.Date, ZephirColumnTypes.String, ZephirColumnTypes.Date, ZephirColumnTypes.String});
			this.lvGeschäftsjahrListView.SetColumnTypes(new ZephirColumnTypes[]{ZephirColumnTypes.Integer, ZephirColumnTypes.Date, ZephirColumnTypes.Date, ZephirColumnTypes.String, ZephirColumnTypes.Date, ZephirColumnTypes.String});
			// The checkbox starts unchecked, so this raises CheckedChanged and forwards one
			// user-input event during construction.
			cbOffene.Checked=true;
		}

		public int DisplayMax
		{
			get{return displayMax;}
			set{displayMax=value;}
		}

		public ZephirListView UStVAListView
		{
			get{return lvUStVAListView;}
		}

		public ZephirListView PeriodeListView
		{
			get{return lvPeriodeListView;}
		}

		public ZephirListView GeschäftsjahrListView
		{
			get{return lvGeschäftsjahrListView;}
		}

		public ZephirListView QuartalListView
		{
			get{return lvQuartalListView;}
		}

		public UStVoranmeldungArt UStVoranmeldung
		{
			set{uStVoranmeldung=value;}
		}

		public bool IsNew
		{
			set{isNew=value;}
		} 

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		/// <summary>
		/// Unless the return group box already has focus, this moves focus to the return list and
		/// selects its first row if there is one.
		/// </summary>
		public override void Listenwechsel()
		{
			if (!gbPeriode.Focused) 
			{
				lvUStVAListView.Focus();
				lvUStVAListView.Select();
				if (lvUStVAListView.Items.Count>0)
				{
					lvUStVAListView.Items[0].Selected=true;
				}	
			}
		}

		public override ZephirListView ActiveListView
		{
			get
			{
				// Only the return list is reported as active, and only while focus is within its
				// group box; otherwise callers get null.
				if (gbPeriode.ContainsFocus)
					return lvUStVAListView;
				else
					return null;
			}
		}

		/// <summary>
		/// The branch depends on the stored fields isNew and uStVoranmeldung, while the parameter
		/// is used only in the last branch. Removing a page that is already gone has no effect, so
		/// repeated searches in the same mode keep the same single tab. The checkbox is shown only
		/// in the two modes whose loaders read it.
		/// </summary>
		public void SucheBeginnen(FiBuModul.Base.UStVoranmeldungArt UStVAArt)
		{
			if (dbConn==null)
				return;

			if (isNew && uStVoranmeldung==FiBuModul.Base.UStVoranmeldungArt.Monatliche)
			{
				tabControl1.TabPages.Remove(tabJahr);
				tabControl1.TabPages.Remove(tabQuartal);
				tabControl1.TabPages.Remove(tabUStVa);
				cbOffene.Visible=true;
				LadenPeriodeListView(tbSuchText.Text, cobSuchFelder.Text);
			}
			else if (isNew && uStVoranmeldung==FiBuModul.Base.UStVoranmeldungArt.Vierteljährliche)
			{
				tabControl1.TabPages.Remove(tabPeriode);
				tabControl1.TabPages.Remove(tabJahr);
				tabControl1.TabPages.Remove(tabUStVa);
				cbOffene.Visible=true;
				LadenQuartalListView(tbSuchText.Text, cobSuchFelder.Text);
			}
			else
			{
				tabControl1.TabPages.Remove(tabJahr);
				tabControl1.TabPages.Remove(tabPeriode);
				tabControl1.TabPages.Remove(tabQuartal);
				cbOffene.Visible=false;
				LadenUStVAListView(tbSuchText.Text, cobSuchFelder.Text, UStVAArt);
			}

		}

		/// <summary>
		/// Yearly returns are listed alone when UStVAArt is Jährliche, and otherwise every other
		/// type is listed. The search condition appended after " and " comes from
		/// SucheToolkit.GetSuchString over the columns that belong to the chosen field. For
		/// example, choosing "Jahr" searches only the Jahr column, and "Alle Felder" searches both
		/// dates plus Periode and Jahr.
		/// </summary>
		private void LadenUStVAListView(string search, string searchLocation, UStVoranmeldungArt UStVAArt)
		{
			if (dbConn==null)
				return;

			string sql;
			string where;

			sql="select UStVAID, Periode, Jahr, eTyp, fpUSTZahllast, bVerrechngErstattgsbetrag, bWiderrufEinzugerm, bBerichtigt, dateDatum, dateGesendet";
			where=" from UStVA ";

			if (UStVAArt!=FiBuModul.Base.UStVoranmeldungArt.Jährliche)
				where+=" where eTyp <> "+((int)FiBuModul.Base.UStVoranmeldungArt.Jährliche).ToString();
			else
				where+=" where eTyp = "+((int)FiBuModul.Base.UStVoranmeldungArt.Jährliche).ToString();

			where+=" and ";
			switch (searchLocation)
			{
					
				case AlleFelder:
					where+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"dateDatum", Periode, Jahr, "dateGesendet"}, search);
					break;
				case Datum:
					where+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"dateDatum", "dateGesendet"}, search);
					break;
				
				case Periode:
					where+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{Periode}, search);
					break;
				
				case Jahr:
					where+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{Jahr}, search);
					break;
					
			}


			ArrayList liste;
			using (IDataReaderEx daten = dbConn.getResultReaderEx(sql+where))
			{
				liste = new ArrayList(100);
				ListViewItem item;

				while (daten.Read())
				{
					// The item starts with one empty subitem per column, so each value can be
					// written by its header's Index. Index is the collection position, so values
					// stay in the right column even after the user reorders columns.
					item=new ListViewItem(new string [lvUStVAListView.Columns.Count]);
					item.SubItems[chUStVAID.Index].Text=daten.GetInt32("UStVAID").ToString();
					item.SubItems[chBerichtigt.Index].Text=daten.GetBoolean("bBerichtigt") ? "ja" : "";
					// The stored eTyp number is mapped through UStVoranmeldungArt.GetByID to its
					// display text.
					item.SubItems[(int)chZeitraum.Index].Text=((EnumWrapper)UStVoranmeldungArt.GetByID(daten.GetInt32("eTyp"))).Bezeichnung;
					item.SubItems[chDatumAbschl.Index].Text=daten.GetZephirDate("dateDatum")==null ? "" : daten.GetZephirDate("dateDatum").Date.ToShortDateString();
					item.SubItems[chJahr.Index].Text=daten.GetString(Jahr);
					item.SubItems[chWiderruf.Index].Text=daten.GetBoolean("bWiderrufEinzugerm") ? "ja" : "";
					item.SubItems[chVerrechnung.Index].Text=daten.GetBoolean("bVerrechngErstattgsbetrag") ? "ja" : "";
					item.SubItems[chPeriode.Index].Text=daten.GetString(Periode);
					// The "n2" format gives two decimals with culture-dependent separators; for
					// example, 1234.5 shows as "1.234,50" under a German culture.
					item.SubItems[chZahllast.Index].Text=daten.GetDecimal("fpUSTZahllast").ToString("n2");
					// A missing send date, or one equal to 1/1/0001, is shown as blank.
					item.SubItems[chDatumGesendet.Index].Text=(daten.GetZephirDate("dateGesendet")==null || daten.GetZephirDate("dateGesendet")!=null && daten.GetZephirDate("dateGesendet").Date==new DateTime(1,1,1)) ? "" : daten.GetZephirDate("dateGesendet").Date.ToShortDateString();
					// Callers read the selected return's UStVAID from Tag.
					item.Tag=daten.GetInt32("UStVAID");
					liste.Add(item);

				}
			}

			// New items are gathered first and then added in one batch between BeginUpdate and
			// EndUpdate, so the list repaints once. The list is then sorted on its first column.
			lvUStVAListView.Items.Clear();
			this.lvUStVAListView.BeginUpdate();
			lvUStVAListView.Items.AddRange((ListViewItem[])liste.ToArray(typeof(ListViewItem)));
			this.lvUStVAListView.EndUpdate();

			lvUStVAListView.SortBy(0, false);
			
		}

		/// <summary>
		/// Booking periods are left-joined with UStVA rows of the same year and month. "1=1 and"
		/// allows the optional filter, which itself ends in "and", to be placed before the search
		/// condition.
		/// </summary>
		private void LadenPeriodeListView(string search, string searchLocation)
		{
			if (dbConn==null)
				return;

			string sql;
			string where;
			where="Select bp.*, va.*  from BuchungsPeriode bp  left join UStVA va on bp.Jahr = va.Jahr and bp.Monat = va.Periode and eTyp = 1 where  1=1 and ";
			// When "offene Buchungsperioden" is checked, only periods with bgesperrt = 0 are
			// selected.
			if (cbOffene.Checked)
				where+="bp.bgesperrt = 0 and";
			sql=where;
			switch (searchLocation)
			{
					
				case AlleFelder:
					sql+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.dateAbschluss", "bp.Nummer", "bp.aBezeichnung", "bp.Monat", "bp.Jahr"}, search);
					break;
				case Datum:
					sql+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.dateAbschluss"}, search);
					break;
				
				case Periode:
					sql+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.Nummer"}, search);
					break;
				
				case Jahr:
					sql+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.Jahr"}, search);
					break;
					
			}


			ArrayList liste=null;
			using (IDataReaderEx daten = dbConn.getResultReaderEx(sql))
			{
				// The list's initial capacity comes from the reader's row count.
				liste = new ArrayList(daten.Rows);
				ListViewItem item;

				while (daten.Read())
				{
					// A second query runs for each period, counting reported returns (bGemeldet =
					// 1, eTyp 0) for the same year and month. The period is listed only when that
					// count is 0, so a month that already has a reported return is skipped.
					if (int.Parse(dbConn.gettext("SELECT count(*) FROM ustva WHERE Jahr = "+daten.GetString(Jahr)+ " AND Periode = "+ daten.GetString("Monat") + " AND eTyp = 0 AND bGemeldet = 1"))==0)
					{
						item=new ListViewItem(new string [lvPeriodeListView.Columns.Count]);
						item.SubItems[chDatumAbsch.Index].Text=daten.GetZephirDate("dateAbschluss")==null ? "" : daten.GetZephirDate("dateAbschluss").Date.ToShortDateString();
						item.SubItems[chGesperrt.Index].Text=daten.GetBoolean("bGesperrt") ? "ja" : "";
						item.SubItems[(int)chJahresabschluss.Index].Text=((Jahresabschluss.GetByID(daten.GetInt32("eJahresabschluss")))as EnumWrapper).Bezeichnung;
						item.SubItems[chBezeichnung.Index].Text=daten.GetString("aBezeichnung");
						item.SubItems[chJahrPeriode.Index].Text=daten.GetString(Jahr);
						item.SubItems[chMonat.Index].Text=daten.GetString("Monat");
						item.SubItems[chStatus.Index].Text=BPStatus.GetByID(daten.GetInt32("eStatus")).Bezeichnung;
						item.SubItems[chNummer.Index].Text=daten.GetString("Nummer");
						// Tag carries PeriodeID, not the month number.
						item.Tag=daten.GetInt32("PeriodeID");
						liste.Add(item);
					}
				}
			}

			this.lvPeriodeListView.BeginUpdate();
			lvPeriodeListView.Items.Clear();
			if (liste!=null)
				lvPeriodeListView.Items.AddRange((ListViewItem[])liste.ToArray(typeof(ListViewItem)));
			this.lvPeriodeListView.EndUpdate();
		}

		/// <summary>
		/// Booking periods are joined to their business year and to the user recorded as having
		/// closed that year. The result is grouped by quarter and year, so each quarter appears
		/// once.
		/// </summary>
		private void LadenQuartalListView(string search, string searchLocation)
		{
			if (dbConn==null)
				return;

			string query;
			query="SELECT bp.*, ue.*, gj.* FROM (SELECT * FROM buchungsperiode ORDER BY dateAbschluss DESC) bp LEFT JOIN geschaeftsjahr gj ON bp.JahrID = gj.JahrID LEFT JOIN user ue ON gj.AbschlussBearbeiterID = ue.UserID WHERE ";


			// When checked, only quarters whose business year has the Jahresabschluss.Kein status
			// are kept.
			if (cbOffene.Checked)
				query=query+"gj.eJahresabschluss = "+((EnumWrapper)Jahresabschluss.Kein).ID+" AND ";
				switch (searchLocation)
				{
					case AlleFelder:
						query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss", "bp.Quartal","gj.JahrID"}, search);
						break;

					case Datum:
						query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss"}, search);
						break;

					case Periode:
						query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.Quartal"}, search);
						break;

					case Jahr:
						query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new String[]{"bp.Jahr"}, search);
						break;
				}


			ArrayList liste=null;
			using (IDataReaderEx daten = dbConn.getResultReaderEx(query+" GROUP BY bp.Quartal,bp.Jahr"))
			{
				liste = new ArrayList(daten.Rows);
				ListViewItem item;

				string queryTest;

				while (daten.Read())
				{
					// Quarters that already have a reported return of eTyp 1 for the same year and
					// quarter number are left out.
					queryTest="SELECT COUNT(*) FROM ustva WHERE Jahr = "+daten.GetString(Jahr)+ " AND Periode = "+ daten.GetString("Quartal") + " AND eTyp = 1 AND bGemeldet = 1";
					if (int.Parse(dbConn.gettext(queryTest))==0)
					{
						DateTime beginn, ende;
						// The quarter's start month is (Q-1)*3+1 and its end is three months later
						// minus one day. For example, quarter 3 gives 1 July to 30 September. A
						// Quartal value outside 1 to 4 makes the DateTime constructor throw
						// ArgumentOutOfRangeException.
						beginn=new DateTime(daten.GetInt32(Jahr),(daten.GetInt32("Quartal")-1)*3+1, 1);
						ende=beginn.AddMonths(3).AddDays(-1);
						item=new ListViewItem(new string [lvQuartalListView.Columns.Count]);
						item.SubItems[chDateAbgeschl.Index].Text=daten.GetZephirDate("dateAbschluss")==null ? "" : daten.GetZephirDate("dateAbschluss").Date.ToShortDateString();
						item.SubItems[(int)chJahresabschl.Index].Text=((Jahresabschluss.GetByID(daten.GetInt32("eJahresabschluss")))as EnumWrapper).Bezeichnung;
						item.SubItems[chJahrQ.Index].Text=daten.GetString(Jahr);
						item.SubItems[chQuartal.Index].Text=daten.GetString("Quartal");
						item.SubItems[chDateBeginnQ.Index].Text=beginn.ToShortDateString();
						item.SubItems[chDateEndeQ.Index].Text=ende.ToShortDateString();
				// The two name columns of the joined user row are combined with a space between
				// them; both read empty-handed if the join found no user.
				item.SubItems[chBearbeiter.Index].Text=String.Format("{0} {1}", daten.GetString("aVName"), daten.GetString("aName"));
				
						item.Tag=daten.GetInt32("PeriodeID");
						liste.Add(item);
					}
				}
			}

			this.lvQuartalListView.BeginUpdate();
			lvQuartalListView.Items.Clear();
			if (liste!=null)
				lvQuartalListView.Items.AddRange((ListViewItem[])liste.ToArray(typeof(ListViewItem)));
			this.lvQuartalListView.EndUpdate();
		}

		/// <summary>
		/// A combo change starts the search directly instead of going through OnBenutzereingabe.
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen(uStVoranmeldung);
		}

		/// <summary>
		/// Uses the stored return kind both for choosing the mode and as the loader argument.
		/// </summary>
		public override void SucheBeginnen()
		{
			SucheBeginnen(uStVoranmeldung);
		}

		/// <summary>
		/// Typing is not searched here; it is handed to the base class's user-input handling.
		/// </summary>
		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cbOffene_CheckedChanged(object sender, System.EventArgs e)
		{
			this.OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Releases the designer component container before the base class disposes the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabUStVa = new System.Windows.Forms.TabPage();
			this.gbPeriode = new System.Windows.Forms.GroupBox();
			this.lvUStVAListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chUStVAID = new System.Windows.Forms.ColumnHeader();
			this.chPeriode = new System.Windows.Forms.ColumnHeader();
			this.chJahr = new System.Windows.Forms.ColumnHeader();
			this.chZeitraum = new System.Windows.Forms.ColumnHeader();
			this.chZahllast = new System.Windows.Forms.ColumnHeader();
			this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
			this.chWiderruf = new System.Windows.Forms.ColumnHeader();
			this.chBerichtigt = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschl = new System.Windows.Forms.ColumnHeader();
			this.chDatumGesendet = new System.Windows.Forms.ColumnHeader();
			this.tabQuartal = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.lvQuartalListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chQuartal = new System.Windows.Forms.ColumnHeader();
			this.chJahrQ = new System.Windows.Forms.ColumnHeader();
			this.chDateBeginnQ = new System.Windows.Forms.ColumnHeader();
			this.chDateEndeQ = new System.Windows.Forms.ColumnHeader();
			this.chJahresabschl = new System.Windows.Forms.ColumnHeader();
			this.chDateAbgeschl = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.tabJahr = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvGeschäftsjahrListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBeginn = new System.Windows.Forms.ColumnHeader();
			this.chEnde = new System.Windows.Forms.ColumnHeader();
			this.chJAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbschluss = new System.Windows.Forms.ColumnHeader();
			this.chBearbID = new System.Windows.Forms.ColumnHeader();
			this.tabPeriode = new System.Windows.Forms.TabPage();
			this.gbBuchungsperioden = new System.Windows.Forms.GroupBox();
			this.lvPeriodeListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chMonat = new System.Windows.Forms.ColumnHeader();
			this.chJahrPeriode = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGesperrt = new System.Windows.Forms.ColumnHeader();
			this.chJahresabschluss = new System.Windows.Forms.ColumnHeader();
			this.chDatumAbsch = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbOffene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabUStVa.SuspendLayout();
			this.gbPeriode.SuspendLayout();
			this.tabQuartal.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabJahr.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPeriode.SuspendLayout();
			this.gbBuchungsperioden.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 544);
			this.panel1.TabIndex = 18;
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.tabControl1);
			this.groupBox3.Location = new System.Drawing.Point(0, 88);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(432, 456);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.ControlGuid = new System.Guid("765faa33-fd4e-428a-99da-c1c735af161b");
			this.tabControl1.Controls.Add(this.tabUStVa);
			this.tabControl1.Controls.Add(this.tabQuartal);
			this.tabControl1.Controls.Add(this.tabJahr);
			this.tabControl1.Controls.Add(this.tabPeriode);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(426, 436);
			this.tabControl1.TabIndex = 15;
			// 
			// tabUStVa
			// 
			this.tabUStVa.Controls.Add(this.gbPeriode);
			this.tabUStVa.Location = new System.Drawing.Point(4, 22);
			this.tabUStVa.Name = "tabUStVa";
			this.tabUStVa.Size = new System.Drawing.Size(418, 410);
			this.tabUStVa.TabIndex = 1;
			this.tabUStVa.Text = "Umsatzsteuer - Voranmeldung";
			// 
			// gbPeriode
			// 
			this.gbPeriode.Controls.Add(this.lvUStVAListView);
			this.gbPeriode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbPeriode.Location = new System.Drawing.Point(0, 0);
			this.gbPeriode.Name = "gbPeriode";
			this.gbPeriode.Size = new System.Drawing.Size(418, 410);
			this.gbPeriode.TabIndex = 2;
			this.gbPeriode.TabStop = false;
			// 
			// lvUStVAListView
			// 
			this.lvUStVAListView.AllowColumnReorder = true;
			this.lvUStVAListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvUStVAListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvUStVAListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chUStVAID,
																							   this.chPeriode,
																							   this.chJahr,
																							   this.chZeitraum,
																							   this.chZahllast,
																							   this.chVerrechnung,
																							   this.chWiderruf,
																							   this.chBerichtigt,
																							   this.chDatumAbschl,
																							   this.chDatumGesendet});
			this.lvUStVAListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUStVAListView.FullRowSelect = true;
			this.lvUStVAListView.GridLines = true;
			this.lvUStVAListView.HideSelection = false;
			this.lvUStVAListView.Location = new System.Drawing.Point(3, 19);
			this.lvUStVAListView.Name = "lvUStVAListView";
			this.lvUStVAListView.Protected = false;
			this.lvUStVAListView.Size = new System.Drawing.Size(412, 388);
			this.lvUStVAListView.TabIndex = 0;
			this.lvUStVAListView.UseCompatibleStateImageBehavior = false;
			this.lvUStVAListView.View = System.Windows.Forms.View.Details;
			// 
			// chUStVAID
			// 
			this.chUStVAID.Text = "Nr.";
			this.chUStVAID.Width = 30;
			// 
			// chPeriode
			// 
			this.chPeriode.Text = "Periode";
			this.chPeriode.Width = 55;
			// 
			// chJahr
			// 
			this.chJahr.Text = "Jahr";
			this.chJahr.Width = 55;
			// 
			// chZeitraum
			// 
			this.chZeitraum.Text = "Zeitraum";
			this.chZeitraum.Width = 70;
			// 
			// chZahllast
			// 
			this.chZahllast.Text = "Zahllast";
			this.chZahllast.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chZahllast.Width = 70;
			// 
			// chVerrechnung
			// 
			this.chVerrechnung.Text = "Verrechnung";
			this.chVerrechnung.Width = 85;
			// 
			// chWiderruf
			// 
			this.chWiderruf.Text = "Widerruf";
			this.chWiderruf.Width = 80;
			// 
			// chBerichtigt
			// 
			this.chBerichtigt.Text = "Berichtigt";
			this.chBerichtigt.Width = 70;
			// 
			// chDatumAbschl
			// 
			this.chDatumAbschl.Text = "Erstellt am";
			this.chDatumAbschl.Width = 75;
			// 
			// chDatumGesendet
			// 
			this.chDatumGesendet.Text = "Gesendet am";
			// 
			// tabQuartal
			// 
			this.tabQuartal.Controls.Add(this.groupBox4);
			this.tabQuartal.Location = new System.Drawing.Point(4, 22);
			this.tabQuartal.Name = "tabQuartal";
			this.tabQuartal.Size = new System.Drawing.Size(418, 411);
			this.tabQuartal.TabIndex = 4;
			this.tabQuartal.Text = "Quartal";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.lvQuartalListView);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.Location = new System.Drawing.Point(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(418, 411);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			// 
			// lvQuartalListView
			// 
			this.lvQuartalListView.AllowColumnReorder = true;
			this.lvQuartalListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvQuartalListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvQuartalListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chQuartal,
																								this.chJahrQ,
																								this.chDateBeginnQ,
																								this.chDateEndeQ,
																								this.chJahresabschl,
																								this.chDateAbgeschl,
																								this.chBearbeiter});
			this.lvQuartalListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvQuartalListView.FullRowSelect = true;
			this.lvQuartalListView.GridLines = true;
			this.lvQuartalListView.HideSelection = false;
			this.lvQuartalListView.Location = new System.Drawing.Point(3, 19);
			this.lvQuartalListView.Name = "lvQuartalListView";
			this.lvQuartalListView.Protected = false;
			this.lvQuartalListView.Size = new System.Drawing.Size(412, 390);
			this.lvQuartalListView.TabIndex = 0;
			this.lvQuartalListView.UseCompatibleStateImageBehavior = false;
			this.lvQuartalListView.View = System.Windows.Forms.View.Details;
			// 
			// chQuartal
			// 
			this.chQuartal.Text = "Quartal";
			// 
			// chJahrQ
			// 
			this.chJahrQ.Text = "Jahr";
			// 
			// chDateBeginnQ
			// 
			this.chDateBeginnQ.Text = "Beginn";
			// 
			// chDateEndeQ
			// 
			this.chDateEndeQ.Text = "Ende";
			// 
			// chJahresabschl
			// 
			this.chJahresabschl.Text = "Jahresabschluss";
			// 
			// chDateAbgeschl
			// 
			this.chDateAbgeschl.Text = "abgeschl. am";
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "abgeschl. von";
			// 
			// tabJahr
			// 
			this.tabJahr.Controls.Add(this.groupBox2);
			this.tabJahr.Location = new System.Drawing.Point(4, 22);
			this.tabJahr.Name = "tabJahr";
			this.tabJahr.Size = new System.Drawing.Size(418, 411);
			this.tabJahr.TabIndex = 3;
			this.tabJahr.Text = "Geschäftsjahr";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvGeschäftsjahrListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(418, 411);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			// 
			// lvGeschäftsjahrListView
			// 
			this.lvGeschäftsjahrListView.AllowColumnReorder = true;
			this.lvGeschäftsjahrListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvGeschäftsjahrListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvGeschäftsjahrListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.chNr,
																									  this.chBeginn,
																									  this.chEnde,
																									  this.chJAbschluss,
																									  this.chDatumAbschluss,
																									  this.chBearbID});
			this.lvGeschäftsjahrListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvGeschäftsjahrListView.FullRowSelect = true;
			this.lvGeschäftsjahrListView.GridLines = true;
			this.lvGeschäftsjahrListView.HideSelection = false;
			this.lvGeschäftsjahrListView.Location = new System.Drawing.Point(3, 19);
			this.lvGeschäftsjahrListView.Name = "lvGeschäftsjahrListView";
			this.lvGeschäftsjahrListView.Protected = false;
			this.lvGeschäftsjahrListView.Size = new System.Drawing.Size(412, 389);
			this.lvGeschäftsjahrListView.TabIndex = 0;
			this.lvGeschäftsjahrListView.UseCompatibleStateImageBehavior = false;
			this.lvGeschäftsjahrListView.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			// 
			// chBeginn
			// 
			this.chBeginn.Text = "Beginn";
			// 
			// chEnde
			// 
			this.chEnde.Text = "Ende";
			// 
			// chJAbschluss
			// 
			this.chJAbschluss.Text = "Jahresabschluss";
			// 
			// chDatumAbschluss
			// 
			this.chDatumAbschluss.Text = "abgeschl. am";
			// 
			// chBearbID
			// 
			this.chBearbID.Text = "abgeschl. von";
			// 
			// tabPeriode
			// 
			this.tabPeriode.Controls.Add(this.gbBuchungsperioden);
			this.tabPeriode.Location = new System.Drawing.Point(4, 22);
			this.tabPeriode.Name = "tabPeriode";
			this.tabPeriode.Size = new System.Drawing.Size(418, 411);
			this.tabPeriode.TabIndex = 2;
			this.tabPeriode.Text = "Buchungsperiode";
			// 
			// gbBuchungsperioden
			// 
			this.gbBuchungsperioden.Controls.Add(this.lvPeriodeListView);
			this.gbBuchungsperioden.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBuchungsperioden.Location = new System.Drawing.Point(0, 0);
			this.gbBuchungsperioden.Name = "gbBuchungsperioden";
			this.gbBuchungsperioden.Size = new System.Drawing.Size(418, 411);
			this.gbBuchungsperioden.TabIndex = 1;
			this.gbBuchungsperioden.TabStop = false;
			// 
			// lvPeriodeListView
			// 
			this.lvPeriodeListView.AllowColumnReorder = true;
			this.lvPeriodeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvPeriodeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.chNummer,
																								this.chBezeichnung,
																								this.chMonat,
																								this.chJahrPeriode,
																								this.chStatus,
																								this.chGesperrt,
																								this.chJahresabschluss,
																								this.chDatumAbsch});
			this.lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPeriodeListView.FullRowSelect = true;
			this.lvPeriodeListView.GridLines = true;
			this.lvPeriodeListView.HideSelection = false;
			this.lvPeriodeListView.Location = new System.Drawing.Point(3, 19);
			this.lvPeriodeListView.Name = "lvPeriodeListView";
			this.lvPeriodeListView.Protected = false;
			this.lvPeriodeListView.Size = new System.Drawing.Size(412, 389);
			this.lvPeriodeListView.TabIndex = 1;
			this.lvPeriodeListView.UseCompatibleStateImageBehavior = false;
			this.lvPeriodeListView.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 30;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 84;
			// 
			// chMonat
			// 
			this.chMonat.Text = "Monat";
			this.chMonat.Width = 45;
			// 
			// chJahrPeriode
			// 
			this.chJahrPeriode.Text = "Jahr";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chGesperrt
			// 
			this.chGesperrt.Text = "Gesperrt";
			// 
			// chJahresabschluss
			// 
			this.chJahresabschluss.Text = "Jahresabschuss";
			// 
			// chDatumAbsch
			// 
			this.chDatumAbsch.Text = "Abgeschl. am";
			this.chDatumAbsch.Width = 70;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbOffene);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// cbOffene
			// 
			this.cbOffene.Location = new System.Drawing.Point(104, 56);
			this.cbOffene.Name = "cbOffene";
			this.cbOffene.Size = new System.Drawing.Size(280, 24);
			this.cbOffene.TabIndex = 18;
			this.cbOffene.Text = "offene Buchungsperioden";
			this.cbOffene.CheckedChanged += new System.EventHandler(this.cbOffene_CheckedChanged);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(104, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(168, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
			// 
			// UStVASuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "UStVASuchPanel";
			this.Size = new System.Drawing.Size(432, 544);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabUStVa.ResumeLayout(false);
			this.gbPeriode.ResumeLayout(false);
			this.tabQuartal.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tabJahr.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPeriode.ResumeLayout(false);
			this.gbBuchungsperioden.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
