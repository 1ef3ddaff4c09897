/*
 * Wraps a single row of a parts list's data table as a typed position, with each property reading
 * or writing one column addressed by an index constant on Stückliste. Setters for price and
 * quantity columns ask the owning list to recalculate its derived columns. Two flags are packed as
 * bits into the print-control integer, and serial, drawing and batch handling are packed as 2-bit
 * fields into another integer. The unit and the purchase factor are cached objects, and changing
 * the unit swaps in a matching factor. Stock plannings for the position are loaded lazily from the
 * lagerplanung table, and the static Lagerplanen2 picks or creates one planning, adjusts its
 * quantity and saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using DatabaseLibrary;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Stückliste
{
    /// <summary>
    /// One parts-list position backed by a row it does not own; the row lives in the owning list's
    /// DataTable, so every change goes straight into that table.
    /// </summary>
    public class StücklistenPosition : IDatabaseRow, ILagerplanung
    {
        /// <summary>
        /// Owning list; supplies the table, column indexes, the list ID and the recalculation hook.
        /// </summary>
        private Stückliste stklist;
        private ZephirDataRow dataRow;
        /// <summary>
        /// Cached unit, built on first read of WaWiEinheit; later direct writes to the unit columns
        /// are not reflected until this is replaced through the setter.
        /// </summary>
        private WaWiEinheit einheit;
        /// <summary>
        /// Cached purchase factor; filled by the EinkaufsFaktorID getter or setter and read by the
        /// WaWiEinheit setter.
        /// </summary>
        private EinkaufsFaktor ekf;
        /// <summary>
        /// Lazily loaded plannings for this position; stays null until LagerplanungsListe runs.
        /// </summary>
        private List<Lagerplanung> lagerPlanungen;

        /// <summary>
        /// Appends a new row to the list's table, links it to the list ID and sets empty defaults.
        /// The factor is set before the unit so that the unit setter finds a cached factor to
        /// re-derive from.
        /// </summary>
        public StücklistenPosition(Stückliste Stklist)
        {
            this.stklist = Stklist;
            this.dataRow = this.stklist.DataTable.AddDataRow();

            this.dataRow[Stückliste.iStuecklistenID] = this.stklist.SL_ID;
            this.EinkaufsFaktorID = EinkaufsFaktor.Leer_EinkaufsFaktorID;
            this.WaWiEinheit = WaWiEinheit.LeereEinheit;
        }

        /// <summary>
        /// Wraps an existing row as it is, without writing any defaults.
        /// </summary>
        public StücklistenPosition(Stückliste Stklist, ZephirDataRow DataRow)
        {
            this.stklist = Stklist;
            this.dataRow = DataRow;
        }

        /// <summary>
        /// Inserts a row at the given index and takes the table's current row. This relies on
        /// InsertRow making the new row current. Unlike the first constructor, no factor or unit
        /// defaults are written.
        /// </summary>
        public StücklistenPosition(Stückliste Stklist, int Pos)
        {
            this.stklist = Stklist;
            this.stklist.DataTable.InsertRow(Pos);
            this.dataRow = this.stklist.DataTable.CurrentDataRow;

            this.dataRow[Stückliste.iStuecklistenID] = this.stklist.SL_ID;
        }

        //
        // Properties
        //

        public PositionsTyp Art
        {
            set
            {
                this.dataRow[Stückliste.iArt] = value;
            }
            get
            {
                return (PositionsTyp)this.dataRow.GetSByte(Stückliste.iArt);
            }
        }

        /// <summary>
        /// Read-only view of the same column as Art.
        /// </summary>
        public PositionsTyp Positionstyp
        {
            get { return (PositionsTyp)this.dataRow.GetSByte(Stückliste.iArt); }
        }

        public ZephirDate ZeichnungsDatum
        {
            get
            {
                return this.dataRow.GetZephirDate(Stückliste.iZeichnDatum);
            }
            set
            {
                this.dataRow[Stückliste.iZeichnDatum] = value;
            }
        }

        public SerienNrVerw SerienNrVerw
        {
            // Bits 0–1 of SerialChargenType; e.g. 0x19 gives 0x19 & 3 = 1.
            get { return SerienNrVerw.GetByID(SerialChargenType & 0x03); }
        }

        public ZeichnungsNrVerw ZeichnungsNrVerw
        {
            // Bits 2–3; for 0x19, (0x19 >> 2) & 3 = 6 & 3 = 2.
            get { return ZeichnungsNrVerw.GetByID((SerialChargenType >> 2) & 0x03); }
        }

        public ChargenNrVerw ChargenNrVerw
        {
            // Bits 4–5; for 0x19, (0x19 >> 4) & 3 = 1.
            get { return ChargenNrVerw.GetByID((SerialChargenType >> 4) & 0x03); }
        }


        /// <summary>
        /// enthält alle, anzeigbaren Objekte
        /// </summary>
        public SingleObjects Objekte
        {
            get
            {
                // Column addressed by name rather than index; the as-cast yields null when the
                // stored value is not a SingleObjects.
                return (this.dataRow["Objekte"] as SingleObjects);
            }
            set
            {
                this.dataRow["Objekte"] = value;
            }
        }

        public WaWiEinheit WaWiEinheit
        {
            get
            {
                // Built once from the unit ID and unit-mode columns, then served from the cache.
                if (this.einheit == null)
                {
                    this.einheit = new WaWiEinheit(EinheitenTabelle.GetEinheitByID(this.dataRow.GetInt32(Stückliste.iEinheitID)), (WaWiEinheitModus)this.dataRow.GetInt32(Stückliste.ieEinheitModus));
                }

                return (this.einheit);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // A different unit object triggers the full path of factor re-derivation plus the
                // ID and mode writes. An unloaded cache (null) also counts as different. If it is
                // the same object, only a changed mode is written.
                if (einheit != value)
                {
                    // wenn noch kein EKF gesetzt wurde, dann erstmal die alte ID holen
                    // wichtig für Artikelstücklisten, da diese die ID immer erst nachlaufend (nach Artikelanlage)
                    // setzen können
                    if (this.ekf == null)
                    {
                        // Going through the property setter loads the cached factor from the
                        // stored ID. Without this, this.ekf would be null on the next line.
                        this.EinkaufsFaktorID = this.dataRow.GetInt32(Stückliste.iEkFaktorID);
                    }

                    // Looks up the factor with the same purchase quantity, display factor and
                    // direction but keyed to the new unit ID, and stores its ID. The cached ekf
                    // object itself is left as it was.
                    this.dataRow[Stückliste.iEkFaktorID] = EinkaufsFaktor.GetEinkaufsFaktor(this.ekf.EKMenge, this.ekf.FaktorEkZuLagerZurAnzeige, value.ID, this.ekf.bFaktorLagerZuEk).ID;
                    this.dataRow[Stückliste.ieEinheitModus] = value.Modus;
                    this.dataRow[Stückliste.iEinheitID] = value.ID;
                    this.einheit = value;
                    return;
                }

                if (einheit.Modus != value.Modus)
                {
                    this.dataRow[Stückliste.ieEinheitModus] = value.Modus;
                }
            }
        }

        public Stückliste Stückliste
        {
            get { return this.stklist; }
        }

        public ReadOnlyCollection<Lagerplanung> Lagerplanungen
        {
            get
            {
                // Reading this forces the lazy load; AsReadOnly needs the list to be non-null.
                return this.LagerplanungsListe.AsReadOnly();
            }
        }

        private List<Lagerplanung> LagerplanungsListe
        {
            get
            {
                if (this.lagerPlanungen == null)
                {
                    // Loads all planning IDs for this position. The position ID is an int
                    // concatenated into the SQL text.
                    IList IDs = User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT LagerplanungID FROM lagerplanung WHERE StklstPosID=" + this.ID, new Parameter[0]);

                    // If the query yields null, the field stays null and the next read tries
                    // again.
                    if (IDs != null)
                    {
                        this.lagerPlanungen = new List<Lagerplanung>();

                        foreach (int lpID in IDs)
                        {
                            // Each planning is constructed from its ID, one object per row
                            // returned.
                            this.lagerPlanungen.Add(new Lagerplanung(lpID));
                        }
                    }
                }

                return this.lagerPlanungen;
            }
        }
        public bool IsNew
        {
            get { return this.dataRow.IsNew; }
        }

        public bool KalkulationsSperre
        {
            set
            {
                // Ignored for labour-time positions, so their lock flag can never be set or
                // cleared through this property.
                if (this.Art != PositionsTyp.ArbeitszeitPosition)
                {
                    // Bit 0x80000 of the print-control integer; other bits are preserved by
                    // ModifyDszTag.
                    this.ModifyDszTag(0x80000, value);
                }                          
            }
            get
            {
                return (this.CheckDszTag(0x80000));
            }

        }

        public bool Markiert
        {
            set
            {
                // Bit 0x40000; e.g. DSZ 5 with the mark set becomes 0x40005.
                this.ModifyDszTag(0x40000, value);
            }
            get
            {
                return (this.CheckDszTag(0x40000));
            }

        }

        public decimal Einzelpreis
        {
            set
            {
                this.dataRow[Stückliste.iEinzelpreis] = value;
                // Recalculates the list's derived columns after every price change. The false
                // argument is passed unchanged to CalcAuxColumns.
                this.stklist.CalcAuxColumns(false);
            }
            get
            {
                return (this.dataRow.GetDecimal(Stückliste.iEinzelpreis));
            }

        }

        public decimal EkPreis
        {
            set
            {
                this.dataRow[Stückliste.iEK] = value;
                this.stklist.CalcAuxColumns(false);
            }
            get
            {
                return (this.dataRow.GetDecimal(Stückliste.iEK));
            }

        }

        public decimal Ertrag
        {
            get
            {
                // No setter here; the value comes from the row as it stands.
                return (this.dataRow.GetDecimal(Stückliste.iErtrag));
            }

        }

        public decimal EzLohnminuten
        {
            set
            {
                // Stored as whole tenths of a minute in an unsigned 16-bit value: 2.5 becomes 25,
                // and reading gives 25 / 10 = 2.5. Convert.ToUInt16 rounds to nearest, ties to
                // even. It throws OverflowException for negative input or for results above 65535,
                // so 6553.5 minutes is the maximum.
                this.dataRow[Stückliste.iDeziLohnminuten] = Convert.ToUInt16(value * 10);
            }
            get
            {
                return (this.dataRow.GetDecimal(Stückliste.iDeziLohnminuten) / 10);
            }

        }

        public decimal Gesamtpreis
        {
            set
            {
                this.dataRow[Stückliste.iGesamtpreis] = value;
                this.stklist.CalcAuxColumns(false);
            }
            get
            {
                return (this.dataRow.GetDecimal(Stückliste.iGesamtpreis));
            }

        }

        public decimal Marge
        {
            get
            {
                return (this.dataRow.GetDecimal(Stückliste.iMarge));
            }

        }

        public decimal Menge
        {
            set
            {
                this.dataRow[Stückliste.iMenge] = value;
                this.stklist.CalcAuxColumns(false);
            }
            get
            {
                // A database NULL quantity reads as 0 instead of throwing.
                if (this.dataRow.IsDBNull(Stückliste.iMenge))
                {
                    return 0;
                }

                return (this.dataRow.GetDecimal(Stückliste.iMenge));
            }

        }

        public decimal MengeProPreis
        {
            set
            {
                this.dataRow[Stückliste.iEPMenge] = value;
                this.stklist.CalcAuxColumns(false);
            }
            get
            {
                // A zero or negative price unit is rewritten to 1 in the row during the read, so
                // this never returns less than 1 and dividing by it is never by zero.
                if (this.dataRow.GetDecimal(Stückliste.iEPMenge) <= 0)
                {
                    this.dataRow[Stückliste.iEPMenge] = 1;
                }

                return (this.dataRow.GetDecimal(Stückliste.iEPMenge));
            }

        }

        public decimal Rabatt
        {
            set
            {
                this.dataRow[Stückliste.iRabatt] = value;
            }
            get
            {
                return this.dataRow.GetDecimal(Stückliste.iRabatt);
            }
        }

        public decimal SumLohnminuten
        {
            get
            {
                // Per-unit minutes times quantity; e.g. 2.5 × 4 = 10.
                return (EzLohnminuten * this.Menge);
            }
        }

        public int ArtikelID
        {
            get
            {
                return (this.dataRow.GetNullsafeInt(Stückliste.iArtikelID));
            }
            set
            {
                this.dataRow[Stückliste.iArtikelID] = value;
            }
        }

        public int DSZ
        {
            get
            {
                return (this.dataRow.GetInt32(Stückliste.iDSZ));
            }
            set
            {
                this.dataRow[Stückliste.iDSZ] = value;
            }
        }

        public int EinkaufsFaktorID
        {
            get
            {
                int value = this.dataRow.GetInt32(Stückliste.iEkFaktorID);

                // The factor is cached from the first ID read. A later change to the column made
                // outside the setter does not refresh it.
                if (this.ekf == null)
                {
                    this.ekf = EinkaufsFaktor.GetEinkaufsFaktor(value);
                }

                return value;
            }
            set
            {
                this.dataRow[Stückliste.iEkFaktorID] = value;
                // Keeps the cached factor in step with the written ID.
                this.ekf = EinkaufsFaktor.GetEinkaufsFaktor(value);
            }
        }

        /// <summary>
        /// int - Primärschlüssel
        /// </summary>
        public int ID
        {
            set
            {
                this.dataRow[Stückliste.iStklst_PosID] = value;
            }
            get
            {
                return (this.dataRow.GetInt32(Stückliste.iStklst_PosID));
            }

        }

        public int KostenstelleID
        {
            set
            {
                this.dataRow[Stückliste.iKostenstelleID] = DB_Connection.NullsafeInt(value);
            }
            get
            {
                return (this.dataRow.GetNullsafeInt(Stückliste.iKostenstelleID));
            }
        }

        public int KostentraegerID
        {
            set
            {
                this.dataRow[Stückliste.iKostenträgerID] = DB_Connection.NullsafeInt(value);
            }
            get
            {
                return this.dataRow.GetNullsafeInt(Stückliste.iKostenträgerID);
            }
        }

        public int LagerplatzID
        {
            set
            {
                this.dataRow[Stückliste.iLagerplatzID] = DB_Connection.NullsafeInt(value);
            }
            get
            {
                return this.dataRow.GetNullsafeInt(Stückliste.iLagerplatzID);
            }
        }

        public int Position
        {
            set
            {
                this.dataRow[Stückliste.iPosition] = value;
            }
            get
            {
                return (this.dataRow.GetInt32(Stückliste.iPosition));
            }

        }

        public int SerialChargenType
        {
            set
            {
                this.dataRow[Stückliste.iSerialChargenType] = value;
            }
            get
            {
                return this.dataRow.GetNullsafeInt(Stückliste.iSerialChargenType);
            }
        }

        public int StSchl_VK
        {
            set
            {
                int stsch = value;

                // A zero key is replaced by the ID of the null tax key. The getter applies the
                // same substitution, so 0 is never stored or returned.
                if (stsch == 0)
                {
                    stsch = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID;
                }

                this.dataRow[Stückliste.iStSchl_VK] = DB_Connection.NullsafeInt(stsch);
            }
            get
            {
                int id = this.dataRow.GetNullsafeInt(Stückliste.iStSchl_VK);

                if (id == 0)
                {
                    id = Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID;
                }

                return id;
            }
        }

        /// <summary>
        /// Stücklisten ID
        /// </summary>
        public int StuecklistenID
        {
            set
            {
                this.dataRow[Stückliste.iStuecklistenID] = value;
            }
            get
            {
                return (this.dataRow.GetInt32(Stückliste.iStuecklistenID));
            }

        }

        public string _DSZ
        {
            get
            {
                // Formats the raw print-control integer into its display characters via the list.
                return Stückliste.GetDruckSteuerzeichen(this.dataRow.GetInt32(Stückliste.iDSZ));
            }
        }

        public string _KalkulationsSperre
        {
            get
            {
                // Display marker for grids: "*" when the lock bit is set, otherwise empty.
                if (!this.CheckDszTag(0x80000))
                {
                    return "";
                }

                return "*";
            }

        }

        public string _Markiert
        {
            get
            {
                // Same "*"-or-empty marker for bit 0x40000.
                if (!this.CheckDszTag(0x40000))
                {
                    return "";
                }

                return "*";
            }

        }

        public string Artikelnummer
        {
            set
            {
                this.dataRow[Stückliste.iArtikelnummer] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iArtikelnummer));
            }

        }

        public string Beschreibung
        {
            set
            {
                this.dataRow[Stückliste.iBeschreibung] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iBeschreibung));
            }

        }

        public string Beschreibung2
        {
            set
            {
                this.dataRow[Stückliste.iBeschreibung2] = value;
            }
            get
            {
                return (this.dataRow.GetNullsafeString(Stückliste.iBeschreibung2));
            }

        }

        public string Bezeichnung
        {
            set
            {
                this.dataRow[Stückliste.iBezeichnung] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iBezeichnung));
            }

        }

        public string Bezeichnung_mit_Marker
        {
            get
            {
                // Despite the name, the Bezeichnung column is not read. The result is a preview of
                // the rich text, or empty when that text is null or only whitespace.
                string rt = this.RichText;
                string bez = "";

                if (rt != null && rt.Trim() != "")
                {
                    bez = Converter.VorschauText(rt);
                }

                return bez;
            }

        }

        public string Einheit
        {
            get
            {
                // Reading this may build the cached unit as a side effect.
                return this.WaWiEinheit.Bezeichnung;
            }

        }

        public string RichText
        {
            set
            {
                this.dataRow[Stückliste.iRichText] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iRichText));
            }

        }

        public string ZeichnungsNummer
        {
            set
            {
                this.dataRow[Stückliste.iZeichnNummer] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iZeichnNummer));
            }

        }

        public string ZeichnungsVersion
        {
            set
            {
                this.dataRow[Stückliste.iZeichnVersion] = value;
            }
            get
            {
                return (this.dataRow.GetString(Stückliste.iZeichnVersion));
            }
        }

        //
        // Methoden
        //

        private bool CheckDszTag(int I)
        {
            // BitVector32's indexer with an int treats it as a mask and is true only when every
            // bit of the mask is set.
            BitVector32 vector = new BitVector32(this.dataRow.GetInt32(Stückliste.iDSZ));

            return vector[I];
        }

        /// <summary>
        /// Appends to the cached list, so LagerplanungsListe must already have loaded it, otherwise
        /// lagerPlanungen is null.
        /// </summary>
        private Lagerplanung CreateLagerplanung(LagerplanungsTyp Typ)
        {
            Lagerplanung lp = new Lagerplanung(Typ);
            this.lagerPlanungen.Add(lp);

            return lp;
        }

        public void Delete()
        {
            // For plain-article positions, the article ID is recorded in the list's del_table. It
            // is read before Delete so the row's values are still available.
            if (this.dataRow.GetInt32(Stückliste.iArt) == (int)PositionsTyp.NormalerArtikel)
            {
                this.stklist.del_table.Add(this.dataRow.GetInt32(Stückliste.iArtikelID));
            }

            this.dataRow.Delete();
        }

        //
        // Implementation - StueckListe
        //

        private Lagerplanung Lagerplanung(LagerplanungsTyp Planungstyp)
        {
            // Finds this position's planning of the given type. With no match, an unsaved planning
            // of that type is returned instead.
            object lpID = User.Current.Datenbankverbindung.getScalar(string.Format("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungstyp={0} AND StklstPosID={1}", (int)Planungstyp, this.ID), new Parameter[0]);

            if (lpID == null)
            {
                return new Lagerplanung(Planungstyp);
            }
            return new Lagerplanung(Convert.ToInt32(lpID));
        }

        public void Lagerplanen(LagerplanungsTyp Planungstyp, decimal menge, DateTime datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Lagerplatz, Option Option, bool Reservieren)
        {
            // Laden der vorhandenen Lagerplanungen
            IList<Lagerplanung> PosList = this.Lagerplanungen;

            LagerplanungHelper.Lagerplanen(this.lagerPlanungen, Planungstyp, menge, datum, Beleg, PosID, ArtikelObjekt, Lagerplatz, Option, Reservieren);
        }

        private void ModifyDszTag(int I, bool BSet)
        {
            int Pos = Stückliste.iDSZ;
            // Read-modify-write of the whole integer: only the masked bits change, e.g. clearing
            // 0x80000 from 0x80005 leaves 5.
            BitVector32 vector = new BitVector32(this.dataRow.GetInt32(Pos));

            vector[I] = BSet;
            this.dataRow[Pos] = vector.Data;
        }

        /// <summary>
        ///  setzt alle Werte auf 0
        /// </summary>
        public void SetInitValues(bool TextPos)
        {
            // Every setter writes straight into the row. The price and quantity setters each
            // trigger a recalculation, so the list recalculates several times during this reset.
            this.ArtikelID = 0;
            this.Artikelnummer = "";
            this.Bezeichnung = "";
            this.Beschreibung = "";
            this.Beschreibung2 = "";

            this.ZeichnungsNummer = "";
            this.ZeichnungsVersion = "";
            this.ZeichnungsDatum = null;

            this.MengeProPreis = 1;
            this.Einzelpreis = System.Decimal.Zero;
            this.Gesamtpreis = System.Decimal.Zero;
            this.EkPreis = System.Decimal.Zero;
            this.Rabatt = System.Decimal.Zero;
            this.Menge = 1;
            // Factor before unit, so the unit setter re-derives a standard-unit factor from it.
            this.EinkaufsFaktorID = EinkaufsFaktor.StandardEinkaufsFaktorID;
            this.WaWiEinheit = WaWiEinheit.StandardEinheit;
            this.LagerplatzID = 0;
            this.EzLohnminuten = System.Decimal.Zero;

            this.SerialChargenType = 0;

            // -1 is passed through DB_Connection.NullsafeInt rather than stored directly.
            this.KostentraegerID = -1;
            this.KostenstelleID = -1;

            // -1 is not 0, so the null-tax-key substitution in the setter does not apply here.
            this.StSchl_VK = -1;

            this.DSZ = 0;
        }

        /// <summary>
        /// Finds or creates the single planning to adjust in the given list, sets its type, article
        /// and location, then changes its quantity. It stamps document data when the quantity is
        /// non-zero and saves it. It returns early without saving only when the option is not Neu
        /// and no candidate is found. Beleg and ArtikelObjekt are dereferenced without null checks.
        /// </summary>
        public static void Lagerplanen2(List<Lagerplanung> Lagerplanungen, LagerplanungsTyp Planungstyp, decimal Menge, DateTime Datum, IBeleg Beleg, int PosID, ArtikelObjekt ArtikelObjekt, LagerPlatz Lagerplatz, Option Option, bool RelativeMenge, bool PositionReservieren)
        {
            #region PosTyp ermitteln
            // Wenn kein Planungstyp übergeben wird (None) muss der Typ selbst ermittelt werden.
            // Z.B. für Stücklisten, die immer alle als None übergeben
            if (Planungstyp == LagerplanungsTyp.None)
            {
                // Return documents are tested before the general purchase and sales tests, so a
                // return that would also pass those is still classed as a return.
                if (BelegTypen.IsRetourebelegEK(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Rückgabe;
                }
                else if (BelegTypen.IsRetourebelegVK(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Rücknahme;
                }
                else if (BelegTypen.IsEinkaufbeleg(Beleg.BelegTyp))
                {
                    Planungstyp = LagerplanungsTyp.Bestellt;
                }
                else if (BelegTypen.IsVerkaufbeleg(Beleg.BelegTyp))
                {
                    // On a sales document the flag chooses between reserving and committing stock.
                    Planungstyp = (PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt);
                }
                else
                {
                    Planungstyp = LagerplanungsTyp.None;
                }
            }
            #endregion

            Lagerplanung lp = null;

            // Bestandsführung
            bool bestandsführendArtikel = ArtikelObjekt.Artikel.BasisArtikel.Bestandführung;

            LagerPlatz lagerplatz;
            bool anyPlatz;
            bool serialcharge;
            // Stock-managed articles match only plannings on the given location and count as
            // serial/batch-bound. Otherwise any location matches and the location is cleared
            // later.
            if (bestandsführendArtikel)
            {
                lagerplatz = Lagerplatz;
                anyPlatz = false;
                serialcharge = true;
            }
            else
            {
                lagerplatz = null;
                anyPlatz = true;
                serialcharge = false;
            }

            foreach (Lagerplanung pos in Lagerplanungen)
            {
                // The non-short-circuit | evaluates both sides; for bools the result equals ||.
                if (pos.LagerPlatz == lagerplatz | anyPlatz)
                {
                    if (Planungstyp == LagerplanungsTyp.Verfügt || Planungstyp == LagerplanungsTyp.Reserviert)
                    {
                        // For a commit or reserve request, any existing committed, reserved or
                        // ordered planning is reused and retyped below.
                        if (pos.LagerplanungsTyp == LagerplanungsTyp.Verfügt || pos.LagerplanungsTyp == LagerplanungsTyp.Reserviert || 
                            pos.LagerplanungsTyp == LagerplanungsTyp.Bestellt)
                        {
                            lp = pos;
                            break;
                        }
                    }
                    else
                    {
                        // For other types, a planning of the same type or its negated counterpart
                        // is reused.
                        if(pos.LagerplanungsTyp == Planungstyp || pos.LagerplanungsTyp == Planungstyp.Negate())
                        {
                            lp = pos;
                            break;
                        }
                    }
                }
            }

            if (lp == null)
            {
                // Erstelle eine neue Lagerplan
                if (Option == Option.Neu)
                {
                    // Eine rein neue Lagerplan ohne Berücksichtigung von Platz und Seriennummer
                    // hinzufügen, z.B. wenn Auftragszeit zu Betrag umgewandelt wird
                    if (Planungstyp == LagerplanungsTyp.Verfügt)
                    {
                        // A commit request becomes a reservation when PositionReservieren is set.
                        lp = LagerplanungHelper.CreateLagerplanung(PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt, Lagerplanungen);
                    }
                    else
                    {
                        lp = LagerplanungHelper.CreateLagerplanung(Planungstyp, Lagerplanungen);
                    }
                }
                else
                {
                    // Es soll mit irgendeiner vorhandenen Lagerplanung weitergearbeitet werden
                    List<Lagerplanung> lpList = Lagerplanungen;

                    // This fallback ignores the planning type. With any-location matching and no
                    // location given, it simply takes the first entry.
                    if (lpList.Count > 0)
                    {
                        if (Lagerplatz == null && !serialcharge)
                        {
                            // 1.Kriterium, falls der Platz nicht angegeben worden ist, nehm die erste Lagerplanung
                            lp = lpList[0];
                        }
                        else
                        {
                            foreach (Lagerplanung lagerp in lpList)
                            {
                                // 2.Kriterium anhand Menge
                                if (Menge == lagerp.Menge)
                                {
                                    lp = lagerp;
                                    break;
                                }
                            }
                        }
                    }

                    // Falls keine Lagerplanungen gefunden worden sind,
                    // dann können wir nichts mehr tun.
                    if (lp == null)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Only reachable when an existing planning matched. For non-stock articles, a
                // location stored on that planning is dropped.
                if (anyPlatz && (lp.LagerPlatz != null))
                {
                    lagerplatz = null;
                }

                // Planungstyp anpassen, die Umwandlung von Lagerplanungen erfolgt mitte Negate() -Methode
                lp.LagerplanungsTyp = Planungstyp;
            }

            lp.Artikel = ArtikelObjekt.Artikel;
            // For non-stock articles this writes null, clearing any location the planning had.
            lp.LagerPlatz = lagerplatz;

            // Nur beim bearbeiten von vorhandenen Lagerplanungen dürfen die
            // anderen Informationen nicht verändert werden
            if (Option == Option.Neu)
            {
                // An unset date means the database server's current date is used.
                lp.Termin = Datum == default(DateTime)
                                ? User.Current.Datenbankverbindung.GetDate()
                                : Datum;
            }

            //
            // Menge modifizieren
            //
            if (Beleg.BelegTyp == BelegTyp.VK_Gutschrift || Beleg.BelegTyp == BelegTyp.VK_Retoure)
            {
                // Sales credits and returns: an undo subtracts, and anything else overwrites the
                // quantity, e.g. 5 with 2 gives 3 on undo and 2 otherwise.
                if (Option == Option.Rückgängig)
                {
                    lp.Menge -= Menge;
                }
                else
                {
                    lp.Menge = Menge;
                }
            }
            else
            {
                // Other documents move by the absolute amount: a normal call adds it and an undo
                // removes it. With 5 held, -2 gives 7 normally and 3 on undo; +3 gives 8 and 2.
                if (Menge < 0)
                {
                    if (Option == Option.Rückgängig)
                    {
                        lp.Menge += Menge;
                    }
                    else
                    {
                        lp.Menge -= Menge;
                    }
                }
                else
                {
                    if (Option == Option.Rückgängig)
                    {
                        lp.Menge -= Menge;
                    }
                    else
                    {
                        lp.Menge += Menge;
                    }
                }
            }

            // A planning brought to zero is saved without refreshing its partner, document number,
            // date or link IDs.
            if (lp.Menge != 0)
            {
                // Trägt nur die, noch gebrauchten Daten ein
                lp.Geschäftspartner = Beleg.Geschäftspartner == null ? "" : Beleg.Geschäftspartner.Firmenname;
                lp.Belegnummer = Beleg.VolleNummer;
                lp.Erstellt = Beleg.Erstellt.Date;

                lp.WaWiBelegID = ((IDatabaseRow)Beleg).ID;
                lp.WaWiBelegPosID = PosID;
                // The position link is filled from ArtikelObjekt.ArtikelID as written.
                lp.StklstPosID = ArtikelObjekt.ArtikelID;
            }

            lp.Save();

            //
            // Falls die Lagerplanung neu ist, und anschließend gelöscht wird ( z.B. bei Bearbeitung eines Auftrags ),
            // dann müssen wir Sie auch aus dem lokalen Cach entfernen
            //
            if (lp.ID == 0)
            {
                // Keeps the caller's list in step after Save; the list is changed in place.
                Lagerplanungen.Remove(lp);
            }
        }
    }
}
