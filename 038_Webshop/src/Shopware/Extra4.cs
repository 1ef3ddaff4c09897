/*
 * These classes map rows of the s_articles family of tables (articles, details, downloads,
 * suppliers, categories, attributes, prices, images) to objects and write them back through a
 * SqlGenerator. Each table class keeps its own static _id_ counter: constructors that take a
 * connection seed it once through MaxID, loaded objects adopt their stored id through the ID
 * setter, which raises the counter, and new objects take the next number, so ids are assigned in
 * memory before any insert. Load reads a single row and marks the object Loaded, and each Save
 * decides from ExportGenerator.Modus whether to write anything, then marks the object Saved in
 * every mode. MediaTyps keeps a shared album-name-to-id map read from s_media_album.
 */
namespace Webshop.Shopware
{
    using DatabaseLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Text;
    using System.Web.UI;
    using System.Windows.Forms;

    /// <summary>
    /// Holds an extension and album pair for a media type, and builds the static album lookup that
    /// every instance shares.
    /// </summary>
    public class MediaTyps
    {
        /// <summary>
        /// Prefix put before an album name that is already in the map, so that two albums with the
        /// same name can both be looked up.
        /// </summary>
        public static readonly string SubDir = "|-> ";

        public string Extension;
        /// <summary>
        /// Static and only ever set to "unknown" by the connection constructor. Clearing the map
        /// does not reset it, so once set it stays set for later constructions.
        /// </summary>
        public static string MtUnknown = "";
        public string Album;
        public int AlbumID;

        /// <summary>
        /// Static, so the map built by one instance is the one every instance reads and extends.
        /// The connection constructor rebuilds it, and the other constructor adds album names it
        /// does not find.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, int> dictAlbum = new System.Collections.Generic.Dictionary<string, int>();

        public MediaTyps(DB_Connection DbConn)
        {
            // The map is emptied first so that each construction rebuilds it from the current
            // table rows instead of mixing in older entries.
            dictAlbum.Clear();

            ZephirDataTable zdt = new ZephirDataTable(DbConn, "SELECT * FROM s_media_album");
            zdt.First();
            while (!zdt.EOF)
            {
                // The first album with a name is stored under that name and a later one under the
                // prefixed name. For example, albums "Bilder" with ids 3 and 7 give "Bilder"->3
                // and "|-> Bilder"->7. A third album of the same name would make Add throw,
                // because the prefixed key then already exists.
                if (dictAlbum.ContainsKey(zdt.GetString("name")))
                {
                    dictAlbum.Add(SubDir + zdt.GetString("name"), zdt.GetInt32("id"));
                }
                else
                {
                    dictAlbum.Add(zdt.GetString("name"), zdt.GetInt32("id"));
                }
                string albumName = zdt.GetString("name");
                if (albumName == "Sonstiges" || albumName == s_media.ALBUM_SONSTIGES) MtUnknown = "unknown";
                zdt.Next();
            }

        }

        /// <summary>
        /// Needs the map built by the connection constructor beforehand. Album2 is the lookup key,
        /// while Album is only stored as given.
        /// </summary>
        public MediaTyps(string Extension, string Album, string Album2)
        {
            this.Album = Album;
            this.Extension = Extension;
            // An album name not yet known is registered under s_media.ALBUM_SONSTIGES_ID. In that
            // case AlbumID takes that id as well.
            if (!dictAlbum.TryGetValue(Album2, out AlbumID)) { AlbumID = s_media.ALBUM_SONSTIGES_ID; dictAlbum.Add(Album2, AlbumID); }
        }

    }


