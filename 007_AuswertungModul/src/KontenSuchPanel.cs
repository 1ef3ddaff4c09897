/*
 * Provides an account search panel with three tabs for general ledger accounts, customers and
 * suppliers, each showing a virtual list view filled from an SQL query. Changing the tab runs the
 * tab handler, which resets the from and to account pickers to the first and last account of that
 * tab's kind; a change in either picker then starts the search matching the kind both pickers
 * share. Each search combines the inclusive account range and a text condition for the chosen
 * field into one query, passes it to that tab's list view and shows the row count. The list views
 * then call the QueryItem handlers to fill each row. Searches return early without a connection or
 * while isLoading is set, and the tab handler does nothing without a user.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using FiBuModul;
using WindowsControlLibrary.SpecialControls;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;

namespace AuswertungModul
{
	public class KontenSuchPanel : SuchPanel
	{
		/// <summary>
		/// These strings serve both as the combo box entries and as the switch labels in the search
		/// methods, so renaming one changes both the display and the matching.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string KontoNr = "Kontonummer";
		private const string Bezeichnung = "Bezeichnung";

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		public System.Windows.Forms.TabPage tpKonten;
		public System.Windows.Forms.TabPage tpKunden;
		public System.Windows.Forms.TabPage tpLieferanten;
		private WindowsControlLibrary.FocusableGroupBox gbKonten;
		private WindowsControlLibrary.FocusableGroupBox gbKunden;
		private WindowsControlLibrary.FocusableGroupBox gbLieferanten;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvLieferantenkontoListView;
		private System.Windows.Forms.ColumnHeader chKundeKontoNr;
		private System.Windows.Forms.ColumnHeader chKundeName;
		private System.Windows.Forms.ColumnHeader chKundeOrt;
		private System.Windows.Forms.ColumnHeader chKundePLZ;
		private System.Windows.Forms.ColumnHeader chUmsatzSollKunde;
		private System.Windows.Forms.ColumnHeader chUmsatzHabenKunde;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenkontoListView;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chSollJ;
		private System.Windows.Forms.ColumnHeader chHabenJ;
		private System.Windows.Forms.ColumnHeader chOrtK;
		private System.Windows.Forms.ColumnHeader chPLZK;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvSachKontoListView;
		private System.Windows.Forms.ColumnHeader chKontoNr;
		private System.Windows.Forms.ColumnHeader chKontoBez;
		private System.Windows.Forms.ColumnHeader chUmsatzSoll;
		private System.Windows.Forms.ColumnHeader chUmsatzHaben;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private FiBuModul.KontoPicker ucKontoVon;
		private FiBuModul.KontoPicker ucKontoBis;

		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucZeitraumVon;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucZeitraumBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbDatensätze;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuche;
		private int displayMax = 5000;
		
		public KontenSuchPanel()
		{
			InitializeComponent();
			
			// The combo box is a DropDownList, so its Text can only be one of these three entries,
			// and each one has a case in every search switch.
			cobSuche.Items.Add(AlleFelder);
			cobSuche.Items.Add(KontoNr);
			cobSuche.Items.Add(Bezeichnung);
			cobSuche.Text = AlleFelder;

            // The type order must follow the designer column order: number, description, Soll,
            // Haben, and for partners also Ort and PLZ.
            this.SachKontoListView.SetColumnTypes(new ZephirColumnTypes[] { 
                                                                                ZephirColumnTypes.NumericColumnType,
                                                                                ZephirColumnTypes.StringColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType
                                                                            });

            this.KundenKontoListView.SetColumnTypes(new ZephirColumnTypes[] { 
                                                                                ZephirColumnTypes.NumericColumnType,
                                                                                ZephirColumnTypes.StringColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType,
                                                                                ZephirColumnTypes.StringColumnType,
                                                                                ZephirColumnTypes.StringColumnType
                                                                            });

            this.LieferantenKontoListView.SetColumnTypes(new ZephirColumnTypes[] { 
                                                                                ZephirColumnTypes.NumericColumnType,
                                                                                ZephirColumnTypes.StringColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType,
                                                                                ZephirColumnTypes.CurrencyColumnType,
                                                                                ZephirColumnTypes.StringColumnType,
                                                                                ZephirColumnTypes.StringColumnType
                                                                            });
            // The tab handler returns at once while user is null, and the User setter shown here
            // does not call it, so SucheBeginnen has to run again once a user is set.
            tabControl1.SelectedTab = tpKonten;
            SucheBeginnen();			
		}

		#region Properties
		public BuchPeriodePicker PeriodeVon 
		{
			get { return ucZeitraumVon; }
		}

		public BuchPeriodePicker PeriodeBis 
		{
			get { return ucZeitraumBis; }
		}

		public IKontoInterface KontoVon 
		{
			get { return ucKontoVon.Konto; }
			set { ucKontoVon.Konto = value; }
		}

		public IKontoInterface KontoBis 
		{
			get { return ucKontoBis.Konto; }
			set { ucKontoBis.Konto = value; }
		}

		public TabPage ActiveTabPage 
		{
			// Any tab other than Konten or Kunden, including no selection, is reported as the
			// Lieferanten page.
			get { return (tabControl1.SelectedTab == tpKonten) ? tpKonten : ((tabControl1.SelectedTab == tpKunden) ? tpKunden : tpLieferanten); }
		}

		public int DisplayMax 
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public DB_Connection DataBase 
		{
			// This setter is write-only; the User setter overwrites dbConn whenever it receives a
			// non-null user.
			set { dbConn = value; }
		}

		public ZephirVirtualListView SachKontoListView
		{
			get { return lvSachKontoListView; }
		}

		public ZephirVirtualListView KundenKontoListView 
		{			
			get { return lvKundenkontoListView; }
		}

		public ZephirVirtualListView LieferantenKontoListView 
		{			
			get { return lvLieferantenkontoListView; }
		}

		#region ListViewQueryItem 
		/// <summary>
		/// Serves both partner lists. It reads Index from the Lieferanten column headers, which
		/// works for the Kunden list only because both lists keep the same order: Nr 0, Name 1,
		/// Soll 2, Haben 3, Ort 4, PLZ 5.
		/// </summary>
		private void lvKonten_QueryItem(ListViewItem lvi, DataRecordEx rd) 
		{			
			lvi.SubItems[chKundeKontoNr.Index].Text	= rd.GetString("Nummer");
			// The name column shows aFirm1 and aFirm2 passed through the pattern "{0} {1}".
			lvi.SubItems[chKundeName.Index].Text	= Sprachtools.Translate("{0} {1}", rd.GetString("aFirm1"), rd.GetString("aFirm2"));
			// The "n2" format uses the current culture with group separators and two decimals;
			// 1234.5 becomes "1,234.50" under en-US.
			lvi.SubItems[chUmsatzHabenKunde.Index].Text = rd.GetDecimal("fpUmsatzHabenJahr").ToString("n2"); 
			lvi.SubItems[chUmsatzSollKunde.Index].Text = rd.GetDecimal("fpUmsatzSollJahr").ToString("n2"); 
			lvi.SubItems[chKundeOrt.Index].Text		= rd.GetString("aOrt");
			lvi.SubItems[chKundePLZ.Index].Text		= rd.GetString("aPLZ");
		}

		private void lvSachKonten_QueryItem(ListViewItem lvi, DataRecordEx rd) 
		{			
			lvi.SubItems[chKontoNr.Index].Text		= rd.GetString("Nummer");
			lvi.SubItems[chKontoBez.Index].Text		= rd.GetString("aBezeichnung");
			lvi.SubItems[chUmsatzHaben.Index].Text	= rd.GetDecimal("fpUmsatzHabenJahr").ToString("n2"); 
			lvi.SubItems[chUmsatzSoll.Index].Text	= rd.GetDecimal("fpUmsatzSollJahr").ToString("n2"); 
		}
		#endregion
		#endregion
		public override void SuchfeldFokussieren()
		{
			ActiveControl = tbSuchText;
		}

		/// <summary>
		/// Moves focus one step around a fixed cycle on each call: search box group, Sachkonto
		/// list, Kunden list, Lieferanten list, then back to the search field. The checks use
		/// ContainsFocus on the containers, so focus anywhere inside a tab counts.
		/// </summary>
		public override void Listenwechsel()
		{
			if (gbSuche.ContainsFocus)
			{				
				EnsureListViewSelected(lvSachKontoListView);
			}
			else if (tpKonten.ContainsFocus)
			{
				EnsureListViewSelected(KundenKontoListView);
			}
			else if (tpKunden.ContainsFocus)
			{
				EnsureListViewSelected(lvLieferantenkontoListView);
			}
			else if (tpLieferanten.ContainsFocus)
			{
				SuchfeldFokussieren();
			}
		}
		/// <summary>
		/// When neither the Sachkonto nor the Kunden list has focus, the Lieferanten list is
		/// returned, even if it has no focus either.
		/// </summary>
		public override ZephirListView ActiveListView 
		{
			get 
			{ 
				if (lvSachKontoListView.Focused) 
				{
					return lvSachKontoListView; 
				}
				else if (lvKundenkontoListView.Focused) 
				{
					return lvKundenkontoListView;
				}
				else 
				{
					return lvLieferantenkontoListView;
				}
			}
		}

		/// <summary>
		/// The user goes to all four pickers before the null check, so null clears them too. The
		/// connection and the picker account kinds are updated only for a non-null user, so a null
		/// user leaves the previous dbConn in place.
		/// </summary>
		public override Benutzerverwaltung.User	User
		{
			set 
			{ 
				user = value;

				ucKontoVon.user		= user;
				ucKontoBis.user		= user;
				ucZeitraumBis.User	= user;			
				ucZeitraumVon.User	= user;

				if (value != null) 
				{
					dbConn = user.Datenbankverbindung;
					ucKontoVon.SetKontoArt();
					ucKontoBis.SetKontoArt();
				}
			}
		}

		public override void SucheBeginnen()
		{
			// Passes null sender and args, which the tab handler never reads.
			tabControl1_SelectedIndexChanged(null, null);
		}

		#region SucheBeginnen
		/// <summary>
		/// The chart-of-accounts filter comes from the FiBu parameters, and account number 0 is
		/// excluded. Every fragment ends in " and ", so the text condition from SucheToolkit closes
		/// the WHERE clause.
		/// </summary>
		private void SucheBeginnen_SachKonto(string search, string searchLocation) 
		{
			if (dbConn == null || isLoading) return;
			
			string query	= "select Nummer, aBezeichnung, fpUmsatzSollJahr, fpUmsatzHabenJahr, SachkontoID" +
				" from Sachkonto s where s.SKRNummer = " + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID + " and Nummer <> 0 and "; 
  
			// The range applies only when both pickers hold an account. BETWEEN is inclusive, so
			// from 1000 to 1999 yields "s.Nummer between 1000 and 1999 and ", which keeps 1000 and
			// 1999 as well.
			if (KontoVon != null && KontoBis != null)
			{
				query += " s.Nummer between " + KontoVon.KontoNr + " and " + KontoBis.KontoNr + " and ";
				
			}

			// The chosen field decides which columns the search text is matched against. All
			// Fields uses both number and description.
			switch (searchLocation)
			{
				case AlleFelder:
					query += SucheToolkit.GetSuchString(new string[2]{"s.Nummer", "s.aBezeichnung"},search);
					break;
				case KontoNr:
					query += SucheToolkit.GetSuchString(new string[1]{"s.Nummer"},search);
					break;			
				case Bezeichnung:
					query += SucheToolkit.GetSuchString(new string[1]{"s.aBezeichnung"},search);
					break;			
			}	
			// The status label uses ItemCount as the list view reports it right after Init.
			SachKontoListView.Init(dbConn, query, "Nummer", 500);
			DisplayResultStatus(lbDatensätze, lvSachKontoListView.ItemCount);
		}
		/// <summary>
		/// Differs from the supplier search only in the eTyp value and the target list view. Both
		/// read from the same kunden table.
		/// </summary>
		private void SucheBeginnen_Kunden(string search, string searchLocation, GeschäftspartnerTyp typ)
		{			
			if (dbConn == null || isLoading) return;			
			
			// The left joins keep partners without a personal account or address row; their
			// revenue or address columns then come back null.
			string query	= "select Nummer, aFirm1, aFirm2, aOrt, aPLZ, fpUmsatzSollJahr, fpUmsatzHabenJahr, KundenID " +
				" from  kunden k " +
				" left join  PersonenKonto kk on k.KontoID=kk.PersonenKontoID " +
				" left join Anschrift a on k.anschriftID=a.AnschriftID " +
				" where eTyp = " + GeschäftspartnerTyp.Kunde.ID + " and ";

			if (KontoVon != null && KontoBis != null)
			{
				query += " k.Nummer between " + KontoVon.KontoNr + " and " + KontoBis.KontoNr + " and ";
			}			

			switch (searchLocation)
			{
				case AlleFelder:
					query += SucheToolkit.GetSuchString(new string[3]{"k.Nummer", "k.aFirm1", "k.aFirm2"},search);
					break;
				case KontoNr:
					query += SucheToolkit.GetSuchString(new string[1]{"k.Nummer"},search);
					break;			
				case Bezeichnung:
					query += SucheToolkit.GetSuchString(new string[2]{"k.aFirm1", "k.aFirm2"},search);
					break;			
			}	
			lvKundenkontoListView.Init(dbConn, query, "Nummer", 500);
			DisplayResultStatus(lbDatensätze, lvKundenkontoListView.ItemCount);
		}

		/// <summary>
		/// Same query as the customer search, filtered on the supplier partner type and shown in
		/// the Lieferanten list.
		/// </summary>
		private void SucheBeginnen_Lieferant(string search, string searchLocation, GeschäftspartnerTyp typ)
		{			
			if (dbConn == null || isLoading) return;			

			string query	= "select Nummer, aFirm1, aFirm2, aOrt, aPLZ, fpUmsatzSollJahr, fpUmsatzHabenJahr, KundenID " +
				" from  kunden k " +
				" left join  PersonenKonto kk on k.KontoID=kk.PersonenKontoID " +
				" left join Anschrift a on k.anschriftID=a.AnschriftID " +
				" where eTyp = " + GeschäftspartnerTyp.Lieferant.ID + " and ";

			if (KontoVon != null && KontoBis != null)
			{
				query += " k.Nummer between " + KontoVon.KontoNr + " and " + KontoBis.KontoNr + " and ";
			}			

			switch (searchLocation)
			{
				case AlleFelder:
					query += SucheToolkit.GetSuchString(new string[3]{"k.Nummer", "k.aFirm1", "k.aFirm2"},search);
					break;
				case KontoNr:
					query += SucheToolkit.GetSuchString(new string[1]{"k.Nummer"},search);
					break;			
				case Bezeichnung:
					query += SucheToolkit.GetSuchString(new string[2]{"k.aFirm1", "k.aFirm2"},search);
					break;			
			}	
			lvLieferantenkontoListView.Init(dbConn, query, "Nummer", 500);
			DisplayResultStatus(lbDatensätze, lvLieferantenkontoListView.ItemCount);
		}

		#endregion
		#region Events
		
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
            OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Ignores its arguments and branches only on the selected tab. It resets both pickers to
		/// the full range for that tab's kind and shows the count already held by that tab's list.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (user == null) return;

			if (tabControl1.SelectedTab == tpKunden) 
			{					
				// isLoading covers only the from assignment, so any search reached through it
				// returns early. The to assignment stays outside the flag, so a search started
				// from it sees both pickers already set to the new kind.
				isLoading = true;
				ucKontoVon.Konto = PersonKonto.ErstesKonto(KontoArt.Kunde);
				isLoading = false;
				ucKontoBis.Konto = PersonKonto.LetztesKonto(KontoArt.Kunde);	
				DisplayResultStatus(lbDatensätze, lvKundenkontoListView.ItemCount);
			}
			else if (tabControl1.SelectedTab == tpLieferanten) 
			{					
				isLoading = true;
				ucKontoVon.Konto = PersonKonto.ErstesKonto(KontoArt.Lieferant);
				isLoading = false;
				ucKontoBis.Konto = PersonKonto.LetztesKonto(KontoArt.Lieferant);	
				DisplayResultStatus(lbDatensätze, lvLieferantenkontoListView.ItemCount);
			} 
			else if (tabControl1.SelectedTab == tpKonten) 
			{
				isLoading = true;
				ucKontoVon.Konto = SachKonto.ErstesKonto();
				isLoading = false;
				ucKontoBis.Konto = SachKonto.LetztesKonto();
				DisplayResultStatus(lbDatensätze, lvSachKontoListView.ItemCount);
			}
		}

		/// <summary>
		/// Starts a search only when both pickers hold the same account kind. While a tab switch
		/// has updated only one picker, the kinds differ and nothing runs. The search text and
		/// field are read live from the controls.
		/// </summary>
		private void KontoVonAusgewählt(object sender, EventArgs e)
		{
			if (KontoVon == null || KontoBis == null || isLoading) return;

			if (KontoVon.KontoArt == KontoArt.Kunde && KontoBis.KontoArt == KontoArt.Kunde)
			{
				this.SucheBeginnen_Kunden(tbSuchText.Text, cobSuche.Text, GeschäftspartnerTyp.Kunde);
			}
			else if (KontoVon.KontoArt == KontoArt.Lieferant && KontoBis.KontoArt == KontoArt.Lieferant)
			{
				this.SucheBeginnen_Lieferant(tbSuchText.Text, cobSuche.Text, GeschäftspartnerTyp.Lieferant);
			}
			else if (KontoVon.KontoArt == KontoArt.Sachkonto && KontoBis.KontoArt == KontoArt.Sachkonto)
			{
				this.SucheBeginnen_SachKonto(tbSuchText.Text, cobSuche.Text);
			}
		}

		/// <summary>
		/// Same dispatch as KontoVonAusgewählt, so a change in either picker reruns the search for
		/// the current range.
		/// </summary>
		private void KontoBisAusgewählt(object sender, EventArgs e)
		{
			if (KontoVon == null || KontoBis == null || isLoading) return;

			if (KontoVon.KontoArt == KontoArt.Kunde && KontoBis.KontoArt == KontoArt.Kunde)
			{
				this.SucheBeginnen_Kunden(tbSuchText.Text, cobSuche.Text, GeschäftspartnerTyp.Kunde);
			}
			else if (KontoVon.KontoArt == KontoArt.Lieferant && KontoBis.KontoArt == KontoArt.Lieferant)
			{
				this.SucheBeginnen_Lieferant(tbSuchText.Text, cobSuche.Text, GeschäftspartnerTyp.Lieferant);
			}
			else if (KontoVon.KontoArt == KontoArt.Sachkonto && KontoBis.KontoArt == KontoArt.Sachkonto)
			{
				this.SucheBeginnen_SachKonto(tbSuchText.Text, cobSuche.Text);
			}
		}
		#endregion


		/// <summary>
		/// Releases the designer component container only when called with disposing true, then
		/// defers to the base class.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Builds and lays out the controls. It attaches lvSachKonten_QueryItem to the Sachkonto
		/// list, lvKonten_QueryItem to both partner lists and the AuswahlGeändert handlers to the
		/// two account pickers. The combo box and the text box share tbSuchText_TextChanged, so a
		/// change to either one is reported as user input.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpKonten = new System.Windows.Forms.TabPage();
            this.gbKonten = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSachKontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKontoBez = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.tpKunden = new System.Windows.Forms.TabPage();
            this.gbKunden = new WindowsControlLibrary.FocusableGroupBox();
            this.lvKundenkontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSollJ = new System.Windows.Forms.ColumnHeader();
            this.chHabenJ = new System.Windows.Forms.ColumnHeader();
            this.chOrtK = new System.Windows.Forms.ColumnHeader();
            this.chPLZK = new System.Windows.Forms.ColumnHeader();
            this.tpLieferanten = new System.Windows.Forms.TabPage();
            this.gbLieferanten = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLieferantenkontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKundeKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKundeName = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSollKunde = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHabenKunde = new System.Windows.Forms.ColumnHeader();
            this.chKundeOrt = new System.Windows.Forms.ColumnHeader();
            this.chKundePLZ = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZeitraumBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.ucZeitraumVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.ucKontoBis = new FiBuModul.KontoPicker();
            this.ucKontoVon = new FiBuModul.KontoPicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpKonten.SuspendLayout();
            this.gbKonten.SuspendLayout();
            this.tpKunden.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.tpLieferanten.SuspendLayout();
            this.gbLieferanten.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 504);
            this.panel1.TabIndex = 18;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("f7b7d507-1ccf-424d-951f-4fdb67a8fa5f");
            this.tabControl1.Controls.Add(this.tpKonten);
            this.tabControl1.Controls.Add(this.tpKunden);
            this.tabControl1.Controls.Add(this.tpLieferanten);
            this.tabControl1.Location = new System.Drawing.Point(2, 126);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(684, 378);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpKonten
            // 
            this.tpKonten.Controls.Add(this.gbKonten);
            this.tpKonten.Location = new System.Drawing.Point(4, 24);
            this.tpKonten.Name = "tpKonten";
            this.tpKonten.Size = new System.Drawing.Size(676, 350);
            this.tpKonten.TabIndex = 0;
            this.tpKonten.Text = "Sachkonten";
            // 
            // gbKonten
            // 
            this.gbKonten.Controls.Add(this.lvSachKontoListView);
            this.gbKonten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKonten.ForeColor = System.Drawing.Color.Black;
            this.gbKonten.Location = new System.Drawing.Point(0, 0);
            this.gbKonten.Name = "gbKonten";
            this.gbKonten.Size = new System.Drawing.Size(676, 350);
            this.gbKonten.TabIndex = 0;
            this.gbKonten.TabStop = false;
            this.gbKonten.Text = " Sachkonten";
            // 
            // lvSachKontoListView
            // 
            this.lvSachKontoListView.AllowColumnReorder = true;
            this.lvSachKontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvSachKontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.chKontoNr,
																								  this.chKontoBez,
																								  this.chUmsatzSoll,
																								  this.chUmsatzHaben});
            this.lvSachKontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSachKontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSachKontoListView.FullRowSelect = true;
            this.lvSachKontoListView.GridLines = true;
            this.lvSachKontoListView.HideSelection = false;
            this.lvSachKontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvSachKontoListView.Name = "lvSachKontoListView";
            this.lvSachKontoListView.Protected = false;
            this.lvSachKontoListView.SekundärSortierung = null;
            this.lvSachKontoListView.Size = new System.Drawing.Size(670, 330);
            this.lvSachKontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSachKontoListView.TabIndex = 15;
            this.lvSachKontoListView.UseCompatibleStateImageBehavior = false;
            this.lvSachKontoListView.View = System.Windows.Forms.View.Details;
            this.lvSachKontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvSachKonten_QueryItem);
            // 
            // chKontoNr
            // 
            this.chKontoNr.Text = "Nr.";
            this.chKontoNr.Width = 40;
            // 
            // chKontoBez
            // 
            this.chKontoBez.Text = "Bezeichnung";
            this.chKontoBez.Width = 190;
            // 
            // chUmsatzSoll
            // 
            this.chUmsatzSoll.Text = "Soll/Jahr";
            this.chUmsatzSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chUmsatzHaben
            // 
            this.chUmsatzHaben.Text = "Haben/Jahr";
            this.chUmsatzHaben.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tpKunden
            // 
            this.tpKunden.Controls.Add(this.gbKunden);
            this.tpKunden.Location = new System.Drawing.Point(4, 24);
            this.tpKunden.Name = "tpKunden";
            this.tpKunden.Size = new System.Drawing.Size(676, 350);
            this.tpKunden.TabIndex = 1;
            this.tpKunden.Text = "Kunden";
            // 
            // gbKunden
            // 
            this.gbKunden.Controls.Add(this.lvKundenkontoListView);
            this.gbKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKunden.ForeColor = System.Drawing.Color.Black;
            this.gbKunden.Location = new System.Drawing.Point(0, 0);
            this.gbKunden.Name = "gbKunden";
            this.gbKunden.Size = new System.Drawing.Size(676, 350);
            this.gbKunden.TabIndex = 1;
            this.gbKunden.TabStop = false;
            this.gbKunden.Text = " Kunden";
            // 
            // lvKundenkontoListView
            // 
            this.lvKundenkontoListView.AllowColumnReorder = true;
            this.lvKundenkontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvKundenkontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.chNummer,
																									 this.chName,
																									 this.chSollJ,
																									 this.chHabenJ,
																									 this.chOrtK,
																									 this.chPLZK});
            this.lvKundenkontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKundenkontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKundenkontoListView.FullRowSelect = true;
            this.lvKundenkontoListView.GridLines = true;
            this.lvKundenkontoListView.HideSelection = false;
            this.lvKundenkontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvKundenkontoListView.Name = "lvKundenkontoListView";
            this.lvKundenkontoListView.Protected = false;
            this.lvKundenkontoListView.SekundärSortierung = null;
            this.lvKundenkontoListView.Size = new System.Drawing.Size(670, 330);
            this.lvKundenkontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvKundenkontoListView.TabIndex = 2;
            this.lvKundenkontoListView.UseCompatibleStateImageBehavior = false;
            this.lvKundenkontoListView.View = System.Windows.Forms.View.Details;
            this.lvKundenkontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKonten_QueryItem);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 50;
            // 
            // chName
            // 
            this.chName.Text = "Name, Vorname (Firma)";
            this.chName.Width = 230;
            // 
            // chSollJ
            // 
            this.chSollJ.Text = "Soll/Jahr";
            this.chSollJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSollJ.Width = 75;
            // 
            // chHabenJ
            // 
            this.chHabenJ.Text = "Haben/Jahr";
            this.chHabenJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chHabenJ.Width = 75;
            // 
            // chOrtK
            // 
            this.chOrtK.Text = "Ort";
            this.chOrtK.Width = 100;
            // 
            // chPLZK
            // 
            this.chPLZK.Text = "PLZ";
            this.chPLZK.Width = 80;
            // 
            // tpLieferanten
            // 
            this.tpLieferanten.Controls.Add(this.gbLieferanten);
            this.tpLieferanten.Location = new System.Drawing.Point(4, 24);
            this.tpLieferanten.Name = "tpLieferanten";
            this.tpLieferanten.Size = new System.Drawing.Size(676, 350);
            this.tpLieferanten.TabIndex = 2;
            this.tpLieferanten.Text = "Lieferanten";
            // 
            // gbLieferanten
            // 
            this.gbLieferanten.Controls.Add(this.lvLieferantenkontoListView);
            this.gbLieferanten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLieferanten.ForeColor = System.Drawing.Color.Black;
            this.gbLieferanten.Location = new System.Drawing.Point(0, 0);
            this.gbLieferanten.Name = "gbLieferanten";
            this.gbLieferanten.Size = new System.Drawing.Size(676, 350);
            this.gbLieferanten.TabIndex = 1;
            this.gbLieferanten.TabStop = false;
            this.gbLieferanten.Text = " Lieferanten";
            // 
            // lvLieferantenkontoListView
            // 
            this.lvLieferantenkontoListView.AllowColumnReorder = true;
            this.lvLieferantenkontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvLieferantenkontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																										  this.chKundeKontoNr,
																										  this.chKundeName,
																										  this.chUmsatzSollKunde,
																										  this.chUmsatzHabenKunde,
																										  this.chKundeOrt,
																										  this.chKundePLZ});
            this.lvLieferantenkontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferantenkontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferantenkontoListView.FullRowSelect = true;
            this.lvLieferantenkontoListView.GridLines = true;
            this.lvLieferantenkontoListView.HideSelection = false;
            this.lvLieferantenkontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvLieferantenkontoListView.Name = "lvLieferantenkontoListView";
            this.lvLieferantenkontoListView.Protected = false;
            this.lvLieferantenkontoListView.SekundärSortierung = null;
            this.lvLieferantenkontoListView.Size = new System.Drawing.Size(670, 330);
            this.lvLieferantenkontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLieferantenkontoListView.TabIndex = 1;
            this.lvLieferantenkontoListView.UseCompatibleStateImageBehavior = false;
            this.lvLieferantenkontoListView.View = System.Windows.Forms.View.Details;
            this.lvLieferantenkontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKonten_QueryItem);
            // 
            // chKundeKontoNr
            // 
            this.chKundeKontoNr.Text = "Nr.";
            this.chKundeKontoNr.Width = 50;
            // 
            // chKundeName
            // 
            this.chKundeName.Text = "Name, Vorname (Firma)";
            this.chKundeName.Width = 230;
            // 
            // chUmsatzSollKunde
            // 
            this.chUmsatzSollKunde.Text = "Soll/Jahr";
            this.chUmsatzSollKunde.Width = 75;
            // 
            // chUmsatzHabenKunde
            // 
            this.chUmsatzHabenKunde.Text = "Haben/Jahr";
            this.chUmsatzHabenKunde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHabenKunde.Width = 75;
            // 
            // chKundeOrt
            // 
            this.chKundeOrt.Text = "Ort";
            this.chKundeOrt.Width = 100;
            // 
            // chKundePLZ
            // 
            this.chKundePLZ.Text = "PLZ";
            this.chKundePLZ.Width = 80;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDatensätze);
            this.gbSuche.Controls.Add(this.label7);
            this.gbSuche.Controls.Add(this.label6);
            this.gbSuche.Controls.Add(this.ucZeitraumBis);
            this.gbSuche.Controls.Add(this.ucZeitraumVon);
            this.gbSuche.Controls.Add(this.ucKontoBis);
            this.gbSuche.Controls.Add(this.ucKontoVon);
            this.gbSuche.Controls.Add(this.label5);
            this.gbSuche.Controls.Add(this.label4);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.cobSuche);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(688, 122);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = " Suche";
            // 
            // lbDatensätze
            // 
            this.lbDatensätze.Location = new System.Drawing.Point(8, 96);
            this.lbDatensätze.Name = "lbDatensätze";
            this.lbDatensätze.Size = new System.Drawing.Size(264, 21);
            this.lbDatensätze.TabIndex = 39;
            this.lbDatensätze.Text = "Datensätze: 0";
            this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(96, 72);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 21);
            this.label7.TabIndex = 38;
            this.label7.Text = "von";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(96, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(28, 21);
            this.label6.TabIndex = 37;
            this.label6.Text = "von";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitraumBis
            // 
			this.ucZeitraumBis.BuchPeriode = null;
			this.ucZeitraumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitraumBis.Location = new System.Drawing.Point(304, 72);
            this.ucZeitraumBis.Name = "ucZeitraumBis";
			this.ucZeitraumBis.PeriodeID = 0;
			this.ucZeitraumBis.Protected = false;
			this.ucZeitraumBis.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumBis.TabIndex = 36;
            // 
            // ucZeitraumVon
            // 
			this.ucZeitraumVon.BuchPeriode = null;
			this.ucZeitraumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucZeitraumVon.Location = new System.Drawing.Point(152, 72);
            this.ucZeitraumVon.Name = "ucZeitraumVon";
			this.ucZeitraumVon.PeriodeID = 0;
			this.ucZeitraumVon.Protected = false;
			this.ucZeitraumVon.Size = new System.Drawing.Size(81, 21);
            this.ucZeitraumVon.TabIndex = 35;
            // 
            // ucKontoBis
            // 
            this.ucKontoBis.BezeichnungVisible = false;
            this.ucKontoBis.Konto = null;
            this.ucKontoBis.Location = new System.Drawing.Point(304, 44);
            this.ucKontoBis.Name = "ucKontoBis";
            this.ucKontoBis.ShowComboBox = true;
            this.ucKontoBis.Sichtbar = true;
            this.ucKontoBis.Size = new System.Drawing.Size(119, 23);
            this.ucKontoBis.TabIndex = 34;
            this.ucKontoBis.user = null;
            this.ucKontoBis.AuswahlGeändert += new System.EventHandler(this.KontoBisAusgewählt);
            // 
            // ucKontoVon
            // 
            this.ucKontoVon.BezeichnungVisible = false;
            this.ucKontoVon.Konto = null;
            this.ucKontoVon.Location = new System.Drawing.Point(152, 44);
            this.ucKontoVon.Name = "ucKontoVon";
            this.ucKontoVon.ShowComboBox = true;
            this.ucKontoVon.Sichtbar = true;
            this.ucKontoVon.Size = new System.Drawing.Size(119, 23);
            this.ucKontoVon.TabIndex = 33;
            this.ucKontoVon.user = null;
            this.ucKontoVon.AuswahlGeändert += new System.EventHandler(this.KontoVonAusgewählt);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 21);
            this.label5.TabIndex = 32;
            this.label5.Text = "Konten";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(280, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 21);
            this.label4.TabIndex = 30;
            this.label4.Text = "bis";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(280, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 21);
            this.label3.TabIndex = 27;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 21);
            this.label2.TabIndex = 25;
            this.label2.Text = "Zeitraum";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuche
            // 
            this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuche.Location = new System.Drawing.Point(304, 16);
            this.cobSuche.Name = "cobSuche";
            this.cobSuche.Size = new System.Drawing.Size(120, 23);
            this.cobSuche.TabIndex = 18;
            this.cobSuche.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(94, 16);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KontenSuchPanel
			this.Controls.Add(this.panel1);
            this.Name = "KontenSuchPanel";
            this.Size = new System.Drawing.Size(688, 504);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpKonten.ResumeLayout(false);
            this.gbKonten.ResumeLayout(false);
            this.tpKunden.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.tpLieferanten.ResumeLayout(false);
            this.gbLieferanten.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
