/*
 * Shows the print options for a production order as check boxes and converts their states to and
 * from one int, one bit per box in bits 0 to 19. Checking any detail box in the work step or BDE
 * history group also checks that group's main box, and unchecking the main box clears its details.
 * The handlers mark user edits by setting ChangedEventWrapper.Checked to true unless isLoading is
 * set. GetFlagFA and SetFlagFA reset it to false, and SetFlagFA sets isLoading around its updates
 * so that loading a value does not count as an edit.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Druckoptionen
{
    public partial class FertigungsauftragDruckoptionCheckBox : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Scratch bit vector filled by GetBytesFA. It is written only at the twenty masks 1 to
        /// 524288, so bits 20 to 31 stay zero.
        /// </summary>
        private BitVector32 Flag1;
        /// <summary>
        /// True only while SetFlagFA applies a value. The handlers then skip marking the control as
        /// changed, though the cascades between boxes still run.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Dirty marker held as a CheckBox that is never added to the control. Every edit sets
        /// Checked to true again, so its CheckedChanged fires only on the first edit after a reset
        /// to false.
        /// </summary>
        public CheckBox ChangedEventWrapper;


        public FertigungsauftragDruckoptionCheckBox()
        {

            InitializeComponent();
            ChangedEventWrapper = new CheckBox();
            ChangedEventWrapper.Checked = false;

            // Tooltips for the two outside-work boxes, whose labels are short; the texts pass
            // through Sprachtools.Translate. A tip appears after one second and stays for seven.
            ToolTip ToolTipStkl = new ToolTip
            {

                AutoPopDelay = 7000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                IsBalloon = false,
                ShowAlways = true
            };
            ToolTipStkl.SetToolTip(zcbFLLohnschein, Sprachtools.Translate("Fremdleistung auf dem Lohnschein drucken"));
            ToolTipStkl.SetToolTip(zcbFLPDLS, Sprachtools.Translate("Fremdleistung auf dem Produktionsdurchlaufschein nach Werkbereich drucken"));
        }



        #region Events
        #region Arbeitsgang
        #region zcbAG
        /// <summary>
        /// Unchecking the work step box clears its four detail boxes. The box itself and their own
        /// handlers report the change.
        /// </summary>
        private void zcbAG_CheckedChanged(object sender, System.EventArgs e)
        {
            // Setting Checked to false raises CheckedChanged only on boxes that were on, so each
            // cleared detail reports itself once through its own handler.
            if (!zcbAG.Checked)
            {
                zcbAGLangtext.Checked = false;
                zcbAGKurztext.Checked = false;
                zcbAG_TA.Checked = false;
                zcbAG_TS.Checked = false;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAGLangtext
        private void zcbAGLangtext_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking a detail forces the main box on, while unchecking it leaves the main box
            // alone. This cannot loop, because zcbAG clears details only when it turns off.
            if (zcbAGLangtext.Checked)
            {
                zcbAG.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAG_TA
        private void zcbAG_TA_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAG_TA.Checked)
            {
                zcbAG.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAGKurztext
        private void zcbAGKurztext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAGKurztext.Checked)
            {
                zcbAG.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAG_TS
        private void zcbAG_TS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAG_TS.Checked)
            {
                zcbAG.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAG_Gelöscht
        /// <summary>
        /// Boxes without a group rule only mark the control as changed.
        /// </summary>
        private void zcbAG_Gelöscht_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #endregion
        #region Fertigungsauftrag
        #region zcbBDE_Historie
        /// <summary>
        /// Unchecking the history box clears all six quantity boxes. The box itself and their
        /// handlers report the change.
        /// </summary>
        private void zcbBDE_Historie_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!(zcbBDE_Historie.Checked))
            {
                zcbBDESoll.Checked = false;
                zcbBDEIst.Checked = false;
                zcbBDEDiff.Checked = false;
                zcbAusschuss.Checked = false;
                zcbBDEMehr.Checked = false;
                zcbBDENach.Checked = false;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbBDESoll
        private void zcbBDESoll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same rule for the history group: any checked quantity box keeps zcbBDE_Historie on,
            // and zcbBDE_Historie clears them only when it turns off.
            if (zcbBDESoll.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbBDEIst
        private void zcbBDEIst_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEIst.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbBDEDiff
        private void zcbBDEDiff_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEDiff.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbAusschuss
        private void zcbAusschuss_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbAusschuss.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbBDEMehr
        private void zcbBDEMehr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDEMehr.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbBDENach
        private void zcbBDENach_CheckedChanged(object sender, System.EventArgs e)
        {
            if (zcbBDENach.Checked)
            {
                zcbBDE_Historie.Checked = true;
            }
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion        

        #region zcbFA_Bemerkungen
        private void zcbFA_Bemerkungen_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }            
        }

        #endregion
        #endregion
        #region Fremdleistung
        #region zcbFLLohnschein
        private void zcbFLLohnschein_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbFLPDLS
        private void zcbFLPDLS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #endregion

        #region zcbFA_KundenLieferadresse
        private void zcbFA_KundenLieferadresse_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbFA_techkurztext
        private void zcbFA_techkurztext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbFA_Eingelagert
        private void zcbFA_Eingelagert_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #region zcbFA_Langtext
        private void zcbFA_Langtext_CheckedChanged(object sender, System.EventArgs e)
        {
            if (isLoading == false)
            {
                ChangedEventWrapper.Checked = true;
            }
        }
        #endregion
        #endregion

        #region Bytebehandlung
        public int GetFlagFA()
        {
            // Reading the flags resets the dirty marker to false, so the next edit raises its
            // CheckedChanged again.
            ChangedEventWrapper.Checked = false;
            return GetBytesFA();
        }
        /// <summary>
        /// Packs the box states into Flag1, one mask per box, where the mask for bit i is 2 to the
        /// power i. Example: zcbFA_Langtext, zcbAG and zcbBDE_Historie checked give 1 + 16 + 512 =
        /// 529.
        /// </summary>
        private int GetBytesFA()
        {
            Flag1[1] = zcbFA_Langtext.Checked;
            Flag1[2] = zcbFA_Bemerkungen.Checked;
            Flag1[4] = zcbFA_techkurztext.Checked;
            Flag1[8] = zcbFA_Eingelagert.Checked;
            Flag1[16] = zcbAG.Checked;
            Flag1[32] = zcbAGLangtext.Checked;
            Flag1[64] = zcbAGKurztext.Checked;
            Flag1[128] = zcbAG_TA.Checked;
            Flag1[256] = zcbAG_TS.Checked;
            Flag1[512] = zcbBDE_Historie.Checked;
            Flag1[1024] = zcbBDESoll.Checked;
            Flag1[2048] = zcbBDEIst.Checked;
            Flag1[4096] = zcbBDEDiff.Checked;
            Flag1[8192] = zcbAusschuss.Checked;
            Flag1[16384] = zcbBDEMehr.Checked;
            Flag1[32768] = zcbBDENach.Checked;
            Flag1[65536] = zcbAG_Gelöscht.Checked;
            Flag1[131072] = zcbFLLohnschein.Checked;
            Flag1[262144] = zcbFLPDLS.Checked;            
            Flag1[524288] = zcbFA_KundenLieferadresse.Checked;          




            // Flag1.Data is already an int, so the string round trip returns that same number.
            return Convert.ToInt32(Flag1.Data.ToString());
        }

        public void SetFlagFA(int Flag)
        {
            // Set before the boxes change so that their handlers do not mark the control as
            // changed. The marker is then forced back to false in any case.
            isLoading = true;
            SetBytesFA(Flag);
            ChangedEventWrapper.Checked = false;
            isLoading = false;

        }
        /// <summary>
        /// Reads bit i of n for each box, using the same positions that GetBytesFA writes, so 529
        /// checks zcbFA_Langtext, zcbAG and zcbBDE_Historie and clears the rest. Bits above 19 are
        /// ignored.
        /// </summary>
        private void SetBytesFA(int n)
        {
            // BitArray takes index 0 from the lowest bit of the first byte. On a little-endian
            // machine that byte is the low byte of n, so index i matches bit i of n.
            BitArray ba = new BitArray(BitConverter.GetBytes(n));
            zcbFA_Langtext.Checked = ba.Get(0);
            zcbFA_Bemerkungen.Checked = ba.Get(1);
            zcbFA_techkurztext.Checked = ba.Get(2);
            zcbFA_Eingelagert.Checked = ba.Get(3);

            // Main boxes are set before their details. Turning zcbAG off clears its details, which
            // the next lines then restore from n. A detail bit set without its main bit still ends
            // with the main box checked, because the detail handler turns it on: 32 alone yields
            // both zcbAG and zcbAGLangtext checked.
            zcbAG.Checked = ba.Get(4);
            zcbAGLangtext.Checked = ba.Get(5);
            zcbAGKurztext.Checked = ba.Get(6);
            zcbAG_TA.Checked = ba.Get(7);
            zcbAG_TS.Checked = ba.Get(8);

            // Same order for the history group: zcbBDE_Historie is set before its six quantity
            // boxes.
            zcbBDE_Historie.Checked = ba.Get(9);
            zcbBDESoll.Checked = ba.Get(10);
            zcbBDEIst.Checked = ba.Get(11);
            zcbBDEDiff.Checked = ba.Get(12);
            zcbAusschuss.Checked = ba.Get(13);
            zcbBDEMehr.Checked = ba.Get(14);
            zcbBDENach.Checked = ba.Get(15);
            zcbAG_Gelöscht.Checked = ba.Get(16);

            zcbFLLohnschein.Checked = ba.Get(17);
            zcbFLPDLS.Checked = ba.Get(18);
            zcbFA_KundenLieferadresse.Checked = ba.Get(19);
        }
        #endregion
    }
}