    /// <summary>
    /// An article row. It holds its main detail row and its image and download dictionaries as
    /// members, not as columns.
    /// </summary>
    public class s_articles : sw_base
    {
        private static int _id_;
        public string name;
        public ZephirDate datum;
        public string description_long;
        public int main_detail_id;
        public int supplierID;
        public bool active;
        public int taxID;
        public string metaTitle;
        public string description;
        public string keywords;
        public int pricegroupActive;
        public int crossbundlelook;
        public int notification;
        public int laststock;
        public int mode;
        public int imgCounter = 0;
        public s_articles_details articles_details;
        public Dictionary<int, s_articles_img> dictAI;
        public Dictionary<int, s_articles_downloads> dictDwnl;
        /// <summary>
        /// Members left out of the insert: the related objects and the image counter, which are not
        /// columns of s_articles.
        /// </summary>
        private static readonly List<string> ignoreOnInsert = new List<string> { "articles_details", "imgCounter", "dictAI", "dictDwnl" };
        /// <summary>
        /// Columns left out of updates, so updates keep these values as they are in the database.
        /// </summary>
        private static readonly List<string> ignoreOnUpdate = new List<string> { "pricegroupActive", "crossbundlelook", "notification", "laststock", "template", "mode" };
        public string template = string.Empty;
        public DateTime changetime = DateTime.Now;

        /// <summary>
        /// An ArtikelID below zero skips the lookup. A missing row and a skipped lookup both end
        /// with a freshly allocated id. For example, with the counter seeded at 500, the new
        /// article gets 501.
        /// </summary>
        public s_articles(DB_Connection dbConn, int ArtikelID)
        {
            // The counter is seeded from the database only while it is still zero, so this happens
            // once per process and later objects keep counting in memory.
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
            if (ArtikelID > -1)
            {
                using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles WHERE id={0}", ArtikelID), new Parameter[] { }))
                {
                    if (Load(drx))
                    {
                        // Load has already set id. Assigning it through ID raises the counter when
                        // the stored id is higher than any id handed out so far.
                        ID = id;
                        return;
                    }
                }
            }
            // The id and the counter advance together, so the next new article gets the following
            // number.
            id = _id_ = _id_ + 1;
        }

        /// <summary>
        /// Finds the article through the detail row that carries the order number. If several
        /// detail rows match, Load reads only the first row returned.
        /// </summary>
        public s_articles(DB_Connection dbConn, string OrderNumber)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
            using (DataReaderEx drx = dbConn.getResultReaderEx("SELECT a.*  FROM s_articles a JOIN s_articles_details ad ON a.id=ad.articleID WHERE ad.ordernumber=" + DbTools.ValueToDBValue(OrderNumber), new Parameter[] { }))
            {
                if (Load(drx))
                {
                    ID = id;
                    return;
                }
            }
            id = _id_ = _id_ + 1;
        }

        /// <summary>
        /// The setter keeps the counter at least as large as any id assigned. For example, with the
        /// counter at 10, setting ID to 25 lifts it to 25, and the next new object gets 26.
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        /// <summary>
        /// Reads at most one row. It returns false and leaves the fields untouched when the reader
        /// has no further row. The Nullsafe getters are used for the columns that may hold NULL.
        /// </summary>
        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                id = drx.GetInt32("id");
                mode = drx.GetInt32("mode");
                name = drx.GetString("name");
                active = drx.GetBoolean("active");
                template = drx.GetString("template");
                laststock = drx.GetInt32("laststock");
                changetime = drx.GetDateTime("changetime");
                notification = drx.GetInt32("notification");
                crossbundlelook = drx.GetInt32("crossbundlelook");
                pricegroupActive = drx.GetInt32("pricegroupActive");
                datum = drx.GetZephirDate("datum");
                taxID = drx.GetNullsafeInt("taxID");
                keywords = drx.GetNullsafeString("keywords");
                supplierID = drx.GetNullsafeInt("supplierID");
                description = drx.GetNullsafeString("description");
                main_detail_id = drx.GetNullsafeInt("main_detail_id");
                // This field is filled from the description_long column.
                description_long = drx.GetNullsafeString("description_long");
                metaTitle = drx.GetNullsafeString("metaTitle");
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns one entry per detail row, keyed by order number and sorted by it. Two detail
        /// rows with the same order number make Add throw.
        /// </summary>
        public static SortedList<string, Artikelz> ReloadAll4List(DB_Connection dbConn)
        {
            SortedList<string, Artikelz> _Shop_Articles = new SortedList<string, Artikelz>();
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT a.id AS A_ID,a.name,a.active AS A_Active,d.id AS D_ID,d.ordernumber,d.active AS D_Active FROM s_articles a JOIN s_articles_details d ON a.id=d.articleID");
            zdt.First();
            while (!zdt.EOF)
            {
                Artikelz ex = new Artikelz()
                {
                    Name = zdt.GetString("name"),
                    OrderNumber = zdt.GetString("ordernumber"),
                    Aktiv_A = zdt.GetBoolean("A_Active"),
                    Aktiv_D = zdt.GetBoolean("D_Active"),
                    ID_A = zdt.GetInt32("A_ID"),
                    ID_D = zdt.GetInt32("D_ID")
                };

                _Shop_Articles.Add(ex.OrderNumber, ex);
                zdt.Next();
            }
            return _Shop_Articles;
        }



