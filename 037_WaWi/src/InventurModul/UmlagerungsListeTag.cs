/*
 * Groups one or more inventory stock bookings for the same transfer into a single entry of a
 * transfer list. The first booking, given to the constructor, fixes the source and target
 * locations, the outgoing date, the user and the identity fields (variant, batch, serial and
 * drawing number) that later bookings are compared against. AddIvLb adds further bookings and adds
 * their outgoing quantity to the total, and Umbuchen passes the inventory to every booking that is
 * marked as booked. Properties that read the first booking need the list to hold at least one
 * entry, which the parameterless constructor does not add.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using ArtikelModul;

using Inventur = WaWi.Artikel.Inventur.Inventur;
using InventurLagerbuchung = WaWi.Artikel.Inventur.InventurLagerbuchung;
namespace InventurModul
{
    public class UmlagerungsListeTag
    {
        #region Member

        /// <summary>
        /// The user comes from the first booking and is used for the tracking-mode lookups below.
        /// </summary>
        private User user;
        private DB_Connection db_Conn;
        private int ausgangsLagerOrtID;
        private int zielLagerOrtID;
        private int ausgangsLOBereichID;
        private int zielLOBereichID;
        private int ausgangsLOPlatzID;
        private int zielLOPlatzID;
        private DateTime dateAusgang;
        /// <summary>
        /// Running total of the outgoing quantities of all grouped bookings; it is not changed by
        /// the Umlagerungsmenge setter.
        /// </summary>
        private decimal menge;
        private List<InventurLagerbuchung> ivlb = new List<InventurLagerbuchung>();

        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Leaves the list empty and the user unset, so the properties that read the first booking
        /// or the user cannot be used on such an object.
        /// </summary>
        public UmlagerungsListeTag()
        {
        }

        public UmlagerungsListeTag(InventurLagerbuchung il)
        {
            this.user = il.user;
            this.db_Conn = user.Datenbankverbindung;
            ivlb.Add(il);
            this.ausgangsLagerOrtID = il.AusgangsLagerOrtID;
            this.ausgangsLOBereichID = il.AusgangsLOBereichID;
            this.ausgangsLOPlatzID = il.AusgangsLOPlatzID;
            this.zielLagerOrtID = il.ZielLagerOrtID;
            this.zielLOBereichID = il.ZielLOBereichID;
            this.zielLOPlatzID = il.ZielLOPlatzID;
            this.dateAusgang = il.DateAusgang;
            this.menge = il.MengeAusgangslager;
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Weitere Inventurlagerbuchung (Ausgang) hinzufügen
        /// </summary>
        /// <param name="il"></param>
        public void AddIvLb(InventurLagerbuchung il)
        {
            // No check is made here; callers decide through SelbeCharge, SelbeZeichnung or
            // SelbeLagerVariante whether a booking belongs to this group.
            ivlb.Add(il);
            menge += il.MengeAusgangslager;
        }

        /// <summary>
        /// Selbe Charge können alle Buchungen zwischen Ausgang und Eingang aufgelistet werden, wenn das Teil länger unterwegs ist
        /// </summary>
        /// <param name="il"></param>
        /// <returns></returns>
        public bool SelbeCharge(InventurLagerbuchung il)
        {
            // Matches when the batch number, variant and source area all equal those of the first
            // booking.
            return (this.Chargennummer == il.Chargennummer) && (ivlb[0].VariantenID == il.VariantenID) && (ivlb[0].AusgangsLOBereichID == il.AusgangsLOBereichID);
        }

        /// <summary>
        /// Selbe Zeichnung können alle Buchungen zwischen Ausgang und Eingang aufgelistet werden, wenn das Teil länger unterwegs ist
        /// </summary>
        /// <param name="il"></param>
        /// <returns></returns>
        public bool SelbeZeichnung(InventurLagerbuchung il)
        {
            return (this.Zeichnungsnummer == il.Zeichnungsnummer) && (ivlb[0].VariantenID == il.VariantenID) && (ivlb[0].AusgangsLOBereichID == il.AusgangsLOBereichID);
        }

        /// <summary>
        /// LOB und VarID muss passen
        /// </summary>
        /// <param name="il"></param>
        /// <returns></returns>
        public bool SelbeLagerVariante(InventurLagerbuchung il)
        {
            // Compares only variant and source area, with no batch or drawing number.
            return this.VariantenID == il.VariantenID && ivlb[0].AusgangsLOBereichID == il.AusgangsLOBereichID;
        }

        /// <summary>
        /// Ausgang- und Eingang buchen
        /// </summary>
        /// <param name="aktInventur"></param>
        public void Umbuchen(Inventur aktInventur)
        {
            foreach (InventurLagerbuchung il in ivlb)
            {
                // Bookings not marked as booked are skipped.
                if (il.Gebucht)
                    il.Umbuchen(aktInventur);
            }
        }

        #endregion

        #region Properties

        public int AusgangsLagerOrtID
        {
            get
            {
                return ausgangsLagerOrtID;
            }
        }

        public int AusgangsLOBereichID
        {
            get
            {
                return ausgangsLOBereichID;
            }
        }

        public int AusgangsLOPlatzID
        {
            get
            {
                return ausgangsLOPlatzID;
            }
        }

        public int ZielLagerOrtID
        {
            get
            {
                return zielLagerOrtID;
            }
        }

        public int ZielLOBereichID
        {
            get
            {
                return zielLOBereichID;
            }
        }

        public int ZielLOPlatzID
        {
            get
            {
                return zielLOPlatzID;
            }
        }

        public DateTime DateAusgang
        {
            get
            {
                return dateAusgang;
            }
        }

        public DateTime DateEingang
        {
            get
            {
                // Starts from the outgoing date and takes the latest incoming date of any booking,
                // so a group whose incoming dates all lie earlier reports the outgoing date.
                DateTime date = dateAusgang;
                foreach (InventurLagerbuchung il in ivlb)
                {
                    if (il.DateEingang > date)
                        date = il.DateEingang;
                }
                return date;
            }
        }

        public bool Gebucht
        {
            get
            {
                // True as soon as any one booking is booked; the setter marks every booking the
                // same way.
                foreach (InventurLagerbuchung il in ivlb)
                {
                    if (il.Gebucht)
                        return true;
                }
                return false;
            }
            set
            {
                foreach (InventurLagerbuchung il in ivlb)
                {
                    il.Gebucht = value;
                }
            }
        }

        public List<InventurLagerbuchung> InvLBListe
        {
            get
            {
                return ivlb;
            }
        }

        public string Chargennummer
        {
            get
            {
                return ivlb[0].Chargennummer;
            }
        }

        public string Seriennummer
        {
            get
            {
                return ivlb[0].Seriennummer;
            }
        }

        public string Zeichnungsnummer
        {
            get
            {
                return ivlb[0].Zeichnungsnummer;
            }
        }

        public decimal Menge
        {
            get
            {
                return menge;
            }
        }

        public int VariantenID
        {
            get
            {
                return ivlb[0].VariantenID;
            }
        }

        public int LagerbereichID
        {
            get
            {
                return ivlb[0].AusgangsLOBereichID;
            }
        }

        public string VariantenNummer
        {
            get
            {
                return ivlb[0].VarNummer;
            }
        }

        public string VarBezeichnung
        {
            get
            {
                return ivlb[0].VarBezeichnung;
            }
        }

        public bool SerienNrVerw
        {
            get
            {
                // Asks InventurVariante on each read and is true only for the LagerPlusVerkauf
                // mode; the two properties below work the same way for batch and drawing numbers.
                return InventurVariante.SerienNrVerw(user, ivlb[0].VariantenID) == WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf;
            }
        }
        public bool ChargenNrVerw
        {
            get
            {
                return InventurVariante.ChargenNrVerw(user, ivlb[0].VariantenID) == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf;
            }
        }
        public bool ZeichnungsNrVerw
        {
            get
            {
                return InventurVariante.ZeichnungsNrVerw(user, ivlb[0].VariantenID) == WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf;
            }
        }

        public int Count
        {
            get
            {
                return ivlb.Count;
            }
        }

        /// <summary>
        /// Sum of the transfer amounts currently set on the bookings, which may differ from Menge.
        /// </summary>
        public decimal Umlagerungsmenge
        {
            get
            {
                decimal summe = 0.0M;

                foreach (InventurLagerbuchung il in this.ivlb)
                {
                    summe += il.Umlagerungsmenge;
                }
                return summe;
            }
            set
            {
                // Spreads the value over the bookings in list order, filling each up to its
                // outgoing quantity; with outgoing 4, 3 and 5, the value 6 gives 4, 2 and 0.
                decimal summe = 0.0M;

                foreach (InventurLagerbuchung il in this.ivlb)
                {
                    // A value above the total leaves every booking at its outgoing quantity, so 15
                    // with 4, 3 and 5 sets only 12 in all.
                    if (summe + il.MengeAusgangslager < value)
                        il.Umlagerungsmenge = il.MengeAusgangslager;
                    else
                        il.Umlagerungsmenge = value - summe;
                    summe += il.Umlagerungsmenge;
                }
            }
        }
        #endregion
    }
}
