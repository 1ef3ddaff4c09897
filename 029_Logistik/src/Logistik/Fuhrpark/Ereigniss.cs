/*
 * Holds one vehicle event record as plain fields behind get/set properties: vehicle id, date,
 * cost, VAT, description, the editor's surname and first name, document number and free text. The
 * ZephirDatenklasse base drives persistence through the overrides. CreateEntityParameter names the
 * table and entity, GetSaveFields turns the fields into column parameters, and LoadFields fills
 * the fields back from a reader. No property setter checks or converts its value.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Logistik.Fuhrpark
{
    public class Ereigniss : ZephirDatenklasse
    {
        private int fahrzeugid;
        private ZephirDate datum;
        private decimal kosten;
        /// <summary>
        /// String fields start as empty strings, so a record that was never loaded returns ""
        /// rather than null from its text properties.
        /// </summary>
        private string bezeichnung="";
        private string bearbeiterName = "";
        private string bearbeiteVorname="";
        private decimal ust;
        /// <summary>
        /// Column descriptors shared by GetSaveFields and LoadFields, so both address the same
        /// columns through the same objects.
        /// </summary>
        private FahrzeugereignisseTable table = Tables.Fahrzeugereignisse;
        private string belegnr="";
        private string textfeld="";

        public Ereigniss(IDatensatz parent):base(parent){}
        public Ereigniss(IDatensatz parent, int id) : base(parent, id) { }

        public int Fahrzeugid
        {
            get { return fahrzeugid; }
            set { fahrzeugid = value; }
        }

        public ZephirDate Datum
        {
            get { return datum; }
            set { datum = value; }
        }

        public decimal Kosten
        {
            get { return kosten; }
            set { kosten = value; }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string BearbeiterName
        {
            get { return bearbeiterName;}
            set { bearbeiterName = value; }
        }

        public string BearbeiterVorname
        {
            get { return bearbeiteVorname;}
            set { bearbeiteVorname = value; }
        }


        public string Textfeld
        {
            get { return textfeld; }
            set { textfeld = value; }
        }

        public decimal UST
        {
            get { return ust; }
            set { ust = value; }
        }

        public string BelegNr
        {
            get { return belegnr;}
            set { belegnr = value; }
        }



        /// <summary>
        /// Tells the base which table holds the record, and gives the display name and masculine
        /// grammatical gender the base uses for it.
        /// </summary>
        protected override void CreateEntityParameter(EntityParams parms) {
            parms.Tabelle = Tables.Fahrzeugereignisse;
            parms.EntityBezeichnung = "Ereigniss";
            parms.EntityGeschlecht = Geschlecht.maskulin;
        }

        protected override Parameter[] GetSaveFields()
        {
            // Each Parameter pairs a column with the current field value. The set must cover the
            // same nine columns that LoadFields reads, or a saved value would not come back on
            // reload.
            Parameter[] p = {
                                new Parameter(table.FahrzeugID, fahrzeugid),
                                new Parameter(table.DatetimeDatum, datum),
                                new Parameter(table.aBezeichnung, bezeichnung),
                                new Parameter(table.aBearbeiterName, bearbeiterName),
                                new Parameter(table.aBearbeiterVorname, bearbeiteVorname),
                                new Parameter(table.fpKosten, kosten),
                                new Parameter(table.fpUST, ust),
                                new Parameter(table.aBelegNr, belegnr),
                                new Parameter(table.aTextfeld, textfeld),
                                
                            };
            return p;
        }
        protected override void LoadFields(IDataReaderEx rd)
        {            
            // Every value is read by the descriptor's ColumnName, so the column order in the
            // result set does not matter.
            fahrzeugid = rd.GetInt32(table.FahrzeugID.ColumnName);
            datum = rd.GetZephirDate(table.DatetimeDatum.ColumnName);
            kosten = rd.GetDecimal(table.fpKosten.ColumnName);
            bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
            bearbeiterName = rd.GetString(table.aBearbeiterName.ColumnName);
            bearbeiteVorname = rd.GetString(table.aBearbeiterVorname.ColumnName);
            ust = rd.GetDecimal(table.fpUST.ColumnName);
            belegnr = rd.GetString(table.aBelegNr.ColumnName);
            textfeld = rd.GetString(table.aTextfeld.ColumnName);
        }
        protected override void ValidateBeforeSave()
        {
        }
       
    }
}
