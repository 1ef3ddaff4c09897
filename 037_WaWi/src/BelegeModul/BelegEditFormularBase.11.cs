/*
 * Event handlers for the document edit form. One shows a message listing entries that Belegdruck
 * returns for a Nachtrag or Hauptbeleg. One flips the archive checkbox from a menu item. One
 * clears called-off quantities on positions, but only when the database shows no follow-up
 * positions. One opens a modal structure dialog for the current document.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;


namespace BelegeModul
{
	public partial class BelegEditFormularBase : WindowsControlLibrary.FenvitoBaseForm
	{
        #region ump262 Änderung: Positionsübergreifende Leistungsverzeichnisnummer "artiLV"
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Only Nachtrag and Hauptbeleg documents are handled, and any other type does nothing.
            // If the ID lookup returns null or an empty array, no message appears.
            if (beleg.TypSchlüssel == TypSchlüssel.Nachtrag || beleg.TypSchlüssel == TypSchlüssel.Hauptbeleg)
            {
                int[] result = Belegdruck.GetHautbelegIDs(this.Beleg);

                if (result != null && result.Length > 0)
                {
                    DatabaseLibrary.FenvitoDate datum = null;

                    // Only a Hauptbeleg passes its creation date, so for a Nachtrag the call
                    // receives null as the date.
                    if (this.Beleg.TypSchlüssel == TypSchlüssel.Hauptbeleg)
                    {
                        datum = this.beleg.Erstellt;
                    }

                    System.Collections.Generic.List<System.Collections.DictionaryEntry> cdList = Belegdruck.ABR_Belege(this.beleg, result[0], datum);
                    // Each entry's Value is appended with a trailing "\r". An empty list still
                    // shows an empty message box.
                    string myMess = "";
                    foreach (System.Collections.DictionaryEntry cdEntryAt in cdList)
                    {
                        myMess += cdEntryAt.Value.ToString() + "\r";
                    }

                    MessageBox.Show(this, myMess, "GAEB-Belegliste", MessageBoxButtons.OK);                    
                }

            }
        }
        #endregion

        private void miArchiv_Click(object sender, System.EventArgs e)
		{
			// Setting Checked to a new value raises the checkbox's CheckedChanged event, so any
			// filtering tied to it runs as if the user had clicked it.
			if (!cbArchiv.Checked) // nicht gleich umswitchen, da das Event möglicherweise wg. Begrenzung nicht durch muss.
			{
                cbArchiv.Checked = true;
			}
			else if (cbArchiv.Checked) // nicht gleich umswitchen, da das Event möglicherweise wg. Begrenzung nicht durch muss.
			{
                cbArchiv.Checked = false;
			}
		}




		///////////////////////////////////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// beseitigt fehlerhafte abgerufene Mengen in allen einkauforginalpositionen. 
        /// </summary>
        private void miReparieren_Click(object sender, EventArgs e)
        {
            string s; int ct = 0;
            string sqlCount;
            // For a Hauptbeleg, the query counts purchase positions linked to this document
            // through order positions. For any other type, it counts positions whose predecessor
            // belongs to this document. The document ID is concatenated directly into the SQL.
            if (BelegTypen.IsHauptbeleg(Beleg.BelegTyp))
                sqlCount = "SELECT COUNT(*) FROM bestellungartikelpositionen bap JOIN einkaufartikelpositionen eap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID WHERE eb.BelegID=" + beleg.ID;
            else
                sqlCount = "SELECT COUNT(*) FROM einkaufartikelpositionen eap1 JOIN einkaufartikelpositionen eap2 ON eap1.EinkaufArtikelPositionenID=eap2.VorgaengerPositionID WHERE eap1.BelegID=" + beleg.ID;

            object oCount = dbConn.getScalar(sqlCount);


            // The repair runs only if the count is exactly 0. A null result also leads to the
            // refusal message.
            if (oCount != null && Convert.ToInt32(oCount) == 0) // sonst alle abgerufenen Mengen prüfen und falsche löschen. 
            {
                foreach (IArtikelPosition p in beleg.ArtikelPositionen)
                {
                    // Only positive quantities are reset, and each position is saved on its own.
                    // For example, quantities 5, 0 and 2 give ct = 2.
                    if (p.AbgerufeneMenge > 0)
                    {
                        ct++;
                        p.AbgerufeneMenge = 0;
                        p.Save();
                    }
                }

                if (ct == 0)
                    s = Sprachtools.Translate("Es wurden keine Positionen repariert.");
                else
                {
                    // The document check and the list refresh run only when at least one position
                    // was changed.
                    this.beleg.KomplettPrüfung();
                    this.lvPositionen.RefreshItems();
                    s = Sprachtools.Translate("Es wurden {0} Position(en) repariert.", new object[] { ct });
                }
            }
            else
                s = Sprachtools.Translate("Der Beleg hat bereits Folgepositionen und kann daher nicht repariert werden.");

            MessageBox.Show(this, s, Sprachtools.Translate("Belegreparatur"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void buVorbelege_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (BelegstrukturFormular form = new BelegstrukturFormular(beleg))
            {
                form.ShowDialog();
            }

        }
        	
    }
}
