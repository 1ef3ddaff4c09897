/*
 * Groups one or more inventory variant entries into a single row of a count list. The first entry
 * given to the constructor fixes the row's identity, location, article data, values and flags.
 * AddIV appends further entries that are not marked deleted and adds their quantities. Most read
 * properties return the first entry's data, while IstMenge sums the actual quantity over all
 * entries and some setters write through to every entry. Storage place data is looked up from the
 * database or from LagerManager on each access.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using Stammdaten;

namespace InventurModul
{
    public class ZähllistenPositionsTag
    {
        Benutzerverwaltung.User user;
        DB_Connection db_Conn;

        decimal istwert;
        decimal istmenge;
        decimal sollwert;
        decimal sollmenge;
        decimal preisPro;
        String vkeinheit = string.Empty;
        bool snVerw, cnVerw, znVerw;

        List<InventurVariante> listIV = new List<InventurVariante>();

        /// <summary>
        /// The first entry is taken even if it is marked deleted. It becomes listIV[0], which the
        /// identity and location properties and Equals read.
        /// </summary>
        public ZähllistenPositionsTag(InventurVariante iv) 
        {
            user = iv.user;
            db_Conn = user.Datenbankverbindung;
            listIV.Add(iv);
            istwert = iv.IstWert;
            istmenge = iv.IstMenge;
            sollwert = iv.SollWert;
            sollmenge = iv.SollMenge;
            vkeinheit = iv.VKEinheit;
            snVerw = iv.SeriennrVerw;
            cnVerw = iv.ChargennrVerw;
            znVerw = iv.ZeichnungsnrVerw;
            // These lines go through the setters below; because iv is the only entry so far, each
            // one writes the entry's own value back to it.
            Seriennummer = iv.Seriennummer;
            Chargennummer = iv.Chargennummer;
            Zeichnungsnummer = iv.Zeichnungsnummer;
            preisPro = iv.PreisPro;
        }

        public void AddIV(InventurVariante iv) 
        { 
            // Deleted entries are ignored. For example, adding entries with target quantities 3
            // and 2 to one with 5 gives Menge 10, unless one of them is deleted. Values and prices
            // are not summed; they stay those of the first entry.
            if(!iv.gelöscht)
            {
                listIV.Add(iv);
                istmenge += iv.IstMenge;
                sollmenge += iv.SollMenge;
            }
        }

        public List<InventurVariante> IVs { get { return listIV; } }
        public string Chargennummer
        {
            get { return listIV[0].Chargennummer; }
            set 
            { 
                // A batch number is written to every entry, while serial and drawing numbers below
                // go only to the first entry.
                foreach (InventurVariante iv in listIV)
                {
                    iv.Chargennummer = value;
                } 
            }
        }


        public string Seriennummer
        {
            get { return listIV[0].Seriennummer; }
            set { listIV[0].Seriennummer = value; }
        }

        public string Zeichnungsnummer
        {
            get { return listIV[0].Zeichnungsnummer; }
            set { listIV[0].Zeichnungsnummer = value; }
        }

        public decimal PreisPro
        {
            get { return preisPro; }
        }

        public decimal Menge
        {
            get { return sollmenge; }
        }

        public decimal IstMenge
        {
            // The sum is computed again from all entries on each read, so it reflects quantities
            // changed in the entries after grouping.
            get { decimal _istMenge = 0; foreach (InventurVariante iv in listIV) {_istMenge += iv.IstMenge;} return _istMenge; }
            set { istmenge = value; }
        }

        public decimal IstWert
        {
            get { return istwert; }
            // The same actual value is written into every entry; it is not split among them.
            set {foreach (InventurVariante iv in listIV){ iv.IstWert = value; } istwert = value; }
        }

        public decimal SollWert
        {
            get { return sollwert; }
        }

        public int VariantenID
        {
            get { return listIV[0].VariantenID; }
        }

        public int LagerbereichID
        {
            get { return listIV[0].LagerBereichID; }
        }

        public int LagerplatzID
        {
            get { return listIV[0].LagerplatzID; }
        }

        public string Lager
        {
            get { return listIV[0].LOBezeichnung; }
        }

        public string Lagerbereich
        {
            get { return listIV[0].Lagerbereich; }
        }

        public string VariantenNummer 
        {
            get { return listIV[0].VariantenNummer; }
        }

        public string VarBezeichnung
        {
            get { return listIV[0].VarBezeichnung; }
        }

        public bool SerienNrVerw{
            get { return snVerw; }
        }

        public bool ChargenNrVerw
        {
            get { return cnVerw; }
        }

        public bool ZeichnungsNrVerw
        {
            get { return znVerw; }
        }

        public int IVCount
        {
            get { return listIV.Count; }
        }

        public bool Lagerplatzverwaltung
        {
            get
            {
                // Each read runs one query. The flag counts as set only when the column text is
                // exactly "1"; an empty or missing result gives false.
                String sLPVerwaltung = db_Conn.gettext("SELECT bLagerplatzfuehrung FROM basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID WHERE v.VariantenID=" + VariantenID);
                if (String.IsNullOrEmpty(sLPVerwaltung)) { return false; }
                else { return (sLPVerwaltung=="1"); }
            }
        }

        public bool StandardLagerplatz
        {
            get
            {
                // Each read looks the storage place up again through LagerManager.
                return (LagerManager.GetLagerPlatz(LagerplatzID).IsDefault);
            }
        }

        public LagerPlatz Lagerplatz
        {
            get
            {
                return (LagerManager.GetLagerPlatz(LagerplatzID));
            }
        }

        public String VKEinheit
        {
            get { return vkeinheit; }
        }

        /// <summary>
        /// Two rows are equal when their first entries have the same uid; any other object falls
        /// back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            ZähllistenPositionsTag ziPTag = (obj as ZähllistenPositionsTag);
            if(ziPTag == null)
            {
                return base.Equals(obj);
            }
            else 
            { 
                return this.IVs[0].uid == ziPTag.IVs[0].uid;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
