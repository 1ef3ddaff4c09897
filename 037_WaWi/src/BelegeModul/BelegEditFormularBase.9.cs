/*
 * Keeps a document's header fields and its positions in step while the document is edited in this
 * form, and fills in the derived fields after price, date and proforma edits. Most header pickers
 * work in two steps: a ContentChanged handler sets a shared flag only after loading, only when
 * positions exist and only for a user change; the matching Validating handler then asks
 * Yes/No/Cancel once, when focus leaves the picker. Yes writes the new value into the affected
 * positions and saves each one. No clears the flag. Cancel sets e.Cancel, so focus stays and the
 * flag stays set. Price and date edits recompute positions and can save the whole document, and
 * the two proforma boxes keep an amount and a percentage consistent through a reentry guard.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using LagerModul;
using GeschäftspartnerModul;
using ProjektModul;
using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using Stammdaten;


namespace BelegeModul
{
	public partial class BelegEditFormularBase : ZephirBaseForm
	{
        /// <summary>
        /// Acts only in edit mode, and only when the entered total differs from the stored total
        /// converted to display currency. The dialog picks one of three ways to reach the new
        /// total: a header discount, scaled unit prices, or a discount on each position.
        /// </summary>
        private void tbBelegpreis_Validating(object sender, CancelEventArgs e)
        {
            if (!editiermodus)
                return;
            // Both sides are rounded to two places, so an entry of 119.004 against a stored 119.00
            // counts as unchanged and no dialog opens.
            decimal value = Math.Round(tbBelegpreis.Value, 2);
            decimal gesamtPreis = beleg.BW_zu_GUI(beleg.Gesamtwert, 2);
            if (value == gesamtPreis)
                return;
            using (BelegpreisFestlegen dlg = new BelegpreisFestlegen())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (dlg.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.Belegrabatt)
                    {
                        // The raw total is converted to display currency with BW_zu_GUI, the same
                        // basis as the entered value, before RabattBerechnen derives the header
                        // discount percentage from it; the result is kept to two places.
                        beleg.BelegRabatt = FMath.Round(FMath.RabattBerechnen(beleg.BW_zu_GUI(beleg.RohGesamtWert, 2), value), 2);
                        beleg.SetModified();
                        // The rounded discount is written back so the discount box shows exactly
                        // the value stored on the document.
                        tbRabatt.Value = beleg.BelegRabatt;
                        PositionWurdeGeändert();
                    }
                    else if (dlg.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.PositionseinzelpreiseÄndern)
                    {
                        // NeuerBelegpreisFestlegen saves the positions and returns the new
                        // Gesamtwert. The box is overwritten with that real total, because
                        // rounding the unit prices can make it differ slightly from what was
                        // typed. The list is refilled because every unit price changed.
                        tbBelegpreis.Value = beleg.BW_zu_GUI(beleg.WertAnzeigen(NeuerBelegpreisFestlegen(value)), 2);
                        PositionWurdeGeändert();
                        lvPositionen.FillListview(beleg);
                    }
                    else if (dlg.BelegPreisÄnderungsMethode == BelegPreisÄnderungsMethode.Positonsrabatt)
                    {
                        // PositonsrabattÄndern stores new position discounts and returns the
                        // resulting total, which is shown through WertAnzeigen2.
                        tbBelegpreis.Value = beleg.WertAnzeigen2(PositonsrabattÄndern(value));
                        PositionWurdeGeändert();
                        lvPositionen.FillListview(beleg);
                    }
                }
                else
                {
                    // The dialog was dismissed, so the box goes back to the stored total in the
                    // document's brutto/netto mode, and the cancelled validation keeps focus in
                    // the price box.
                    if (beleg.BruttoNetto == BruttoNetto.Brutto)
                        tbBelegpreis.Value = Beleg.BruttoGesamtWert;
                    else
                        tbBelegpreis.Value = Beleg.NettoGesamtWert;
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Every article position gets the same percentage reduction, and each position's discount
        /// is worked back from its reduced total. The result is written to disk, and the document
        /// total after saving is returned.
        /// </summary>
        private decimal PositonsrabattÄndern(decimal neuerGesamtpreis)
        {
            // Base is the raw total minus the existing header discount, so the new position
            // discount only covers the gap between that discounted total and the wanted price. The
            // raw total is taken in the display currency, the same as the entered price.
            decimal neuerRabatt = FMath.RabattBerechnen(FMath.ProzentAbschlagen(beleg.BW_zu_GUI(beleg.RohGesamtWert, 2), beleg.BelegRabatt), neuerGesamtpreis);
            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                // The position's current total is cut by the uniform percentage.
                // PositionsRabattBerechnen then finds the discount that yields this total from the
                // unit price, price per quantity, quantity and sales-unit flag, kept to four
                // places.
                decimal gesamtpreis = FMath.ProzentAbschlagen(pos.GesamtPreis, neuerRabatt);
                pos.Rabatt = FMath.Round(Belege.PositionsRabattBerechnen(gesamtpreis, pos.EinzelPreis, pos.PreisProMenge, pos.Menge, pos.bVerkaufseinheitAusgewählt), 4);
                // A negative discount, which would mean a surcharge on the position, is stored as
                // zero instead.
                if (pos.Rabatt < 0)
                    pos.Rabatt = 0;
                // Each position is saved on its own before the document is marked modified and
                // saved, and the saved document's Gesamtwert is what the caller displays.
                pos.Save();
            }
            beleg.SetModified();
            beleg.Save();
            return beleg.Gesamtwert;
        }


        /// <summary>
        /// Scales every unit price by the percentage that turns the raw total into the wanted
        /// total. Each price is then divided by (100 - BelegRabatt) and multiplied by 100, so
        /// applying the header discount afterwards lands on the target. Example: with a 10 % header
        /// discount, a reduced unit price of 90 becomes 90 / 90 * 100 = 100, and 10 % off gives 90
        /// again.
        /// </summary>
        private decimal NeuerBelegpreisFestlegen(decimal neuerGesamtpreis)
        {
            decimal neuerRabatt = FMath.RabattBerechnen(beleg.RohGesamtWert, neuerGesamtpreis);
            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                pos.EinzelPreis = FMath.ProzentAbschlagen(pos.EinzelPreis, neuerRabatt);
                pos.EinzelPreis = FMath.Round(pos.EinzelPreis / (100 - beleg.BelegRabatt) * 100);
                pos.Save();
            }
            beleg.SetModified();
            beleg.Save();
            return beleg.Gesamtwert;
        }


        /// <summary>
        /// The reassignment of positions is left to ucVertreter1_Validating; this handler only
        /// records a user change made after loading, and only when there are positions to update.
        /// </summary>
        private void ucVertreter1_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            if (!((BasePicker)sender).VonUserGeändert)
                return;
            vertreterchanged1 = true;
        }

        /// <summary>
        /// Same rule as for representative 1, but it marks the second representative picker.
        /// </summary>
        private void ucVertreter2_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            if (!((BasePicker)sender).VonUserGeändert)
                return;
            vertreterchanged2 = true;
        }

        /// <summary>
        /// The share box is tested with ContainsFocus rather than VonUserGeändert, so a change
        /// counts as a user edit only while the box has focus.
        /// </summary>
        private void tbVertreterAnteil2_ContentChanged(object sender, EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            vertreteranteilchanged2 = true;
        }

        /// <summary>
        /// On Yes, the picker's current representative becomes Vertreter1 of every article
        /// position, each position is saved, and the list is refreshed. No discards the change for
        /// the positions and leaves the header value as chosen.
        /// </summary>
        private void ucVertreter1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!vertreterchanged1)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Der Vertreter 1 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    vertreterchanged1 = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Vertreter1 = ucVertreter1.Vertreter;
                        pos.Save();
                    }
                    lvPositionen.RefreshItems();
                    break;
                case DialogResult.No:
                    vertreterchanged1 = false;
                    break;
                case DialogResult.Cancel:
                    // Cancel leaves vertreterchanged1 set, so the same question comes up again the
                    // next time focus tries to leave the picker.
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Mirrors the representative 1 handler, but writes Vertreter2 into the positions.
        /// </summary>
        private void ucVertreter2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!vertreterchanged2)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Der Vertreter 2 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    vertreterchanged2 = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Vertreter2 = ucVertreter2.Vertreter;
                        pos.Save();
                    }
                    lvPositionen.RefreshItems();
                    break;
                case DialogResult.No:
                    vertreterchanged2 = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// On Yes, the entered share value is copied into VertreterAnteil2 of every article
        /// position, and each position is saved.
        /// </summary>
        private void tbVertreterAnteil2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!vertreteranteilchanged2)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Der Anteil von Vertreter 2 wurde geändert. Sollen alle Positionen auf diesen Vertreter umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    vertreteranteilchanged2 = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.VertreterAnteil2 = tbVertreterAnteil2.Value;
                        pos.Save();
                    }
                    break;
                case DialogResult.No:
                    vertreteranteilchanged2 = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Records a user change of the default storage area after loading, only when positions
        /// exist; the question is asked in ucDefaultLager_Validating.
        /// </summary>
        private void ucDefaultLager_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            if (!((BasePicker)sender).VonUserGeändert)
                return;
            lagerGeändert = true;
        }

        private void ucDefaultLager_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!lagerGeändert)
                return;
            DialogResult result;
            LagerPlatz zielLagerPlatz;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Das Lager wurde geändert. Sollen alle Positionen auf dieses Lager umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    lagerGeändert = false;
                    // An empty storage-area picker gives a null target, so answering Yes clears
                    // ZielLager on the positions. Otherwise the area's default storage place is
                    // used.
                    if (ucDefaultLager.LagerBereich == null)
                        zielLagerPlatz = null;
                    else
                        zielLagerPlatz = ucDefaultLager.LagerBereich.DefaultLagerPlatz;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        // Positions of type Leistung or Dienstleistung are skipped and keep their
                        // current storage place.
                        if (pos.PositionsTyp != PositionsTyp.Leistung && pos.PositionsTyp != PositionsTyp.Dienstleistung)
                        {
                            pos.ZielLager = zielLagerPlatz;
                            pos.Save();
                        }
                    }
                    lvPositionen.RefreshItems();

                    break;
                case DialogResult.No:
                    lagerGeändert = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }


        

        /// <summary>
        /// Shared by the three cost-centre pickers. Only positions whose tax key equals ss are
        /// changed, so each cost-centre picker affects just the positions of the tax key shown
        /// beside it. All three pickers share the single kostenstelleChanged flag.
        /// </summary>
        private void KostenstelleÄndernFürSS(Steuerschlüssel ss, Kostenstelle kst, System.ComponentModel.CancelEventArgs e)
        {
            if (!kostenstelleChanged)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Die Kostenstelle wurde geändert. Sollen alle Positionen auf diese Kostenstelle umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    kostenstelleChanged = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        // Positions with a different tax key are neither changed nor saved.
                        if (pos.Steuerschlüssel == ss)
                        {
                            pos.Kostenstelle = kst;
                            pos.Save();
                        }
                    }
                    lvPositionen.RefreshItems();

                    break;
                case DialogResult.No:
                    kostenstelleChanged = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Same flow as for cost centres, but it sets the Kostenträger property and is gated by the
        /// shared kostenträgerChanged flag.
        /// </summary>
        private void KostenträgerÄndernFürSS(Steuerschlüssel ss, Kostenstelle ktr, System.ComponentModel.CancelEventArgs e)
        {
            if (!kostenträgerChanged)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            result = MessageBox.Show(this, Sprachtools.Translate("Der Kostenträger wurde geändert. Sollen alle Positionen auf diesen Kostenträger umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    kostenträgerChanged = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        if (pos.Steuerschlüssel == ss)
                        {
                            pos.Kostenträger = ktr;
                            pos.Save();
                        }
                    }
                    lvPositionen.RefreshItems();

                    break;
                case DialogResult.No:
                    kostenträgerChanged = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Cost-centre picker 1 is paired with tax-key picker 1. Pickers 2 and 3 below follow the
        /// same pairing with tax-key pickers 2 and 3.
        /// </summary>
        private void ucDefaultKostenstelle_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenstelleÄndernFürSS(ucSteuerSchlüssel1.Steuerschlüssel, ucDefaultKostenstelle.Kostenstelle, e);
        }
        private void ucDefaultKostenträger_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel1.Steuerschlüssel, ucDefaultKostenträger.Kostenstelle, e);
        }
        /// <summary>
        /// Cost-unit and cost-centre pickers count a change as a user edit only while they have
        /// focus (ContainsFocus), not through VonUserGeändert.
        /// </summary>
        private void ucDefaultKostenträger_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenträgerChanged = true;
        }

        private void ucDefaultKostenstelle_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenstelleChanged = true;
        }

        private void ucDefaultKostenstelle2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenstelleÄndernFürSS(ucSteuerSchlüssel2.Steuerschlüssel, ucDefaultKostenstelle2.Kostenstelle, e);
        }
        private void ucDefaultKostenträger2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel2.Steuerschlüssel, ucDefaultKostenträger2.Kostenstelle, e);
        }
        private void ucDefaultKostenstelle2_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenstelleChanged = true;
        }
        private void ucDefaultKostenträger2_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenträgerChanged = true;
        }
        private void ucDefaultKostenstelle3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenstelleÄndernFürSS(ucSteuerSchlüssel3.Steuerschlüssel, ucDefaultKostenstelle3.Kostenstelle, e);
        }
        private void ucDefaultKostenträger3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            KostenträgerÄndernFürSS(ucSteuerSchlüssel3.Steuerschlüssel, ucDefaultKostenträger3.Kostenstelle, e);
        }
        private void ucDefaultKostenstelle3_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenstelleChanged = true;
        }
        private void ucDefaultKostenträger3_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (!((Control)sender).ContainsFocus)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            kostenträgerChanged = true;
        }

      
        /// <summary>
        /// Records a user change of the project after loading, only when positions exist;
        /// ucProjekt_Validating then offers to reassign the positions.
        /// </summary>
        private void ucProjekt_ContentChanged(object sender, System.EventArgs e)
        {
            if (isLoading)
                return;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            if (!((BasePicker)sender).VonUserGeändert)
                return;
            projektGeändert = true;
        }


        private void ucProjekt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!projektGeändert)
                return;
            DialogResult result;
            if (beleg.ArtikelPositionen.Count == 0)
                return;
            // Yes writes the picked project into every article position, saves each one and
            // refreshes the list. Cancel keeps focus and leaves the flag set.
            result = MessageBox.Show(this, Sprachtools.Translate("Das Projekt wurde geändert. Sollen alle Positionen auf dieses Projekt umgeschrieben werden? "), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            switch (result)
            {
                case DialogResult.Yes:
                    projektGeändert = false;
                    foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                    {
                        pos.Projekt = ucProjekt.Projekt;
                        pos.Save();
                    }
                    lvPositionen.RefreshItems();
                    break;
                case DialogResult.No:
                    projektGeändert = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }


        /// <summary>
        /// Decides whether the business partner may still be changed after positions are added or
        /// removed. For delivery notes and invoices, any position locks it. For other types, a
        /// position with a follow-up position locks it. If neither applies, the partner is
        /// unlocked.
        /// </summary>
        private void PositionsanzahlGeändert()
        {
            if (beleg.BelegTyp == BelegTyp.Lieferschein || beleg.BelegTyp == BelegTyp.Rechnung)
            {
                // An empty delivery note or invoice falls through to the loop below, finds nothing
                // and ends unlocked.
                if (beleg.ArtikelPositionen.Count != 0)
                {
                    ucGeschäftspartner.GeschäftspartnerÄnderbar = false;
                    PositionIstNegativ();
                    return;
                }
            }
            foreach (IArtikelPosition i in beleg.ArtikelPositionen)
            {
                if (i.HatFolgeposition)
                {
                    ucGeschäftspartner.GeschäftspartnerÄnderbar = false;
                    // This early return skips PositionIstNegativ, which the other two paths call.
                    return;
                }
            }
            ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            PositionIstNegativ();
        }


        /// <summary>
        /// Marks the print settings as changed only for edits made while the control has focus
        /// after loading.
        /// </summary>
        private void ucDruckEinstellungen_ContentChanged(object sender, EventArgs e)
        {
            if (!this.isLoading && ((Control)sender).ContainsFocus)
                this.drucksteuerzeichenGeändert = true;
        }

        /// <summary>
        /// Captures the print flags as they were on entering the control. Validating compares
        /// against this snapshot, so only the bits the user actually toggled are pushed to the
        /// positions.
        /// </summary>
        private void ucDruckEinstellungen_Enter(object sender, System.EventArgs e)
        {
            ArtikelDruckAnsicht flags;
            ArtikelDruckAnsicht flagsVorbeleg;
            ucDruckEinstellungen.GetDruckeinstellungen(out flags, out flagsVorbeleg);
            oldFlags = (int)flags;
            oldFlagsVorbeleg = (int)flagsVorbeleg;
        }

        /// <summary>
        /// Unlike the other header handlers, this one has no position-count check, and it walks all
        /// positions (IPosition), not only article positions.
        /// </summary>
        private void ucDruckEinstellungen_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!drucksteuerzeichenGeändert)
                return;
            DialogResult result;
            result = MessageBox.Show(this,
                Sprachtools.Translate("Die Druckdarstellung wurde geändert. Sollen alle Positionen auf diese Druckdarstellung umgeschrieben werden? "), 
                Sprachtools.Translate("Achtung"), 
                MessageBoxButtons.YesNoCancel, 
                MessageBoxIcon.Question, 
                MessageBoxDefaultButton.Button1);
            ArtikelDruckAnsicht flags;
            ArtikelDruckAnsicht flagsVorbeleg;
            ucDruckEinstellungen.GetDruckeinstellungen(out flags, out flagsVorbeleg);
            switch (result)
            {
                case DialogResult.Yes:
                    drucksteuerzeichenGeändert = false;
                    // Each position's own other bits are preserved. Example: old 0101, new 0110
                    // gives a set mask of 0010 and a clear mask of 0001; a position holding 1001
                    // becomes 1000 after clearing and 1010 after setting.
                    setFlagsMaske = ((int)flags & ~oldFlags); // die Flags, die neu gesetzt werden müssen
                    clearFlagsMaske = (oldFlags & ~ ((int)flags)); // die Flags, die ungültig gemacht werden müssen
                    foreach (IPosition pos in beleg.Positionen)
                    {
                        // Clearing is done before setting; since the two masks never share a bit,
                        // the order does not change the result.
                        pos.ArtikelDruckAnsicht =(ArtikelDruckAnsicht)((int)pos.ArtikelDruckAnsicht & ~clearFlagsMaske);
                        pos.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)((int)pos.ArtikelDruckAnsicht | setFlagsMaske);
                        pos.Save();
                    }
                    lvPositionen.RefreshItems();
                    break;
                case DialogResult.No:
                    drucksteuerzeichenGeändert = false;
                    break;
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
            }
        }

        
        /// <summary>
        /// The three date fields set their change flags only for user edits while focused after
        /// loading, so the values filled in by FälligkeitsDatumAktualisieren do not trigger the
        /// questions.
        /// </summary>
        private void dateFällig_ContentChanged(object sender, EventArgs e)
        {
            if (!this.isLoading && ((Control)sender).ContainsFocus)
                this.fälligkeitsdatumGeändert = true;
        }
        private void datebestFällig_ContentChanged(object sender, EventArgs e)
        {
            if (!this.isLoading && ((Control)sender).ContainsFocus)
                this.bestFälligkeitsdatumGeändert = true;
        }
        private void dateBeleg_ContentChanged(object sender, EventArgs e)
        {
            if (!this.isLoading && ((Control)sender).ContainsFocus)
                this.belegdatumGeändert = true;
        }
        
        
        /// <summary>
        /// Fails only when both dates are set and the due date lies before the document date. Equal
        /// dates pass, and a missing date on either side passes.
        /// </summary>
        private bool ValidateDate()
        {
            if (this.dateFällig.ZephirValue != null )  // fälliger termin muss nach dem Belegdatum liegen
                if(this.dateBeleg.ZephirValue != null)
                    if (this.dateFällig.Value < this.dateBeleg.Value)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Das Fälligkeitsdatum muss nach dem Belegdatum liegen"));
                            return false;
                        }
            return true;
        }


        /// <summary>
        /// Returns the earliest due date among article positions whose order position still has
        /// quantity left to call off, and defaultDate when there is none. Example: open positions
        /// due on day 10 and day 5, plus a fully called-off one due on day 2, give day 5.
        /// </summary>
        private ZephirDate dateFälligGetDefault(ZephirDate defaultDate)
        {
            ZephirDate fälligkeitsDatum = null;
            if (this.beleg.ArtikelPositionen.Count > 0)
            {
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    // Fully called-off order positions, where AbgerufeneMenge has reached Menge,
                    // are ignored when picking the default.
                    if (pos.BestellungsPosition.AbgerufeneMenge >= pos.BestellungsPosition.Menge)
                        continue;
                    if(fälligkeitsDatum == null || fälligkeitsDatum != null && pos.FälligkeitsDatum.Date < fälligkeitsDatum)
                        fälligkeitsDatum = pos.FälligkeitsDatum;
                }
            }
            if (fälligkeitsDatum == null)
                fälligkeitsDatum = defaultDate;

            return fälligkeitsDatum;
        }


        /// <summary>
        /// An empty due-date field is filled with the default, using the database server's current
        /// date as the fallback. The stored due date is replaced only when it differs and the user
        /// edited the field. The confirmed delivery date is handled the same way, with its own flag
        /// and question text.
        /// </summary>
        private void dateFällig_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.dateFällig.ZephirValue == null)
                this.dateFällig.ZephirValue = this.dateFälligGetDefault(new ZephirDate(dbConn.GetDate()));
            if (this.beleg.FälligkeitsDatum != this.dateFällig.ZephirValue && this.fälligkeitsdatumGeändert)
            {
                this.beleg.FälligkeitsDatum = this.dateFällig.ZephirValue;
                this.fälligkeitsdatumGeändert = false;
                this.BelegDatumsänderung();
            }
            if (this.beleg.FälligkeitsDatumBestätigt != this.datebestFällig.ZephirValue && this.bestFälligkeitsdatumGeändert)
            {
                this.beleg.FälligkeitsDatumBestätigt=this.datebestFällig.ZephirValue;
                this.bestFälligkeitsdatumGeändert = false;
                this.BelegDatumsänderung("Die Lieferterminbestätigung");
            }
        }

        /// <summary>
        /// The document date has to be copied to the document before FälligkeitsDatumBerechnen
        /// runs, because the due dates are computed from it; the fields are then refreshed from the
        /// results.
        /// </summary>
        private void FälligkeitsDatumAktualisieren()
        {
            // FälligkeitsDatum und FälligkeitsDatum2 für Beleg aktualisieren
            this.beleg.BelegDatum = this.dateBeleg.ZephirValue;
            this.beleg.FälligkeitsDatumBerechnen();
            this.dateFällig.ZephirValue = this.beleg.FälligkeitsDatum;
            this.dateFällig2.ZephirValue = this.beleg.FälligkeitsDatum2;

            // für AB Lieferterminbestätigung
            if (this.beleg.BelegTyp == BelegTyp.Auftragsbestätigung)
                this.datebestFällig.ZephirValue = this.beleg.BelegDatum.AddDays_WorkWeek(this.beleg.Zahlungsbedingung.SkontoTage);
            else
                this.datebestFällig.ZephirValue = this.beleg.FälligkeitsDatumBestätigt;
        }

        /// <summary>
        /// Acts only when the document date really differs and the user edited it. The due dates
        /// are recomputed first, and only then is the user offered to push them to the positions.
        /// </summary>
        private void dateBeleg_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.beleg.BelegDatum != this.dateBeleg.ZephirValue && this.belegdatumGeändert)
            {
                this.FälligkeitsDatumAktualisieren();
                this.belegdatumGeändert = false;
                this.BelegDatumsänderung("Das Belegdatum");
            }
        }
        


        /// <summary>
        /// Offers to overwrite the dates of all positions after a header date change, and returns
        /// true only if the user agrees. The text datumsbez replaces the default label in the
        /// question. The exact text "Die Lieferterminbestätigung" also switches which position date
        /// is written. Nothing happens for secondary document types or for a document without
        /// positions.
        /// </summary>
        private bool BelegDatumsänderung(string datumsbez = null)
        {
            string s;
            string fälligkeitsdatum;
            if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                return false;

            fälligkeitsdatum = BelegeToolkit.FälligkeitsdatumMitArtikelBez(beleg.BelegTyp);
            string fälligkeitsdatumPlural = BelegeToolkit.FälligkeitsdatumPluralBez(beleg.BelegTyp);
            if (datumsbez != null)
                fälligkeitsdatum = datumsbez;

            if (Beleg.Positionen.Count == 0)
                return false;

            s =  Sprachtools.Translate("{0} wurde geändert. Sollen die {1} der einzelnen Positionen neu generiert werden?",
                new object[]{fälligkeitsdatum, fälligkeitsdatumPlural});
            if (MessageBox.Show(this, s, Sprachtools.Translate("{0} aktualisieren?", new object[] { fälligkeitsdatumPlural }), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
                {
                    // das Datum am Beleg wird nur geändert, wenn es geändert wurde
                    // die Datümer der Positionen werden GENERELL überschrieben.
                    if (datumsbez == "Die Lieferterminbestätigung")
                        pos.bestFälligkeitsDatum = beleg.FälligkeitsDatumBestätigt;
                    else
                        pos.FälligkeitsDatum = beleg.FälligkeitsDatum;
                    // In both cases the stock-planning entries get the date part of the document's
                    // due date, even when only the confirmed date was pushed.
                    DateTime fälligkeit = beleg.FälligkeitsDatum.Date;
                    foreach (Lagerplanung ds in pos.Lagerplanungen)
                    {
                        ds.Termin = fälligkeit;
                        ds.Save();
                    }
                    pos.Save();
                }
                
                if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                {
                    // Every delivery address gets the document's due date as its delivery
                    // deadline.
                    foreach (Lieferanschrift la in beleg.Lieferanschriften)
                    {
                        la.Lieferfrist = beleg.FälligkeitsDatum;
                        la.Save();
                    }
                }
                
                // The document is marked modified and saved through Speichern, and the list is
                // refilled so the new position dates show.
                Beleg.SetModified();

                Speichern();
                lvPositionen.FillListview(beleg);
                return true;
            }
            return false;
        }


        /// <summary>
        /// The double-click only starts a 50 ms timer owned by the form's components container. The
        /// selection is checked on the timer's first tick instead of inside the handler.
        /// </summary>
        private void lvPositionen_DoubleClick(object sender, System.EventArgs e)
        {
            Timer t = new Timer(components);
            t.Tick += new EventHandler(timer_Tick);
            t.Interval = 50;
            t.Enabled = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // If the list is gone by the time the timer ticks, the tick does nothing.
            if (lvPositionen.IsDisposed)
                return;
            // The "new" context menu opens at the mouse position only when the double-click hit no
            // item; the timer then disposes itself so it fires once.
            if (lvPositionen.SelectedIndices.Count == 0)
                menuNeu.Show(lvPositionen, lvPositionen.PointToClient(Cursor.Position));
            ((Timer)sender).Dispose();
        }

        /// <summary>
        /// These menu items call the same Bearbeiten, Kopieren and Löschen routines as the main
        /// commands.
        /// </summary>
        private void miBearbeiten2_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }


        private void miKopieren2_Click(object sender, EventArgs e)
        {
            Kopieren();
        }

        private void miLöschen2_Click(object sender, EventArgs e)
        {
            Löschen();
        }


        /// <summary>
        /// Berechnet bei Änderung des Proformabetrags den Anteil in Prozent.
        /// </summary>
        private void tbProformabetrag_TextChanged(object sender, EventArgs e)
        {
            // Setting the other box's Value raises that box's TextChanged handler, so this flag
            // stops the two handlers from updating each other in a loop.
            if (proformaTextBoxUpdating)
                return;

            try
            {
                proformaTextBoxUpdating = true;

                // A zero document total would make the division impossible, so the share is shown
                // as 100 %.
                if (beleg.BruttoGesamtWert == 0)
                {
                    tbProformabetragProzent.Value = 100;
                }
                else if (beleg.DruckInBelegwährung)
                {
                    tbProformabetragProzent.Value = 100 * tbProformabetrag.Value / beleg.BruttoGesamtWert;
                }
                else
                {
                    // When printing is not in the document currency, the amount is first
                    // multiplied by Kurs. Example: amount 50, Kurs 2 and total 200 give 100 * 50 *
                    // 2 / 200 = 50 %.
                    tbProformabetragProzent.Value = 100 * tbProformabetrag.Value * beleg.Kurs / beleg.BruttoGesamtWert;
                }
            }
            catch (FormatException) { }

            proformaTextBoxUpdating = false;
        }

        /// <summary>
        /// Berechnet bei Änderung des Anteils in Prozent den Proformabetrag.
        /// </summary>
        private void tbProformabetragProzent_TextChanged(object sender, EventArgs e)
        {
            if (proformaTextBoxUpdating)
                return;

            try
            {
                proformaTextBoxUpdating = true;

                decimal prozent = tbProformabetragProzent.Value;
                if (!beleg.DruckInBelegwährung)
                {
                    // Inverse of the amount-to-share conversion: the total is divided by Kurs
                    // first. Example: 50 %, total 200 and Kurs 2 give 0.5 * 100 = 50.
                    tbProformabetrag.Value = prozent / 100 * (beleg.BruttoGesamtWert / beleg.Kurs);
                }
                else
                {
                    tbProformabetrag.Value = prozent / 100 * beleg.BruttoGesamtWert;
                }
            }
            catch (FormatException) { }

            proformaTextBoxUpdating = false;
        }
	}
}
