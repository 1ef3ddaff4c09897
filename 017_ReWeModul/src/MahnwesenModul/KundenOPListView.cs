/*
 * Lists open items from a query, one row per item, with columns for partner number, document
 * number and date, amount, type, due date, dunning level, interest, last dunning date and dunning
 * flag. The constructor builds the columns and registers a value type for each one with the base
 * list view. FillListView replaces all rows from a data reader and stores each OPID in the row's
 * Tag. UpdateKundenOPListView finds a row by that Tag and rewrites its cells from an OffenePosten
 * object. IsVerkauf only switches the first column's caption between customer and supplier number.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using System.Security.Permissions;
using WindowsControlLibrary;
using FiBuModul.Base;
using BuchungModul;

using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using FiBuModul.FiBuEinrichtung;

namespace MahnwesenModul
{
	[DesignerCategory("Form")]
	public class KundenOPListView:FenvitoListView
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList;
		public System.Windows.Forms.ColumnHeader chEBelegNr;
		public System.Windows.Forms.ColumnHeader chEBelegDatum;
		public System.Windows.Forms.ColumnHeader chEOPBetrag;
		public System.Windows.Forms.ColumnHeader chEBText;
		public System.Windows.Forms.ColumnHeader chEFällig;
		public System.Windows.Forms.ColumnHeader chEMahnStufe;
		public System.Windows.Forms.ColumnHeader chELMOP;
		public System.Windows.Forms.ColumnHeader chStatus;
		private ColumnHeader chZinsen;
        private ColumnHeader chEKuNr;
        /// <summary>
        /// Chooses the caption of the partner-number column; it does not change which data is
        /// loaded.
        /// </summary>
        private bool isVerkauf;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.chEKuNr = new System.Windows.Forms.ColumnHeader();
			this.chEBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chEBelegDatum = new System.Windows.Forms.ColumnHeader();
			this.chEOPBetrag = new System.Windows.Forms.ColumnHeader();
			this.chEBText = new System.Windows.Forms.ColumnHeader();
			this.chEFällig = new System.Windows.Forms.ColumnHeader();
			this.chEMahnStufe = new System.Windows.Forms.ColumnHeader();
			this.chELMOP = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chZinsen = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// chEKuNr
			// 
			this.chEKuNr.Text = "KundenNr.";
			// 
			// chEBelegNr
			// 
			this.chEBelegNr.Text = "Belegnummer";
			// 
			// chEBelegDatum
			// 
			this.chEBelegDatum.Text = "BelegDatum";
			this.chEBelegDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEBelegDatum.Width = 70;
			// 
			// chEOPBetrag
			// 
			this.chEOPBetrag.Text = "OP-Betrag";
			this.chEOPBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEBText
			// 
			this.chEBText.Text = "OPTyp";
			this.chEBText.Width = 108;
			// 
			// chEFällig
			// 
			this.chEFällig.Text = "Fällig";
			this.chEFällig.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEMahnStufe
			// 
			this.chEMahnStufe.Text = "MahnStufe";
			this.chEMahnStufe.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chELMOP
			// 
			this.chELMOP.Text = "LztMahn";
			this.chELMOP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Mahnen";
			this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chZinsen
			// 
			this.chZinsen.Text = "Zinsen";
			this.chZinsen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// KundenOPListView
			// 
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEKuNr,
            this.chEBelegNr,
            this.chEBelegDatum,
            this.chEOPBetrag,
            this.chEBText,
            this.chEFällig,
            this.chEMahnStufe,
            this.chZinsen,
            this.chELMOP,
            this.chStatus});
			this.SmallImageList = this.imageList;
			this.ResumeLayout(false);

		}

        public bool IsVerkauf
        {
            get
            {
                return isVerkauf;
            }
            set
            {
                isVerkauf = value;
                if (isVerkauf)
                {
                    chEKuNr.Text = "KundenNr";
                }
                else
                {
                    chEKuNr.Text = "Lief.Nr";
                }
            }
        }

		public KundenOPListView():base()
		{
			InitializeComponent();

            //Spaltentypen definieren
            FenvitoColumnTypes[] cl = new FenvitoColumnTypes[this.Columns.Count];
            cl = new FenvitoColumnTypes[this.Columns.Count];
            // Entries are placed by each header's Index, which follows the AddRange order in
            // InitializeComponent, so Zinsen comes before LztMahn; any new column needs an entry
            // here too.
            cl[chEKuNr.Index] = FenvitoColumnTypes.String;
            cl[chEBelegNr.Index] = FenvitoColumnTypes.FenvitoString;
            cl[chEBelegDatum.Index] = FenvitoColumnTypes.Date;
            cl[chEOPBetrag.Index] = FenvitoColumnTypes.Double;
            cl[chZinsen.Index] = FenvitoColumnTypes.Double;
            cl[chEMahnStufe.Index] = FenvitoColumnTypes.String;
            cl[chEFällig.Index] = FenvitoColumnTypes.Date;
            cl[chEBText.Index] = FenvitoColumnTypes.FenvitoString;
            cl[chELMOP.Index] = FenvitoColumnTypes.Date;
            cl[chStatus.Index] = FenvitoColumnTypes.FenvitoString;
            // SetColumnTypes receives one type per column, in column order.
            SetColumnTypes(cl);
		}

		public void FillListView(Benutzerverwaltung.User user, string query)
		{
            // Rows are collected first and added with one AddRange between BeginUpdate and
            // EndUpdate, so the control redraws once; 1000 is only the starting capacity.
            List<ListViewItem> aList = new List<ListViewItem>(1000);

			using(IDataReaderEx reader = user.Datenbankverbindung.getResultReaderEx(query))
			{
				while(reader.Read())
				{
					// Starts with one empty cell per column so every SubItems index used below
					// exists.
					ListViewItem aListItem = new ListViewItem(new string[this.Columns.Count]);
                    aListItem.SubItems[chEKuNr.Index].Text = reader.GetInt32("Nummer").ToString();
                    aListItem.SubItems[chEMahnStufe.Index].Text = reader.GetInt32("MahnStufe").ToString();					
					aListItem.SubItems[chEBelegDatum.Index].Text = reader.GetDateTime("dateBelegDatum").ToShortDateString();
					aListItem.SubItems[chEBelegNr.Index].Text = reader.GetString("aBelegNr1");
					aListItem.SubItems[chEOPBetrag.Index].Text = reader.GetDecimal("fpBetragOP").ToString("n2");
					aListItem.SubItems[chZinsen.Index].Text = reader.GetDecimal("fpZinsenOP").ToString("n2");
					aListItem.SubItems[chEFällig.Index].Text = reader.GetDateTime("dateFaelligOhneSK").ToShortDateString();
					// The numeric eOPTyp is turned into its display name through OPTyp.GetByID.
					aListItem.SubItems[chEBText.Index].Text =((EnumWrapper)OPTyp.GetByID(reader.GetInt32("eOPTyp"))).Bezeichnung;
					aListItem.SubItems[chStatus.Index].Text = reader.GetBoolean("bMahnStatus") == true ? "ja": "nein";
					// A null last-dunning date leaves the cell empty instead of showing a date.
					aListItem.SubItems[chELMOP.Index].Text = (reader.GetFenvitoDate("dateLtzMahn") == null)? "":reader.GetFenvitoDate("dateLtzMahn").Date.ToShortDateString();
					// Tag holds the OPID that UpdateKundenOPListView later searches for.
					aListItem.Tag = reader.GetInt32("OPID");

					aList.Add(aListItem);

                    // Rows whose amount is zero or below, such as 0.00 or -12.50, are shown in
                    // blue.
                    if (reader.GetDecimal("fpBetragOP") <= 0)
                    {
                        aListItem.ForeColor = Color.Blue;
                    }
				}
			}

            this.BeginUpdate();
            // Existing rows are dropped, so after each call the list shows exactly the query's
            // result.
            this.Items.Clear();
            this.Items.AddRange(aList.ToArray());
            this.EndUpdate();
		}

        public void UpdateKundenOPListView(OffenePosten aktOP)
        {
            // An open item that is not in the list is ignored.
            ListViewItem aListItem = FindByTag(aktOP.ID);
            if (aListItem != null)
            {
                // Pads the row with empty cells so every index up to the last column is valid.
                while (aListItem.SubItems.Count < this.Columns.Count)
                {
                    aListItem.SubItems.Add("");
                }
                aListItem.SubItems[chEBelegNr.Index].Text = aktOP.BelegNr1;
                aListItem.SubItems[chEBelegDatum.Index].Text = (aktOP.DatumBeleg != null) ? aktOP.DatumBeleg.Date.ToShortDateString() : "";
                // Shows the negated remaining amount times the rate, rounded by FMath.Round; for
                // example, Restbetrag -100 and Kurs 1.2 give 120 with two decimals. The
                // partner-number and interest cells keep the values set by FillListView.
                aListItem.SubItems[chEOPBetrag.Index].Text = FMath.Round(-aktOP.Restbetrag * aktOP.Kurs).ToString("n2");
                aListItem.SubItems[chEBText.Index].Text = aktOP.OffenerPostenTyp.ToString();
                aListItem.SubItems[chEFällig.Index].Text = (aktOP.DatumOhneSkonto != null) ? aktOP.DatumOhneSkonto.Date.ToShortDateString() : "";
                aListItem.SubItems[chEMahnStufe.Index].Text = aktOP.MahnStufe.ToString();
                aListItem.SubItems[chELMOP.Index].Text = (aktOP.DatumLtzMahn != null) ? aktOP.DatumLtzMahn.Date.ToShortDateString() : "";
                aListItem.SubItems[chStatus.Index].Text = aktOP.Mahnen == true ? "ja" : "nein";
            }
        }
	}
}
