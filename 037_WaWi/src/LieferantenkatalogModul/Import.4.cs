using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using System.Collections;
using System.Windows.Forms;



using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;


namespace LieferantenkatalogModul
{
	/// <summary>
	/// Summary description for Import.
	/// </summary>
	public partial class Import : System.Windows.Forms.Form
	{
		/// <summary>
		/// Testet die Eingabe
		/// </summary>
		/// <param name="name">Eingabe</param>
		/// <param name="lv">Listview für die Eingabe</param>
		private bool TestListViewEintrag(string name, ListView lv, char kennung)
		{
			// A zero kennung means no prefix; otherwise the prefix char is prepended so entries of
			// different kinds with the same text do not collide in the list.
			if (kennung != 0)
				name = kennung + name;

			// The comparison is exact and case-sensitive against the full item text, prefix
			// included.
			for (int i=0; i<lv.Items.Count; i++)
			{
				if (name==lv.Items[i].Text)
				{
					MessageBox.Show(Sprachtools.Translate("Dieser Eintrag kann nicht hinzugefügt/geändert werden\nda er bereits vorhanden ist!"), Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// Focus goes back to the matching input box; any other kennung shows the
					// message without moving focus.
					if (kennung == this.DN.KennungSatztyp)
						this.tbSatztyp.Focus();
					else if (kennung == this.DN.KennungVerweis)
						this.tbVerweis.Focus();
					// False means duplicate; true means the entry may be added or changed.
					return false;
				}
			}
			return true;
		}

        #region Satzdefinition

        #region Benutzerereignisse

        private void buTestSatzdefinition_Click(object sender, EventArgs e)
        {
            TestSatzdefinitionen(true);
        }

        #endregion

        #region lokale Methoden

        /// <summary>
        /// Testet Satzdefinitionen
        /// </summary>
        /// <returns>false-> Bei der Eingabe ist ein Fehler vorhanden</returns>
        private bool TestSatzdefinitionen(bool error)
        {
            bool einzeiler;
            ArrayList Satzdefinition = new ArrayList();
            // The loop counter is an int, so it covers every row of the list.
            for (int i=0; i<this.lvSatzdefinition.Items.Count; i++)
            {
                // Only the exact text "einfach" marks a single-line record; any other value counts
                // as multi-line.
                einzeiler = (this.lvSatzdefinition.Items[i].Text=="einfach");
                Satzdefinition.Add(new DatenSatz(this.lvSatzdefinition.Items[i].SubItems[1].Text, einzeiler, 0));
            }
            // An empty separator box counts as an error; errors are written into
            // rtSatzdefinitionError.
            if (this.cobTrennzeichen.Text.Length == 0 || !this.DN.TestSatzdefinition(Satzdefinition, this.rtSatzdefinitionError, this.cobTrennzeichen.Text[0], this.cbSatztypen.Checked))
            {
                // The message box only appears when error is set, so silent checks can reuse this
                // method.
                if (error)
                    MessageBox.Show(Sprachtools.Translate("Es sind Fehler in der Satzdefinition vorhanden."), Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        #endregion

        #region Threading

        private void IncrementProgressbar(int stepsize)
        {
            // All progress bar access locks the same object so these helpers do not interleave.
            lock (this.progressbar)
            {
                this.progressbar.Increment(stepsize);
            }
        }

        private void SetProgressbarParentVisible(bool visible)
        {
            lock (this.progressbar)
            {
                this.progressbar.Parent.Visible = visible;
            }            
        }

        private void DisposeProgressbarParent()
        {
            lock (this.progressbar)
            {
                this.progressbar.Parent.Dispose();   
            }
        }

        /// <summary>
        /// Holt die Listviewitems für den Streaming Hintergrundthread
        /// </summary>
        /// <param name="lv">die zu holende Listview</param>
        private void GetItems(ZephirListView lv)
        {
            // The shared ItemsForThread list is rebuilt completely, so the background import sees
            // a snapshot of lv.
            lock (lv)
            {
                this.ItemsForThread.Clear();
                foreach (ListViewItem item in lv.Items)
                {
                    ItemsForThread.Add(item);
                }
            }
        }
        #endregion

		#endregion

		/// <summary>
		/// Clean up any resources being used.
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
	}
}
