/*
 * Maps the "bundesland" table with BundID as its autoInc primary key and the eight other columns
 * below, all created in declaration order and bound to this instance's alias.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    public sealed class BundeslandTable : Table
    {

        public readonly TableColumn BundID;
        public readonly TableColumn LandID;
        /// <summary>
        /// aBundname has three sibling columns suffixed ENG, SPA and FRE; each is its own column,
        /// and this class selects none of them by language.
        /// </summary>
        public readonly TableColumn aBundname;
        public readonly TableColumn aBundnameENG;
        public readonly TableColumn aBundnameSPA;
        public readonly TableColumn aBundnameFRE;
        public readonly TableColumn aIntrastatKuerzel;
        public readonly TableColumn aISO3166;
        public readonly TableColumn aERechnungKolumbienCode;




        public BundeslandTable(string alias) : base("bundesland", alias)
        {


            // BundID is created before it is made the primary key, so primaryKey does not receive
            // a null field.
            BundID = new TableColumn(this, "BundID");
            this.primaryKey = this.BundID;
            this.autoInc = true;

            LandID = new TableColumn(this, "LandID");
            aBundname = new TableColumn(this, "aBundname");
            aBundnameENG = new TableColumn(this, "aBundnameENG");
            aBundnameSPA = new TableColumn(this, "aBundnameSPA");
            aBundnameFRE = new TableColumn(this, "aBundnameFRE");
            aIntrastatKuerzel = new TableColumn(this, "aIntrastatKuerzel");
            aISO3166 = new TableColumn(this, "aISO3166");
            aERechnungKolumbienCode = new TableColumn(this, "aERechnungKolumbienCode");
        }
    }

}