        /// <summary>
        /// Builds description_long as a single HTML paragraph from plain text, keeps the line
        /// breaks, and returns the result as well as storing it.
        /// </summary>
        public string SetDescriptionLong_PlainText(string Kurztext)
        {
            try
            {
                StringBuilder tmp = new StringBuilder();
                // Null or empty input leaves the builder empty, so description_long becomes an
                // empty string.
                if (!string.IsNullOrEmpty(Kurztext))
                {
                    // Carriage returns are removed first, so both CRLF and LF input split into the
                    // same lines.
                    string[] sourceText = Kurztext.Replace("\r", "").Split('\n');
                    using (Html32TextWriter output = new Html32TextWriter(new StringWriter(tmp)))
                    {
                        output.WriteFullBeginTag("p");
                        // Despite its name, the flag turns true after the first line. A break is
                        // written before every line except the first, so "a\nb" becomes a, a
                        // break, then b inside the paragraph.
                        bool firstLine = false;
                        foreach (var sl in sourceText)
                        {
                            if (firstLine) output.WriteBreak(); else firstLine = true;
                            // Tabs and double spaces are swapped for single marker characters
                            // before encoding. This lets them come through WriteEncodedText intact
                            // so the step below can expand them into non-breaking spaces.
                            output.WriteEncodedText(sl.Replace('\t', '¸').Replace("  ", "Ð"));
                        }
                        output.WriteEndTag("p");
                    }
                }

                // Each encoded marker becomes non-breaking spaces. A tab gives four and a double
                // space gives two, so "a\tb" ends as "a&nbsp;&nbsp;&nbsp;&nbsp;b". This relies on
                // the writer encoding those markers as &#184; and &#208;.
                description_long = tmp.Replace("&#184;", "&nbsp;&nbsp;&nbsp;&nbsp;").Replace("&#208;", "&nbsp;&nbsp;").ToString();
            }
            catch
            {
                // Any exception in the HTML building falls back to wrapping the converter's text
                // for Kurztext in a plain paragraph.
                description_long = "<p>" + WindowsControlLibrary.Misc.Converter.ConvertToTextIfNot(Kurztext) + "</p>";
            }
            return description_long;
        }

        public override List<string> IgnoreOnInsert
        {
            get { return ignoreOnInsert; }
        }

        public override List<string> IgnoreOnUpdate
        {
            get { return ignoreOnUpdate; }
        }

        /// <summary>
        /// Writes only in mode alle. In every other mode nothing is written, but the object is
        /// still marked Saved.
        /// </summary>
        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A detail row of an article, keyed here by the article id it belongs to.
    /// </summary>
    public class s_articles_details : sw_base
    {
        public int articleID;
        public string ordernumber;
        public string suppliernumber;
        public string ean;
        public bool active;
        public int position;
        public decimal instock;
        public decimal stockmin;
        public decimal weight;
        public decimal width;
        public decimal height;
        public decimal length;
        public int unitID;
        public int kind = 1; //h채ufigste Variante ist 1
        /// <summary>
        /// Both units default to one, and Load also maps NULL to one, so a missing unit never turns
        /// into zero.
        /// </summary>
        public decimal purchaseunit = decimal.One;
        public decimal referenceunit = decimal.One;
        public string packunit;


        /// <summary>
        /// Looks up by article id rather than by detail id, so Load takes the first matching detail
        /// row. If none exists, the article id is still set and a new detail id is allocated.
        /// </summary>
        public s_articles_details(DB_Connection dbConn, int ArticleID)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);

