/*
 * Lets the user view and edit which ledger account is assigned to each posting role held in a
 * FiBuParameter object. The constructor hands the current user to every account picker.
 * LoadFibuParameter copies the eighteen account fields into their pickers, and UpdateFibuParameter
 * copies the pickers back into the same fields. The two methods use the same field-to-picker
 * pairs, so a field added to one must also be added to the other.
 */
using FiBuModul.Sachkonto;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.FiBuEinrichtung
{
    public partial class SKR_GER : UserControl, ISKRControl
    {
        /// <summary>
        /// Builds a new list with 3, 4 and 99 on every read, so a caller that changes it does not
        /// affect other callers.
        /// </summary>
        public List<int> SKR_Nr => new List<int>() { 3, 4, 99 };

        public SKR_GER()
        {
            // Must run before the loop below, because it creates the pickers and adds them to
            // Controls.
            InitializeComponent();

            User user = User.Current;

            // With no current user, the pickers keep their default User.
            if (user == null) return;

            // Looks only at direct children; InitializeComponent adds all eighteen pickers there,
            // so each one receives the user.
            foreach (Control ctl in Controls)
            {
                if (ctl is SachKontoPicker)
                    (ctl as SachKontoPicker).User = user;
            }
        }

        /// <summary>
        /// A null argument throws on the first assignment, before any picker changes.
        /// </summary>
        public void LoadFibuParameter(FiBuParameter FibuParameter)
        {
            ucAufwKurs.Konto = FibuParameter.AufwendungenKurskonto;
            ucErlöse.Konto = FibuParameter.Erlöskonto;
            ucErträgeKurs.Konto = FibuParameter.ErträgeKurskonto;
            ucForderungen.Konto = FibuParameter.Forderungenkonto;
            ucHauptkasse.Konto = FibuParameter.Hauptkassekonto;
            ucKasse.Konto = FibuParameter.Kassekonto;
            ucKosten.Konto = FibuParameter.Kostenkonto;
            ucKuSkonti.Konto = FibuParameter.KuSkontikonto;
            ucLiSkonti.Konto = FibuParameter.LiSkontikonto;
            ucMwSt.Konto = FibuParameter.MwStkonto;
            ucPosten.Konto = FibuParameter.Postenkonto;
            // The field PostenkontoKasse is paired with the picker ucDurchlfKostenKasse, even
            // though the names differ.
            ucDurchlfKostenKasse.Konto = FibuParameter.PostenkontoKasse;
            ucSaldenvortragKu.Konto = FibuParameter.SaldenvortragKukonto;
            ucSaldenvortragLi.Konto = FibuParameter.SaldenvortragLikonto;
            ucSaldenvortragSK.Konto = FibuParameter.SaldenvortragSKkonto;
            ucVerbindlichkeiten.Konto = FibuParameter.Verbindlichkeitenkonto;
            ucTransitKasse.Konto = FibuParameter.TransitKasseKonto;
            ucVorsteuer.Konto = FibuParameter.Vorsteuerkonto;
        }

        /// <summary>
        /// Each picker's Konto is written to the same field that LoadFibuParameter read it from.
        /// </summary>
        public void UpdateFibuParameter(ref FiBuParameter FibuParameter)
        {
            FibuParameter.AufwendungenKurskonto = ucAufwKurs.Konto;
            FibuParameter.Erlöskonto = ucErlöse.Konto;
            FibuParameter.ErträgeKurskonto = ucErträgeKurs.Konto;
            FibuParameter.Forderungenkonto = ucForderungen.Konto;
            FibuParameter.Hauptkassekonto = ucHauptkasse.Konto;
            FibuParameter.Kassekonto = ucKasse.Konto;
            FibuParameter.Kostenkonto = ucKosten.Konto;
            FibuParameter.KuSkontikonto = ucKuSkonti.Konto;
            FibuParameter.LiSkontikonto = ucLiSkonti.Konto;
            FibuParameter.MwStkonto = ucMwSt.Konto;
            FibuParameter.Postenkonto = ucPosten.Konto;
            FibuParameter.PostenkontoKasse = ucDurchlfKostenKasse.Konto;
            FibuParameter.SaldenvortragKukonto = ucSaldenvortragKu.Konto;
            FibuParameter.SaldenvortragLikonto = ucSaldenvortragLi.Konto;
            FibuParameter.SaldenvortragSKkonto = ucSaldenvortragSK.Konto;
            FibuParameter.Verbindlichkeitenkonto = ucVerbindlichkeiten.Konto;
            FibuParameter.TransitKasseKonto = ucTransitKasse.Konto;
            FibuParameter.Vorsteuerkonto = ucVorsteuer.Konto;
        }
    }
}
