using System.Drawing.Imaging;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using Stammdaten;

namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Zusammenfassung für Import.
    /// </summary>
    public partial class Import : System.Windows.Forms.Form
    {
        #region delegates, events and eventhandlers

        #region Delegates
        private delegate void GetItemsDelegate(ZephirListView lv);
        /// <summary>
        /// stepsize is a plain int, so nothing here keeps it positive or within the progress bar's
        /// range.
        /// </summary>
        private delegate void IncrementProgressbarDelegate(int stepsize);

        /// <summary>
        /// Definiert eine Delegatefunktion über die der ParentControl der Progressbar
        /// Umgebung unsichtbar gemacht werden kann
        /// </summary>
        private delegate void SetProgressbarParentVisibleDelegate(bool visible);
        #endregion

        #region Private Member
        /// <summary>
        /// Struktur für die ValueMerker des TreeView
        /// a.) Übergeordnete Artikelstammnummer
        /// b) Verweis auf den zugehörige TreeView/Topartikel
        /// </summary>
        private struct merker_top
        {
            /// <summary>
            /// As a struct, merker_top is copied by value; a copy still refers to the same
            /// TreeNode, so changes made to Node through any copy affect the shown tree.
            /// </summary>
            public string		Topstamm;
            public System.Windows.Forms.TreeNode	Node;
        }

        /// <summary>
        /// Struktur für einen ValueMerker der TreeViews
        /// a.) Untergeordnete Artikelstammnummer
        /// b) Verweis auf den zugehörigen TreeView/Unterartikel
        /// </summary>
        private struct merker_unter
        {
            /// <summary>
            /// In a default-initialised merker_unter, Unterstamm and Node are both null, so check
            /// them before use.
            /// </summary>
            public string			Unterstamm;
            public System.Windows.Forms.TreeNode	Node;
        }
        #endregion

        #endregion
    }
}
