/*
 * Fills a list view with GuV positions in two levels. One query fetches one row per GuVPosition,
 * capped by DisplayMax. For each of these, a second query fetches that position's rows. A position
 * with several rows becomes a bold header followed by its detail rows; a position with one row
 * becomes a single bold row. The connection comes from DataBase or User, and without one the
 * search does nothing. The delay timer runs the search once per start.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using DatabaseLibrary;
using WindowsControlLibrary;

namespace FiBuModul
{
	public partial class GuVSuchPanel : WindowsControlLibrary.SuchPanel
	{
        /// <summary>
        /// Appended as LIMIT to the outer query and to every inner query, so it does not cap the
        /// total: 5000 positions could each add up to 5000 detail rows.
        /// </summary>
        private int displayMax=5000;

        private static readonly Font boldFont = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);

		public GuVSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Types follow the designer's column order: Pos.-Nr. as integer, then Bezeichnung and
            // GuV-Position as strings.
            this.GuVListView.SetColumnTypes(ZephirColumnTypes.int0, ZephirColumnTypes.String, ZephirColumnTypes.String);

		}

        public int DisplayMax
        {
            get
            {
                return displayMax;
            }
            set
            {
                displayMax = value;
            }
        }
		/// <summary>
		///  Setzt die Datenbankverbindung.
		/// </summary>
		public DB_Connection DataBase
		{
			set
			{
				dbConn = value;
			}
		}

        public ZephirListView GuVListView
        {
            get
            {
                return lvGuVListView;
            }
        }

		public override void SuchfeldFokussieren()
		{

		}

		public override void Listenwechsel()
		{
            if (this.GuVListView.Visible == true)
			{
                this.GuVListView.Focus();
                // Guard needed because Items[0] throws on an empty list.
                if(this.GuVListView.Items.Count>0)
                {
                    this.GuVListView.Items[0].Selected = true;
                }
			}
		}



		public override Benutzerverwaltung.User User
		{
			set
			{
				user = value;
				// A null user leaves the previous dbConn in place.
				if (value != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen_GuV();
		}




		private void SucheBeginnen_GuV()
		{
            this.GuVListView.Visible = true;
			//Abbruch falls Datenbankverbindung nicht definiert ist.
			if (dbConn == null) return;

			// Row indices used below: 0 ID, 1 aBezeichnung, 2 GuVPosition, 3 aGuVZeile.
			IList tmp_List1 = dbConn.getmore(@"select g.GuVPositionID, g.aBezeichnung, g.GuVPosition,aGuVZeile from GuVPositionen g group by g.GuVPosition  limit "+DisplayMax);
            this.lvGuVListView.BeginUpdate();
            this.lvGuVListView.Items.Clear();
			
			foreach(IList Werte in tmp_List1 )
			{
				ListViewItem item1   = new ListViewItem(Werte[2] + "");
                item1.SubItems.Add(Werte[1].ToString());
                IList tmp_List = dbConn.getmore(@"select  g.GuVPositionID, g.aDetailliert, g.GuVPosition,aGuVZeile from GuVPositionen g where  g.GuVPosition= "+Werte[2].ToString()+ " limit "+DisplayMax);
				// Example: a position with two rows yields three items: the bold header without
				// Tag, then two rows with an empty Pos.-Nr. column whose Tag holds their ID.
				if(tmp_List.Count >1 )
				{
					this.lvGuVListView.Items.Add(item1);
					item1.Font = boldFont;
					foreach(IList Werte2 in tmp_List )
					{
                        ListViewItem item2 = new ListViewItem();
                        item2.SubItems.Add(Werte2[1].ToString());
						item2.SubItems.Add(Werte2[3].ToString());
						item2.Tag = Werte2[0].ToString();
						this.lvGuVListView.Items.Add(item2);
						
					}
				}
				else
				{
					// Reached for one row or none; the outer row's own line and ID are used.
					item1.SubItems.Add(Werte[3].ToString());
					item1.Tag = Werte[0].ToString();
	
					this.lvGuVListView.Items.Add(item1);
					item1.Font = boldFont;
				}
			}
			this.lvGuVListView.EndUpdate();
		}
		
		



		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each timer start trigger exactly one search.
			suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}



	}
}
