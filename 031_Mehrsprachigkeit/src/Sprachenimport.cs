using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Mehrsprachigkeit
{
    public class SprachStringHelper2 {

        public ListViewItem lvi;
        public int MandantenspracheID;
        public int SprachStringID;
        public int StringKeyID;
        public int Version;
        public string Comment_CUR;
        public string Comment_ORG;
        public string Sprachstring_CUR;
        public string Sprachstring_GER;
        public string Sprachstring_ORG;
        public string StringKey;
        /// <summary>
        /// -1 is the default until a width is assigned, so code reading this field must handle a
        /// negative value rather than treat it as a pixel count.
        /// </summary>
        public int MaxPixelBreite = -1;
    }

#if false // SpracheHelper: the fuller copy (with ToString) stands in SprachModul.cs
    public class SpracheHelper
    {
        public int MandSprachID;
        public string BasisSprache;
        public string CultureName;
        public string ISO639_2B;
        
        /// <summary>
        /// The ZJson is built with the current user's ISO639_2B code whenever a SpracheHelper is
        /// created, so User.Current must already be set.
        /// </summary>
        public DatabaseLibrary.JSON.ZJson zjSprachbezeichnung = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B);
    }
#endif

}
