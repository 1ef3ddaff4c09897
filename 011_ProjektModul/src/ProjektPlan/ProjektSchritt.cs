/*
 * Represents one step of a project plan as a row of the "Projektplan" table, holding its number,
 * title, processor and assistant references, dates, status and RTF notes. Save inserts the row
 * while IsNew is set, stores the generated key in SchrittID and clears IsNew; later calls update
 * the row matched by SchrittID. Reject and Delete remove that row again. GetUserID turns the
 * step's processor and assistant into user account IDs, asking the user to choose when both are
 * set and reporting people without an account.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using System.Linq;

namespace ProjektModul.ProjektPlan
{
    public class ProjektSchritt : IDatensatz, IDatabaseRow
    {
        #region Felder
        private DatabaseLibrary.ZephirDate ende;
        private DatabaseLibrary.ZephirDate start;
        private bool isnew;
        private bool modified;
        private int bearbeiterid;
        private int bearbeitertyp;
        private int projektplanid;
        private int schrittid;
        private int statusint;
        private int zuarbeiterid;
        private int zuarbeitertyp;
        private string bezeichnung;
        private string notizen;
        private string nummer;
        private string status;
        #endregion//Felder
        #region Konstruktoren
        /// <summary>
        /// Creates an empty step with no plan, number "0", no dates and both flags cleared.
        /// </summary>
        public ProjektSchritt()
        {
            projektplanid = 0;
            nummer = "0";
            schrittid = 0;
            bezeichnung = "";
            bearbeitertyp = 0;
            bearbeiterid = 0;
            zuarbeitertyp = 0;
            zuarbeiterid = 0;
            start = null;
            ende = null;
            status = "";
            statusint = 0;
            notizen = string.Empty;
            isnew = false;
            modified = false;
        }
        /// <summary>
        /// Starts a step for the given plan and takes its number from Projektplan.LaufendeNummer,
        /// stored as a string. IsNew stays false, so the caller must set it before Save will insert
        /// the row.
        /// </summary>
        public ProjektSchritt(int ProjektID)
        {
            projektplanid = ProjektID;
            nummer = Convert.ToString(Projektplan.LaufendeNummer(ProjektID));
            schrittid = 0;
            bezeichnung = "";
            bearbeitertyp = 0;
            bearbeiterid = 0;
            zuarbeitertyp = 0;
            zuarbeiterid = 0;
            start = null;
            ende = null;
            status = "";
            statusint = 0;
            notizen = string.Empty;
            isnew = false;
            modified = false;
        }
        /// <summary>
        /// Copies every value from Schritt. With Neu true, SchrittID becomes 0 and IsNew is set, so
        /// the next Save inserts a new row instead of updating the source row. Modified is not
        /// copied and stays at its default of false.
        /// </summary>
        public ProjektSchritt(ProjektSchritt Schritt, bool Neu)
        {
            projektplanid = Schritt.ProjektPlanID;
            nummer = Schritt.Nummer;
            schrittid = Neu ? 0 : Schritt.SchrittID;
            bezeichnung = Schritt.Bezeichnung;
            bearbeitertyp = Schritt.BearbeiterTyp;
            bearbeiterid = Schritt.BearbeiterID;
            zuarbeitertyp = Schritt.ZuarbeiterTyp;
            zuarbeiterid = Schritt.ZuarbeiterID;
            start = Schritt.Start;
            ende = Schritt.Ende;
            status = Schritt.Status;
            statusint = Schritt.StatusInt;
            notizen = Schritt.Notizen;
            isnew = Neu;
        }
        #endregion // Konstruktoren
        #region Eigenschaften
        public ZephirDate Ende { get { return ende; } set { ende = value; } }
        public ZephirDate Start { get { return start; } set { start = value; } }
        public bool IsNew { get { return isnew; } set { isnew = value; } }
        public bool Modified { get { return modified; } set { modified = value; } }
        public int BearbeiterID { get { return bearbeiterid; } set { bearbeiterid = value; } }
        public int BearbeiterTyp { get { return bearbeitertyp; } set { bearbeitertyp = value; } }
        /// <summary>
        /// Always 0; the step's real key is SchrittID.
        /// </summary>
        public int ID => 0;
        public int ProjektPlanID { get { return projektplanid; } set { projektplanid = value; } }
        public int SchrittID { get { return schrittid; } set { schrittid = value; } }
        public int StatusInt { get { return statusint; } set { statusint = value; } }
        public int ZuarbeiterID { get { return zuarbeiterid; } set { zuarbeiterid = value; } }
        public int ZuarbeiterTyp { get { return zuarbeitertyp; } set { zuarbeitertyp = value; } }
        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
        /// <summary>
        /// Both the getter and the setter pass the text through ConvertToRtfIfNot, so Save always
        /// writes the notes in RTF form.
        /// </summary>
        public string Notizen
        {
            get { return WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(notizen); }
            set { notizen = WindowsControlLibrary.Misc.Converter.ConvertToRtfIfNot(value); }
        }
        public string Nummer { get { return nummer; } set { nummer = value; } }
        public string Status { get { return status; } set { status = value; } }
        #endregion //Eigenschaften
        #region Methoden
        /// <summary>
        /// Removes every row of "Projektplan" whose SchrittID equals this step's SchrittID.
        /// </summary>
        public void Delete()
        {
            User.Current.Datenbankverbindung.DeleteRow("Projektplan", "SchrittID=" + SchrittID.ToString());
        }

        /// <summary>
        /// Gibt die ID's aller Verantwortlichen
        /// zurück
        /// </summary>
        /// <returns>
        /// Liste der UserID's</returns>
        public System.Collections.ArrayList GetUserID()
        {
            // vant collects the resolved user IDs; _pIDs holds the person IDs still to be
            // resolved. It stays empty if BearbeiterID is 0, and the method then returns an empty
            // list.
            var vant = new System.Collections.ArrayList(2);
            System.Collections.ArrayList _pIDs = new System.Collections.ArrayList();
            int i = 0;
            // Ist nötige Abfrage, falls ein Zuarbeiter eingesetzt wird und die Anzahl der 
            // Verantwortlichen höher als eins sein soll
            if (BearbeiterID > 0 && ZuarbeiterID > 0)
            {
                // With both a processor and an assistant set, the user picks in a dialog which of
                // them are responsible. If the dialog is not confirmed with OK, _pIDs stays empty
                // and no IDs are returned.
                using (AuswahlDialog ad = new AuswahlDialog(this))
                    if (ad.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK)
                        _pIDs = ad.SelectedID;
            }
            else if (BearbeiterID > 0 && ZuarbeiterID == 0)
            {
                _pIDs.Add(BearbeiterID);
            }
            // i advances together with the loop, so _pIDs[i] is always the same entry as _pid.
            foreach (var _pid in _pIDs)
            {
                int uid = 0;
                // The processor is checked first, so if BearbeiterID and ZuarbeiterID are equal,
                // only the processor branch and BearbeiterTyp decide the lookup.
                if ((int)_pid == BearbeiterID)
                {
                    // Type 0 searches user accounts with eTyp 2 for this person ID; every other
                    // type uses eTyp 3.
                    if (BearbeiterTyp == 0)
                        uid = Convert.ToInt32(User.Current.Datenbankverbindung.gettext("Select UserID from user where PersID=" + ((int)_pIDs[i]).ToString() + " AND eTyp= 2"));

                    else
                        uid = Convert.ToInt32(User.Current.Datenbankverbindung.gettext("Select UserID from user where PersID=" + ((int)_pIDs[i]).ToString() + " AND eTyp= 3"));

                }

                else if ((int)_pid == ZuarbeiterID)
                {
                    // Same lookup for the assistant, using ZuarbeiterTyp: type 0 means eTyp 2, any
                    // other value means eTyp 3.
                    if (ZuarbeiterTyp == 0)
                        uid = Convert.ToInt32(User.Current.Datenbankverbindung.gettext("Select UserID from user where PersID=" + ((int)_pIDs[i]).ToString() + " AND eTyp= 2"));

                    else
                        uid = Convert.ToInt32(User.Current.Datenbankverbindung.gettext("Select UserID from user where PersID=" + ((int)_pIDs[i]).ToString() + " AND eTyp= 3"));
                }
                // A uid of 0 means no account was resolved. The person's full name is then loaded
                // through a picker, from employee data for type 0 or from agency worker data
                // otherwise, and shown in a notification.
                if (uid == 0)
                {
                    if ((int)_pIDs[i] == BearbeiterID)
                    {
                        if (BearbeiterTyp == 0)
                        {
                            PersonalModul.PersonalPicker pp = new PersonalModul.PersonalPicker();
                            pp.PersID = (int)_pIDs[i];
                            WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Für den Bearbeiter {0} wurde kein Benutzerkonto gefunden", pp.Mitarbeiter.VollName));
                        }
                        else
                        {
                            PersonalModul.Leiharbeiter.LeiharbeiterPicker pp = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
                            pp.LeihArbID = (int)_pIDs[i];
                            WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Für den Bearbeiter {0} wurde kein Benutzerkonto gefunden", pp.Leiharbeiter.VollName));
                        }
                    }
                    else if ((int)_pIDs[i] == ZuarbeiterID)
                    {
                        if (ZuarbeiterTyp == 0)
                        {
                            PersonalModul.PersonalPicker pp = new PersonalModul.PersonalPicker();
                            pp.PersID = (int)_pIDs[i];
                            WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Für den Zuarbeiter {0} wurde kein Benutzerkonto gefunden", pp.Mitarbeiter.VollName));
                        }
                        else
                        {
                            PersonalModul.Leiharbeiter.LeiharbeiterPicker pp = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
                            pp.LeihArbID = (int)_pIDs[i];
                            WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Für den Zuarbeiter {0} wurde kein Benutzerkonto gefunden", pp.Leiharbeiter.VollName));
                        }
                    }
                }
                // Only resolved accounts are returned. For example, if the processor has an
                // account and the assistant has none, the list holds one ID and a notification
                // names the assistant.
                if (uid != 0)
                    vant.Add(uid);
                i++;
            }
            // Capacity was reserved for two entries; TrimToSize shrinks it to the actual number of
            // IDs found.
            vant.TrimToSize();
            return vant;
        }

        /// <summary>
        /// Undoes a step that was never saved: a new step is deleted by its SchrittID and then no
        /// longer counts as new. The modified flag is cleared in either case.
        /// </summary>
        public void Reject()
        {
            if (isnew)
            {
                // IsNew is cleared before Delete so the step is no longer treated as new even if
                // Delete throws.
                isnew = false;
                Delete();
            }
            modified = false;
        }

        /// <summary>
        /// Writes all editable values. Empty start or end dates are stored as DateTime.MinValue, so
        /// Start and Ende may be null. Updates do not include ProjektPlanID, so changing that
        /// property only takes effect when the row is inserted.
        /// </summary>
        public void Save()
        {
            Parameter[] parameter = new Parameter[]{
                new Parameter("Schrittnummer", Nummer),
                new Parameter("aBezeichnung",Bezeichnung),
                new Parameter("bBearbeiterTyp", BearbeiterTyp),
                new Parameter("BearbeiterID", BearbeiterID),
                new Parameter("bZuarbeiterTyp", ZuarbeiterTyp ),
                new Parameter("ZuarbeiterID", ZuarbeiterID),
                new Parameter("Start", Start!= null? Start.Date : DateTime.MinValue), //Start
                new Parameter("Ende", Ende!= null? Ende.Date : DateTime.MinValue), //Geplant
                new Parameter("aBemerkung",Notizen),
                new Parameter("Status", StatusInt),
                new Parameter("aStatus", Status)
                };

            if (isnew)
            {
                #region Neuer Schritt
                // A new row also needs its plan and a SchrittID of DBNull, which the two
                // parameters put in front of the shared list. InsertValues_ID returns the new key,
                // which is kept so later Save, Delete and Reject calls find the row.
                System.Collections.Generic.List<Parameter> newparameter = parameter.ToList();
                newparameter.InsertRange(0, new Parameter[] { new Parameter("SchrittID", DBNull.Value), new Parameter("ProjektPlanID", ProjektPlanID), }) ;

                schrittid = User.Current.Datenbankverbindung.InsertValues_ID("Projektplan", newparameter.ToArray());
                isnew = false;
                #endregion
            }
            else
            {
                // Existing rows are matched by SchrittID alone; a step whose SchrittID is still 0
                // affects only rows with that key.
                User.Current.Datenbankverbindung.UpdateValues("Projektplan", "SchrittID=" + SchrittID.ToString(), parameter);
            }
        }


        /// <summary>
        /// Sets the modified flag only. Save and Reject do not read it, and only Reject clears it.
        /// </summary>
        public void SetModified() => modified = true;
        #endregion //Methoden
    }
}
