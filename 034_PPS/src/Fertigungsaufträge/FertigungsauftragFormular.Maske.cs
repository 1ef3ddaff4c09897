/*
 * Loads a production order held in aktAuftrag into the form's fields and provides the
 * order-related commands around it: creating new orders, the status-dependent context menu, help,
 * quick printing, batch printing of run sheets and opening the edit form. MaskenLadenÖffentlich is
 * the central refresh. It copies the order into the controls, resets the lazy-load flags of the
 * tabs and reloads only the visible tab. The two repair methods rework a history list in place:
 * one drops entries without a worker by date, the other reorders runs of setup and time-recording
 * entries. Tabelleneintrag groups history entries for one operation under one row per worker and
 * merges rows that match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Media;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragFormular : ZephirBaseForm3, IFertigungsauftragGetter
	{
		/// <summary>
		/// Created lazily on the first missed delivery date and then reused for every later load.
		/// </summary>
		private ToolTip toolTipWunschFertig;
		/// <summary>
		/// Aktualisiert die Felder der Maske ohne Öffentlichkeit.
		/// </summary>
		/// <param name="Fokusstehlen">Hat die Maske den Fokus, wenn der Auftrag geladen wird?</param>
		public void MaskenLadenÖffentlich(bool Fokusstehlen)
		{
			// Leaves edit mode before anything is written, so the fields below are filled in
			// read-only state.
			Editiermodus(false);

			UpdateFilter();

			if (aktAuftrag != null)
			{
				ucTechnologie.Technologie = aktAuftrag.Technologie;
				tbZeichnungsnummer.Text = aktAuftrag.ZeichnungsNummer ?? "";
				tbVersion.Text = aktAuftrag.Version ?? "";
				// DateTime.MinValue marks an unset date; in that case the picker is not written.
				if (aktAuftrag.VersionVon != DateTime.MinValue) zdtVersionVon.ZephirValue = aktAuftrag.VersionVon;
				if (aktAuftrag.Bez2 != null) tbBez2.Text = aktAuftrag.Bez2;

				ucSollmenge.WertEinheit = aktAuftrag.Sollmenge;
				ucZusatzmenge.WertEinheit = aktAuftrag.Zusatzmenge;
				ucMehrmenge.WertEinheit = aktAuftrag.Mehrmenge;

				tbArt.Text = (aktAuftrag.Art != null) ? aktAuftrag.Art.Bezeichnung : "";
				tbStatus.Text = (aktAuftrag.Status != null) ? aktAuftrag.Status.Bezeichnung : "";
				if (aktAuftrag.Technologie != null)
				{
					tbKürzel.Text = aktAuftrag.Technologie.Kürzel;
				}
				tbAuftragsnummer.Text = aktAuftrag.VolleNummer;
				dtAngelegt.ZephirValue = aktAuftrag.AngelegtAm;
				dtEingesteuert.ZephirValue = aktAuftrag.EingesteuertAm;
				dtFrühester.ZephirValue = aktAuftrag.FruehestensFertigAm;
				dtSpätester.ZephirValue = aktAuftrag.SpaetestensBeginnAm;
				dtFertiggestellt.ZephirValue = aktAuftrag.FertiggestelltAm;
				dtWunschstart.ZephirValue = aktAuftrag.WunschStart;
				dtWunschFertig.ZephirValue = aktAuftrag.WunschFertig;
				cbLohnschein.Checked = aktAuftrag.LohnscheinGedruckt;
				cbMaterial.Checked = aktAuftrag.MaterialGedruckt;
				cbMuster.Checked = aktAuftrag.IstMuster;
				cbDurchlauf.Checked = aktAuftrag.DurchlaufGedruckt;
				cbPackanweisung.Checked = aktAuftrag.PackanweisungGedruckt;
				ucBearbeiter.Mitarbeiter = aktAuftrag.Bearbeiter;
				dtEinsteuernBis.ZephirValue = aktAuftrag.EinzusteuernBis;
				zdtAngebotsfrist.ZephirValue = aktAuftrag.AngebotsFrist;
				zdtLieferfrist.ZephirValue = aktAuftrag.LieferFrist;
				fertigungsauftragDruckoptionCheckBox1.SetFlagFA(aktAuftrag.Druckoptionen);
				// A checkbox is ticked only when every bit of its enum value is set in the
				// Druckoptionen bitmask; other bits in the mask do not affect it.
				zcbFLLohnschein.Checked = (aktAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.FLLohnschein) == (int)Druckoptionen.FADruckOptionen.FLLohnschein;
				zcbFLPDLS.Checked = (aktAuftrag.Druckoptionen & (int)Druckoptionen.FADruckOptionen.FLPDLSnachWB) == (int)Druckoptionen.FADruckOptionen.FLPDLSnachWB;

				// A fixed delivery date is shown in red on both the date picker and its label.
				if(aktAuftrag.IstLieferterminFix)
				{
					zdtLieferfrist.ForeColor = System.Drawing.Color.Red;
					label2.ForeColor = System.Drawing.Color.Red;
				}
				else
				{
					zdtLieferfrist.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
					label2.ForeColor = System.Windows.Forms.Control.DefaultForeColor;
				}

				// Only the date parts are compared. For example, WunschFertig on the 12th at 18:00
				// against Lieferfrist on the 12th at 08:00 counts as on time; only a WunschFertig
				// on the 13th or later turns the label red.
				if (zdtLieferfrist.ZephirValue != DateTime.MinValue && dtWunschFertig.ZephirValue != DateTime.MinValue && DateTime.Compare(dtWunschFertig.ZephirValue.Date, zdtLieferfrist.ZephirValue.Date) > 0)
				{
					laWunschFertig.ForeColor = System.Drawing.Color.Red;
					// The ToolTip object is created once and reused.
					if (toolTipWunschFertig == null) toolTipWunschFertig = new ToolTip(components);
					toolTipWunschFertig.SetToolTip(laWunschFertig, Sprachtools.Translate("Die Lieferfrist wurde nicht gehalten!"));
				}
				else
				{
					laWunschFertig.ForeColor = System.Drawing.Color.Black;
					// Setting an empty text clears the warning left over from an earlier order.
					if (toolTipWunschFertig != null) toolTipWunschFertig.SetToolTip(laWunschFertig, "");
				}

				UpdatePositionen();

				// Unlocks the serial, batch and history filter controls once an order is present.
				tbSeriennummer.Protected = false;
				tbChargennummer.Protected = false;
				ucFilterPersonal.Protected = false;
				ucHistoryMaschine.Protected = false;

				buBDEKorrektur.Protected = false;

				ucBelegZuordnung.Init(aktAuftrag, aktAuftrag.BelegZuordnungCollection);

				// Skipped while the order is still loading.
				if (!aktAuftrag.IsLoading) OnTabPageSelchanged(null, null);

				docControl.TreeViewVisible = true;
				if (aktAuftrag != null)
				{
					// Clearing these flags makes each lazily filled tab reload its content for the
					// new order when it is next shown. The call below loads the tab that is
					// visible now.
					docControlGeladen = false;
					lvBGLagerGeladen = false;
					lvNummernGeladen = false;
					lvHistoryGeladen = false;

					tcFormular_SelectedIndexChanged(null, null);
				}
			}
			else
			{
				// With no order, every field on the tab control is emptied; the two print-option
				// checkboxes are cleared separately.
				LeereMaskeLaden(tcFormular);
				zcbFLLohnschein.Checked = false;
				zcbFLPDLS.Checked = false;
			}

			if (Customizing != null) Customizing.RecordChanged();

			// The text tabs take the caller's focus setting only for the refresh below and are
			// then set back to stealing focus. The search list gets the focus at the end in either
			// case.
			tabmsKurztext.StealFocusOnUpdate = Fokusstehlen;
			tabmsLangtext.StealFocusOnUpdate = Fokusstehlen;
			tabmsBemerkungen.StealFocusOnUpdate = Fokusstehlen;

			tcMehrsprachentexte_SelectedIndexChanged(null, null);

			tabmsKurztext.StealFocusOnUpdate = true;
			tabmsLangtext.StealFocusOnUpdate = true;
			tabmsBemerkungen.StealFocusOnUpdate = true;

			ucSuchPanel.ActiveListView.Focus();
		}

		/// <summary>
		/// Erzeugt einen neuen Auftrag.
		/// </summary>
		protected override void Neu()
		{
			// The command does nothing while the New dropdown is disabled. The active page of the
			// search panel decides whether a quote or a stock order is created.
			if (!tsNeuDropDown.Enabled) return;
			if (((FertigungsauftragSuchPanel) MySuchPanel).AngebotPageSelected) NeuAngebot();
			else NeuLagerauftrag();
		}

		/// <summary>
		/// Erzeugt ein neues Angebot.
		/// </summary>
		protected void NeuAngebot()
		{
			aktAuftrag = new Fertigungsauftrag();
			aktAuftrag.Art = FertigungsauftragArt.Lagerauftrag;
			aktAuftrag.Fertigungsauftragtyp = FertigungsauftragTyp.Angebot;
			// New orders start with the print options configured in the PPS setup.
			aktAuftrag.Druckoptionen = Einrichtung.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
			ShowEditForm();

			// The time-recording control is initialised only after the edit form has been opened.
			ucZeiterfassung.Init(null, aktAuftrag);
		}
		/// <summary>
		/// Erzeugt einen neuen Lagerauftrag.
		/// </summary>
		protected void NeuLagerauftrag()
		{
			aktAuftrag = new Fertigungsauftrag();
			// In demo mode, an order whose ErstelltVonID is 0 is not opened.
			if (aktAuftrag.ErstelltVonID == 0 && user.Demo) return;

			aktAuftrag.Art = FertigungsauftragArt.Lagerauftrag;
			aktAuftrag.Fertigungsauftragtyp = FertigungsauftragTyp.LagerAuftrag;
			aktAuftrag.Druckoptionen = Einrichtung.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
			ShowEditForm();
			ucZeiterfassung.Init(null,aktAuftrag);
		}

		/// <summary>
		/// Intentionally empty, so the form takes no action on this hook.
		/// </summary>
		protected override void OnAutoLeaveEditmode()
		{
		}

		protected override void OnContextMenuAnpassen(ZephirListView LV)
		{
			// With no selection or no current order, no entries are added at all.
			if (LV.SelectedItems.Count == 0 || aktAuftrag == null) return;

			// Each status branch appends its own group, starting with a separator. Statuses not
			// listed here get only the trailing separator. "Terminieren" and "Erneut terminieren"
			// share the same handler.
			if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Grobplanung"),new EventHandler(miGrobplanung_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Terminieren"),new EventHandler(miTerminieren_Click));
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("manuell Material disponieren"),new EventHandler(miManuellMaterialdisposition_Click));
			}

			else if (aktAuftrag.Status == FertigungsauftragStatus.Terminiert)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Zeitübersicht"),new EventHandler(miZeitübersicht));
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Manuell Material disponieren"),new EventHandler(miManuellMaterialdisposition_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Autom. Material disponieren"),new EventHandler(miAutomatischeMaterialdisposition_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Erneut terminieren"),new EventHandler(miTerminieren_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Terminierung löschen"),new EventHandler(miTerminierungLöschen_Click));
			}

			else if (aktAuftrag.Status == FertigungsauftragStatus.Disponiert)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Manuell Material disponieren"),new EventHandler(miManuellMaterialdisposition_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Erneut terminieren"),new EventHandler(miTerminieren_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Disposition löschen"),new EventHandler(miDispositionLöschen));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Einsteuern"),new EventHandler(miEinsteuern));
			}

			else if (aktAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Zeitübersicht"),new EventHandler(miZeitübersicht));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Materialkostenübersicht"),new EventHandler(miMaterialkostenübersicht));
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Soll-Ist-Vergleich"),new EventHandler(miSollIstVergleich_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Nachkalkulation"),new EventHandler(miNachkalkulation_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Materialentnahme"),new EventHandler(miMaterialentnahme_Click));
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Aussteuern"),new EventHandler(miAussteuern));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Fertigstellen"),new EventHandler(miAbschliessen));
			}

			else if (aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Materialkostenübersicht"),new EventHandler(miMaterialkostenübersicht));
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Einsteuern"),new EventHandler(miEinsteuern));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Soll-Ist-Vergleich"),new EventHandler(miSollIstVergleich_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Nachkalkulation"),new EventHandler(miNachkalkulation_Click));

			}

			else if (aktAuftrag.Status == FertigungsauftragStatus.Abgeschlossen)
			{
				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Materialkostenübersicht"),new EventHandler(miMaterialkostenübersicht));

				itemMenu.MenuItems.Add("-");
				itemMenu.MenuItems.Add(Sprachtools.Translate("Auftrag archivieren"),new EventHandler(miArchivieren_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Soll-Ist-Vergleich"),new EventHandler(miSollIstVergleich_Click));
				itemMenu.MenuItems.Add(Sprachtools.Translate("Nachkalkulation"),new EventHandler(miNachkalkulation_Click));

			}

			itemMenu.MenuItems.Add("-");
		}

		protected override void OnHilfe()
		{
			// In manual control-station mode the help opens a fixed topic, and only while the help
			// button is enabled and visible. Otherwise the base help is shown.
			if (leitstandManuellModus)
			{
				if (!tsHilfe.Enabled || !tsHilfe.Visible) return;
				HilfeToolkit.HilfeForm(this,HandBuchTyp.Wartung,"leffertigungsauftrageinplanen");
			}
			else base.OnHilfe();
		}

		/// <summary>
		/// Druckt die Produktionsdurchlaufscheine für den aktuellen FA und seine Unteraufträge.
		/// </summary>
		/// <param name="Auftrag"></param>
		private void ProdDLScheinSammeldruck(Fertigungsauftrag Auftrag)
		{
			// If the sheet was printed before, the user is asked once for this order. Answering No
			// still descends into the sub-orders, each of which may ask again, and then returns
			// without printing this order.
			if (Auftrag.DurchlaufGedruckt && MessageBox.Show(this, Sprachtools.Translate("Der Produktionsdurchlaufschein wurde bereits gedruckt. Soll er erneut gedruckt werden?"),
			  	Sprachtools.TranslateVar(Auftrag.Art.ToString())+" "+Auftrag.AuftragNummer, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				foreach (Fertigungsauftrag aktUnterauftrag in Auftrag.UnterAufträge)
				{
					ProdDLScheinSammeldruck(aktUnterauftrag);
				}
				return;
			}
			// Sub-orders are printed depth-first before their parent. For parent A with sub-orders
			// B and C, the order is B's subtree, C's subtree, then A.
			foreach (Fertigungsauftrag aktUnterauftrag in Auftrag.UnterAufträge)
			{
				ProdDLScheinSammeldruck(aktUnterauftrag);
			}
			// A filter value of 0 means no restriction. This applies to the first operation entry
			// (index 0), an empty personnel filter and an empty machine filter.
			FertigungsauftragDruck.ProdDLScheinDrucken(Auftrag, null, true, cobFilterArbeitsgang.SelectedIndex == 0 ? 0 : ((FertigungsauftragPosition) cobFilterArbeitsgang.SelectedItem).ID, ucFilterPersonal.Ressource == null ? 0 : ucFilterPersonal.Ressource.ID, ucHistoryMaschine.Ressource == null ? 0 : ucHistoryMaschine.Ressource.ID);
			// Marks the order as printed and saves that print status, so the next batch run asks
			// before reprinting it.
			Auftrag.DurchlaufGedruckt = true;
			Auftrag.DruckstatusSichern();
		}
		/// <summary>
		/// Die arrNachDate-Tabelle wird von Problemen wie eigene Eingaben und eigenen Jobs repariert.
		/// </summary>
		/// <param name="ArrNachDate"></param>
		/// <returns></returns>
		public List<FertigungsauftragHistory> repairArrNachDate(System.Collections.Generic.List<FertigungsauftragHistory> ArrNachDate)
		{
			// returnValue is the same list object, so removals also change the caller's list.
			List<FertigungsauftragHistory> returnValue = ArrNachDate;

			int ZeitErfassung = 0;

			int Switch = 0;

			for (int i = 0; i < ArrNachDate.Count; i++)
			{
				if(ArrNachDate[i].Status == ArbeitsgangStatus.Zeiterfassung)
					ZeitErfassung++;
			}
			
			// With at most one time-recording entry, the list is returned untouched.
			if(ZeitErfassung > 1)
			{
				// The array is sized for all time-recording entries, but only dates of entries
				// with a worker are stored. Switch counts the filled slots and bounds the later
				// loop.
				DateTime[] ZeitErfassungDates = new DateTime[ZeitErfassung];
				for (int i = 0; i < ArrNachDate.Count; i++)
				{
					FertigungsauftragHistory aktEintrag = ArrNachDate[i];
					if(aktEintrag.Status == ArbeitsgangStatus.Zeiterfassung)
					{
						if(aktEintrag.ArbeitskraftID != 0)
						{
							ZeitErfassungDates[Switch] = aktEintrag.EingetragenAm.Date;
							Switch++;
						}
					}
				}
				// Entries of any status that have no worker are checked against the collected
				// dates. An entry is removed at the first collected date that differs from its own
				// date by at least CONSTRAINT seconds, so one differing date is enough. If no date
				// was collected, nothing is removed.
				for (int i = 0; i < ArrNachDate.Count; i++)
				{
					FertigungsauftragHistory aktEintrag = ArrNachDate[i];
					if(aktEintrag.ArbeitskraftID == 0)
					{
						for (int j = 0; j < Switch; j++)
						{
							DateTime aktuellesDate = aktEintrag.EingetragenAm.Date;
							if(aktuellesDate != ZeitErfassungDates[j])
							{
								TimeSpan diff = aktuellesDate - ZeitErfassungDates[j];
								// The whole difference is tested: both values are plain dates, so an
								// entry of another day is removed once and the scan goes on at the
								// entry that moved up into its place.
								if(Math.Abs(diff.TotalSeconds) >= CONSTRAINT)
								{
									returnValue.RemoveAt(i);
									i--;
									break;
								}
							}
						}
					}
				}
				return returnValue;
			}
			else return ArrNachDate;

		}
		/// <summary>
		/// Die Rüstzeit wird zuerst angezeigt.
		/// </summary>
		/// <param name="ArrayToSort"></param>
		/// <returns></returns>
		public List<FertigungsauftragHistory> repairSortOfZeitErfassung(System.Collections.Generic.List<FertigungsauftragHistory> ArrayToSort)
		{
			// Rearranges the list in place and returns the same list. Starting at OldEnd, it finds
			// a run of consecutive setup or time-recording entries from ZeiterfassungEnd to
			// RetValue. If the run does not start with a setup entry, it rotates the run right by
			// one, so the last entry moves to the front. Scanning then resumes after the run. For
			// example, X, Z, Z, R, X, X becomes X, R, Z, Z, X, X.
			bool switcher = true;

			int  OldEnd = 0 ,RetValue = 0 ,ZeiterfassungEnd = 0  ,count = ArrayToSort.Count;

			while(switcher)
			{
				switcher = false;

				// Reaching an entry outside a run breaks out with switcher false. The else branch
				// below then advances OldEnd by one and scans again.
				for(int i = OldEnd; i < count-1; i++)
				{
					FertigungsauftragHistory looper = ArrayToSort[i];
					if((looper.Status == ArbeitsgangStatus.Rüstzeit)||(looper.Status == ArbeitsgangStatus.Zeiterfassung)) 
					{
						ZeiterfassungEnd = i;
						switcher = true;
					}

					if(switcher == false) break;

					switcher = false;

					// Finds the first entry after the run start that is not part of a run;
					// RetValue becomes the index just before it.
					for(int j = ZeiterfassungEnd; j < count-1; j++)
					{
						FertigungsauftragHistory looper2 = ArrayToSort[j];
						if(!((looper2.Status == ArbeitsgangStatus.Rüstzeit)||(looper2.Status == ArbeitsgangStatus.Zeiterfassung)))
						{
							RetValue = j-1;
							OldEnd = RetValue;
							switcher = true;
							break;
						}
					}
					// If no end was found beyond the start, the run is taken to extend to the last
					// index of the list.
					if(ZeiterfassungEnd > RetValue)
					{
						RetValue = count-1;
						OldEnd = RetValue;
						switcher = true;
					}
					if(switcher == true)
						break;
				}
				if(switcher == true)
				{
					// The condition does not depend on i, so at most one rotation happens per run.
					// Temp1 holds the run's last entry while the others shift up by one place.
					for(int i = ZeiterfassungEnd; i < RetValue+1; i++)
					{
						if(!(ArrayToSort[ZeiterfassungEnd].Status == ArbeitsgangStatus.Rüstzeit ))
						{
							FertigungsauftragHistory Temp1 = ArrayToSort[RetValue];
							FertigungsauftragHistory Temp2 = (FertigungsauftragHistory) ArrayToSort[ZeiterfassungEnd+1];
							for (int j = RetValue-1; j >= ZeiterfassungEnd; j--)
							{
								ArrayToSort[j+1] = ArrayToSort[j] ;
							}
							ArrayToSort[ZeiterfassungEnd] = Temp1 ;
							switcher = true;
							break;
						}
					}
				}
				else switcher = true;

				// The loop ends once OldEnd has passed the last index. An empty list therefore
				// stops after one pass.
				if(OldEnd >= count)
					switcher = false;

				OldEnd++;
			}
			return ArrayToSort;
		}

		/// <summary>
		/// Die Druckfunktionn für das Tastenkombi Strg+F9.
		/// </summary>
		protected override void Schnelldrucken()
		{
			// The flag is set only for the duration of the Drucken call.
			isSchnellDruckF9 = true;
			Drucken();
			isSchnellDruckF9 = false;
		}

		/// <summary>
		/// Öffnet das EditForm.
		/// </summary>
		private void ShowEditForm()
		{
			try
			{
				// Each edit form receives an increasing ID and is stored in formList under that
				// ID. The Closed handler is attached before the form is activated.
				FertigungsauftragEditForm editForm = new FertigungsauftragEditForm(aktAuftrag);
				MdiHelper.AddChild(editForm,this);
				editForm.Closed += new EventHandler(EditForm_Closed);
				if (formList == null) formList = new SortedList<int, FertigungsauftragEditForm>();
				editFormCounter++;
				editForm.EditFormID = editFormCounter;
				formList.Add(editForm.EditFormID, editForm);
				editForm.Activate();
				//Fokus auf das FanrTextbox
				editForm.FokussiereEditForm();

			}
			catch (Exception ee)
			{
				// On failure the order is taken out of edit mode again. Errors from that cleanup
				// are swallowed, so the original exception is still disposed of and reported.
				try
				{
					if (aktAuftrag != null)
					{
						aktAuftrag.InEditFormGeladen = false;
						aktAuftrag.LeaveEditmode();
					}
				}
				catch
				{
				}
				ProgressDialogAsync.DisposeProgressbar();
				ZephirEvents.Notification(ee);
			}
		}

		/// <summary>
		/// Soll eine Abfrage erfolgen, wenn versucht wird, Änderungen ohne speichern zu verwerfen?
		/// </summary>
		/// <returns></returns>
		protected override bool Speicherabfrage()
		{
			// Always true, so the user is always asked before unsaved changes are discarded.
			return true;
		}

		/// <summary>
		/// Meldet den Sprungmarkenbezeichner für das Tab mit Fokus.
		/// </summary>
		/// <returns></returns>
		protected override string SprungMarkeAuslesen()
		{
			string key;
			if (ucSuchPanel.ContainsFocus && ucSuchPanel.Name == "ucSuchPanel")
			{
				// The search box and the field combo are found by fixed child indices 17 and 18 of
				// the panel's second control, and their names are then checked. Both map to the
				// "Suche" topic; any other focused part of the panel maps to the filter topic.
				if (ucSuchPanel.Controls[1].Controls[17].ContainsFocus && ucSuchPanel.Controls[1].Controls[17].Name == "tbSuche") key = "Suche";
				else if (ucSuchPanel.Controls[1].Controls[18].ContainsFocus && ucSuchPanel.Controls[1].Controls[18].Name == "cobSuchfelder") key = "Suche";
				else key = "fertigungsauftragssuchfilter";
			}
			else return base.SprungMarkeAuslesen();

			return HilfeToolkit.SprungmarkeAufräumen(key);
		}
		/// <summary>
		/// Public entry point that simply reloads the list.
		/// </summary>
		public void suchebeginnen()
		{
			Neuladen();
		}

		private TreeListViewItem Tabelleneintrag(int FapID, ArrayList ArrFertigungHistory)
		{
			// Root row for one operation, with one empty text per column. Its children are one row
			// per worker, built from all of this operation's entries.
			TreeListViewItem returnValue = new TreeListViewItem(new string[lvHistory.Columns.Count], false);
			ArrayList Arbeitsgänge = new ArrayList();
			ArrayList ArbeitskraftNamen = new ArrayList();

			FertigungsauftragHistory tempFertigungsauftragHistory;

			for (int i = 0; i < ArrFertigungHistory.Count; i++)
			{
				tempFertigungsauftragHistory = ArrFertigungHistory[i] as FertigungsauftragHistory;
				if(tempFertigungsauftragHistory.FapID == FapID)
				{
					Arbeitsgänge.Add(tempFertigungsauftragHistory);
				}
			}
			
			for (int i = 0; i < Arbeitsgänge.Count; i++)
			{
				// A worker's row is added at the first entry of that name that passes all three
				// filters. A name whose entry fails the filters is not recorded, so a later entry
				// with the same name can still add the row.
				bool NachNamenTest = false;
				FertigungsauftragHistory eintrag = Arbeitsgänge[i] as FertigungsauftragHistory;
				if(eintrag != null && eintrag.ArbeitskraftName != null)
				{
					for (int j = 0; j < ArbeitskraftNamen.Count; j++)
					{
						if(ArbeitskraftNamen[j].ToString() == eintrag.ArbeitskraftName)
						{
							NachNamenTest = true;
							break;
						}
					}
					if(!NachNamenTest)
					{
						if (cobFilterArbeitsgang.SelectedIndex == 0 || eintrag.FapID == ((FertigungsauftragPosition) cobFilterArbeitsgang.SelectedItem).ID)
						{
							if (ucFilterPersonal.Ressource == null || eintrag.ArbeitskraftID == ((Arbeitskraft) ucFilterPersonal.Ressource).ID)
							{
								if (ucHistoryMaschine.Ressource == null || eintrag.MaschinenID == ucHistoryMaschine.Ressource.ID)
								{
									returnValue.Items.Add(TabellenEintragnachArbeitskraft(Arbeitsgänge, eintrag.ArbeitskraftName));
									if(eintrag.ArbeitskraftName != null)
									ArbeitskraftNamen.Add(eintrag.ArbeitskraftName);
								}
							}
						}
					}
				}
			}
			// Merges rows under each worker. When a row has an empty Veranlasst column or a filled
			// machine column, the code looks for another row that matches it in every column from
			// index 2 on, ignoring those two columns. It copies that row's Veranlasst text into
			// the row, then removes the other row.
			foreach (TreeListViewItem aktSchritt in returnValue.Items)
			{
				foreach (TreeListViewItem aktArbeitskraft in aktSchritt.Items)
				{
					for (int k = aktArbeitskraft.Items.Count - 1 ; k >= 0; k--)
					{
						if(aktArbeitskraft.Items[k].SubItems[chVeranlasst.Index].Text.Trim() == ""
							|| aktArbeitskraft.Items[k].SubItems[chHistoryMaschine.Index].Text.Trim() != "")
						{
							for (int j = aktArbeitskraft.Items.Count - 1; j >= 0; j--)
							{
								if(j != k)
								{
									// Despite its name, hasChanged stays true only when all
									// compared columns are equal.
									bool hasChanged = true;
									for (int i = 2; i < aktArbeitskraft.Items[k].SubItems.Count; i++)
									{
										if (i != chVeranlasst.Index && i != chHistoryMaschine.Index && aktArbeitskraft.Items[k].SubItems[i].Text != aktArbeitskraft.Items[j].SubItems[i].Text)
										{
											hasChanged = false;
											break;
										}
									}
									if(hasChanged)
									{
										aktArbeitskraft.Items[k].SubItems[chVeranlasst.Index].Text = aktArbeitskraft.Items[j].SubItems[chVeranlasst.Index].Text;
										aktArbeitskraft.Items.RemoveAt(j);
										break;
									}
								}
							}
						}
					}
				}
			}
			return returnValue;
		}
	}
}
