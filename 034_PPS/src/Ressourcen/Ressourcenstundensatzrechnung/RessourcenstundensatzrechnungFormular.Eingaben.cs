/*
 * Handles input events of the resource hourly-rate calculation dialog. Handlers copy a value
 * between paired set-up and processing fields and then call TextboxZuweisung. They share
 * TextboxZuweisungAufrufFlag so that the copy does not re-enter the partner handler. A tab-change
 * handler warns once when the resource has no AnlagenGut and the fixed-cost tab is chosen, tracked
 * by messageboxflag. Dispose releases the components container before the base dialog.
 */
namespace PPS.Ressourcen.Ressourcenstundensatzrechnung
{
    using System;
    using System.Windows.Forms;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.SpecialControls;
    using System.ComponentModel;

    /// <summary>	
    /// <para>Thema: Ressourcenstundensatzrechnung</para>
    /// </summary>
    public partial class RessourcenstundensatzrechnungFormular : ZephirDialog
    {
        /// <summary>
        /// Methode, die automatisch die Rüstzeit in den Bearbeitungszeitfeldern eingibt, wenn keine anderen Eingaben gemacht werden. 
        /// </summary>
        private void tbRüsttageProJahr_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flag is cleared before the copy because assigning Value to the partner box
            // raises that box's handler. With the flag false that handler does nothing, so values
            // are not copied back and forth without end.
            if (TextboxZuweisungAufrufFlag)
            {
                TextboxZuweisungAufrufFlag = false;
                try
                {
                    // Copies the set-up days per year into the processing days per year field,
                    // then runs TextboxZuweisung while the guard is still off.
                    tbLaufzeitBearbeitenTageProJahr.Value = tbLaufzeitRüstenTageProJahr.Value;
                    TextboxZuweisung();
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                    // Setting Cancel on the CancelEventArgs rejects the change after the error has
                    // been reported. The flag is still restored below because the exception is
                    // caught here.
                    e.Cancel = true;
                }
                TextboxZuweisungAufrufFlag = true;
            }
        }

        /// <summary>
        /// Methode, die automatisch die Bearbeitungszeit in den Rüstzeitfeldern eingibt, wenn keine anderen Eingaben gemacht werden. 
        /// </summary>
        private void tbStromkostenBearbeitungszeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TextboxZuweisungAufrufFlag)
            {
                TextboxZuweisungAufrufFlag = false;
                try
                {
                    // This is the reverse of the handler below: the processing-time power cost is
                    // copied into the set-up-time field.
                    tbStromkostenRüstzeitVariableKosten.Value = tbStromkostenBearbeitungszeitVariableKosten.Value;
                    TextboxZuweisung();
                }
                catch (Exception ex)
                {
                    e.Cancel = true;
                    ZephirEvents.Notification(ex);
                }
                TextboxZuweisungAufrufFlag = true;
            }
        }

        /// <summary>
        /// Methode, die automatisch die Rüstzeit in den Bearbeitungszeitfeldern eingibt, wenn keine anderen Eingaben gemacht werden. 
        /// </summary>
        private void tbStromkostenRüstzeitVariableKosten_TextChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TextboxZuweisungAufrufFlag)
            {
                TextboxZuweisungAufrufFlag = false;
                try
                {
                    tbStromkostenBearbeitungszeitVariableKosten.Value = tbStromkostenRüstzeitVariableKosten.Value;
                    TextboxZuweisung();
                }
                catch (Exception ex)
                {
                    e.Cancel = true;
                    ZephirEvents.Notification(ex);
                }
                TextboxZuweisungAufrufFlag = true;
            }
        }

        /// <summary>
        /// Methode, die nach Klicken auf den fixe-Kosten-Tab prüft, ob die
        /// Daten aus der Anlagenbuchhaltung übenrommen werden konnten. 
        /// </summary>
        private void tcRessourcenstundensatzrechnung_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // All three conditions must hold: no asset data on the resource, the fixed-cost tab
            // selected, and the warning not shown yet.
            if (daten.Ressource.AnlagenGut == null && tcRessoucenstundensatzrechnung.SelectedTab == tabFixeKosten && !messageboxflag)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es konnten keine Daten aus der Anlagenbuchhaltung übernommen werden. " + 
                    "\n\nBitte prüfen Sie folgende Werte: \n\n- Kalkulatorische Nutzungsdauer \n- Bilanzielle Nutzungsdauer \n- Anschaffungsjahr \n- " +
                    "Anschaffungskosten \n- Wiederbeschaffungskosten \n- Schrottwert \n- Zinssatz"));
                // Once this is set, this handler no longer repeats the warning on later tab
                // changes.
                messageboxflag = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal and only if the container was
            // created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
