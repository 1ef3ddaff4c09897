/*
 * Saves the business partner shown in the form and returns whether it was saved. Tabs that were
 * never opened are initialised first, so their controls hold the partner's values before anything
 * is copied back. Validation and tax-number checks then run, and any of them can stop the save
 * with a message. All control values are written into kunde, which is persisted together with its
 * subsidy data. For customers, a changed sender or receiver number then regroups the number
 * assignment in one database transaction, with dialogs for linked partners, and finally the search
 * panel's entries and selection are refreshed.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System.Text.RegularExpressions;
using WindowsControlLibrary.Base;
using FiBuModul.Base;
using FiBuModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;
using CallaTia;
using System.Collections.Generic;
using DatabaseLibrary.Base;
using WaWi.Pakete;
using static WindowsControlLibrary.Base.ZephirBaseForm4;
using WaWi.Geschäftspartner.Ansprechpartner;
using Logistik.Transportdienste;

namespace WaWi.Geschäftspartner
{
	public partial class GeschäftspartnerFormular : ZephirBaseForm3
	{
		/// <summary>
		/// Speichert alle in Controls angezeigten Informationen in das aktuelle Kundenobjekt.
		/// </summary>
		/// <returns>True wenn erfolgreich gespeichert wurde, sonst false</returns>
		protected override bool Speichern()
		{
			// Without a loaded partner or edit permission, nothing is written and the caller gets
			// false.
			if (kunde == null || !PermSet.Edit)
				return false;

			// isLoading stays true only while the missing tabs are initialised, so the fills done
			// there count as loading, not as user input; it is reset before any validation runs.
			isLoading = true;
			if (!tabKundeLoaded)
			{
				// A tab that was never opened has empty controls, and the copy-back below would
				// write those blanks into kunde; initialising it here fills the controls from
				// kunde first.
				InitTabKunde();
				// The address just loaded by the init is marked as unmodified, so it does not
				// count as an edit made by the user.
				ucAnschrift.Modified = false;
			}
			if (!tabInfoLoaded) InitTabInfo();
			if (!tabAnsprechLoaded)
			{
				AnspSpeichern();
				InitTabAnsprech();
			}
			if (!tabLogistikLoaded) InitTabLogistik();
			if (!tabFakturaLoaded) InitTabFaktura();
			isLoading = false;

			// With no VDA delivery-call licence (count 0 or less), the archive path check is
			// skipped and treated as passed; otherwise LieferabrufArchivPfadÜberprüfen decides.
			bool LizenzCheckSuccessfulOrRequired = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.VDALieferabruf) <= 0 ||
        			LieferabrufArchivPfadÜberprüfen();

			// Every control on the tab control and the contact's address must validate;
			// PermSet.Edit is checked again here because the tab initialisation above has run in
			// between.
			if (!ValidateAllControls(tcFormular) || !ucAnspAnschrift.ValidateAndAcceptChanges() || !PermSet.Edit ||
        			!LizenzCheckSuccessfulOrRequired)
        			return false;

			try
			{
				// A selected contact is stored before the partner itself is written.
				if (ansp != null)
					AnspSpeichern();

				// Both results are kept for the list refresh at the end: if either is true, every
				// contact's list entry is updated instead of only the selected one.
				bool anschriftManuellÜbernommen = AnschriftÜbernehmen();
				bool betreuerUebernommen = BetreuerÜbernehmen();

				// Only a warning: a ten-character number asks the user, a nine-character one does
				// not, and answering Yes continues the save.
				if (tbKuNr.Text.Length > 9 && MessageBox.Show(this, Sprachtools.Translate("Die von Ihnen eingegebene Nummer ist zu lang für die Datev - Auslagerung!\nFortfahren und trotzdem speichern?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.No)
				{
					tbKuNr.Focus();
					return false;
				}

				// Spaces are removed before all following checks and before storing, so "DE 123
				// 456" is checked and saved as "DE123456".
				if (!String.IsNullOrEmpty(tbUST.Text))
					tbUST.Text = tbUST.Text.Replace(" ", "");

				//Prüfe ob Format von tbUST dem Format entspricht, welches für eine ausländische USt.-IdNr. benötigt wird
				if (kunde.Anschrift != null && LabelUStIDArt.SelektiertesItem.ID == UmsatzsteuerIDArt.UmsatzsteuerID.ID &&
				    !String.IsNullOrEmpty(tbUST.Text) && !Regex.IsMatch(tbUST.Text, @"^[0-9A-Z]*$"))
				{
					// Only uppercase letters and digits pass, so "de123" is rejected and "DE123"
					// passes; this is checked only when an address exists and the selected ID type
					// is the VAT ID.
					MessageBox.Show(this, Sprachtools.Translate("Die Umsatzsteuer-IdNr besitzt das falsche Format. Es sind nur Zahlen und Großbuchstaben erlaubt."), Sprachtools.S_Hinweis, MessageBoxButtons.OK);
					return false;
				}

                //Prüfe ob Umsatzsteuer- und Steuernummer nicht gleich sind
                if (!String.IsNullOrEmpty(tbUST.Text) && !String.IsNullOrEmpty(tbStNr.Text) && tbUST.Text == tbStNr.Text)
                {
                    // The comparison is exact; only the VAT field has had its spaces removed at
                    // this point.
                    MessageBox.Show(this, Sprachtools.Translate("ID-Nummer und die Steuernummer dürfen nicht identisch sein."), Sprachtools.S_Hinweis, MessageBoxButtons.OK);
                    tbUST.Focus();
                    return false;
                }

				//Überprüfe, ob bereits diese USt-ID gespeichert ist!
				if (!String.IsNullOrEmpty(tbUST.Text))
				{
					// Single quotes are doubled because the value is placed inside an SQL string
					// literal. The count covers other partners (KundenID differs) of the same type
					// and ID type, so the partner's own row never counts as a duplicate.
					string ustEscaped = tbUST.Text.Replace("'", "''");
					IList list = dbConn.getSingleColumn_Int32(
            $"SELECT Count(*) FROM kunden WHERE UST = '{ustEscaped}' AND eUStIDArt = " +
            $"{LabelUStIDArt.SelektiertesItem.ID} AND etyp ={kunde.Typ.ID} AND kunden.KundenID <>{kunde.ID}");

					// A null or empty result is treated as no duplicate.
					if (list != null && list.Count > 0)
					{
						if (Convert.ToInt32(list[0]) > 0)
						{
							// A duplicate ID only warns; answering Yes keeps saving with the same
							// ID.
							if (MessageBox.Show(this, Sprachtools.Translate("Die ID-Nummer ist bereits vorhanden.\nFortfahren und trotzdem speichern?"), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo) == DialogResult.No)
							{
								tbUST.Focus();
								return false;
							}
						}
					}
				}

                // Steuerfunktionen checks the number against the selected ID type and country; a
                // false result stops the save with focus on the VAT field.
                if (!Steuerfunktionen.NitPrüfen(LabelUStIDArt.SelektiertesItem, ucAnschrift.cobLand.SelectedID, tbUST.Text))
                {
                    tbUST.Focus();
                    return false;
                }

                if (!Steuerfunktionen.AusländerkartePrüfen(LabelUStIDArt.SelektiertesItem, ucAnschrift.cobLand.SelectedID, tbUST.Text))
                {
                    tbUST.Focus();
                    return false;
                }

				// With a no-tax calculation method, any tax key whose rate is not 0 is refused; if
				// no tax key is selected, the check passes.
				if (MwStBerechungsart.IstOhneSteuern(cobMwSt.SelectedItem as MwStBerechungsart)
				    && ucStSchl.Steuerschlüssel != null && ucStSchl.Steuerschlüssel.Steuersatz != 0M)
				{
					MessageBox.Show(this, Sprachtools.Translate("Bei keiner Steuer ist nur ein Prozentsatz von 0,00 zulässig."), Sprachtools.S_Hinweis, MessageBoxButtons.OK);
					ucStSchl.Focus();
					return false;
				}

				AddNewBezeichnungIfNecessaryToCobBezeichnung();

				#region Hier wird das übergeordnete Kundenobjekt mit Daten gefüllt.
				kunde.Nummer = tbKuNr.Value;
				// Partners with ID 1 or 2 keep their stored first company name; the edited text is
				// written only for all other IDs.
				if (kunde.ID != 1 && kunde.ID != 2)
					kunde.FirmBez1 = tbKuFirm1.Text;

				kunde.FirmBez2 = tbKuFirm2.Text;
				kunde.FirmBez3 = tbKuFirm3.Text;
				kunde.Web = tbKuWeb.Text;

				kunde.Email = tbEmail.Text;

				kunde.Telefon = tbTelefon.Text;
				kunde.TelefonVorw = tbTelefonVorw.Text;

				kunde.Mobil = tbMobil.Text;
				kunde.MobilVorw = cobMobilVorw.Text;

				kunde.Fax = tbFax.Text;
				kunde.FaxVorw = tbFaxVorw.Text;

				kunde.MatchCode = tbMatchcode.Text;
				kunde.Notizen = rtbNotizen.Rtf;

				kunde.BetreuerID = ucBetreuer.PersID;
				kunde.EigeneNummer = tbEigeneNummer.Text;

				kunde.Archiv = cbArchiv.Checked;
				// OnSave runs after the general fields and before the billing, logistics and
				// subsidy fields below are copied.
				OnSave();
				#endregion

				#region Hier wird das bekannte Kundenobjekt mit Daten gefüllt.
				kunde.ImageData = KUPassbild.ImageData;

				// Rechnungsteilnehmerdaten

				kunde.ZahlungsArt = (FiBuModul.Base.ZahlungsArt)cobZahlart.SelectedItem;
				kunde.Zahlungsbedingung = ucZahlungsbedingungen.Zahlungsbedingung;

				kunde.UStIDArt = (UmsatzsteuerIDArt)LabelUStIDArt.SelektiertesItem;
				kunde.SteuerNrArt = (SteuerNrArt)LabelSteuernummerArt.SelektiertesItem;
				kunde.UST = tbUST.Text;
				kunde.Steuernummer = tbStNr.Text;
				kunde.Steuerschlüssel = ucStSchl.Steuerschlüssel;
				kunde.KostenStelleID = ucKostenstelle.KostenstelleID;
				kunde.KostenTraegerID = ucKostentraeger.KostenstelleID;

				kunde.MwStBerechungsart = (MwStBerechungsart)cobMwSt.SelectedItem;
				kunde.WaehrungID = cobFaktWaehrung.SelectedID;

				// The status is looked up by the combo's selected index, so the item order in
				// cobStatus must match the status IDs.
				kunde.Status = GeschäftspartnerStatus.GetByID(cobStatus.SelectedIndex);
				kunde.Bonitaet.Kreditlimit = tbKreditlimit.Value;
				kunde.LiefersperreAbMahnstufe = tbLiefersperreAbMahnstufe.Value;
				kunde.MTag1 = tbMTag1.Value;
				kunde.MTag2 = tbMTag2.Value;
				kunde.MTag3 = tbMTag3.Value;
				kunde.MahnRhyt = tbMahnRhythmus.Value;
				kunde.Auftragssperre = cbAuftragssperre.Checked;
				kunde.Mahnsperre = cbMahnsperre.Checked;
				kunde.Liefersperre = cbLiefersperre.Checked;
				kunde.LiefersperreLimit = cbLiefersperreAbLimit.Checked;
				kunde.FakturaNotizen = tbFaktInfo.Text;
				kunde.LiefersperreAbMahnstufe = tbLiefersperreAbMahnstufe.Value;
				kunde.Bonitaet.AnfrageDate = dateAnfrage.ZephirValue;
				kunde.Bonitaet.Mitarbeiterzahl = cobMitZahl.Text;
				kunde.Bonitaet.UmsatzJahr = tbUmsatz.Text;
				kunde.Bonitaet.BoniIndex = tbBoniIndex.Text;
				kunde.Bonitaet.BoniInfo = tbInfo.Text;
				kunde.Bonitaet.Kapital = tbKapital.Value;
				kunde.Bonitaet.KreditAuskunft = tbKredit.Value;
				kunde.Bonitaet.HandelsRegNr = tbHR.Text;
				kunde.Lieferbedingung = lieferbedingungsPicker2.Lieferbedingung;
				kunde.Transportart = (Transportart)cobTransArt.SelectedItem;
				// Shipping info and insurance are stored as the JSON text of the selected item,
				// not as an ID.
				kunde.VersandInfo = cobVersandInfo.SelectedZJsonItem.JSON;
				kunde.DirektLieferung = cbDirektlieferung.Checked;
				kunde.NurKomplettLieferung = cbNurKomplettlieferung.Checked;
				kunde.LeistungsempfängerDrucken = cbLeistungsempfängerDrucken.Checked;
				// The text box value is used only when the licence check passed; otherwise the
				// stored folder is kept.
				kunde.VdaTransferOrdner = LizenzCheckSuccessfulOrRequired ? tbLieferabrufArchivPfad.Text : kunde.VdaTransferOrdner;
				kunde.VdaDateiPrefix = tbDateinameVDA4913.Text;

				kunde.Versicherung = cobVersich.SelectedZJsonItem.JSON;

				kunde.TourID = ucTour.KategorienID;
				kunde.ZahlungAn = ucZahlungAn.Geschäftspartner;
				kunde.LieferungAn = ucLieferungAn.Geschäftspartner;
				kunde.VDA4913_Zeilenumbruch = cbZeilenumbruch.Checked;
				kunde.Zuschüsse.ZuschussGeplantJahrProzent = tbJahrP.Value;
				kunde.Zuschüsse.ZuschussGeplantJahr = tbJahr.Value;

				kunde.Zuschüsse.ZuschussGeplantQuartalProzent = tbQuartalP.Value;
				kunde.Zuschüsse.ZuschussGeplantQuartal = tbQuartal.Value;

				kunde.Zuschüsse.ZuschussGeplantKooperationProzent = tbKooperationP.Value;
				kunde.Zuschüsse.ZuschussGeplantKooperation = tbKooperation.Value;

				kunde.Zuschüsse.ZuschussGeplantWerbekostenProzent = tbWerbekostenP.Value;
				kunde.Zuschüsse.ZuschussGeplantWerbekosten = tbWerbekosten.Value;

				kunde.Zuschüsse.ZuschussGeplantSonstige1Prozent = tbSonstige1P.Value;
				kunde.Zuschüsse.ZuschussGeplantSonstige1 = tbSonstige1.Value;

				kunde.Zuschüsse.ZuschussGeplantSonstige2Prozent = tbSonstige2P.Value;
				kunde.Zuschüsse.ZuschussGeplantSonstige2 = tbSonstige2.Value;

				kunde.Zuschüsse.ZuschussGeplantSkontiProzent = tbSkontiP.Value;
				kunde.Zuschüsse.ZuschussGeplantSkonti = tbSkonti.Value;

				kunde.Zuschüsse.ZuschussGeplantGesamtProzent = tbGesamtP.Value;
				kunde.Zuschüsse.ZuschussGeplantGesamt = tbGesamt.Value;

				kunde.Zuschüsse.ZuschussGewährtJahrProzent = tbGewJahrP.Value;
				kunde.Zuschüsse.ZuschussGewährtJahr = tbGewJahr.Value;

				kunde.Zuschüsse.ZuschussGewährtQuartalProzent = tbGewQuartalP.Value;
				kunde.Zuschüsse.ZuschussGewährtQuartal = tbGewQuartal.Value;

				kunde.Zuschüsse.ZuschussGewährtKooperationProzent = tbGewKooperationP.Value;
				kunde.Zuschüsse.ZuschussGewährtKooperation = tbGewKooperation.Value;

				kunde.Zuschüsse.ZuschussGewährtWerbekostenProzent = tbGewWerbekostenP.Value;
				kunde.Zuschüsse.ZuschussGewährtWerbekosten = tbGewWerbekosten.Value;

				kunde.Zuschüsse.ZuschussGewährtSonstige1Prozent = tbGewSonstige1P.Value;
				kunde.Zuschüsse.ZuschussGewährtSonstige1 = tbGewSonstige1.Value;

				kunde.Zuschüsse.ZuschussGewährtSonstige2Prozent = tbGewSonstige2P.Value;
				kunde.Zuschüsse.ZuschussGewährtSonstige2 = tbGewSonstige2.Value;

				kunde.Zuschüsse.ZuschussGewährtSkontiProzent = tbGewSkontiP.Value;
				kunde.Zuschüsse.ZuschussGewährtSkonti = tbGewSkonti.Value;

				kunde.Zuschüsse.ZuschussGewährtGesamtProzent = tbGewGesamtP.Value;
				kunde.Zuschüsse.ZuschussGewährtGesamt = tbGewGesamt.Value;

				// Subsidies are saved before the partner, and both saves happen outside the
				// transaction below, so a rollback of the number assignment does not undo them.
				kunde.Zuschüsse.Save();
				kunde.Save();
				#endregion Kundenobjekt 

                // Number grouping is handled only when tabLogistikLoaded is set, for partners of
                // type Kunde with an ID above 2.
                if (tabLogistikLoaded && kunde.Typ == GeschäftspartnerTyp.Kunde && kunde.ID>2)
				{
					string Empfänger = "";
					string Sender = "";

					int PersID = 0;
					// Reads the receiver and sender numbers stored for this partner and PersID,
					// the partner they are registered to. Both sides are trimmed, so whitespace
					// alone never counts as a change.
					VDAhelper.FindeNummerNachGPID(kunde.ID, out Empfänger, out Sender, out PersID);
                    Empfänger = Empfänger.Trim();
	         Sender = Sender.Trim();
                    tbEmpfänger.Text = tbEmpfänger.Text.Trim();
                    tbSender.Text = tbSender.Text.Trim();
					// Only a changed number pair starts the regrouping; unchanged numbers skip the
					// transaction entirely.
					if (tbEmpfänger.Text!=Empfänger || tbSender.Text!=Sender)
					{
						try
						{
							// All assignment changes share one transaction. Any exception,
							// including the "Speichern nicht möglich" ones thrown when the user
							// declines, rolls it back, shows a notification and returns false,
							// although kunde was already saved.
							dbConn.BeginTransaction();
							// MasterID is the group head already registered for the entered
							// numbers; master is loaded only when that ID is valid.
							int MasterID = VDAhelper.FindeMasterGPIDnachNummer(tbEmpfänger.Text, tbSender.Text);
							Kunden master = null;
							if (MasterID.IsValidID())
							{
								master = new Kunden(MasterID);
							}
							// Both numbers cleared means dissolving the assignment, and answering
							// No aborts the save through the exception below.
							if (tbEmpfänger.Text == "" && tbSender.Text == "")
							{
								string hinweis = Sprachtools.Translate("Sie haben die Sendernummer/Empfängernummer für diesen Geschäftspartner entfernt. Dadurch wird die interne Nummernzuordnung für den Geschäftspartner entfernt.");
								hinweis += "\r\n\r\n";
								hinweis += Sprachtools.Translate("Möchten Sie die Nummernzuordnung auflösen?");
								if (MessageBox.Show(this, hinweis, Sprachtools.Translate("Nummernzuordnung auflösen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									// More than one record means the partner is in a group. If the
									// dialog returns OK without Nummeraktualisiern, the assignment
									// is deleted; when this partner is the group's master (first
									// record's MasterID), Unmaster runs first.
									List<VDAGPDatensatz> Datensätze = Geschäftspartner.GPDatensätzeNachID(kunde.ID);
									if (Datensätze.Count > 1)
									{
										MessageBox.Show(MainWindow, Sprachtools.Translate("Eine Änderung der Sender- oder Empfängernummer kann eine Änderung der Nummern aller verknüpften Kunden zufolge haben, wenn der aktuelle Kunde ein Master ist."), Sprachtools.Translate("Mehrere Kunden in einer Gruppe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										using (VDAgpZuordnungenDialog Dialog = new VDAgpZuordnungenDialog(tbSender.Text.Trim(), tbEmpfänger.Text.Trim(), Datensätze, kunde as Kunden))
										{
											if (DialogResult.OK == Dialog.ShowDialog(this))
											{
												if (Dialog.Nummeraktualisiern == false)
												{
													if (Dialog.Datensatzliste.Count > 1 && Dialog.Datensatzliste[0].MasterID == kunde.ID)
													{
														VDAhelper.Unmaster(kunde);
														VDAGPDatensatz d = null;
														// Looks for this partner's own record in the
														// dialog's list, because its master customer number
														// is the assignment to delete.
														foreach (VDAGPDatensatz dd in Dialog.Datensatzliste)
														{
															if (dd.KundenID == kunde.ID)
															{
																d = dd;
																break;
															}
														}
														VDAhelper.LöscheGPZuordnung(kunde, d.MasterKundenNr);
													}
													else
														VDAhelper.LöscheGPZuordnung(kunde, Dialog.Datensatzliste[0].MasterKundenNr);
												}
											}
											else
											{
												// Closing the dialog with anything but OK aborts the
												// whole save.
												if (DialogResult.OK != Dialog.DialogResult)
												{
													throw new Exception(Sprachtools.Translate("Speichern nicht möglich."));
												}
											}
										}
									}
									else
										VDAhelper.Unmaster(kunde);
								}
								else
								{
									throw new Exception(Sprachtools.Translate("Speichern nicht möglich."));
								}
							}
							else
							{
								List<VDAGPDatensatz> Datensätze = new List<VDAGPDatensatz>();
								// This branch applies when no group exists for the new numbers
								// (MasterID 0), when the found head is the partner already
								// registered for the old numbers, or when those numbers belong to
								// this partner. Otherwise the partner is attached to another
								// partner's existing group below.
								if (MasterID == 0 || (MasterID == PersID && MasterID != 0) || PersID == kunde.ID)
								{
									Datensätze = Geschäftspartner.GPDatensätzeNachID(kunde.ID);
									// If the partner's current group head differs from MasterID,
									// the partner moves. It joins the group at MasterID when that
									// group has more than one member; otherwise it leaves its old
									// group and becomes master with the entered numbers, or is
									// placed under the found master.
									if (Datensätze.Count > 0 && Datensätze[0].MasterID != MasterID)
									{
										List<VDAGPDatensatz> Datensätze2 = Geschäftspartner.GPDatensätzeNachID(MasterID);
										if (Datensätze2.Count > 1)
										{
											MessageBox.Show(MainWindow, Sprachtools.Translate("Es existiert bereits eine Gruppe mit den Nummern. Der aktuelle Kunde wird Mitglied der Gruppe."), Sprachtools.Translate("Mehrere Kunden in einer andere Gruppe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
											using (VDAgpZuordnungenDialog Dialog = new VDAgpZuordnungenDialog(tbSender.Text.Trim(), tbEmpfänger.Text.Trim(), Datensätze2, kunde as Kunden))
											{
												if (DialogResult.OK == Dialog.ShowDialog(this))
												{
													if (Dialog.Nummeraktualisiern == false)
													{
														VDAhelper.Unmaster(kunde);
														// The old assignment is removed by the first
														// record's master number before the partner is
														// placed under the new master.
														VDAhelper.LöscheGPZuordnung(kunde, Datensätze[0].MasterKundenNr);
														VDAhelper.SetMaster(kunde as Kunden, master);
													}
												}
												else
												{
													if (DialogResult.OK != Dialog.DialogResult)
													{
														throw new Exception(Sprachtools.Translate("Speichern nicht möglich."));
													}
												}
											}
										}
										else
										{
											VDAhelper.Unmaster(kunde);
											VDAhelper.LöscheGPZuordnung(kunde, Datensätze[0].MasterKundenNr);
											if (master == null)
											{
												VDAhelper.SetMaster(kunde as Kunden);
												VDAhelper.SpeichereMasterGPZuordnung(kunde as Kunden, tbEmpfänger.Text, tbSender.Text);
											}
											else
												VDAhelper.SetMaster(kunde as Kunden, master);
										}
									}
									else
									{
										// The group head is unchanged. With several members, the
										// dialog warns that all linked numbers change, and this
										// partner is made master with the entered numbers stored.
										if (Datensätze.Count > 1)
										{
											MessageBox.Show(MainWindow, Sprachtools.Translate("Eine Änderung der Sender- oder Empfängernummer hat eine Änderung der Nummern aller verknüpften Kunden zufolge.\nDer aktuelle Kunde wird Master, wenn er kein Master ist."), Sprachtools.Translate("Mehrere Kunden in einer Gruppe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
											using (VDAgpZuordnungenDialog Dialog = new VDAgpZuordnungenDialog(tbSender.Text.Trim(), tbEmpfänger.Text.Trim(), Datensätze, kunde as Kunden))
											{
												if (DialogResult.OK == Dialog.ShowDialog(this))
												{
													if (Dialog.Nummeraktualisiern == false)
													{
														VDAhelper.SetMaster(kunde as Kunden);
														VDAhelper.SpeichereMasterGPZuordnung(kunde as Kunden, tbEmpfänger.Text, tbSender.Text);
													}
												}
												else
												{
													if (DialogResult.OK != Dialog.DialogResult)
													{
														throw new Exception(Sprachtools.Translate("Speichern nicht möglich."));
													}
												}
											}
										}
										else
										{
											VDAhelper.SetMaster(kunde as Kunden);
											VDAhelper.SpeichereMasterGPZuordnung(kunde as Kunden, tbEmpfänger.Text, tbSender.Text);
										}
									}
								}
								else
								{
									Datensätze = Geschäftspartner.GPDatensätzeNachID(MasterID);
									int WawiID = 0;
									string Bezeichnung = string.Empty;
									// The label is "name(WawiID)", for example a head with WawiID
									// 1001 appears as "...(1001)", and it names the existing group
									// head in the message.
									Bezeichnung = Geschäftspartner.FirmenBezeichnung(MasterID, ref WawiID);
									Bezeichnung = Bezeichnung + "(" + WawiID.ToString() + ")";
									// A group with several members is shown in the dialog before
									// joining; a single-record group is joined directly.
									if (Datensätze.Count > 1)
									{
										string hinweis = Sprachtools.Translate("Sie haben die Sendernummer/Empfängernummer für diesen Geschäftspartner geändert. Unter der eingegeben Nummernkonstellation existiert bereits eine Nummerngruppe unter Gruppenkopf {0}.", Bezeichnung);
										hinweis += "\r\n\r\n";
										hinweis += Sprachtools.Translate("Möchten Sie den aktuellen Geschäftspartner der bestehenden Nummerngruppe {0} unterordnen?", Bezeichnung);
										MessageBox.Show(MainWindow, hinweis, Sprachtools.Translate("Mehrere Kunden in einer Gruppe"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
										using (VDAgpZuordnungenDialog Dialog = new VDAgpZuordnungenDialog(tbSender.Text.Trim(), tbEmpfänger.Text.Trim(), Datensätze, kunde as Kunden))
										{
											if (DialogResult.OK == Dialog.ShowDialog(this))
											{
												if (Dialog.Nummeraktualisiern == false)
												{
													VDAhelper.SetMaster(kunde as Kunden, master);
												}
											}
											else
											{
												if (DialogResult.OK != Dialog.DialogResult)
												{
													throw new Exception(Sprachtools.Translate("Speichern nicht möglich."));
												}
											}
										}
									}
									else
										VDAhelper.SetMaster(kunde as Kunden, master);
								}
							}
							// The commit is reached only if every branch above finished without an
							// exception.
							dbConn.Commit();
						}
						catch (Exception e)
						{
							dbConn.Rollback();
							ZephirEvents.Notification(e);
							return false;
						}
					}
                }
				// Once a save succeeds, the number field is protected against further edits.
				tbKuNr.Protected = true;


				// The partner's list entry is refreshed with the saved values.
				ucSuchPanel.UpdateListViewItem(kunde);
				if (anschriftManuellÜbernommen || betreuerUebernommen)
				{
					foreach (Ansprechpartner.Ansprechpartner ansprechpartner in kunde.Ansprechpartner)
					{
						ucSuchPanel.UpdateListViewItem(ansprechpartner);
					}
				}
				else
					ucSuchPanel.UpdateListViewItem(ansp);

				// An archived contact is removed from the selected list row when archived entries
				// are hidden in the search.
				if (ansp != null && ansp.Archiviert && !ucSuchPanel.ArchivEinbeziehen && ucSuchPanel.lvAnsp.SelectedItems.Count > 0)
				{
					ucSuchPanel.lvAnsp.SelectedItems[0].Remove();
				}
				// An archived partner that the search no longer shows is dropped from view: the
				// search reruns, the selection is cleared and editing mode ends.
				if (kunde.Archiv && !ucSuchPanel.ArchivEinbeziehen)
				{
					ucSuchPanel.SucheBeginnen();
					KeinKundeAusgewählt();
					Editiermodus(false);
				}

				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is caught here; other exception types propagate to the
				// caller.
				ZephirEvents.Notification(ex);
				return false;
			}

			// Reached only after all checks passed and the partner and any number regrouping were
			// stored.
			return true;
		}

    }
}
