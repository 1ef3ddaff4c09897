/*
 * Fills and edits the attendance list of the working-time form for either a permanent employee
 * (personal) or a temporary worker (leiharbeiter), depending on which one is set.
 * BuchungsmonatAusgeben works out the booking month, following month and the two years from the
 * worker's closing month and the period radio buttons; AnwesenheitenLaden then reads those fields
 * to load the matching attendances and, in employee mode only, absences. AnwesenheitNeu,
 * AnwesenheitenLöschen and Bearbeiten change entries after switching the form into edit mode. Once
 * saved or removed, changes flag or refresh the time account. ComboMonateLaden and
 * ComboMonatEinfügen fill the month combo that the month-selection mode reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;

using PersonalModul.PersonalEinrichtung.Monatsabschluss;
using PersonalModul.Leiharbeiter;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;


namespace PersonalModul.Arbeitszeiterfassung
{
    public partial class ArbeitszeitFormular
    {
        /// <summary>
        /// Rebuilds lvAnwesenheiten for the period picked by the radio buttons: current database
        /// date, a chosen date, booking month, following month, or a chosen month/year. When
        /// personal is set, it also adds one item per absence day that passes the filters, built by
        /// ErzeugeAnwesenheitsItem. Any exception is reported through ZephirEvents instead of
        /// propagating.
        /// </summary>
        private void AnwesenheitenLaden()
        {
            // When AnwesenheitenLaden_Aktiv is false the list is left exactly as it is, not even
            // cleared.
            if (!AnwesenheitenLaden_Aktiv)
                return;
            try
            {
                // The list is emptied before the remaining guards, so with no booking month or no
                // worker the view ends up blank rather than showing stale entries.
                lvAnwesenheiten.Empty();
                if (keinBuchungsmonat) return;
                if ((personal == null) && (leiharbeiter == null)) return;
                // If both personal and leiharbeiter are set, the employee branch wins and the
                // temporary-worker branch is never reached.
                if (personal != null) // Personal-Modus
                {
                    // BuchungsmonatAusgeben has to run before the period branches below, because
                    // it sets dtBuchungsmonat, dtFolgemonat, buchungsjahr, folgejahr and resets
                    // nurJahr, which those branches read.
                    UpdateStatus();
                    BuchungsmonatAusgeben(personal, null);

                    // The labels show closing month plus one and plus two as month/year; a closing
                    // month of December gives "1/…" and "2/…" of the next year. The year labels
                    // are JabJahr + 1 and + 2.
                    lalfdMonat.Text = (Sprachtools.Translate("{0}/{1}", personal.dtAbschlussmonat.AddMonths(1).Month.ToString(), personal.dtAbschlussmonat.AddMonths(1).Year.ToString()));
                    lafolgeMonat.Text = (Sprachtools.Translate("{0}/{1}", personal.dtAbschlussmonat.AddMonths(2).Month.ToString(), personal.dtAbschlussmonat.AddMonths(2).Year.ToString()));
                    lalaufJahr.Text = (personal.JabJahr + 1).ToString();
                    laFolgeJahr.Text = (personal.JabJahr + 2).ToString();

                    if (raAktDatum.Checked == true)
                    {
                        // Absences are fetched for the database server's current date, not the
                        // local clock.
                        foreach (Abwesenheit abw in new AbwesenheitenListe(personal, personal.dbConn.GetDate()).AbwListe)
                        {
                            // Unbefristete Abwesenheiten
                            if (abw.DatumBis == null)
                            {
                                // An open-ended absence gets exactly one item, dated on its start
                                // day.
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            // Befristete Abwesenheiten
                            else
                            {
                                // The loop runs from 0 through Tage inclusive, so it visits Tage +
                                // 1 dates, the start day included.
                                for (int i = 0; i <= abw.Tage; i++)
                                {
                                    // Only absence days for which Arbeitsstunden returns a
                                    // non-zero duration produce an item.
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i), true) != TimeSpan.Zero) // An diesem Abwesenheitstag hast Du auch gearbeitet
                                    {
                                        // Of those days, only the one equal to the database's
                                        // current date is added.
                                        if (abw.DatumVon.Date.AddDays(i) == personal.dbConn.GetDate())
                                        {
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                        }
                                    }
                                }
                            }
                        }

                        foreach (Anwesenheit anw in new AnwesenheitListe(personal, personal.dbConn.GetDate()).AnwListe)
                        {
                            // The item is created with one empty text per column, so
                            // UpdateAnwesenheitsItem can fill sub-items by index. The Tag carries
                            // the Anwesenheit object, which deletion and DeleteItem later read.
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raAuswahlDatum.Checked == true)
                    {
                        // Without a chosen date nothing is loaded and the list stays empty.
                        if (ucDateAnzeige.ZephirValue == null)
                            return;

                        foreach (Abwesenheit abw in new AbwesenheitenListe(personal, ucDateAnzeige.ZephirValue.Date).AbwListe)
                        {
                            // Unbefristete Abwesenheiten
                            if (abw.DatumBis == null)
                            {
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            else
                            // Befristete Abwesenheiten
                            {
                                for (int i = 0; i <= abw.Tage; i++)
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i), true) != TimeSpan.Zero) // An diesem Abwesenheitstag hast Du auch gearbeitet
                                    {
                                        // Only the absence day matching the chosen date is kept,
                                        // after the worked-hours check above.
                                        if (abw.DatumVon.Date.AddDays(i) == ucDateAnzeige.ZephirValue.Date)
                                        {
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                        }
                                    }
                                }
                            }
                        }

                        foreach (Anwesenheit anw in new AnwesenheitListe(personal, ucDateAnzeige.ZephirValue.Date).AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raLfdMonat.Checked == true)
                    {
                        // nurJahr is always false at this point, because BuchungsmonatAusgeben
                        // resets it and only sets it in the month-selection case, so the booking
                        // month number is passed.
                        foreach (Abwesenheit abw in new AbwesenheitenListe(personal, (nurJahr ? 0 : dtBuchungsmonat.Month), dtBuchungsmonat.Year).AbwListe)
                        {
                            // Unbefristete Abwesenheiten
                            if (abw.DatumBis == null)
                            {
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            // Befristete Abwesenheiten
                            else
                            {
                                for (int i = 0; i <= abw.Tage; i++)
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i), true) != TimeSpan.Zero) // An diesem Abwesenheitstag hast Du auch gearbeitet
                                    {
                                        // The day must lie between the first and the last day of
                                        // the booking month. An absence starting on the 28th and
                                        // running into the next month contributes only its days up
                                        // to the month's end.
                                        if ((abw.DatumVon.Date.AddDays(i) >= new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, 1)) && (abw.DatumVon.Date.AddDays(i) <= new DateTime(dtBuchungsmonat.Year, dtBuchungsmonat.Month, DateTime.DaysInMonth(dtBuchungsmonat.Year, dtBuchungsmonat.Month))))
                                        {
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                        }
                                    }
                                }
                            }
                        }

                        // Attendances are loaded for the booking month and year, independent of
                        // nurJahr.
                        foreach (Anwesenheit anw in new AnwesenheitListe(personal, dtBuchungsmonat.Month, dtBuchungsmonat.Year).AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raFolgemonat.Checked == true)
                    {
                        // As with the booking month, nurJahr is false here, so dtFolgemonat's
                        // month is passed.
                        foreach (Abwesenheit abw in new AbwesenheitenListe(personal, (nurJahr ? 0 : dtFolgemonat.Month), dtFolgemonat.Year).AbwListe)
                        {
                            // Unbefristete Abwesenheiten
                            if (abw.DatumBis == null)
                            {
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            // Befristete Abwesenheiten
                            else
                            {
                                for (int i = 0; i <= abw.Tage; i++)
                                {
                                    if (personal.Arbeitsstunden(abw.DatumVon.Date.AddDays(i), true) != TimeSpan.Zero) // An diesem Abwesenheitstag hast Du auch gearbeitet
                                    {
                                        // The day has to fall within the first and last day of the
                                        // following month, found through DateTime.DaysInMonth.
                                        if ((abw.DatumVon.Date.AddDays(i) >= new DateTime(dtFolgemonat.Year, dtFolgemonat.Month, 1)) && (abw.DatumVon.Date.AddDays(i) <= new DateTime(dtFolgemonat.Year, dtFolgemonat.Month, DateTime.DaysInMonth(dtFolgemonat.Year, dtFolgemonat.Month))))
                                        {
                                            ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                        }
                                    }
                                }
                            }
                        }

                        foreach (Anwesenheit anw in new AnwesenheitListe(personal, dtFolgemonat.Month, dtFolgemonat.Year).AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raAuswahlMonat.Checked == true)
                    {
                        int jahr = 0;
                        // MonatNameZuNummer turns the combo text into a month number. In the range
                        // check below, 0 is treated as the whole year.
                        int monat = MonatNameZuNummer(cobMonat.Text);

                        // jahr stays 0 if none of the three year buttons is checked.
                        if (raLfdJahr.Checked == true)
                        {
                            jahr = buchungsjahr;
                        }
                        else if (raFolgejahr.Checked == true)
                        {
                            jahr = folgejahr;
                        }
                        else if (raAuswahlJahr.Checked == true)
                        {
                            // An empty year combo ends the load with the list still empty. A
                            // non-numeric entry makes int.Parse throw, which the outer catch
                            // reports.
                            if (cobJahr.Text.Length == 0) return;
                            jahr = int.Parse(cobJahr.Text);
                        }
                        // Absences and attendances are both loaded for the same month/year pair,
                        // so the two item kinds always cover one period.
                        foreach (Abwesenheit abw in new AbwesenheitenListe(personal, monat, jahr).AbwListe)
                        {
                            // Unbefristete Abwesenheiten
                            if (abw.DatumBis == null)
                            {
                                ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date);
                            }
                            // Befristete Abwesenheiten
                            else
                            {
                                for (int i = 0; i <= abw.Tage; i++)
                                {
                                    // Unlike the other branches, this check has no worked-hours
                                    // condition, so every absence day inside the range gets an
                                    // item. With monat 0 the range is 1 January to 31 December of
                                    // jahr; with monat 3 it is 1 to 31 March.
                                    if ((abw.DatumVon.Date.AddDays(i) >= new DateTime(jahr, monat > 0 ? monat : 1, 1)) && (abw.DatumVon.Date.AddDays(i) <= new DateTime(jahr, monat > 0 ? monat : 12, monat > 0 ? DateTime.DaysInMonth(jahr, monat) : 31)))
                                    {
                                        ErzeugeAnwesenheitsItem(abw, abw.DatumVon.Date.AddDays(i));
                                    }
                                }
                            }

                        }

                        foreach (Anwesenheit anw in new AnwesenheitListe(personal, monat, jahr).AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }

                    // Items are inserted absences first, then attendances, so the list is sorted
                    // by the date column once at the end.
                    lvAnwesenheiten.SortBy(chDatum, true);
                    return;
                }
                else if (leiharbeiter != null) // Leiharbeiter-Modus
                {
                    // The temporary-worker branch mirrors the employee branch but loads only
                    // attendances; no absence items are generated.
                    UpdateStatus();
                    BuchungsmonatAusgeben(null, leiharbeiter);

                    // Same label logic as in employee mode, based on the temporary worker's
                    // closing month and JabJahr.
                    lalfdMonat.Text = (Sprachtools.Translate("{0}/{1}", leiharbeiter.dtAbschlussmonat.AddMonths(1).Month.ToString(), leiharbeiter.dtAbschlussmonat.AddMonths(1).Year.ToString()));
                    lafolgeMonat.Text = (Sprachtools.Translate("{0}/{1}", leiharbeiter.dtAbschlussmonat.AddMonths(2).Month.ToString(), leiharbeiter.dtAbschlussmonat.AddMonths(2).Year.ToString()));
                    lalaufJahr.Text = (leiharbeiter.JabJahr + 1).ToString();
                    laFolgeJahr.Text = (leiharbeiter.JabJahr + 2).ToString();

                    if (raAktDatum.Checked == true)
                    {
                        // The current date again comes from the worker's database connection.
                        AnwesenheitListe anwesenheiten = new AnwesenheitListe(leiharbeiter, leiharbeiter.dbConn.GetDate());

                        foreach (Anwesenheit anw in anwesenheiten.AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raAuswahlDatum.Checked == true)
                    {
                        // Without a chosen date the list is left empty.
                        if (ucDateAnzeige.ZephirValue == null)
                            return;

                        AnwesenheitListe anwesenheiten = new AnwesenheitListe(leiharbeiter, ucDateAnzeige.ZephirValue.Date);

                        foreach (Anwesenheit anw in anwesenheiten.AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raLfdMonat.Checked == true)
                    {
                        // Booking month fields were set from the temporary worker by the
                        // BuchungsmonatAusgeben call above.
                        AnwesenheitListe anwesenheiten = new AnwesenheitListe(leiharbeiter, dtBuchungsmonat.Month, dtBuchungsmonat.Year);

                        foreach (Anwesenheit anw in anwesenheiten.AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raFolgemonat.Checked == true)
                    {
                        AnwesenheitListe anwesenheiten = new AnwesenheitListe(leiharbeiter, dtFolgemonat.Month, dtFolgemonat.Year);

                        foreach (Anwesenheit anw in anwesenheiten.AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }
                    else if (raAuswahlMonat.Checked == true)
                    {
                        // Month and year are derived exactly as in employee mode; jahr remains 0
                        // when no year button is checked.
                        int monat = MonatNameZuNummer(cobMonat.Text);
                        int jahr = 0;

                        if (raLfdJahr.Checked == true)
                        {
                            jahr = buchungsjahr;
                        }
                        else if (raFolgejahr.Checked == true)
                        {
                            jahr = folgejahr;
                        }
                        else if (raAuswahlJahr.Checked == true)
                        {
                            // An empty year combo stops the load with an empty list.
                            if (cobJahr.Text.Length == 0) return;
                            jahr = int.Parse(cobJahr.Text);
                        }

                        AnwesenheitListe anwesenheiten = new AnwesenheitListe(leiharbeiter, monat, jahr);

                        foreach (Anwesenheit anw in anwesenheiten.AnwListe)
                        {
                            ListViewItem item = new ListViewItem(new string[this.lvAnwesenheiten.Columns.Count]);

                            item.Tag = anw;
                            UpdateAnwesenheitsItem(item, anw.Datum.Date);
                            InsertItem(item);
                        }
                    }

                    // Sorting by the date column after all inserts gives a consistent order
                    // regardless of load order.
                    lvAnwesenheiten.SortBy(chDatum, true);
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Deletes the attendance behind the first selected item after asking for confirmation,
        /// with a stronger warning when it is already booked. For booked entries it recomputes the
        /// closings of that whole month. Errors are reported, not rethrown.
        /// </summary>
        private void AnwesenheitenLöschen()
        {
            // Nothing happens when no item is selected, the item has no Tag, or the Tag is an
            // Abwesenheit. Absence rows are display-only here and cannot be deleted through this
            // method.
            if ((lvAnwesenheiten.SelectedItems.Count == 0) || (lvAnwesenheiten.SelectedItems[0].Tag == null) || (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit)))
                return;

            try
            {
                // Any Tag type other than Anwesenheit would make this cast throw, which the catch
                // below reports.
                Anwesenheit anwesenheit = (Anwesenheit)lvAnwesenheiten.SelectedItems[0].Tag;

                if (anwesenheit.Gebucht)
                {
                    // Button2, "No", is the default in both dialogs, so pressing Enter cancels the
                    // deletion.
                    if (MessageBox.Show(this, Sprachtools.Translate("Diese Anwesenheit ist schon gebucht. Sind Sie sicher, dass sie gelöscht werden soll?"), Sprachtools.Translate("Löschen"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }
                else
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie diese Anwesenheit löschen wollen?"), Sprachtools.Translate("Löschen"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }

                // The object is deleted first. The month range below is then built from its Datum
                // and Gebucht values as read from the object afterwards.
                anwesenheit.Delete();

                // Only booked attendances affect closings, so unbooked deletions skip the
                // recomputation.
                if (anwesenheit.Gebucht)
                {
                    if (personal != null)
                    {
                        // The range covers the whole month of the attendance, first to last day.
                        // An attendance on the 15th of February in a leap year yields 1 to 29
                        // February.
                        Zeitkonto.AktualisiereAbschlüsse(new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1),
                                                         new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, DateTime.DaysInMonth(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month)), personal);
                    }
                    else if (leiharbeiter != null)
                    {
                        Zeitkonto.AktualisiereAbschlüsse(new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, 1),
                                                         new DateTime(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month, DateTime.DaysInMonth(anwesenheit.Datum.Date.Year, anwesenheit.Datum.Date.Month)), leiharbeiter);
                    }
                }

                // The list item is removed by its Tag object, without reloading the list.
                lvAnwesenheiten.DeleteItem(anwesenheit);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Löschen"));
            }
        }

        /// <summary>
        /// Creates a new attendance for the current worker through AnwesenheitDialog. It enters
        /// edit mode first if needed. Only ApplicationException is caught here; other exceptions
        /// propagate to the caller.
        /// </summary>
        private void AnwesenheitNeu()
        {
            // All controls must validate before anything changes; otherwise the method does
            // nothing.
            if (!ValidateAllControls(this))
                return;

            try
            {
                // Outside edit mode the form first asks the worker object for edit mode, then
                // switches itself into it and reloads the masks. This is the same sequence
                // Bearbeiten uses, plus an extra MaskenLaden.
                if (!editiermodus)
                {
                    if (personal != null)
                        if (personal.QueryEditmode() == true)
                            MaskenLaden();

                    if (leiharbeiter != null)
                        if (leiharbeiter.QueryEditmode() == true)
                            MaskenLaden();

                    Editiermodus(true);
                    SetProtected();
                    bearbeiten = true; // im Editiermodus werden Daten bearbeitet
                    MaskenLaden();
                    geladen = true;

                }
                // The temporary-worker path requires personal to be null, and the employee path
                // requires leiharbeiter to be null. With both or neither set, no dialog is shown.
                if ((personal == null) && (leiharbeiter != null))
                {
                    // The attendance object is created before the dialog, and the dialog edits it
                    // in place.
                    Anwesenheit anwesenheit = new Anwesenheit(leiharbeiter);

                    using (AnwesenheitDialog dialog = new AnwesenheitDialog(anwesenheit, leiharbeiter))
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // For temporary workers the new item is always inserted and selected.
                            // A full reload follows when the dialog applied shift-model values,
                            // which rebuilds the list anyway.
                            ListViewItem item = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                            item.Tag = anwesenheit;
                            item.Selected = true;
                            item.Focused = true;
                            UpdateAnwesenheitsItem(item, anwesenheit.Datum.Date);
                            InsertItem(item);

                            if (dialog.Wertelautschichtmodellübernommen)
                            {
                                AnwesenheitenLaden();
                            }

                            // Clearing zeitkontogeladen marks the time account as needing a reload
                            // after a new attendance.
                            zeitkontogeladen = false;
                        }
                        else
                            anwesenheit.Delete();
                    }
                }
                else if ((leiharbeiter == null) && (personal != null))
                {
                    Anwesenheit anwesenheit = new Anwesenheit(personal);

                    using (AnwesenheitDialog dialog = new AnwesenheitDialog(anwesenheit, personal))
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            // For employees, shift-model values trigger a full reload instead of
                            // inserting a single item. Either way exactly one representation of
                            // the new data ends up in the list.
                            if (dialog.Wertelautschichtmodellübernommen == true)
                            {
                                AnwesenheitenLaden();
                            }
                            else
                            {
                                ListViewItem item = new ListViewItem(new string[lvAnwesenheiten.Columns.Count]);
                                item.Tag = anwesenheit;
                                item.Selected = true;
                                item.Focused = true;
                                UpdateAnwesenheitsItem(item, anwesenheit.Datum.Date);
                                InsertItem(item);
                            }
                            zeitkontogeladen = false;
                        }
                        else
                            anwesenheit.Delete();
                    }
                }
            }
            catch (ApplicationException axx)
            {
                ZephirEvents.Notification(axx, Sprachtools.Translate("Neue Anwesenheit"));
            }
        }

        /// <summary>
        /// Handles the edit command. The guard requires the extended view, a worker, an enabled
        /// edit button, a passing LetzterMonatabschlussPrüfen and a booking month. Already in edit
        /// mode with a selection in an active group, it edits that entry; otherwise it switches the
        /// form into edit mode.
        /// </summary>
        protected override void Bearbeiten()
        {
            // LetzterMonatabschlussPrüfen is only called once the earlier conditions pass, because
            // || short-circuits.
            if ((!Extended) || ((leiharbeiter == null) && (personal == null)) || ((!tsBearbeiten.Enabled) || (LetzterMonatabschlussPrüfen() == false) || keinBuchungsmonat))
                return;

            try
            {
                if (personal != null)
                {
                    // The group boxes are tried in a fixed order: vacation, sick notes, absence
                    // times, attendances. The first active box with a selected item decides which
                    // editor opens.
                    if ((editiermodus) && (UrlaubGroupBox.Activated) && (lvUrlaub.SelectedItems.Count != 0))
                    {
                        UrlaubBearbeiten();
                        return;
                    }
                    else if ((editiermodus == true) && (KrankmeldGroupBox.Activated == true) && (lvKrankmeldung.SelectedItems.Count != 0))
                    {
                        KrankmeldungBearbeiten();
                        return;
                    }
                    else if ((editiermodus == true) && (FehlzeitenGroupBox.Activated == true) && (lvFehlzeiten.SelectedItems.Count != 0))
                    {
                        FehlzeitBearbeiten();
                        return;
                    }
                    else if ((editiermodus == true) && (AnwesenheitenGroupBox.Activated == true) && (lvAnwesenheiten.SelectedItems.Count != 0))
                    {
                        AnwesenheitBearbeiten();
                        return;
                    }

                    // If the employee object already reports edit mode, the form does not switch
                    // again.
                    if (personal.Editiermodus == true)
                        return;

                    // MaskenLaden reloads the masks only when QueryEditmode grants edit mode.
                    if (personal.QueryEditmode() == true)
                        MaskenLaden();
                }
                else if (leiharbeiter != null)
                {
                    // Temporary workers only have the attendance list, so it is the only editable
                    // group.
                    if ((editiermodus == true) && (AnwesenheitenGroupBox.Activated == true) && (lvAnwesenheiten.SelectedItems.Count != 0))
                    {
                        AnwesenheitBearbeiten();
                        return;
                    }

                    if (leiharbeiter.Editiermodus == true)
                        return;

                    if (leiharbeiter.QueryEditmode() == true)
                        MaskenLaden();
                }

                // The edit-mode setup runs for both worker kinds, even when QueryEditmode returned
                // false, and ends by refreshing the toolbar through UpdateButtons.
                Editiermodus(true);
                SetProtected();
                bearbeiten = true; // im Editiermodus werden Daten bearbeitet
                geladen = true;
                UpdateButtons();
                return;
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex, Sprachtools.Translate("Bearbeiten"));
            }
        }

        /// <summary>
        /// Stores the period fields that AnwesenheitenLaden reads: booking month, following month,
        /// booking year, following year and nurJahr. Months and years come from the passed worker,
        /// and dtBuchungsmonat is then overridden according to the checked period button.
        /// </summary>
        private void BuchungsmonatAusgeben(Personal Personal, PersonalModul.Leiharbeiter.Leiharbeiter Leiharbeiter)
        {
            // nurJahr is reset on every call, so only the month-selection case with no month can
            // leave it true.
            nurJahr = false;

            if (Personal != null)
            {
                // A closing month of November gives booking month December and following month
                // January of the next year. The years are JabJahr + 1 and + 2.
                dtBuchungsmonat = Personal.dtAbschlussmonat.AddMonths(1);
                dtFolgemonat = Personal.dtAbschlussmonat.AddMonths(2);
                buchungsjahr = Personal.JabJahr + 1;
                folgejahr = Personal.JabJahr + 2;
            }
            else if (Leiharbeiter != null)
            {
                dtBuchungsmonat = Leiharbeiter.dtAbschlussmonat.AddMonths(1);
                dtFolgemonat = Leiharbeiter.dtAbschlussmonat.AddMonths(2);
                buchungsjahr = Leiharbeiter.JabJahr + 1;
                folgejahr = Leiharbeiter.JabJahr + 2;
            }

            if ( raAktDatum.Checked == true )
            {
                // In current-date mode dtBuchungsmonat holds the database's current date rather
                // than a month start.
                dtBuchungsmonat = dbConn.GetDate();
                return;
            }
            else if (raAuswahlDatum.Checked == true)
            {
                // Without a chosen date dtBuchungsmonat keeps the booking month computed above.
                if (ucDateAnzeige.ZephirValue == null)
                    return;

                dtBuchungsmonat = ucDateAnzeige.ZephirValue.Date;
                return;
            }
            else if (raLfdMonat.Checked == true)
            {
                return;
            }
            else if (raFolgemonat.Checked == true)
            {
                // In following-month mode the booking month field takes the following month's
                // value.
                dtBuchungsmonat = dtFolgemonat;
                return;
            }
            else if (raAuswahlMonat.Checked == true)
            {
                // Month and year are resolved the same way as in AnwesenheitenLaden. jahr stays 0
                // when no year button is checked.
                int monat = MonatNameZuNummer(cobMonat.Text);

                int jahr = 0;

                if (raLfdJahr.Checked == true)
                {
                    jahr = buchungsjahr;
                }
                else if (raFolgejahr.Checked == true)
                {
                    jahr = folgejahr;
                }
                else if (raAuswahlJahr.Checked == true)
                {
                    // An empty year combo leaves dtBuchungsmonat at the worker's booking month.
                    if (cobJahr.Text.Length == 0) return;
                    jahr = int.Parse(cobJahr.Text);
                }

                if ( monat > 0 )
                {
                    // With a month, dtBuchungsmonat becomes its first day; a year of 0 would make
                    // this constructor throw.
                    dtBuchungsmonat = new DateTime( jahr, monat, 1 );
                }
                else
                {
                    // Month 0 means the whole year, so the date is set to 1 January and nurJahr is
                    // flagged.
                    dtBuchungsmonat = new DateTime(jahr, 1, 1 );
                    nurJahr = true;
                 }
                return;
            }
        }

        /// <summary>
        /// Refills cobMonat with an empty first entry and month names for the year picked by the
        /// year buttons. It uses Monatsabschluss.AlleAbschlüsseDesJahres and the worker's booking
        /// month, falling back to the current database month when that call returns null.
        /// </summary>
        private void ComboMonateLaden()
        {
            cobMonat.Items.Clear();
            // The empty first entry lets the user select no month, which MonatNameZuNummer then
            // turns into the whole-year case.
            cobMonat.Items.Add("");

            int[] arrayhelper;

            int jahr = 0;
            int buchungsmonat = 0;

            if (personal != null)
            {
                if (raLfdJahr.Checked == true)
                {
                    jahr = personal.JabJahr + 1;
                }
                else if (raFolgejahr.Checked == true)
                {
                    jahr = personal.JabJahr + 2;
                }
                else if ((raAuswahlJahr.Checked == true) && (cobJahr.Text.Length > 0))
                {
                    // A non-numeric year text makes int.Parse throw here, and this method has no
                    // catch of its own.
                    jahr = int.Parse(cobJahr.Text);
                }
                buchungsmonat = personal.dtAbschlussmonat.AddMonths(1).Month;
            }

            // If both worker kinds are set, the temporary worker's values overwrite the
            // employee's.
            if (leiharbeiter != null)
            {
                if (raLfdJahr.Checked == true)
                {
                    jahr = leiharbeiter.JabJahr + 1;
                }
                else if (raFolgejahr.Checked == true)
                {
                    jahr = leiharbeiter.JabJahr + 2;
                }
                else if ((raAuswahlJahr.Checked == true) && (cobJahr.Text.Length > 0))
                {
                    jahr = int.Parse(cobJahr.Text);
                }
                buchungsmonat = leiharbeiter.dtAbschlussmonat.AddMonths(1).Month;
            }

            // jahr stays 0 when no year could be determined, and then only the empty entry
            // remains.
            if (jahr <= 2) return;

            arrayhelper = Monatsabschluss.AlleAbschlüsseDesJahres(jahr);

            if (arrayhelper != null)
            {
                // One name is added per array entry, taken in order from the start of monatsNamen.
                // Three entries add the first three names, whatever the entry values are.
                for (int i = 0; i < arrayhelper.Length; i++)
                {
                    string monatname = monatsNamen[i];

                    if (!cobMonat.Items.Contains(monatname))
                    {
                        cobMonat.Items.Add(monatname);
                    }
                }

                // If any entry equals the booking month minus one, the booking month's name is
                // appended as well. With a booking month of April, an entry of 3 adds April.
                foreach (int i in arrayhelper)
                {
                    if (i == buchungsmonat - 1)
                    {
                        ComboMonatEinfügen(buchungsmonat);
                    }
                }
            }
            else
                ComboMonatEinfügen(User.Current.Datenbankverbindung.GetDateTime().Month);
        }

        /// <summary>
        /// Adds the name of month number Monat to cobMonat unless it is already there, so repeated
        /// calls never create duplicates.
        /// </summary>
        private void ComboMonatEinfügen(int Monat)
        {
            string monatname = MonatNummerZuName(Monat);
            if (!cobMonat.Items.Contains(monatname))
            {
                cobMonat.Items.Add(monatname);
            }
        }

        #region Druckfunktion
        private void Druck()
        {
        }

        /// <summary>
        /// Print requests from the base form go to Druck.
        /// </summary>
        protected override void Drucken()
        {
            Druck();
        }
        #endregion
    }
}
