/*
 * Edits one discount condition between the current business partner and a partner of the opposite
 * type chosen in the picker: in purchase mode the current partner is the supplier and the picker
 * selects a customer, otherwise the reverse. The constructor calls MaskeLaden to fill the controls
 * and then clears laden, so the picker handler reacts only to user changes. On an OK close,
 * Validierung looks for a clashing condition in the database, and only if none exists are the
 * control values copied into Kondition and saved.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Geschäftspartner
{
    public partial class KonditionenDialog : ZephirDialog
    {
        #region Felder
        public KundenKondition Kondition;

        private Geschäftspartner gpaktuell;

        private User user;
        
        private bool einkauf;

        private string alle;

        /// <summary>
        /// Stays true until the constructor finishes, so picker changes raised while MaskeLaden
        /// fills the form do not rebuild the price list or reset its selection.
        /// </summary>
        private bool laden = true;
        #endregion

        #region Konstruktoren
        public KonditionenDialog(KundenKondition Kondition, bool Einkauf, Geschäftspartner AktuellerGP)
        {
            InitializeComponent();

            // Without a logged-in user the form stays empty and laden stays true, so the picker
            // handler never runs its rebuild.
            if (User.Current == null) return;

            alle = Sprachtools.Translate("Alle");
            user = User.Current;

            this.Kondition = Kondition;
            einkauf = Einkauf;
            gpaktuell = AktuellerGP;
            
            MaskeLaden();

            laden = false;
        }
        #endregion
        
        #region Private Methoden
        void MaskeLaden()
        {
            ucGeschäftspartner.User = User.Current;

            int kondNKSEKPreise;

            if (gpaktuell.WaehrungID.IsValidID())
            {
                kondNKSEKPreise = Währung.GetByID(gpaktuell.WaehrungID).Nachkommastellen;
            }
            else
            {
                kondNKSEKPreise = user.Mandant.Währung.Nachkommastellen;
            }

            int kondNKSEK = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK;
            int kondNKSVK = ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS;
            
            int Nachkommastellen;

            // The decimal places are the largest of the currency's places (the partner's own
            // currency if its ID is valid, else the client's) and the two unit-price settings; for
            // example 2, 4 and 3 give 4, so both boxes use format n4.
            if (kondNKSEKPreise < kondNKSEK)
                Nachkommastellen = kondNKSEK;
            else
                Nachkommastellen = kondNKSEKPreise;

            // This second comparison raises the result of the first when the other setting needs
            // more decimal places.
            if (Nachkommastellen < kondNKSVK)
                Nachkommastellen = kondNKSVK;

            tbVKRabatt.Format = "n" + Nachkommastellen;
            tbEKRabatt.Format = "n" + Nachkommastellen;

            if (einkauf)
            {
                lGeschäftspartner.Text = Sprachtools.Translate("Kunde");
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
            }
            else
            {
                lGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Lieferant;
            }

            if (Kondition != null)
            {

                if (einkauf)
                    ucGeschäftspartner.Geschäftspartner = Kondition.Kunde;
                else
                    ucGeschäftspartner.Geschäftspartner = Kondition.Lieferant;
                 
                tbVKRabatt.Value = Kondition.VKRabatt;
                tbEKRabatt.Value = Kondition.EKRabatt;
                 
                // With no partner picked the list holds only "Alle" at index 0; otherwise it holds
                // the configured price lists, and the stored Preisliste value is used as an index
                // into them.
                if (ucGeschäftspartner.Geschäftspartner == null)
                {
                    cobPreisliste.Items.Add(alle);   
                    cobPreisliste.SelectedIndex = 0;
                }
                else
                {                    
                    cobPreisliste.Items.AddRange(LagerEinrichtung.GetEinrichtung().Preislisten);                    
                }        
                
                cobPreisliste.SelectedIndex = ucGeschäftspartner.Geschäftspartner == null ? 0 : Kondition.Preisliste;
                dateAblaufdatum.ZephirValue = Kondition.Ablaufdatum;
            }
            else
            {
                // A new condition takes the date returned by the database connection as its
                // default expiry date.
                dateAblaufdatum.ZephirValue = (ZephirDate)user.Datenbankverbindung.GetDate();
                cobPreisliste.Items.Add(alle);
                cobPreisliste.SelectedIndex = 0;                
            } 
        }

        private bool Validierung()
        {
            // Counts other rows with the same customer and supplier pair, using IS NULL for a side
            // without a partner. The price list narrows the match only when a partner is picked,
            // and the edited row's own ID is excluded so that it never clashes with itself. For
            // example, purchase mode with supplier 7 and no customer gives KundenID IS NULL AND
            // LieferantID = 7.
            string query =
            "SELECT COUNT(*) FROM kundenkonditionen WHERE KundenID "
            + (einkauf ? (ucGeschäftspartner.Geschäftspartner != null ? " = " + ucGeschäftspartner.Geschäftspartner.ID.ToString() : " IS NULL ") : (gpaktuell != null ? " = " + gpaktuell.ID.ToString() : " IS NULL "))
            + " AND LieferantID "
            + (einkauf ? (gpaktuell != null ? " = " + gpaktuell.ID.ToString() : " IS NULL ") : (ucGeschäftspartner.Geschäftspartner != null ? " = " + ucGeschäftspartner.Geschäftspartner.ID.ToString() : " IS NULL "))
            + (ucGeschäftspartner.Geschäftspartner != null ? " AND ePreislistenTyp =" + cobPreisliste.SelectedIndex.ToString() : "")
            + ((Kondition != null && Kondition.ID.IsValidID()) ? " AND kundenkonditionenID <>" + Kondition.ID.ToString() : "");

            var Result = user.Datenbankverbindung.getSingleColumn_Int32(query, System.Array.Empty<Parameter>());

            // A null or empty result counts as no clash.
            if (Result != null && Result.Count > 0)
            {
                var Anzahl = Convert.ToInt32(Result[0]);

                if (Anzahl > 0)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Es darf nur eine Standardkondition und eine Kondition je Kunde, Lieferant  und Preisliste existieren."),
                        Sprachtools.Translate("Fehler bei der Validierung"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            
            return true;
        }
        #endregion

        #region overrides
        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK close is validated and saved; any other result closes without changes.
            if (DialogResult.OK == DialogResult)
            {
                if (Validierung())
                {
                    if (Kondition == null)
                    {
                        // A new condition gets the current partner on its own side, and the cast
                        // requires gpaktuell to be a Lieferant in purchase mode and a Kunden
                        // otherwise.
                        Kondition = new KundenKondition();
                        if (einkauf)                        
                            Kondition.Lieferant = (Lieferant)gpaktuell;                        
                        else                        
                            Kondition.Kunde = (Kunden)gpaktuell;
                        
                    }

                    // The picked partner fills the opposite side; "as" yields null for a partner
                    // of another type.
                    if(einkauf)
                        Kondition.Kunde = ucGeschäftspartner.Geschäftspartner == null ? null : ucGeschäftspartner.Geschäftspartner as Kunden;
                    else
                        Kondition.Lieferant = ucGeschäftspartner.Geschäftspartner == null ? null : ucGeschäftspartner.Geschäftspartner as Lieferant;
                    
                    Kondition.EKRabatt = tbEKRabatt.Value;
                    Kondition.VKRabatt = tbVKRabatt.Value;

                    // The combo index is stored rather than an ID, so it is 0 for the single
                    // "Alle" entry and follows the list order otherwise.
                    Kondition.Preisliste = cobPreisliste.SelectedIndex;

                    Kondition.Ablaufdatum = dateAblaufdatum.ZephirValue;
                                     
                    Kondition.Save();                   
                }
                else
                {
                    // Cancelling keeps the dialog open after the warning so that the input can be
                    // corrected.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// After loading, each change of partner rebuilds the price list for the new partner and
        /// selects index 0, which drops the earlier choice.
        /// </summary>
        private void ucGeschäftspartner_AuswahlGeändert(object sender, EventArgs e)
        {
            if (!laden)
            {
                cobPreisliste.Items.Clear();

                if (ucGeschäftspartner.Geschäftspartner == null)
                {
                    cobPreisliste.Items.Add(alle);
                }
                else
                {
                    cobPreisliste.Items.AddRange(LagerEinrichtung.GetEinrichtung().Preislisten);
                }

                cobPreisliste.SelectedIndex = 0;
            }
        }
    }
}
