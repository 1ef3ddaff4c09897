/*
 * Covers the form's print-menu shortcut, the Enter handlers of its tab pages and its disposal.
 * Each Enter handler first stores a role code in aktRolle and then calls the matching protection
 * method, which reads that field, so the assignment must come before the call. Every protection
 * method runs ButtonsAnpassen with the search panel's primary list and the edit button. It then
 * asks the current user for RoleAccess.Showing on the stored role and, when that is false, locks
 * the tab's controls. No code here sets Protected back to false.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;

using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using ProjektModul.Ressourcen;

namespace PersonalModul
{
	public partial class ArbeitszeitFormular : ZephirBaseForm
	{
      #region ProzessCmdKey
      /// <summary>
      /// Intercepts keys before the focused control sees them, so the print shortcut works no
      /// matter which field has focus.
      /// </summary>
      protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
      {
        // The key is looked up from ZephirTastenBelegung on every press, not cached, so a changed
        // key assignment takes effect at once.
        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Printmenu))
        {
          // The menu is anchored 3 pixels below the print button in form client coordinates; for a
          // button rectangle at (100, 20) with height 25, loc is (100, 48).
          Point loc = new Point(buDrucken.Rectangle.X,
                                buDrucken.Rectangle.Y + buDrucken.Rectangle.Height + 3);
          // With that rectangle the cursor moves to the screen point of client (110, 58), 10
          // pixels inside the opened menu.
          Cursor.Position = this.PointToScreen(new Point(loc.X + 10, loc.Y + 10));
          this.cmdrucken.Show(this, loc);
          // Returning true marks the key as handled, so the base class and the focused control
          // never process it.
          return true;
        }
        // All other keys keep their normal handling.
        return base.ProcessCmdKey(ref msg, keyData);
      }
      #endregion

      #region tpZeitkonto_Enter
      /// <summary>
      /// Like the Urlaub, Fehlzeiten and Anwesenheiten handlers, this renames the fourth print-menu
      /// entry, so that menu must hold at least four items or the index throws.
      /// </summary>
      private void tpZeitkonto_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B6";
        //Textboxen schreibgeschützt		
        this.tpZeitkontoSchreibgeschützt();
        //Contextmenueeintrag
        buDrucken.DropDownMenu.MenuItems[3].Text = "Einzelbericht Zeitkonto";
      }
      #endregion

      #region tpVortrag_Enter
      /// <summary>
      /// Leaves the fourth print-menu entry unchanged, so it keeps the text set by whichever tab
      /// was entered before.
      /// </summary>
      private void tpVortrag_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B7";
        //Textboxen schreibgeschützt		
        this.tpVortragSchreibgeschützt();
      }
      #endregion

      #region tpUrlaub_Enter
      private void tpUrlaub_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B4";
        //Textboxen schreibgeschützt		
        this.tpUrlaubSchreibgeschützt();
        //Contextmenueeintrag
        buDrucken.DropDownMenu.MenuItems[3].Text = "Einzelbericht Urlaub";
      }
      #endregion

      #region tpProjektstunden_Enter
      /// <summary>
      /// Like the Vortrag handler, this sets no menu text.
      /// </summary>
      private void tpProjektstunden_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B3";
        //Textboxen schreibgeschützt		
        this.tpProjektstundenSchreibgeschützt();
      }
      #endregion

      #region tpFehlzeiten_Enter
      private void tpFehlzeiten_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B5";
        //Textboxen schreibgeschützt		
        this.tpFehlzeitenSchreibgeschützt();
        //Contextmenueeintrag
        buDrucken.DropDownMenu.MenuItems[3].Text = "Einzelbericht Fehlzeiten";
      }
      #endregion

      #region tpAnwesenheiten_Enter
      private void tpAnwesenheiten_Enter(object sender, System.EventArgs e)
      {
        //aktuelle Rolle setzen
        this.aktRolle = "B2";
        //Textboxen schreibgeschützt		
        this.tpAnwesenheitenSchreibgeschützt();
        //Contextmenueeintrag
        buDrucken.DropDownMenu.MenuItems[3].Text = "Einzelbericht Anwesenheiten";
      }
      #endregion

      #region Rollenbasierter Zugriff auf Funktionen()
      #region tpZeitkontoSchreibgeschützt()
      /// <summary>
      /// Called on entry to the Zeitkonto tab, after aktRolle has been set; the button adjustment
      /// runs whatever the permission result is.
      /// </summary>
      private void tpZeitkontoSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {
          // Locks all hour totals, differences, overtime and balance fields plus the overview year
          // and month choices of this tab.
          this.tbSoll.Protected = true;
          this.tbIst.Protected = true;
          this.tbFehl.Protected = true;
          this.tbSollFM.Protected = true;
          this.tbIstFM.Protected = true;
          this.tbFehlFM.Protected = true;
          this.tbSollJahr.Protected = true;
          this.tbIstJahr.Protected = true;
          this.tbFehlJahr.Protected = true;
          this.tbDiff.Protected = true;
          this.tbDiffFM.Protected = true;
          this.tbDiffJahr.Protected = true;
          this.tbÜberstdVortrag.Protected = true;
          this.tbÜberstdGenommen.Protected = true;
          this.tbÜberstdDiff.Protected = true;
          this.tbStundenSaldoVortrag.Protected = true;
          this.tbStundeSaldoLfdMon.Protected = true;
          this.tbStundenSaldoFolgeMon.Protected = true;
          this.tbSSaldoDif.Protected = true;
          this.cobÜbersichtJahr.Protected = true;
          this.cobÜbersichtMonat.Protected = true;
          this.tbÜbersichtSollstunden.Protected = true;
          this.tbÜbsersichtIststunden.Protected = true;
          this.tbÜbsersichtFehlstunden.Protected = true;
          this.tbÜbersichtDiffernzstunden.Protected = true;
          this.tbÜbersichtüberstunden.Protected = true;
        }
      }
      #endregion

      #region tpVortragSchreibgeschützt()
      /// <summary>
      /// Same pattern as the Zeitkonto method, for the three carry-over fields of the Vortrag tab.
      /// </summary>
      private void tpVortragSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {
          this.tbUrlaubsvotrag.Protected = true;
          this.tbStundenvortrag.Protected = true;
          this.tbKrankentageVortrag.Protected = true;
        }
      }
      #endregion

      #region tpUrlaubSchreibgeschützt()
      /// <summary>
      /// Same pattern for the holiday tab's counters and booking checkbox.
      /// </summary>
      private void tpUrlaubSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {
          this.tbUrlaubstage.Protected = true;
          this.tbZusatzurlaub.Protected = true;
          this.tbRestVJ.Protected = true;
          this.tbVerfallen.Protected = true;
          this.tbGesamt.Protected = true;
          this.tbGenommen.Protected = true;
          this.tbGenVJ.Protected = true;
          this.tbResttage.Protected = true;
          this.tbUrlaubFolgejahr.Protected = true;
          this.tbBeanspruchtFolgejahr.Protected = true;
          this.tbRestFolgejahr.Protected = true;
          this.cbGebucht.Protected = true;
          // lvAnwesenheiten is also locked by the Anwesenheiten method, so entering either tab
          // without permission protects this shared list.
          this.lvAnwesenheiten.Protected = true;
        }
      }
      #endregion

      #region tpProjektstundenSchreibgeschützt()
      /// <summary>
      /// Under the same condition as the other methods, this tab has no Protected flags; it passes
      /// true to SetEdit on the resource control instead.
      /// </summary>
      private void tpProjektstundenSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {
          this.ucMitarbeiterRessourcen.SetEdit(true);
        }
      }
      #endregion

      #region tpAnwesenheitenSchreibgeschützt()
      private void tpAnwesenheitenSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {

          // Locks the status and end fields, the date, month and year radio buttons with their
          // selectors, the date display and the attendance list.
          this.tbStatus.Protected = true;
          this.tbBis.Protected = true;
          this.raAktDatum.Protected = true;
          this.raAuswahlDatum.Protected = true;
          this.ucDateAnzeige.Protected = true;
          this.raLfdMonat.Protected = true;
          this.raFolgemonat.Protected = true;
          this.raAuswahlMonat.Protected = true;
          this.cobMonat.Protected = true;
          this.raLfdJahr.Protected = true;
          this.raFolgejahr.Protected = true;
          this.raAuswahlJahr.Protected = true;
          this.cobJahr.Protected = true;
          this.lvAnwesenheiten.Protected = true;
        }
      }
      #endregion

      #region tpFehlzeitenSchreibgeschützt()
      private void tpFehlzeitenSchreibgeschützt()
      {
        //Buttons anpassen
        this.ButtonsAnpassen(ucSuchPanel.lvPrimary, this.buBearbeiten);
        //Felder Schreibgeschützt
        if (Benutzerverwaltung.User.Current.RolePermission(this.aktRolle, RoleAccess.Showing) == false)
        {
          // Locks the sick-day counters, both booking checkboxes and the sickness and absence
          // lists.
          this.tbKrankAkt.Protected = true;
          this.tbKrankFolgejahr.Protected = true;
          this.tbKrankVJ.Protected = true;
          this.tbKrankGes.Protected = true;
          this.cbGebuchtKrank.Protected = true;
          this.lvKrankmeldung.Protected = true;
          this.cbGebuchtFehlzeit.Protected = true;
          this.lvFehlzeiten.Protected = true;
        }
      }
      #endregion
      #endregion

      #region Ressourcen freigeben
      /// <summary>
      /// disposing is true only on an explicit Dispose call; on the finalizer path the managed
      /// components are left alone.
      /// </summary>
      protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components stays null when the form holds no designer components, so the check
				// avoids a null dereference.
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs in both paths so the form's own handle and resources are
			// released.
			base.Dispose(disposing);
		}
		#endregion
	}
}
