/*
 * Holds the address header of a document: the business partner, address, contact person, contact
 * name and three company name lines. The public constructor starts from a partner and leaves the
 * other fields empty. The static factory instead copies all values from the main document, which
 * it reaches through the source document's first article position. Belegobjekt pairs a document id
 * with its closed flag, and both are fixed at construction.
 */
using System;
using WindowsControlLibrary.AnschriftControls;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;

using WaWi.Geschäftspartner;

namespace WaWi.Belege.Base
{
    public class BelegAdressKopf
    {
        public WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner;
        public Anschrift           Anschrift;
        public Ansprechpartner     Ansprechpartner;

        public String              ApName;
        public String              Firma1;
        public String              Firma2;
        public String              Firma3;

        /// <summary>
        /// Used only by the factory; the string fields stay null until the factory fills them.
        /// </summary>
        private BelegAdressKopf()
        {
        }

        public BelegAdressKopf( WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner )
        {
            this.Geschäftspartner = Geschäftspartner;
            this.Ansprechpartner  = null;

            this.Anschrift        = null;
            this.ApName           = "";
            this.Firma1           = "";
            this.Firma2           = "";
            this.Firma3           = "";
        }


        public static BelegAdressKopf BelegAdressKopf_Hauptbeleg(IBeleg QuellBeleg)
        {
            IBeleg HauptBeleg;
            // A source document with no article positions serves as its own main document.
            // Otherwise only the first position is read, and the main document is the document of
            // that position's order position.
            if( QuellBeleg.ArtikelPositionen.Count==0 ) {
                // z.B. alle Bestellungen können keine Positionen haben 
                HauptBeleg = QuellBeleg; // Fall: Fremdleistungsbestellung, einziger Beleg mit Hauptbeleg = Beleg
            }else {
                HauptBeleg = QuellBeleg.ArtikelPositionen[0].BestellungsPosition.Beleg;
            }

            BelegAdressKopf Ret  = new BelegAdressKopf();
            Ret.Geschäftspartner = HauptBeleg.Geschäftspartner;
            Ret.Ansprechpartner  = HauptBeleg.Ansprechpartner;
            // The contact name and the three company lines come from the main document's
            // Lieferanten fields, not from the partner record.
            Ret.ApName           = HauptBeleg.LieferantenAnsp;
            Ret.Anschrift        = HauptBeleg.Anschrift;
            Ret.Firma1           = HauptBeleg.LieferantenBez;
            Ret.Firma2           = HauptBeleg.LieferantenBez2;
            Ret.Firma3           = HauptBeleg.LieferantenBez3;

            return Ret;
        }


    }


    public class Belegobjekt
    {
        private bool abgeschlossen;
        private int  belegID;
        public Belegobjekt(bool Abgeschlossen, int BelegID)
        {
            this.abgeschlossen = Abgeschlossen;
            this.belegID = BelegID;
        }
        public bool Abgeschlossen
        {
            get { return abgeschlossen; }
        }
        public int BelegID
        {
            get { return belegID; }
        }
    }
}
