/*
 * Represents a sales document on BelegBase. Its constructors either load an existing document by
 * ID or create a new one of a given type, optionally with a controller, token and type key. It
 * labels its business partner as a translated "Kunde" and loads that partner as Kunden. The static
 * LadeAuftrag looks up an order by its second document number and customer.
 */
namespace WaWi.Belege.Verkauf
{
    using DatabaseLibrary;
    using System;
    using System.Runtime.InteropServices;
    using WaWi.Belege.Base;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Belege;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;

    public class VerkaufsBeleg : BelegBase
    {
        public VerkaufsBeleg(int BelegID) : base(BelegID, null)
        {
        }

        public VerkaufsBeleg(int BelegID, WaWi.Belege.Base.BelegController Belegcontoller) : base(BelegID, Belegcontoller)
        {
        }

        public VerkaufsBeleg(BelegTyp BelegTyp) : base(BelegTyp, null, null, 0)
        {
        }

        public VerkaufsBeleg(BelegTyp BelegTyp, WaWi.Belege.Base.BelegController Belegcontoller) : base(BelegTyp, Belegcontoller, null, 0)
        {
        }

        public VerkaufsBeleg(BelegTyp BelegTyp, WaWi.Belege.Base.BelegController Belegcontoller, Token Token, [Optional] TypSchlüssel Typschlüssel) : base(BelegTyp, Belegcontoller, Token, Typschlüssel)
        {
        }

        public static VerkaufsBeleg LadeAuftrag(string BelegNummer2, int KundenID)
        {
            VerkaufsBeleg belg2 = null;
            DB_Connection datenbankverbindung = User.Current.Datenbankverbindung;
            // The lookup runs inside its own transaction. It is committed after the read and
            // rolled back on any exception.
            datenbankverbindung.BeginTransaction();
            try
            {
                // Matches the Auftrag type code, the escaped second number, the customer ID and
                // bArchiv compared with the text of false. Only the first matching row is used if
                // several match.
                DataReaderEx resultReaderEx = datenbankverbindung.getResultReaderEx(((("SELECT BelegID FROM einkaufbeleg WHERE GeschaeftspartnerID=" + KundenID.ToString()) + " AND BelegTyp=" + ((int)BelegTyp.Auftrag).ToString()) + " AND Belegnummer2='" + DbTools.Escape(BelegNummer2)) + "' AND bArchiv=" + false.ToString(), Array.Empty<Parameter>());
                try
                {
                    // If no row matches, belg2 stays null and null is returned after the commit.
                    if (resultReaderEx.Read())
                    {
                        belg2 = new VerkaufsBeleg(resultReaderEx.GetInt32("BelegID"));
                    }
                    datenbankverbindung.Commit();
                }
                finally
                {
                    if (resultReaderEx != null)
                    {
                        resultReaderEx.Dispose();
                    }
                }
            }
            catch
            {
                // The exception is swallowed. If the VerkaufsBeleg constructor threw, null is
                // returned; if only Commit threw, the already loaded document is still returned.
                datenbankverbindung.Rollback();
            }
            return belg2;
        }

        public override string GeschäftspartnerBez =>
            Sprachtools.Translate("Kunde");

        /// <summary>
        /// Partners of sales documents are always created as Kunden from the given ID.
        /// </summary>
        protected override WaWi.Geschäftspartner.Geschäftspartner GeschäftspartnerLaden(int ID) =>
            new WaWi.Geschäftspartner.Kunden(ID);
    }
}
