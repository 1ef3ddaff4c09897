/*
 * Represents a shipping method that belongs to one carrier and stores its name, match code, time,
 * weight, return flag and a multilingual text through the base data class. Each instance adds
 * itself to its carrier's Transportarten list when constructed and removes itself on delete, and
 * the carrier saves the methods in that list. Weight is written as its string form and parsed back
 * on load. The text is stored by its ID, so the carrier saves the text before the method. Equality
 * and the == operator compare IDs, and GetByID finds a method by loading its carrier.
 */
using System;
using Fenvito.Base;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Logistik.Transportdienste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal.Schema;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.SpecialControls;

namespace Logistik.Transportdienste
{
    public class Transportart : FenvitoDatenklasse
    {
        #region Membervariablen
        private readonly Transportdienst transportdienst;
        private string bezeichnung = "";
        private string matchcode = "";
        private int zeit;
        /// <summary>
        /// Created empty by the default constructor and replaced on load from the stored TextID;
        /// its ID is what GetSaveFields writes as TextID.
        /// </summary>
        private MehrsprachenText mehrsprachenText;
        private WertEinheit gewicht;
        private bool warenrückgabe;
        #endregion

        #region Konstruktoren
        public Transportart(Transportdienst Transportdienst)
            : base(Transportdienst)
        {
            this.transportdienst = Transportdienst;
            Bezeichnung = Sprachtools.Translate("Standard");
            MatchCode = Sprachtools.Translate("Std");
            Gewicht = WertEinheit.GetWertEinheit(0m, 19);
            warenrückgabe = false;
            mehrsprachenText = new MehrsprachenText();
            // The readonly field must be assigned before this line, because the Transportdienst
            // property reads it.
            this.Transportdienst.Transportarten.Add(this);
        }

        /// <summary>
        /// Loading constructor: it sets no field defaults, only the carrier link and the entry in
        /// the carrier's list.
        /// </summary>
        public Transportart(Transportdienst Transportdienst, int TransportartID)
            : base(Transportdienst, TransportartID)
        {
            this.transportdienst = Transportdienst;
            this.Transportdienst.Transportarten.Add(this);
        }
        #endregion

        #region Properties
        public WertEinheit Gewicht
        {
            get
            {
                return gewicht;
            }
            set
            {
                this.gewicht = value;
            }
        }

        public Transportdienst Transportdienst
        {
            get
            {
                return transportdienst;
            }
        }

        public MehrsprachenText MehrsprachenText
        {
            get
            {
                // On read, the entry for the current mandant's language gets plain text converted
                // from its RTF when its Text is null or empty, so callers need not convert it
                // themselves. The loop stops after the first such conversion, and entries that
                // already have text are left unchanged.
                foreach (SprachText s in this.mehrsprachenText.Texte)
                {
                    if (s.SprachID == User.Current.Mandant.SprachID)
                    {
                        if (s.Text == "" || s.Text == null)
                        {
                            s.Text = Converter.ConvertRtfToText(s.Rtf);
                            break;
                        }
                    }
                }
                return mehrsprachenText;
            }
            set
            {
                this.mehrsprachenText = value;
            }
        }

        public bool Warenrückgabe
        {
            get
            {
                return warenrückgabe;
            }
            set
            {
                warenrückgabe = value;                
            }
        }
        #endregion

        #region Eigenschaften

        public int TransportArtID
        {
            get { return ID; }
        }

        public int Zeit
        {
            get { return zeit; }
            set { zeit = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string MatchCode
        {
            get { return matchcode; }
            set { matchcode = value; }
        }
        #endregion

        #region Funktionen
        protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams Parms)
        {
            Parms.EntityBezeichnung = "Transportart";
            Parms.EntityGeschlecht = Geschlecht.Weiblich;
            Parms.Tabelle = Tables.Transportarten;
        }

        protected override void DeleteImpl()
        {
            base.DeleteImpl();
            // This goes through the MehrsprachenText getter, so an empty current-language text is
            // converted from RTF just before the text is deleted. Removing the method from the
            // carrier list last keeps the carrier's SaveAdditionalData from saving the deleted
            // method again.
            this.MehrsprachenText.Delete();
            this.Transportdienst.Transportarten.Remove(this);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public override bool Equals(object B)
        {
            // Delegates to the == operator, so two distinct instances with the same ID are equal.
            return B != null && B is Transportart && B as Transportart == this;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        protected override Parameter[] GetSaveFields()
        {
            // Gewicht goes in as its string form, which matches WertEinheit.Parse in LoadFields.
            // TextID is read from the field directly, so the text must already have its ID; the
            // carrier ensures this by saving the text first.
            Parameter[] para ={new Parameter("aBezeichnung", this.Bezeichnung),
							     new Parameter("Zeit", this.Zeit),
							     new Parameter("aMatchCode", this.MatchCode),
							     new Parameter("glTransportdienstID", this.Transportdienst.ID),
                                 new Parameter("aGewicht", this.Gewicht.ToString()),
                                 new Parameter("bWarenrueckgabe", this.Warenrückgabe),
                                 new Parameter("TextID", mehrsprachenText.ID)};
            return para;
        }

        protected override void LoadFields(IDataReaderEx RD)
        {
            Bezeichnung = RD.GetString("aBezeichnung");
            Zeit = RD.GetInt32("zeit");
            MatchCode = RD.GetString("aMatchCode");
            Gewicht = WertEinheit.Parse(RD.GetString("aGewicht"));
            this.warenrückgabe = RD.GetBoolean("bWarenrueckgabe");
            // TextID is read null-safe, so a row without a text still yields a MehrsprachenText
            // object.
            MehrsprachenText = new MehrsprachenText(User.Current, RD.GetNullsafeInt("TextID"), false);
        }

        public override string ToString()
        {
            return this.Bezeichnung;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static bool operator ==(Transportart A, Transportart B)
        {
            // Casting to object compares references without re-entering this operator. Both null
            // gives true and one null gives false; otherwise the IDs decide, so two instances
            // loaded for ID 7 are equal.
            if ((object)B == null)
                return (object)A == null;
            else
                return (object)A != null && A.ID == B.ID;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static bool operator !=(Transportart A, Transportart B)
        {
            return !(A == B);
        }

        /// <summary>
        /// Note the query filters on glTransportartenID, so the id passed here is matched against
        /// the shipping method column of transportarten.
        /// </summary>
        public static bool ConfirmInDB(int id)
        {
            object o = User.Current.Datenbankverbindung.getScalar("SELECT glTransportdienstID" +
                " FROM transportarten WHERE glTransportartenID=" + id,
                new Parameter[] { });
            return o != null;
        }

        public static Transportart GetByID(int TransportArtID)
        {
            // The method is found through its carrier: the carrier ID is read from the method row,
            // that carrier is built, and its list is searched for a matching ID. Null is returned
            // when no row comes back or no entry matches.
            object temp = User.Current.Datenbankverbindung.getScalar("SELECT glTransportdienstID" +
                " FROM transportarten WHERE glTransportartenID=" + TransportArtID,
                new Parameter[] { });
            if (temp != null)
            {
                var transportdienst = new Transportdienst(Convert.ToInt32(temp));
                foreach (var transportart in transportdienst.Transportarten)
                {
                    if (transportart.ID == TransportArtID)
                    {
                        return transportart;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
