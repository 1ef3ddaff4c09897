/*
 * Searches stored contacts and shows them in a virtual list view. The user enters search terms and
 * picks a field to search in, and can narrow the result by contact type, date range and handler.
 * The four-argument Abfrage builds the SQL from these inputs, keeps the from/where part in the
 * public query field, and hands the select plus that part to the list view. The list view then
 * calls lvMarketingModell_QueryItem for each row it shows, and this handler may also rewrite a
 * contact's participant in the database. Text, search-field and contact-type changes raise
 * OnBenutzereingabe, while date and handler changes start the search directly.
 */
namespace MarketingModul
{
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Drawing;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary;
using FiBuModul.Base;
	using GeschäftspartnerModul;
	using WaWi.Geschäftspartner.MarketingModul;

	public class KontaktSuchPanel : SuchPanel
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// These texts are matched against cobSuchArt.Text in the switch of Abfrage, and an empty
		/// Art is treated as AlleFelder.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Kunde = "Geschäftspartner";
		private const string Datum = "Datum";
		private const string Ansprechpartner = "Ansprechpartner";
		private const string Betreff = "Betreff";

		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelTyp;
		private System.Windows.Forms.Button buErweitern;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel tbSuchergebnis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker DateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker DateBis;
		private WindowsControlLibrary.FocusableGroupBox gbMarketingModell;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvMarketingModell;
		private System.Windows.Forms.ColumnHeader chArt;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chTeilnehmernNr;
		private System.Windows.Forms.ColumnHeader chTeilnehmer;
		private System.Windows.Forms.ColumnHeader chAnsprechpartner;
		private System.Windows.Forms.ColumnHeader chBearbeiter;
		private System.Windows.Forms.ColumnHeader chBeleg;
		private System.Windows.Forms.ColumnHeader chBetreff;
		private System.Windows.Forms.ColumnHeader chUhrzeit;
		private Benutzerverwaltung.UserPicker ucBearbeiter;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobArt;
		/// <summary>
		/// Holds only the from/join/where part of the last query, without the select list; each
		/// Abfrage call rebuilds it.
		/// </summary>
		public string query;
		internal SuchArt SuchArt;
		public string[] Kontaktarten;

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cobArt = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
			this.DateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.DateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSuchergebnis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbMarketingModell = new WindowsControlLibrary.FocusableGroupBox();
			this.lvMarketingModell = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
			this.chArt = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chTeilnehmernNr = new System.Windows.Forms.ColumnHeader();
			this.chTeilnehmer = new System.Windows.Forms.ColumnHeader();
			this.chAnsprechpartner = new System.Windows.Forms.ColumnHeader();
			this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
			this.chBeleg = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chUhrzeit = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbMarketingModell.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cobArt);
			this.gbSuche.Controls.Add(this.ucBearbeiter);
			this.gbSuche.Controls.Add(this.DateBis);
			this.gbSuche.Controls.Add(this.DateVon);
			this.gbSuche.Controls.Add(this.label4);
			this.gbSuche.Controls.Add(this.tbSuchergebnis);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.labelTyp);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(1016, 96);
			this.gbSuche.TabIndex = 9;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cobArt
			// 
			this.cobArt.IsReadOnly = false;
			this.cobArt.Location = new System.Drawing.Point(464, 34);
			this.cobArt.Name = "cobArt";
			this.cobArt.Size = new System.Drawing.Size(176, 23);
			this.cobArt.Sorted = true;
			this.cobArt.TabIndex = 22;
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged);
			// 
			// ucBearbeiter
			// 
			this.ucBearbeiter.Location = new System.Drawing.Point(736, 64);
			this.ucBearbeiter.Name = "ucBearbeiter";
			this.ucBearbeiter.Size = new System.Drawing.Size(240, 21);
			this.ucBearbeiter.TabIndex = 21;
			this.ucBearbeiter.AuswahlGeändert += new System.EventHandler(this.personalPicker1_ContentChanged);
			// 
			// DateBis
			// 
			this.DateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.DateBis.Location = new System.Drawing.Point(888, 34);
			this.DateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.DateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateBis.Name = "DateBis";
			this.DateBis.Size = new System.Drawing.Size(87, 21);
			this.DateBis.TabIndex = 6;
			this.DateBis.ContentChanged += new System.EventHandler(this.DateBis_ContentChanged);
			// 
			// DateVon
			// 
			this.DateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.DateVon.Location = new System.Drawing.Point(736, 34);
			this.DateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.DateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.DateVon.Name = "DateVon";
			this.DateVon.Size = new System.Drawing.Size(88, 21);
			this.DateVon.TabIndex = 5;
			this.DateVon.ContentChanged += new System.EventHandler(this.DateVon_ContentChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(656, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 21);
			this.label4.TabIndex = 20;
			this.label4.Text = "Bearbeiter";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuchergebnis
			// 
			this.tbSuchergebnis.Location = new System.Drawing.Point(16, 64);
			this.tbSuchergebnis.Name = "tbSuchergebnis";
			this.tbSuchergebnis.Size = new System.Drawing.Size(2, 21);
			this.tbSuchergebnis.TabIndex = 16;
			this.tbSuchergebnis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(856, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(26, 21);
			this.label2.TabIndex = 12;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(656, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 21);
			this.label1.TabIndex = 11;
			this.label1.Text = "Datum von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTyp
			// 
			this.labelTyp.Location = new System.Drawing.Point(392, 34);
			this.labelTyp.Name = "labelTyp";
			this.labelTyp.Size = new System.Drawing.Size(66, 21);
			this.labelTyp.TabIndex = 4;
			this.labelTyp.Text = "Kontaktart";
			this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweitern
			// 
			this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitern.Location = new System.Drawing.Point(280, 62);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(104, 23);
			this.buErweitern.TabIndex = 2;
			this.buErweitern.Text = "Erweitert  ";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 34);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(104, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 34);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabForwardHandling = false;
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 34);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(79, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// gbMarketingModell
			// 
			this.gbMarketingModell.Controls.Add(this.lvMarketingModell);
			this.gbMarketingModell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMarketingModell.ForeColor = System.Drawing.Color.Black;
			this.gbMarketingModell.Location = new System.Drawing.Point(0, 96);
			this.gbMarketingModell.Name = "gbMarketingModell";
			this.gbMarketingModell.Size = new System.Drawing.Size(1016, 336);
			this.gbMarketingModell.TabIndex = 10;
			this.gbMarketingModell.TabStop = false;
			this.gbMarketingModell.Text = "Kontakt";
			// 
			// lvMarketingModell
			// 
			this.lvMarketingModell.AllowColumnReorder = true;
			this.lvMarketingModell.BackColor = System.Drawing.SystemColors.Window;
			this.lvMarketingModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chArt,
			this.chDatum,
			this.chTeilnehmernNr,
			this.chTeilnehmer,
			this.chAnsprechpartner,
			this.chBearbeiter,
			this.chBeleg,
			this.chBetreff,
			this.chUhrzeit});
			this.lvMarketingModell.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMarketingModell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMarketingModell.FullRowSelect = true;
			this.lvMarketingModell.GridLines = true;
			this.lvMarketingModell.HideSelection = false;
			this.lvMarketingModell.Location = new System.Drawing.Point(3, 17);
			this.lvMarketingModell.Name = "lvMarketingModell";
			this.lvMarketingModell.Protected = false;
			this.lvMarketingModell.SekundärSortierung = null;
			this.lvMarketingModell.Size = new System.Drawing.Size(1010, 316);
			this.lvMarketingModell.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvMarketingModell.TabIndex = 0;
			this.lvMarketingModell.UseCompatibleStateImageBehavior = false;
			this.lvMarketingModell.View = System.Windows.Forms.View.Details;
			this.lvMarketingModell.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvMarketingModell_QueryItem);
			// 
			// chArt
			// 
			this.chArt.Text = "Art";
			this.chArt.Width = 59;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 73;
			// 
			// chTeilnehmernNr
			// 
			this.chTeilnehmernNr.Text = "Stamm Nr";
			this.chTeilnehmernNr.Width = 77;
			// 
			// chTeilnehmer
			// 
			this.chTeilnehmer.Text = "Kunde";
			this.chTeilnehmer.Width = 257;
			// 
			// chAnsprechpartner
			// 
			this.chAnsprechpartner.Text = "Ansprechpartner";
			this.chAnsprechpartner.Width = 170;
			// 
			// chBearbeiter
			// 
			this.chBearbeiter.Text = "Bearbeiter";
			this.chBearbeiter.Width = 144;
			// 
			// chBeleg
			// 
			this.chBeleg.Text = "Beleg";
			this.chBeleg.Width = 70;
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 87;
			// 
			// chUhrzeit
			// 
			this.chUhrzeit.Text = "Uhrzeit";
			// 
			// KontaktSuchPanel
			// 
			this.Controls.Add(this.gbMarketingModell);
			this.Controls.Add(this.gbSuche);
			this.Name = "KontaktSuchPanel";
			this.Size = new System.Drawing.Size(1016, 432);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbMarketingModell.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public KontaktSuchPanel()
		{
			this.InitializeComponent();
			// With both dates null, ErweiterteAbfragen adds no date bounds until the user picks a
			// date.
			DateVon.ZephirValue = null;
			DateBis.ZephirValue = null;

			User = User.Current;

			cobArt.SetContent("Kontaktart", dbConn, "Kontaktart", "KontaktartID", "aKontaktart");
		}

		public WindowsControlLibrary.SpecialControls.ZephirVirtualListView MarketingModellListView
		{
			get
			{
				return this.lvMarketingModell;
			}
		}

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return this.lvMarketingModell;
			}
		}


		public override Benutzerverwaltung.User User
		{
			// A null user leaves dbConn as it was; Abfrage then does nothing, because it returns
			// while user is null.
			set
			{
				user = value;
				if (value != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		/// <summary>
		/// Text search in the field named by Art, with the extended filters applied.
		/// </summary>
		private void Abfrage(string search, string Art)
		{
			Abfrage(search, Art, 0, null);
		}

		/// <summary>
		/// Loads the single contact with this ID.
		/// </summary>
		public void Abfrage(int KontaktID)
		{
			Abfrage(null, null, KontaktID, null);
		}

		/// <summary>
		/// Loads all contacts whose participant is the customer with this ID, given as text.
		/// </summary>
		public void Abfrage(string kundenID)
		{
			Abfrage(null, null, 0, kundenID);
		}

		/// <summary>
		/// Which argument is set chooses the mode: a non-null search wins, then KundenID, and
		/// otherwise KontaktID. For example, Abfrage("4711") reaches here with search null and
		/// KundenID "4711" and produces "where kk.KundenID=4711".
		/// </summary>
		private void Abfrage(string search, string Art, int KontaktID, string KundenID)
		{
			if (user == null)
			{
				return;
			}
			SuchArt = SuchArt.Alles;

			// eTeilnehmerTyp decides which participant table a contact joins to. Left joins keep
			// contacts without a match, but those rows have empty name columns. The join leaves
			// out LeihArbID or PersID of 1 or less and KundenID of 2 or less.
			query = " from kontakte k " +
				"join kontaktart a ON k.KontaktartID=a.KontaktartID " +
				"join user u on k.BearbeiterID=u.userID  " +
				"left join leiharbeiter l on eTeilnehmerTyp = " + TeilnehmerTyp.Leiharbeiter.ID + " and TeilnehmerID=l.LeihArbID and l.LeihArbID>1 " +
				"left join personal p on eTeilnehmerTyp=" + TeilnehmerTyp.PersonalBewerber.ID + " and TeilnehmerID=p.PersID and  p.PersID>1 " +
				"left join kunden kk on (eTeilnehmerTyp=" + TeilnehmerTyp.KundeInteressent.ID + " or eTeilnehmerTyp=" + TeilnehmerTyp.LieferantHersteller.ID + ") and TeilnehmerID=kk.KundenID and kk.KundenID>2 " +
				" left join Ansprechpartner ap on k.AnsprechID=ap.AnspID ";

			// The aliases here (firmname, AnspName, lName, pName, pNummer, lNummer, UserName) are
			// the names lvMarketingModell_QueryItem reads, so renaming one means changing both
			// places.
			string selectStr = "Select a.aKontaktart, k.DateDatum, kk.Nummer as Nummer, ConCat(kk.aFirm1,' ',kk.aFirm2)as firmname, CONCAT(ap.aVName, ' ', ap.aName) AS AnspName, CONCAT(u.aVName, ' ', u.aName) AS UserName, k.aBeleg, k.aBetreff, k.DateUhrzeit, p.Nummer as pNummer, l.Nummer as lNummer, kk.Nummer , ConCat(l.aVName,' ',l.aName)as lName, ConCat(p.aVName,' ',p.aName)as pName, eTeilnehmerTyp, k.aFirma, k.kontaktartID, k.KontaktID, k.TeilnehmerID, k.aAnsprechpartner";
			query += " where ";
			if (search != null)
			{
				if (Art == "")
				{
					Art = AlleFelder;
				}
				switch (Art)
				{
					case AlleFelder:
						query += SucheToolkit.GetSuchString(new string[] { "kk.aFirm1", "kk.aFirm2", "l.aVName", "l.aName", "p.aVName", "p.aName", "kk.Nummer", "kk.aFirm1", "CONCAT(ap.aVName, ' ', ap.aName)", "k.DateDatum", "k.aBetreff" }, search);

						break;
					case Kunde:
						query += SucheToolkit.GetSuchString(new string[] { "kk.aFirm1", "kk.aFirm2", "l.aVName", "l.aName", "p.aVName", "p.aName", "kk.Nummer" }, search);
						break;
					case Ansprechpartner:
						query += SucheToolkit.GetSuchString(new string[] { "CONCAT(ap.aVName, ' ', ap.aName)" }, search);
						break;

					case Datum:
						query += SucheToolkit.GetSuchString(new string[] { "k.DateDatum" }, search);

						break;
					case Betreff:
						query += SucheToolkit.GetSuchString(new string[] { "k.aBetreff" }, search);
						break;

				} //end switch

				// The contact type, date and handler filters only apply in text-search mode. Each
				// one starts with " and", so it must follow the search condition.
				ErweiterteAbfragen();

			}
			else if (KundenID != null)
			{
				int kundenNr;
				// Empty or non-numeric input becomes 0, and "kk.KundenID=0" never matches a joined
				// customer, because the join only takes KundenID above 2.
				if (!int.TryParse(KundenID.Trim(), out kundenNr))
				{
					kundenNr = 0;
				}
				query = query + "kk.KundenID=" + kundenNr;
			}
			else
			{
				query += "KontaktID=" + KontaktID;
			}

			// KontaktID is a secondary sort key, so rows that are equal in the sorted column keep
			// a fixed order.
			lvMarketingModell.SekundärSortierung = "k.KontaktID";
			// KontaktID is passed as the key column, and 500 is passed through unchanged.
			lvMarketingModell.Init(dbConn, selectStr + query, "KontaktID", 500);

			// The result label shows the row count the list view reports after Init.
			DisplayResultStatus(tbSuchergebnis, lvMarketingModell.ItemCount);
		}


		private void ErweiterteAbfragen()
		{
			// Neither "no selection" (-1) nor the first entry adds a contact-type filter.
			if (cobArt.SelectedIndex != -1 && cobArt.SelectedIndex != 0)
			{
				// Backslashes and single quotes are doubled because the text goes into a quoted
				// SQL literal. For example, O'Neil becomes O''Neil.
				string kontaktart = (cobArt.Text ?? "").Replace("\\", "\\\\").Replace("'", "''");
				query = query + " and a.aKontaktart = '" + kontaktart + "'";
			}
			if (DateVon.ZephirValue != null)
			{
				// Both date bounds are inclusive. The check uses ZephirValue, but the value
				// written into the query comes from DateVon.Value.
				query = query + " and DateDatum >= '" + DB_Connection.DateTimeToDBString(DateVon.Value) + "'";
			}
			if (DateBis.ZephirValue != null)
			{
				query = query + " and DateDatum <= '" + DB_Connection.DateTimeToDBString(DateBis.Value) + "'";
			}
			if (ucBearbeiter.Mitarbeiter != null)
			{
				query = query + " and k.BearbeiterID = " + ucBearbeiter.Mitarbeiter.ID;
			}
		} //end ErweiterteAbfragen


		/// <summary>
		/// Refreshes one row after a contact was edited. The row is found by the KontaktID that
		/// QueryItem stores in its Tag. If the contact is not in the list, nothing happens.
		/// </summary>
		public void UpdateListView(Kontakt aktKontakt, string teilnehmernummer, string teilnehmerbez)
		{
			ListViewItem item = MarketingModellListView.FindByTag(aktKontakt.ID);

			if (item != null)
			{
				// Pads the row with empty sub-items so that every column index used below exists.
				while (item.SubItems.Count < MarketingModellListView.Columns.Count)
				{
					item.SubItems.Add("");
				}

				item.SubItems[this.chArt.Index].Text = aktKontakt.Kontaktart.ToString();
				item.SubItems[this.chDatum.Index].Text = (aktKontakt.Date != null ? aktKontakt.Date.Date.ToShortDateString() : "");
				item.SubItems[this.chTeilnehmernNr.Index].Text = teilnehmernummer;
				item.SubItems[this.chTeilnehmer.Index].Text = teilnehmerbez;

				// When Ansprechpartner or Bearbeiter is null, that cell keeps its previous text
				// rather than being cleared.
				if (aktKontakt.Ansprechpartner != null)
				{
					item.SubItems[this.chAnsprechpartner.Index].Text = aktKontakt.Ansprechpartner.VollName;
				}

				if (aktKontakt.Bearbeiter != null)
				{
					item.SubItems[this.chBearbeiter.Index].Text = aktKontakt.Bearbeiter.VollName;
				}

				item.SubItems[this.chBeleg.Index].Text = aktKontakt.Beleg.ToString();
				item.SubItems[this.chBetreff.Index].Text = aktKontakt.Betreff.ToString();
				item.SubItems[this.chUhrzeit.Index].Text = aktKontakt.Uhrzeit;
			}
		} //end UpdateListView

		public override void SuchfeldFokussieren()
		{
		}

		/// <summary>
		/// Shows a warning and focuses the From date. The date handlers still run the search
		/// afterwards.
		/// </summary>
		private void Datumvaldate()
		{
			if (!ValidateDatumsangabe())
			{
				// Datumsangabe inkorrekt
				DialogResult dr = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Datumsangabe inkorrekt! Datum Von ist größer als Datum Bis!"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

				if (dr == DialogResult.OK)
				{
					DateVon.Focus();
				}
			}
		}

		/// <summary>
		/// Returns false only when both dates are set and the From date is later than the To date.
		/// For example, From 5 March and To 1 March gives false. Only the date parts are compared.
		/// </summary>
		private bool ValidateDatumsangabe()
		{
			if (DateVon.ZephirValue != null && DateBis.ZephirValue != null)
			{
				if (DateVon.ZephirValue.Date > (DateBis.ZephirValue.Date))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}


		private void cobArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnBenutzereingabe(sender, e);
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		private void DateVon_ContentChanged(object sender, EventArgs e)
		{
			Datumvaldate();
			// Unlike the To-date handler, this one has no user check of its own and relies on the
			// early return in Abfrage.
			Abfrage(tbSuche.Text, cobSuchArt.Text);
		}

		private void DateBis_ContentChanged(object sender, EventArgs e)
		{
			Datumvaldate();

			if (user != null)
			{
				Abfrage(tbSuche.Text, cobSuchArt.Text);
			}
		}

		private void personalPicker1_ContentChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		public override void SucheBeginnen()
		{
			Abfrage(tbSuche.Text, cobSuchArt.Text);
		}

		/// <summary>
		/// Fills one virtual row from its database record. For a type-0 row with a participant ID,
		/// TeilnehmerID is loaded as a contact person. If loading throws, the contact's participant
		/// ID is cleared. If the contact person has a firm, the contact row in kontakte is
		/// rewritten with that person, the firm ID as participant, and type 1 for a customer or 2
		/// for a supplier. The cells are then filled from the loaded objects.
		/// </summary>
		private void lvMarketingModell_QueryItem(ListViewItem lvi, DataRecordEx rd)
		{
			bool mitKundenstammdaten = false;
			#region wenn Interessent erstellt wurde, auf Kunde umstellen
			if (rd.GetInt32("eteilnehmerTyp") == 0 && rd.GetNullsafeInt("TeilnehmerID") != 0)
			{
				WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansPartner = null;
				try
				{
					ansPartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(User.Current, rd.GetInt32("TeilnehmerID"));
				}
				catch
				{
					Kontakt.TeilnehmerIDlöschen(rd.GetInt32("KONTAKTID"));
				}
				if (ansPartner != null && ansPartner.Firma != null)
				{
					Parameter p1 = new Parameter("ANSPRECHID", ansPartner.ID);
					Parameter p2 = new Parameter("TeilnehmerID", ansPartner.Firma.ID);
					if (ansPartner.Firma.Typ == (object)GeschäftspartnerTyp.Kunde)
					{
						Parameter p3 = new Parameter("eTeilnehmerTyp", 1);
						this.dbConn.UpdateValues("kontakte", "KONTAKTID=" + rd.GetString("KONTAKTID"), p1, p2, p3);
					}
					else if (ansPartner.Firma.Typ == (object)GeschäftspartnerTyp.Lieferant)
					{
						Parameter p3 = new Parameter("eTeilnehmerTyp", 2);
						this.dbConn.UpdateValues("kontakte", "KONTAKTID=" + rd.GetString("KONTAKTID"), p1, p2, p3);
					}

					lvi.SubItems[chAnsprechpartner.Index].Text = ansPartner.VollName;
					lvi.SubItems[chTeilnehmer.Index].Text = ansPartner.Firma.FirmBez1;
					lvi.SubItems[chTeilnehmernNr.Index].Text = ansPartner.Firma.Nummer.ToString();
					// Marks the participant cells as already filled, so the join-based branch
					// below skips them.
					mitKundenstammdaten = true;
				}

			}
			#endregion
			// typ comes from the record as read, so a row rewritten above still shows 0 here; the
			// flag keeps it from overwriting the cells.
			int typ = rd.GetInt32("eteilnehmerTyp");
			lvi.SubItems[chArt.Index].Text = rd.GetString("aKontaktart");
			if (rd.GetZephirDate("dateDatum") != null)
			{
				lvi.SubItems[chDatum.Index].Text = rd.GetZephirDate("dateDatum").Date.ToShortDateString();
			}
			#region kundenstammdaten
			if (!mitKundenstammdaten)
			{
				if (typ == TeilnehmerTyp.KundeInteressent.ID || typ == TeilnehmerTyp.LieferantHersteller.ID)
				{
					lvi.SubItems[chTeilnehmer.Index].Text =
						rd.GetString("firmname");
					lvi.SubItems[chTeilnehmernNr.Index].Text =
						rd.GetString("Nummer");
					lvi.SubItems[chAnsprechpartner.Index].Text =
						rd.GetString("AnspName");
				}
				else if (typ == TeilnehmerTyp.Leiharbeiter.ID)
				{
					lvi.SubItems[chTeilnehmer.Index].Text =
						rd.GetString("lName");
					lvi.SubItems[chTeilnehmernNr.Index].Text =
						rd.GetString("lNummer");
					lvi.SubItems[chAnsprechpartner.Index].Text =
						rd.GetString("aAnsprechpartner");
				}
				else if (typ == TeilnehmerTyp.PersonalBewerber.ID)
				{
					lvi.SubItems[chTeilnehmer.Index].Text =
						rd.GetString("pName");
					lvi.SubItems[chTeilnehmernNr.Index].Text =
						rd.GetString("pNummer");
					lvi.SubItems[chAnsprechpartner.Index].Text =
						rd.GetString("aAnsprechpartner");
				}
				else if (typ == TeilnehmerTyp.Manuell.ID)
				{
					lvi.SubItems[chTeilnehmer.Index].Text =
						rd.GetString("aFirma");
					lvi.SubItems[chAnsprechpartner.Index].Text =
					rd.GetString("aAnsprechpartner");
				}
				else
				{
					// For any other type, the participant cell is cleared and the contact person
					// comes from the joined Ansprechpartner name.
					lvi.SubItems[chTeilnehmer.Index].Text = "";
					lvi.SubItems[chAnsprechpartner.Index].Text = rd.GetString("AnspName");
				}
			}
			#endregion
			lvi.SubItems[chBearbeiter.Index].Text = rd.GetString("UserName");
			lvi.SubItems[chBeleg.Index].Text = rd.GetString("aBeleg");
			lvi.SubItems[chBetreff.Index].Text = rd.GetString("aBetreff");
			if (rd.GetZephirDate("dateUhrzeit") != null)
			{
				lvi.SubItems[chUhrzeit.Index].Text = rd.GetZephirDate("dateUhrzeit").Date.ToShortTimeString();
			}
			// The Tag holds the KontaktID, which UpdateListView later looks up with FindByTag.
			lvi.Tag = rd.GetInt32("KontaktID");
		}
	}
}
