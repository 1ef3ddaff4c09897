/*
 * Maps one key record and its joined text row onto overrides of the base data class.
 * CreateEntityParameter names the target table and entity label, SelectQuery and LoadFields read
 * one record by ID, and ValidateBeforeSave guards the key ID before GetSaveFields supplies values
 * to write. The private fields only back the public properties, and the two table objects supply
 * column descriptors.
 */
using System.Linq;
using System.Text;
using DatabaseLibrary;
using Fenvito.Dal.Schema;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;

namespace Mehrsprachigkeit
{
    public class Sprachverwaltung : ZephirLockableDatenklasse
    {
        #region Felder

        /// <summary>
        /// Key ID that links the key row to its text row; the values 0 and -1 make
        /// ValidateBeforeSave throw.
        /// </summary>
        private int iStringKeyID;

        /// <summary>
        /// Schema descriptors used only for column names and parameter targets, not for querying
        /// directly.
        /// </summary>
        private Fenvito.Dal.Schema.StringkeyTable table = Fenvito.Dal.Schema.Tables.Stringkey;
        private Fenvito.Dal.Schema.SprachstringTable table2 = Fenvito.Dal.Schema.Tables.Sprachstring;
        private string sAusgeSprache = "";
	private string sDeutsch = "";
	private string sSchlüssel = "";

        #endregion Felder

        #region Konstruktoren

            public Sprachverwaltung()
                : base()
        {
        }

            public Sprachverwaltung(int ID)
                : base(ID)
        {
        }

        #endregion Konstruktoren

        #region Eigenschaften

            public string AusgeSprache
            { get { return sAusgeSprache; } set { sAusgeSprache =  value; } }
        
            public string Deutsch
            { get { return sDeutsch; } set { sDeutsch =  value; } }
        
            public string Schlüssel
            { get { return sSchlüssel; } set { sSchlüssel =  value; } }
        
            public int StringKeyID
            { get { return iStringKeyID; } set { iStringKeyID =  value;} }
        #endregion Eigenschaften

        protected override void CreateEntityParameter(EntityParams Parms)
        {
            // The entity maps to the key table, with the label "Schlüssel" and masculine
            // grammatical gender.
            Parms.Tabelle = Fenvito.Dal.Schema.Tables.Stringkey;
            Parms.EntityBezeichnung = "Schlüssel";
            Parms.EntityGeschlecht = Geschlecht.Männlich;
        }

        protected override Parameter[] GetSaveFields()
        {
            return new Parameter[] {
                        new Parameter(table.aKey, sSchlüssel),
                        new Parameter(table.StringKeyID, iStringKeyID),
                        new Parameter(table2.aText, sDeutsch),
                        new Parameter(table2.aText, sAusgeSprache)
                     };
        }

        protected override void LoadFields(IDataReaderEx RD)
        {
            sSchlüssel = RD.GetString(table.aKey.ColumnName);
            sDeutsch = RD.GetString(table2.aText.ColumnName);
            sAusgeSprache = RD.GetString(table2.aText.ColumnName);
            iStringKeyID = RD.GetInt32(table.StringKeyID.ColumnName);
        }

        protected override string SelectQuery
        {
            get
            {
                // The LEFT JOIN keeps the key row even without a matching text row, in which case
                // the text column is null. ID is appended as a number into the SQL text.
                return new StringBuilder().Append("SELECT k.aKey, k.StringKeyID, s.").Append(table2.aText.ColumnName)
                    .Append(" FROM StringKey k LEFT JOIN sprachstring s on k.StringKeyID=s.StringKeyID WHERE k.StringKeyID=").Append(ID)
                    .ToString();
            }
        }

        protected override void ValidateBeforeSave()
        {
            // A new instance whose StringKeyID was never set keeps the int default 0 and fails
            // here. The message goes through Sprachtools.Translate.
            if (iStringKeyID == -1 || iStringKeyID == 0)
                throw new ZephirIllegalOperationException(Sprachtools.Translate("falsche Eingabe"));
        }
    }
}
