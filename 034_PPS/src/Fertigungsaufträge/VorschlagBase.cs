/*
 * Base row type that keeps article, stock figures, storage place, remarks and quantity as public
 * fields, marked with attributes for automatic lists and editors. The constructor binds the
 * current user and its database connection, and preselects the standard storage place from the
 * storage settings. Artikel is loaded lazily from ArtikelID, and assigning it keeps ArtikelID and
 * Artikelnummer in step.
 */
namespace PPS.Fertigungsaufträge
{
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using WindowsControlLibrary.Base.Attributes;
    using WindowsControlLibrary.Benutzerverwaltung;

    public class VorschlagBase : IDatabaseRow
    {
        protected User User;
        protected DB_Connection dbConn;

        /// <summary>
        /// Marked as sort key and primary key, starts at 0; outside code reads it only through ID.
        /// </summary>
        [List_AutoSortID, List_InPrimaryKey]
        protected int id = 0;
        [List_AutoHidden]
        public decimal Produziert;
        [List_AutoHidden]
        public decimal Verfügt;
        public decimal NormBestand;
        public decimal Bestand;
        public decimal MinBestand;
        public decimal MaxBestand;
        public string Bemerkungen;
        public LagerPlatz Lager;
        public string Artikelnummer;
        public string Bez1;
        public string Bez2;
        public int ArtikelID;

        #region Properties
        public int ID
        {
            get
            {
                return id;
            }
        }
        private Artikel artikel = null;
        public Artikel Artikel
        {
            get
            {
                // Loads at most once, and only for a valid ID; an invalid ID makes the getter
                // return null unless an object was assigned.
                if (DatensatzToolkit.IsValidID(ArtikelID) && this.artikel == null)
                {
                    this.artikel = Artikel.Load(ArtikelID);
                }
                return this.artikel;
            }
            set
            {
                // Assigning null sets the null-safe ID, but Artikelnummer then keeps its previous
                // value.
                ArtikelID = DatensatzToolkit.GetNullSafeID(value);
                this.artikel = value;
                if (value != null)
                    this.Artikelnummer = value.Artikelnummer;
            }
        }
        #endregion

        protected bool isnew = true;

        /// <summary>
        /// Defaults to one; EmptyStringBehaviour.Zero in the editor attribute governs how an empty
        /// entry is treated.
        /// </summary>
        [WindowsControlLibrary.Base.Attributes.ZephirEditor(ZephirEditor.ETextboxEditorMode.NUMERICOR , null, ZephirEditor.EmptyStringBehaviour.Zero)]
        public decimal Menge = 1;

        public VorschlagBase()
        {
            User = User.Current;
            dbConn = User.Datenbankverbindung;

            // The storage settings are fetched on every construction, so each new row starts at
            // the current standard storage place.
            LagerEinrichtung le = LagerEinrichtung.GetEinrichtung();
            this.Lager = le.Standardlager;
        }
    }
}
