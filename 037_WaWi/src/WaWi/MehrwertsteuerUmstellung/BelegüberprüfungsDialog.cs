/*
 * Edits the four reference tax rates (old and new, regular and reduced) of a
 * Gesamtmehrwertumstellung object and then triggers its receipt check. The constructor fills four
 * combo boxes from the steuersatz table and preloads each with the object's current value. When OK
 * is pressed, WinForms runs OnClosing first, which can veto the close. OnClosed then parses the
 * texts back into the object and calls BelegüberprüfungAktivierung.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.MehrwertsteuerUmstellung
{
    public partial class BelegüberprüfungsDialog : ZephirDialog
    {
        public Gesamtmehrwertumstellung gesamtMwSt;
        private DB_Connection dbConn;

        public BelegüberprüfungsDialog(Gesamtmehrwertumstellung GesamtMwSt)
        {
            InitializeComponent();
            // With no current user the constructor stops here, so the boxes stay unfilled and
            // gesamtMwSt stays null.
            if (User.Current == null)
            {
                return;
            }
            gesamtMwSt = GesamtMwSt;
            dbConn = User.Current.Datenbankverbindung;

            // Each box lists the fpSatz values in ascending order, with StSatzID as the item key.
            cobStSatzNormalNeu.SetContent(Sprachtools.Translate("StSatz"), dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");
            cobStSatzErmäßigtNeu.SetContent(Sprachtools.Translate("StSatz"), dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");
            cobStSatzNormalAlt.SetContent(Sprachtools.Translate("StSatz"), dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");
            cobStSatzErmäßigtAlt.SetContent(Sprachtools.Translate("StSatz"), dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");

            cobStSatzNormalAlt.Text = gesamtMwSt.ReferenzAlterSteuersatzNormal.ToString();
            cobStSatzErmäßigtAlt.Text = gesamtMwSt.ReferenzAlterSteuersatzErmäßigt.ToString();
            cobStSatzNormalNeu.Text = gesamtMwSt.ReferenzNeuerSteuersatzNormal.ToString();
            cobStSatzErmäßigtNeu.Text = gesamtMwSt.ReferenzNeuerSteuersatzErmäßigt.ToString();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (DialogResult == DialogResult.OK)
            {
                // decimal.Parse uses the current culture and throws on text that is not a number,
                // such as an empty box.
                gesamtMwSt.ReferenzAlterSteuersatzNormal = decimal.Parse(cobStSatzNormalAlt.Text);
                gesamtMwSt.ReferenzAlterSteuersatzErmäßigt = decimal.Parse(cobStSatzErmäßigtAlt.Text);
                gesamtMwSt.ReferenzNeuerSteuersatzNormal = decimal.Parse(cobStSatzNormalNeu.Text);
                gesamtMwSt.ReferenzNeuerSteuersatzErmäßigt = decimal.Parse(cobStSatzErmäßigtNeu.Text);
                gesamtMwSt.BelegüberprüfungAktivierung();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Vetoes the close when an old/new pair shows identical text. The check applies
                // only when the new regular rate parses to a number other than -1. For example, 7
                // and 7 with a new regular rate of 19 is refused.
                if ((cobStSatzErmäßigtAlt.Text == cobStSatzErmäßigtNeu.Text && IstZahlUngleichMinusEins(cobStSatzNormalNeu.Text))
                    || (cobStSatzNormalAlt.Text == cobStSatzNormalNeu.Text && IstZahlUngleichMinusEins(cobStSatzNormalNeu.Text)))
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Der Ausgangs- und Zielsteuersatz sind identisch."));
                    e.Cancel = true;
                    return;
                }
                if (!ValidateAllControls(this))
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Reached only when no veto above cancelled the close.
            base.OnClosing(e);
        }

        private static bool IstZahlUngleichMinusEins(string text)
        {
            decimal wert;
            // Empty or non-numeric text gives false, as does -1; "19" gives true.
            return decimal.TryParse(text, out wert) && wert != decimal.MinusOne;
        }
    }
}
