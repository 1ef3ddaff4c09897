/*
 * Holds one condition position as typed properties backed by a ZephirDataRow, and defines
 * BedingungsTyp, whose two values decide which value columns apply. The row constructor reads the
 * columns into properties. The copy constructor adds a new row to a collection's table, copies
 * another position's values into it, stores the table and then reads the ID back. WriteData pushes
 * the properties back into the row without storing it, while SaveUpdateZuordnung writes
 * AktPositionID and PositionID straight to the database by ID. Percentage values apply only to
 * ProzentFertig, and Übergabemenge and MaxTransport apply to every type except Gleichzeitig.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;
using Parameter = DatabaseLibrary.Parameter;
using WindowsControlLibrary.SpecialControls.Einheiten;
namespace PPS.Planung.Technologien
{
    public class BedingungPosition
    {
        private int id;
        private int positionID;
        private int posNr;
        private decimal bedWertProzent;
        private WertEinheit bedWert;
        private WertEinheit übergabemenge;
        private WertEinheit maxTransport;
        private BedingungsTyp bedTyp;
        private string bezeichnung;
        private ZephirDataRow zdr;
        private int aktPositionID;


        private User user = User.Current;
        private DB_Connection dbConn = User.Current.Datenbankverbindung;


        public BedingungPosition()
        {
        }

        public BedingungPosition(ZephirDataRow row)
        {
            zdr = row;
            // The row keeps a reference to this object at its ObjektIndex, so code holding only
            // the row can reach the object.
            zdr[zdr.ObjektIndex] = this;
            ID = row.GetInt32("TPBedienungID");
            PositionID = row.GetInt32("PositionID");
            AktPositionID = row.GetNullsafeInt("AktPositionID");


            // The type is resolved before the value columns because it decides which of them are
            // read.
            BedTyp = BedingungsTyp.GetByID(row.GetInt32("eBedienungsTyp"));
            PosNummer = row.GetInt32("PosNummer");
            Bezeichnung = row.GetString("Bezeichnung");

            // For any other type BedWertProzent keeps the decimal default of 0.
            if(BedTyp == BedingungsTyp.ProzentFertig)
            {
                BedWertProzent = row.GetDecimal("BedienungWert");
            }

            if(BedTyp != BedingungsTyp.Gleichzeitig)
            {
                // A unit ID of 0 counts as no value and leaves the property null. For example,
                // UebergabeMengeWE = 0 skips UebergabeMenge entirely, and WriteData later leaves
                // both columns as they were.
                if(row.GetNullsafeInt("UebergabeMengeWE") != 0)
                {
                    Übergabemenge = new WertEinheit(row.GetDecimal("UebergabeMenge"),
                        EinheitenTabelle.GetEinheitByID(row.GetNullsafeInt("UebergabeMengeWE")));
                }
                if(row.GetNullsafeInt("MaxTransportWE") != 0)
                {
                    MaxTransport = new WertEinheit(row.GetDecimal("MaxTransport"),
                        EinheitenTabelle.GetEinheitByID(row.GetNullsafeInt("MaxTransportWE")));
                }
            }
        }

        // Constructor zum erzeugen aus einem bereits vorhandenen Objekt
        public BedingungPosition(BedingungPosition bedPos, BedingungCollection bdColl, int techPosID)
        {
            // A fresh row is added, so the source's ID is not taken over; the new ID is only known
            // after the Update below.
            zdr = bdColl.Table.AddDataRow();
            zdr[zdr.ObjektIndex] = this;

            // Both PositionID and AktPositionID become techPosID, so the copy is attached to the
            // target position rather than to bedPos's.
            PositionID = techPosID;
            BedTyp = bedPos.BedTyp;
            PosNummer = bedPos.PosNummer;
            Bezeichnung = bedPos.Bezeichnung;
            AktPositionID = techPosID;

            if(BedTyp == BedingungsTyp.ProzentFertig)
            {
                BedWertProzent = bedPos.BedWertProzent;
            }

            if(BedTyp != BedingungsTyp.Gleichzeitig)
            {
                Übergabemenge = bedPos.Übergabemenge;
                MaxTransport = bedPos.MaxTransport;
            }

            // These writes follow the same type rules as WriteData, except that AktPositionID is
            // taken from techPosID.
            zdr["PositionID"] = PositionID;
            zdr["PosNummer"] = PosNummer;
            zdr["Bezeichnung"] = Bezeichnung;
            zdr["eBedienungstyp"] = BedTyp.ID;
            zdr["AktPositionID"] = techPosID;

            if(BedTyp == BedingungsTyp.ProzentFertig)
            {
                zdr["BedienungWert"] = BedWertProzent;
            }

            if(BedTyp != BedingungsTyp.Gleichzeitig)
            {
                if(Übergabemenge != null)
                {
                    zdr["UebergabeMenge"] = Übergabemenge.Wert;
                    zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
                }
                if(MaxTransport != null)
                {
                    zdr["MaxTransport"] = MaxTransport.Wert;
                    zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
                }
            }
            // Update has to run before ID is read, so that ID is taken from the row as it stands
            // once stored.
            bdColl.Table.Update();
            ID = zdr.GetInt32("TPBedienungID");
        }

        public int AktPositionID
        {
            get
            {
                return aktPositionID;
            }
            set
            {
                aktPositionID = value;
            }
        }

        public int PositionID
        {
            get
            {
                return positionID;
            }
            set
            {
                positionID = value;
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public decimal BedWertProzent
        {
            get
            {
                return bedWertProzent;
            }
            set
            {
                bedWertProzent = value;
            }
        }

        public WertEinheit BedWert
        {
            get
            {
                return bedWert;
            }
            set
            {
                bedWert = value;
            }
        }

        public WertEinheit Übergabemenge
        {
            get
            {
                return übergabemenge;
            }
            set
            {
                übergabemenge = value;
            }
        }

        public WertEinheit MaxTransport
        {
            get
            {
                return maxTransport;
            }
            set
            {
                maxTransport = value;
            }
        }

        public BedingungsTyp BedTyp
        {
            get
            {
                return bedTyp;
            }
            set
            {
                bedTyp = value;
            }
        }

        public int PosNummer
        {
            get
            {
                return posNr;
            }
            set
            {
                posNr = value;
            }
        }

        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                bezeichnung = value;
            }
        }

        public ZephirDataRow Row
        {
            get
            {
                return zdr;
            }
            set
            {
                zdr = value;
            }
        }


        /// <summary>
        /// Only changes the row in memory; storing it is left to whoever updates the table. Columns
        /// for a type that does not use them, and columns of null quantities, are not overwritten,
        /// so earlier values remain in the row.
        /// </summary>
        public void WriteData()
        {
            zdr["PositionID"] = PositionID;
            zdr["PosNummer"] = PosNummer;
            zdr["Bezeichnung"] = Bezeichnung;
            zdr["eBedienungstyp"] = BedTyp.ID;
            zdr["AktPositionID"] = AktPositionID;

            if(BedTyp == BedingungsTyp.ProzentFertig)
            {
                zdr["BedienungWert"] = BedWertProzent;
            }

            if(BedTyp != BedingungsTyp.Gleichzeitig)
            {
                if(Übergabemenge != null)
                {
                    zdr["UebergabeMenge"] = Übergabemenge.Wert;
                    zdr["UebergabeMengeWE"] = Übergabemenge.AktEinheit.ID;
                }
                if(MaxTransport != null)
                {
                    zdr["MaxTransport"] = MaxTransport.Wert;
                    zdr["MaxTransportWE"] = MaxTransport.AktEinheit.ID;
                }
            }
        }


        /// <summary>
        /// Goes straight to the database through the current user's connection instead of through
        /// the row, so the row's PositionID and AktPositionID columns are not changed here. The
        /// statement affects only the record whose TPBedienungID equals ID, so ID must be set
        /// first.
        /// </summary>
        public void SaveUpdateZuordnung()
        {
            try
            {
                User.Current.Datenbankverbindung.nonquery("update techPositionBedienung set AktPositionID =" + AktPositionID +", " + "PositionID= "+ PositionID + 
									" where TPBedienungID =" + ID, new Parameter[0]);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

    /// <summary>
    /// Enum-like type with a private constructor, so the two static fields below are its only
    /// instances and can be compared by reference, as the position code does.
    /// </summary>
    public class BedingungsTyp : EnumWrapper
    {
        private BedingungsTyp(int val, string bez)
            : base(val, bez)
        {
        }
        /// <summary>
        /// Hides the base method so callers get a typed array instead of having to cast the
        /// EnumWrapper result.
        /// </summary>
        new public static BedingungsTyp[] GetValues()
        {
            return (BedingungsTyp[])EnumWrapper.GetValues(typeof(BedingungsTyp));
        }
        /// <summary>
        /// Looks up the instance for a stored ID through EnumWrapper; the row constructor uses it
        /// to turn the eBedienungsTyp column into a type.
        /// </summary>
        new public static BedingungsTyp GetByID(int val)
        {
            return (BedingungsTyp)EnumWrapper.GetByID(typeof(BedingungsTyp), val);
        }

        /// <summary>
        /// The numbers 1 and 2 are the IDs written to and read from the eBedienungsTyp column.
        /// </summary>
        public static BedingungsTyp Gleichzeitig = new BedingungsTyp(1, "gleichzeitig");
        public static BedingungsTyp ProzentFertig = new BedingungsTyp(2, " % fertig");
    }
}
