/*
 * Wraps one database row that stands for a single article item (serial, charge and so on) on a
 * follow-on position, and links it to the matching item of the preceding position. The row holds
 * the quantity, storage location and predecessor ID. Serial, charge, price, dates and suppliers
 * are read from and written to the linked item. One constructor rebinds an existing row by
 * matching its order-item ID. The other creates a fresh row, fills it from the linked item and
 * picks a storage location. Remaining quantities are worked out by summing the quantities of
 * successor rows in SQL.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using LagerModul;
using LieferantenModul;
using ArtikelModul;
using DatabaseLibrary;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul
{
    public class FolgePositionsObjekt : IPositionsEinzelObjekt_Ex
    {
        
        /// <summary>
        /// Backing row for the fpMenge, LagerplatzID, VorgaengerArtikelObjektID and ID columns; its
        /// ObjektIndex slot holds a reference back to this wrapper.
        /// </summary>
        private ZephirDataRow zdr;
        
        private FolgeArtikelPosition pos;
        /// <summary>
        /// Linked item that most properties forward to; it stays null if the first constructor
        /// finds no matching order item.
        /// </summary>
        private IPositionsEinzelObjekt objekt;
        
        public FolgePositionsObjekt (FolgeArtikelPosition pos, ZephirDataRow zdr)
        {           
            this.pos = pos;
            this.zdr = zdr;
            // Storing the wrapper in the row lets code that holds only the row reach this object.
            zdr[zdr.ObjektIndex] = this;
            // The match uses BestellungArtikelObjektID, which reads from zdr, so zdr must be
            // assigned before this loop runs.
            foreach (PositionsEinzelObjekt ea in pos.BestellungsPosition.EinzelObjekte)
            {
                if(ea.BestellungArtikelObjektID == this.BestellungArtikelObjektID)
                {
                    objekt = ea;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Builds a new row from a predecessor item; the row must exist before the Menge and
        /// Lagerplatz setters run, because both write into it.
        /// </summary>
        public FolgePositionsObjekt (FolgeArtikelPosition Pos, IPositionsEinzelObjekt Objekt)
        {
            pos = Pos;
            objekt = Objekt;
            
            zdr = ((FolgePositionsObjektCollection) pos.EinzelObjekte).SerialsTable.AddDataRow();
            zdr["BestellungArtikelObjektID"] = objekt.BestellungArtikelObjektID;
            zdr["EinkaufArtikelPositionenID"] = pos.ID;
            zdr[zdr.ObjektIndex] = this;
            // The new row's own quantity starts as the predecessor's transfer quantity.
            Menge = objekt.ÜberführungsMenge;

            // For a Werksauftrag, the purchase price is copied from the position's net unit price
            // only when the predecessor document is a Bestellung. The purchase date is taken from
            // the database connection, and the linked item is saved at once, separately from this
            // row.
            if (pos.Beleg.BelegTyp == BelegTyp.Werksauftrag)
            {
                if (((IPosition)pos.VorgängerPosition).Beleg.BelegTyp == BelegTyp.Bestellung) //von Bestellung wurden Serial etc. übernommen
                {
                    objekt.EKP = pos.EinzelPreisNetto;
                }
                objekt.EinkaufsDatum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
                objekt.Save();
            }
            //Lagerplatz is FolgeLagerPlatz setzen
            LagerPlatz LP = pos.ZielLager;
            // An intermediate, repair or virtual target storage takes precedence; otherwise the
            // location comes from further back in the predecessor chain.
            if((LP != null) && (LP.IsZwischenlager || LP.IsReparaturlager || LP.IstVirtuell))
            {
                Lagerplatz = LP;
            }
            else
            {
                //Lagerplatz des VorhängerObjektes suchen
                IPositionsEinzelObjekt vg = objekt.VorgängerObjekt;
                // Walks back until a PositionsEinzelObjekt is reached. The null check sits inside
                // the loop because null is never a PositionsEinzelObjekt. Example: predecessor A
                // is a FolgePositionsObjekt whose predecessor B is a PositionsEinzelObjekt, so B's
                // location is used; if the chain runs out, objekt's own location is used.
                while(!(vg is PositionsEinzelObjekt))
                {
                    if(vg == null)
                        break;
                    vg = vg.VorgängerObjekt;
                }
                if(vg != null)
                    Lagerplatz = vg.Lagerplatz;
                else
                    Lagerplatz = objekt.Lagerplatz;
            }

            // The predecessor ID is written only when the linked item is itself a follow-on item;
            // otherwise the column is left as the new row had it.
            if (objekt is FolgePositionsObjekt)
            {
                VorgängerID = ((FolgePositionsObjekt) objekt).EinkaufArtikelObjektID;
            }
        }
        
        public void Save()
        {
            // Updates through the row's whole table, so pending changes of other rows in that
            // table are written as well.
            zdr.Table.Update();
        }
        
        public void Delete()
        {
            zdr.Delete();
        }
        
        public LagerPlatz Lagerplatz
        {
            get
            {
                // A null and a 0 in LagerplatzID both mean no location; the setter stores null for
                // both a null location and ID 0, which keeps the two cases consistent.
                if (zdr.IsDBNull("LagerplatzID"))
                {
                    return null;
                }
                
                int id = zdr.GetInt32("LagerplatzID");
                return id == 0 ? null : LagerManager.GetLagerPlatz(id);
            }
            set
            {
                zdr["LagerplatzID"] = (value == null || value.ID == 0 ? (object) null : value.ID);
            }
        }

        /// <summary>
        /// Location of the item returned by VorgängerObjekt, or null when there is none.
        /// </summary>
        public LagerPlatz LagerplatzVgPos
        {
            get
            {
                IPositionsEinzelObjekt vgObj = this.VorgängerObjekt;
                if(vgObj != null)
                    return vgObj.Lagerplatz;
                else
                    return null;
            }
        }
        
        public decimal RestMenge
        {
            get
            {
                // Subtracts from Menge the summed quantities of rows that name this item as
                // predecessor, leaving out the four listed document types. Example: Menge 10 with
                // successors of 3 and 4 in other types gives 3. When getScalar returns null, the
                // full Menge is returned.
                System.Text.StringBuilder s = new System.Text.StringBuilder("SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID");
                s.AppendFormat(" WHERE eao.VorgaengerArtikelObjektID={0}", this.EinkaufArtikelObjektID);
                s.AppendFormat(" AND eb.BelegTyp NOT IN ({0},", (int)BelegTyp.Abbuchung);
                s.AppendFormat("{0},", (int)BelegTyp.Barverkauf);
                s.AppendFormat("{0},", (int)BelegTyp.Lieferschein);
                s.AppendFormat("{0})", (int)BelegTyp.Wareneingang);
                object o = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(s.ToString(), new Parameter[0]);
                if(o != null)
                    return this.Menge - Convert.ToDecimal(o);
                else
                    return this.Menge;
            }
        }

        public decimal RechnungsrestMenge
        {
            get
            {
                // Same calculation as RestMenge, but counts only successors in the four document
                // types that RestMenge leaves out.
                System.Text.StringBuilder s = new System.Text.StringBuilder("SELECT SUM(eao.fpMenge) FROM einkaufartikelobjekt eao JOIN einkaufartikelpositionen eap ON eao.EinkaufArtikelPositionenID=eap.EinkaufArtikelPositionenID JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID");
                s.AppendFormat(" WHERE eao.VorgaengerArtikelObjektID={0}", this.EinkaufArtikelObjektID);
                s.AppendFormat(" AND eb.BelegTyp IN ({0},", (int)BelegTyp.Abbuchung);
                s.AppendFormat("{0},", (int)BelegTyp.Barverkauf);
                s.AppendFormat("{0},", (int)BelegTyp.Lieferschein);
                s.AppendFormat("{0})", (int)BelegTyp.Wareneingang);
                object o = Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(s.ToString(), new Parameter[0]);
                if(o != null)
                    return this.Menge - Convert.ToDecimal(o);
                else
                    return this.Menge;
            }
        }

        public IArtikelPosition Position
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return pos;
            }
        }

        /// <summary>
        /// Forwards to the linked item; this is separate from Menge, which lives in this row.
        /// </summary>
        public decimal ÜberführungsMenge
        {
            get
            {
                return objekt.ÜberführungsMenge;
            }
            set
            {
                objekt.ÜberführungsMenge = value;
            }
        }

        /// <summary>
        /// When the preceding position is itself a follow-on position, searches its items for the
        /// one whose EinkaufArtikelObjektID equals the stored predecessor ID and returns null if
        /// none matches. Every item of that position is cast to FolgePositionsObjekt. Otherwise it
        /// returns the linked item directly.
        /// </summary>
        public IPositionsEinzelObjekt VorgängerObjekt
        {
            get
            {
                if(pos.VorgängerPosition is FolgeArtikelPosition)
                {
                    foreach (FolgePositionsObjekt o in pos.VorgängerPosition.EinzelObjekte)
                    {
                        if(o.EinkaufArtikelObjektID == this.VorgängerID)
                        {
                            return o;
                        }
                    }
                }
                else
                    return objekt;
                return null;
            }
        }

        /// <summary>
        /// Holds the EinkaufArtikelObjektID of the predecessor item; VorgängerObjekt uses it as the
        /// search key.
        /// </summary>
        private int VorgängerID
        {
            get
            {
                return zdr.GetNullsafeInt("VorgaengerArtikelObjektID");
            }
            set
            {
                zdr["VorgaengerArtikelObjektID"] = value;
            }
        }

        /// <summary>
        /// This row's own item ID, used as the predecessor key in the RestMenge and
        /// RechnungsrestMenge queries and by successor items.
        /// </summary>
        public int EinkaufArtikelObjektID
        {
            get { return zdr.GetInt32("EinkaufArtikelObjektID"); }
        }

        public int BestellungArtikelObjektID
        {
            get { return zdr.GetInt32("BestellungArtikelObjektID"); }
        }
        
        public Artikel Artikel
        {
            get
            {
                return objekt.Artikel;
            }
        }
        
        /// <summary>
        /// Stored in this row's fpMenge, so a change here is persisted by this object's Save.
        /// </summary>
        public decimal Menge
        {
            get
            { 
                return zdr.GetDecimal("fpMenge");
            }
            set
            { 
                zdr["fpMenge"] = value;
            }
        }
        /// <summary>
        /// From here on, every property reads and writes the linked item, so changes land on that
        /// object and are not written by this object's Save.
        /// </summary>
        public string Serial
        {
            get
            { 
                return objekt.Serial;
            }
            set
            { 
                objekt.Serial = value;
            }
        }
        public string Charge
        {
            get
            { 
                return objekt.Charge;
            }
            set
            { 
                objekt.Charge = value;
            }
        }
        public string Zeichnungsnummer
        {
            get
            { 
                return objekt.Zeichnungsnummer;
            }
            set
            { 
                objekt.Zeichnungsnummer = value;
            }
        }
        public string Version
        {
            get
            { 
                return objekt.Version;
            }
            set
            { 
                objekt.Version = value;
            }
        }
        public string Bemerkungen
        {
            get
            { 
                return objekt.Bemerkungen;
            }
            set
            { 
                objekt.Bemerkungen = value;
            }
        }
        /// <summary>
        /// Dates are forwarded unchanged as ZephirDate values of the linked item.
        /// </summary>
        public ZephirDate HerstellungsDatum
        {
            get
            { 
                return objekt.HerstellungsDatum;
            }
            set
            { 
                objekt.HerstellungsDatum = value;
            }
        }
        public ZephirDate VerfallsDatum
        {
            get
            { 
                return objekt.VerfallsDatum;
            }
            set
            { 
                objekt.VerfallsDatum = value;
            }
        }
        public ZephirDate EinkaufsDatum
        {
            get
            { 
                return objekt.EinkaufsDatum;
            }
            set
            { 
                objekt.EinkaufsDatum = value;
            }
        }
        public decimal EKP
        {
            get
            { 
                return objekt.EKP;
            }
            set
            { 
                objekt.EKP = value;
            }
        }
        public string Bezeichnung
        {
            get
            { 
                return objekt.Bezeichnung;
            }
            set
            { 
                objekt.Bezeichnung = value;
            }
        }
        /// <summary>
        /// The supplier object and its ID are separate forwarded properties; each one is passed
        /// straight to the linked item.
        /// </summary>
        public Lieferant Lieferant
        {
            get
            { 
                return objekt.Lieferant;
            }
            set
            { 
                objekt.Lieferant = value;
            }
        }
        public int LieferantID
        {
            get
            { 
                return objekt.LieferantID;
            }
            set
            { 
                objekt.LieferantID = value;
            }
        }
        /// <summary>
        /// The manufacturer is also of type Lieferant and is forwarded the same way as the
        /// supplier.
        /// </summary>
        public Lieferant Hersteller
        {
            get
            { 
                return objekt.Hersteller;
            }
            set
            { 
                objekt.Hersteller = value;
            }
        }
        public int HerstellerID
        {
            get
            { 
                return objekt.HerstellerID;
            }
            set
            { 
                objekt.HerstellerID = value;
            }
        }
    }
}
