/*
 * Shows the evaluation periods from the wawiAuswertungsPeriode table in the panel's list view and
 * exposes that list through both properties. SucheBeginnen does nothing without a connection;
 * otherwise it clears the list, adds one row per period with start and end shown as month/year,
 * marks closed periods, and finally highlights the current period from the WaWi setup.
 */
#region Using Directives

using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;
using BelegeModul;
#endregion

namespace WaWiVerbuchen
{
	public partial class PeriodenSuchPanel : SuchPanel
	{

		#region Constructors

		public PeriodenSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Properties

		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get	{ return this.lvPerioden; }
		}

		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView PeriodenListView
		{
			get	{ return this.lvPerioden; }
		}

		#endregion

		#region Methods

		public override void SucheBeginnen()
		{
			if(this.dbConn == null)
				return;

			string sql =
				"SELECT wawiAuswertungsPeriodeID AS ID, aBezeichnung, " +
				"monatAnfang, monatEnde, jahrAnfang, jahrEnde, " +
				"bAbgeschlossen " +
				"FROM wawiAuswertungsPeriode";

			
			// Clearing first keeps repeated searches from adding the same rows again.
			this.lvPerioden.Empty();

			using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (dr.Read() )
				{
					// The item is created with one blank cell per column, so each SubItems index
					// taken from a column header's Index exists.
					ListViewItem	item = new ListViewItem(new string[this.lvPerioden.Columns.Count]);

					item.SubItems[chBeginn.Index].Text	= Sprachtools.Translate("{0}/{1}", dr.GetInt32("monatAnfang"), dr.GetInt32("jahrAnfang"));
					item.SubItems[chEnde.Index].Text	= Sprachtools.Translate("{0}/{1}", dr.GetInt32("monatEnde"), dr.GetInt32("jahrEnde"));
					item.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");

					if(dr.GetBoolean("bAbgeschlossen"))
					{
                        item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Abgeschlossen");
						item.BackColor	= Color.FromArgb(User.Current.Konfig.ProtectedColor);
					}

					// The period ID stored in Tag is what FindByTag matches below.
					item.Tag	= dr.GetInt32("ID");

					this.lvPerioden.Items.Add(item);
				}
			}

			// This runs after all rows are added, so the current period's "Aktuell" text and green
			// background replace any closed status and protected colour.
			WaWiAuswertungsPeriode aktPeriode = WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode;
			if(aktPeriode != null)
			{
				ListViewItem item = this.lvPerioden.FindByTag(aktPeriode.ID);
				item.SubItems[chStatus.Index].Text = Sprachtools.Translate("Aktuell");
				item.BackColor = Color.PaleGreen;
			}
		}

		public override void SuchfeldFokussieren()
		{
		}
		#endregion
	}
}