            using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles_details WHERE articleID={0}", ArticleID), new Parameter[] { }))
            {
                if (Load(drx))
                {
                    ID = id;
                    return;
                }
                else
                {
                    articleID = ArticleID; //Im R체ckgabewert dabei lassen; Typisch f체r Varianten-Shops
                }
            }
            id = _id_ = _id_ + 1;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                active = drx.GetBoolean("active");
                articleID = drx.GetInt32("articleID");
                id = drx.GetInt32("id");
                kind = drx.GetInt32("kind");
                ordernumber = drx.GetString("ordernumber");
                position = drx.GetInt32("position");
                ean = drx.GetNullsafeString("ean");
                height = drx.GetNullsafeDecimal("height");
                instock = drx.GetNullsafeDecimal("instock");
                length = drx.GetNullsafeDecimal("length");
                unitID = drx.GetNullsafeInt("unitID");
                // NULL is read as 1 instead of 0, which matches the field defaults.
                purchaseunit = drx.IsDBNull("purchaseunit") ? 1 : drx.GetDecimal("purchaseunit");
                referenceunit = drx.IsDBNull("referenceunit") ? 1 : drx.GetDecimal("referenceunit");
                packunit = drx.GetNullsafeString("packunit");
                stockmin = drx.GetNullsafeDecimal("stockmin");
                suppliernumber = drx.GetNullsafeString("suppliernumber");
                weight = drx.GetNullsafeDecimal("weight");
                width = drx.GetNullsafeDecimal("width");

                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each class has its own counter, so detail ids are counted separately from article ids.
        /// </summary>
        private static int _id_ = 0;

        /// <summary>
        /// Column list for stock mode: the key and the two stock columns.
        /// </summary>
        private static readonly List<string> liLagerbestand = new List<string> { "id", "instock", "stockmin" };

