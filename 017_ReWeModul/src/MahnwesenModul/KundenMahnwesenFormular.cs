using System.Data.SqlClient;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using FormularModul;

using Fenvito;

namespace MahnwesenModul
{
    /// <summary>
    /// Beschreibung für MahnwesenFormular.
    /// </summary>
    public partial class KundenMahnwesenFormular : MahnwesenFormular
    {
        #region Konstruktor
        /// <summary>
        /// The base form is fixed to the current user and the customer partner type, so this form
        /// lists customers only.
        /// </summary>
        public KundenMahnwesenFormular()
            : base(Benutzerverwaltung.User.Current, FiBuModul.Base.GeschäftspartnerTyp.Kunde)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
        }
        #endregion Konstruktor
    } // public class KundenMahnwesenFormular : MahnwesenFormular
} // namespace MahnwesenModul