        /// <summary>
        /// Mode alle passes null to the base Save. Mode Lagerbestand passes liLagerbestand instead.
        /// Any other mode writes nothing.
        /// </summary>
        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    Save(SqlGen, null);
                    break;
                case swModus.Lagerbestand:
                    Save(SqlGen, liLagerbestand);
                    break;
            }

            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A download file attached to an article.
    /// </summary>
    public class s_articles_downloads : sw_base
    {
        private static int _id_;
        public int size;
        public int articleID;
        public string filename;
        public string description;

        /// <summary>
        /// Does not seed the counter. If it runs before any connection constructor, ids start at 1.
        /// </summary>
        public s_articles_downloads()
        {
            id = _id_ = _id_ + 1;
        }

        /// <summary>
        /// Reads the download with the given id. A missing row leaves a new object with the next
        /// counter id.
        /// </summary>
        public s_articles_downloads(DB_Connection dbConn, int ID)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
            using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles_downloads WHERE id={0}", ID), new Parameter[] { }))
            {
                if (Load(drx)) { this.ID = id; return; }
            }
            id = _id_ = _id_ + 1;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                id = drx.GetInt32("id");
                size = drx.GetInt32("size");
                filename = drx.GetString("filename");
                articleID = drx.GetInt32("articleID");
                description = drx.GetString("description");
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// L채d alle Shopware Downloads eines Artikels
        /// </summary>
        /// <param name="dbConn">Connection</param>
        /// <param name="ArticleID">ArtikelId</param>
        /// <returns>Dictonary mit SW-Id als Schlüssel</returns>
        public static Dictionary<int, s_articles_downloads> LoadAll4Dwnl(DB_Connection dbConn, int ArticleID)
        {
            // Runs one query for the ids and then one constructor per id, and each constructor
            // runs its own single-row query.
            Dictionary<int, s_articles_downloads> dictDwnl = new Dictionary<int, s_articles_downloads>();
            IList liIds = dbConn.getSingleColumn_Raw(string.Format("SELECT id FROM s_articles_downloads WHERE articleID={0}", ArticleID), new Parameter[] { });
            for (int i = 0; i < liIds.Count; i++)
            {
                //Get SW-DownloadArticle
                s_articles_downloads swar = new s_articles_downloads(dbConn, Convert.ToInt32(liIds[i]));
                // Keyed by the id that was loaded. A row that has vanished between the two queries
                // gets a fresh id instead.
                dictDwnl.Add(swar.id, swar);
            }
            return dictDwnl;
        }

        /// <summary>
        /// Löscht den Download aus der DB.
        /// </summary>
        /// <param name="dbConn">Connection</param>
        public void Delete(DB_Connection dbConn)
        {
            // Deletes at once through the connection rather than through the SqlGenerator, then
            // marks the object Deleted.
            dbConn.nonquery(string.Format("DELETE FROM s_articles_downloads WHERE id={0}", id), new Parameter[] { });
            _status_ = swStatus.Deleted;
        }

        /// <summary>
        /// Downloads are written in both mode alle and mode Medium.
        /// </summary>
        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                case swModus.Medium:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A supplier row. Its strings default to empty, so a supplier that was not found still has
    /// non-null values.
    /// </summary>
    public class s_articles_supplier : sw_base
    {
        private static int _id_;
        public string img = string.Empty;
        public string link = string.Empty;
        public string name = string.Empty;

        public s_articles_supplier(DB_Connection dbConn, int ID)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);
            // An ID below zero skips the lookup and only allocates a new id.
            if (ID > -1)
            {
                using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles_supplier WHERE id={0}", ID), new Parameter[] { }))
                {
                    if (Load(drx))
                    {
                        this.ID = id;
                        return;
                    }
                }
            }
            id = _id_ = _id_ + 1;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                id = drx.GetInt32("id");
                img = drx.GetString("img");
                link = drx.GetString("link");
                name = drx.GetString("name");
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A link between an article and a category. It is never read from the database here.
    /// </summary>
    public class s_articles_categories : sw_base
    {
        private static int _id_;
        public int articleID;
        public int categoryID;

        /// <summary>
        /// A new link that takes the next counter id. The counter is not seeded from the database
        /// here.
        /// </summary>
        public s_articles_categories()
        {
            id = _id_ = _id_ + 1;
        }

        /// <summary>
        /// Wraps an existing row id and marks it Loaded without reading any columns. The ID setter
        /// raises the counter past that id.
        /// </summary>
        public s_articles_categories(int ID)
        {
            this.ID = ID;
            _status_ = swStatus.Loaded;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        /// <summary>
        /// Deletes one row per id in zdt, so zdt must have an "id" column. The table is cleared
        /// afterwards, so a second call deletes nothing.
        /// </summary>
        public static void Cleaner(DB_Connection dbConn, ZephirDataTable zdt)
        {
            zdt.First();
            while (!zdt.EOF)
            {
                dbConn.nonquery("DELETE FROM s_articles_categories WHERE id=" + zdt.GetString("id"), new Parameter[] { });
                zdt.Next();
            }
            zdt.Clear();
        }

        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A category link that also records a parent category.
    /// </summary>
    public class s_articles_categories_ro : sw_base
    {
        private static int _id_;
        public int articleID;
        public int categoryID;
        public int parentCategoryID;

        public s_articles_categories_ro()
        {
            id = _id_ = _id_ + 1;
        }

        public s_articles_categories_ro(int ID)
        {
            this.ID = ID;
            _status_ = swStatus.Loaded;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    // Only objects still in status New are inserted, and the id returned by Insert
                    // replaces the in-memory id. Loaded objects are not updated, yet they are
                    // still marked Saved.
                    if (_status_ == swStatus.New) id = SqlGen.Insert(this);
                    break;
            }
            _status_ = swStatus.Saved;
        }

        /// <summary>
        /// Works like the cleaner above, but on s_articles_categories_ro.
        /// </summary>
        public static void Cleaner(DB_Connection dbConn, ZephirDataTable zdt)
        {
            zdt.First();
            while (!zdt.EOF)
            {
                dbConn.nonquery("DELETE FROM s_articles_categories_ro WHERE id=" + zdt.GetString("id"), new Parameter[] { });
                zdt.Next();
            }
            zdt.Clear();
        }
    }

    /// <summary>
    /// An attribute row looked up by both the article id and the detail id.
    /// </summary>
    public class s_articles_attributes : sw_base
    {
        private static int _id_;
        public int articleID;
        public int articledetailsID;

        /// <summary>
        /// Only a row matching both ids is loaded. Otherwise the object gets the next counter id.
        /// </summary>
        public s_articles_attributes(DB_Connection dbConn, int ArtikelID, int ArtikelDetailID)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);

            using (DataReaderEx drx = dbConn.getResultReaderEx("SELECT * FROM s_articles_attributes" +
                                                                 string.Format(" WHERE articleID={0} AND articledetailsID={1}", ArtikelID, ArtikelDetailID), new Parameter[] { }))
            {
                if (Load(drx))
                {
                    ID = id;
                    return;
                }
            }
            id = _id_ = _id_ + 1;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                articledetailsID = drx.GetInt32("articledetailsID");
                articleID = drx.GetInt32("articleID");
                id = drx.GetInt32("id");
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// A price row of an article detail within a price group.
    /// </summary>
    public class s_articles_prices : sw_base
    {
        private static int _id_;

        public int articleID;
        public int articledetailsID;
        public double price;
        public double pseudoprice;
        public double baseprice;
        public decimal percent;
        /// <summary>
        /// The defaults describe a price that starts at quantity 1 and has the to value "beliebig",
        /// in price group "EK".
        /// </summary>
        public int from = 1;
        public string to = "beliebig";
        public string pricegroup = "EK";

        /// <summary>
        /// A null or empty pricegroup keeps "EK". The counter is not seeded from the database here.
        /// </summary>
        public s_articles_prices(string pricegroup)
        {
            // Every construction uses up a counter value, even when Load replaces the id
            // afterwards. For example, with the counter at 40, LoadAll builds an object with id 41
            // and then loads id 12. The counter stays at 41.
            id = _id_ = _id_ + 1;
            if (!string.IsNullOrEmpty(pricegroup)) this.pricegroup = pricegroup;
        }

        public static SortedDictionary<int, s_articles_prices> LoadAll(DB_Connection dbConn, int ArtikelID)
        {
            SortedDictionary<int, s_articles_prices> dictPreise = new SortedDictionary<int, s_articles_prices>();
            using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles_prices WHERE articleID={0}", ArtikelID), new Parameter[] { }))
            {
                // Loops once per row the reader reports. Each Load reads the next row, and a
                // failed read simply adds nothing.
                for (int i = 0; i < drx.Rows; i++)
                {
                    s_articles_prices spp = new s_articles_prices(null);
                    if (spp.Load(drx))
                    {
                        // Keyed by the stored id, so the result comes out in ascending id order.
                        dictPreise.Add(spp.id, spp);
                    }
                }
            }
            return dictPreise;
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                // Set through ID so that the counter rises past stored ids.
                ID = drx.GetInt32("id");
                to = drx.GetString("to");
                from = drx.GetInt32("from");
                percent = drx.GetDecimal("percent");
                articleID = drx.GetInt32("articleID");
                pricegroup = drx.GetString("pricegroup");
                pseudoprice = drx.GetNullsafeDouble("pseudoprice");
                articledetailsID = drx.GetInt32("articledetailsID");
                baseprice = drx.GetNullsafeDouble("baseprice");
                price = drx.GetNullsafeDouble("price");
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies every value except id, pricegroup and price. The clone gets a new id and the
        /// given group, and its price stays 0 until it is set.
        /// </summary>
        public s_articles_prices Clone(string pricegroup)
        {
            return new s_articles_prices(pricegroup) { to = to, from = from, percent = percent, articleID = articleID, baseprice = baseprice, pseudoprice = pseudoprice, articledetailsID = articledetailsID };
        }

        /// <summary>
        /// Prices are written in modes Preis, alle and eBay_Preis.
        /// </summary>
        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.Preis:
                case swModus.alle:
                case swModus.eBay_Preis:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }

    /// <summary>
    /// An image row of an article, with its attribute row and its media entry.
    /// </summary>
    public class s_articles_img : sw_base
    {
        private static int _id_;
        public int articleID;
        /// <summary>
        /// A new image defaults to being the main image at position 1.
        /// </summary>
        public int main = 1;
        public int position = 1;
        public int width;
        public int height;
        public string img;
        public string extension;
        public string description = string.Empty;
        public string relations = string.Empty;
        public int? media_id;
        public int? parent_id;
        public int? article_detail_id;
        public s_articles_img_attributes aiAttr;
        public s_media media;
        /// <summary>
        /// The attribute and media objects are left out of the insert because they are not columns
        /// of s_articles_img.
        /// </summary>
        private static readonly List<string> ignoreOnInsert = new List<string> { "aiAttr", "media" };

        /// <summary>
        /// A new image that takes the next counter id.
        /// </summary>
        public s_articles_img()
        {
            id = _id_ = _id_ + 1;
        }

        /// <summary>
        /// Unlike the other classes, this constructor allocates no new id when ImageID is below
        /// zero or no row is found.
        /// </summary>
        public s_articles_img(DB_Connection dbConn, int ImageID)
        {
            if (_id_ == 0) _id_ = MaxID(dbConn, GetType().Name);

            if (ImageID > -1)
            {
                using (DataReaderEx drx = dbConn.getResultReaderEx(string.Format("SELECT * FROM s_articles_img WHERE id={0}", ImageID), new Parameter[] { }))
                {
                    if (Load(drx))
                    {
                        // Attributes are loaded for every image that was found. The media entry is
                        // loaded only when media_id holds a value.
                        aiAttr = new s_articles_img_attributes(dbConn, ImageID);
                        ID = id;
                        if (media_id.HasValue) media = new s_media(dbConn, media_id.Value);
                    }
                }
            }
        }

        public int ID
        {
            get { return id; }
            set { id = value; if (value > _id_) _id_ = value; }
        }

        public bool Load(DataReaderEx drx)
        {
            if (drx.Read())
            {
                id = drx.GetInt32("id");
                img = drx.GetString("img");
                main = drx.GetInt32("main");
                height = drx.GetInt32("height");
                articleID = drx.GetInt32("articleID");
                extension = drx.GetString("extension");
                description = drx.GetString("description");
                relations = drx.GetString("relations");
                position = drx.GetInt32("position");
                width = drx.GetInt32("width");
                drx.GetNullableInt("article_detail_id", ref article_detail_id);
                drx.GetNullableInt("media_id", ref media_id);
                drx.GetNullableInt("parent_id", ref parent_id);
                _status_ = swStatus.Loaded;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs one query for the ids and then one constructor per id, each loading its row
        /// together with its attributes and media.
        /// </summary>
        public static Dictionary<int, s_articles_img> LoadAll4Article(DB_Connection dbConn, int ArticleID)
        {
            Dictionary<int, s_articles_img> dictAI = new Dictionary<int, s_articles_img>();
            IList liIds = dbConn.getSingleColumn_Raw(string.Format("SELECT id FROM s_articles_img WHERE articleID={0}", ArticleID), new Parameter[] { });
            for (int i = 0; i < liIds.Count; i++)
            {
                //Get SW-Image
                s_articles_img swbi = new s_articles_img(dbConn, Convert.ToInt32(liIds[i]));
                // Keyed by the id set by the constructor.
                dictAI.Add(swbi.id, swbi);
            }
            return dictAI;
        }

        /// <summary>
        /// Löscht das Bild aus der DB.
        /// </summary>
        /// <param name="dbConn">Connection</param>
        public void Delete(DB_Connection dbConn)
        {
            // Deletes at once through the connection, bypassing the SqlGenerator, and marks the
            // image Deleted.
            dbConn.nonquery(string.Format("DELETE FROM s_articles_img WHERE id={0}", id), new Parameter[] { });
            _status_ = swStatus.Deleted;
        }

        public override List<string> IgnoreOnInsert
        {
            get { return ignoreOnInsert; }
        }

        /// <summary>
        /// Images are written in both mode alle and mode Medium. In other modes nothing is written,
        /// though the image is still marked Saved.
        /// </summary>
        public override void Save(SqlGenerator SqlGen)
        {
            switch (ExportGenerator.Modus)
            {
                case swModus.alle:
                case swModus.Medium:
                    Save(SqlGen, null);
                    break;
            }
            _status_ = swStatus.Saved;
        }
    }
}
