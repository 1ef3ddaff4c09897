/*
 * Copies this dialog's edits into the technology position techPos and its linked Arbeitsgang,
 * building the Baugruppen and material lists from the selected Eigenleistung and checking the
 * input. DatenAusDialog compares each control value with the stored value before overwriting it,
 * so the matching IsMod flag records only real changes. It then creates or updates the
 * Fremdleistung data and saves the Arbeitsgang between QueryEditmode and LeaveEditmode. The
 * Übernehmen methods first remove entries marked VonAG and then add fresh ones from the
 * Eigenleistung, so choosing it again does not duplicate them. The two validators stop at the
 * first failed check, show it as a notification and return false. The methods share the dialog
 * fields techPos, aktTechnologie, isFertigungsauftrag, gelöschteTechIDs and
 * zuLöschendeMatPositionen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Enumerations;
using PPS.Organisationseinheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Technologien;

/// <summary>
/// Add bzw. Edit Dialog für die Arbeitsgänge einer Technologie
/// </summary>
public partial class TechArbeitsgangAddDlg : ZephirBaseDialog
{
	#region Methods

	/// <summary>
	/// Führt die Eigenleistung aus der Anzeige in den Datencontainer.
	/// </summary>
	private void DatenAusDialog()
	{
		// Parameter auswerten und angleichen
		techPos.ResetIsModAttribs();
		// Each IsMod flag is computed before the assignment beneath it; comparing afterwards would
		// always find the values equal and never mark a change.
		techPos.IsModMengeFix = techPos.MengeFix != tbMengeFix.Value;
		techPos.MengeFix = tbMengeFix.Value;
		techPos.IsModMengeVar = techPos.MengeVar != tbMengeVar.Value;
		techPos.MengeVar = tbMengeVar.Value;
		// A non-numeric position text makes int.Parse throw a FormatException here, outside the
		// try block, so it reaches the caller without being wrapped.
		techPos.IsModPositionsNummer = techPos.PositionsNummer != int.Parse(tbPosition.Text);
		techPos.PositionsNummer = int.Parse(tbPosition.Text);
		techPos.IsModIsOptional = techPos.IsOptional != cbIsoptional.Checked;
		// A checked box always stores OptionalAndNonSelected and an unchecked one NonOptional, so
		// any earlier selected state of an optional position is replaced.
		techPos.OptionalSelected = cbIsoptional.Checked ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
		techPos.IsModBeschreibungRTF = techPos.BeschreibungRTF != rtbBemerkung.Rtf;
		techPos.BeschreibungRTF = rtbBemerkung.Rtf;
		techPos.IsModBenötigteMenge = techPos.BenötigteMenge != ucBenötigteMenge.WertEinheit;
		techPos.BenötigteMenge = ucBenötigteMenge.WertEinheit;
		techPos.IsModCanEigenleistung = techPos.CanEigenleistung != cbEigen.Checked;
		techPos.CanEigenleistung = cbEigen.Checked;
		techPos.IsModCanFremdleistung = techPos.CanFremdleistung != cbFremd.Checked;
		techPos.CanFremdleistung = cbFremd.Checked;
		techPos.IsModKalkulationssperre = techPos.Kalkulationssperre != cbKalkSperre.Checked;
		techPos.Kalkulationssperre = cbKalkSperre.Checked;
		Arbeitsgang tp = null;
		// This is the first time the position becomes fremdleistbar without an FLTechPos, so one
		// is built from the form and the change flag is set without any comparison.
		if(techPos.CanFremdleistung && techPos.FLTechPos == null)
		{
			FremdleistungTechPos flTechPos = new FremdleistungTechPos(aktTechnologie);
			flTechPos.TechPosID = techPos.PosID;
			flTechPos.ArtikelNummer = ucArtikel.Text;
			flTechPos.ArtikelBezeichnung = tbArtikelBezeichnung.Text;
			flTechPos.ArtikelBezeichnung2 = tbArtikelBezeichnung2.Text;
			flTechPos.ArtikelBemerkung = rtbArtikelBemerkung.Rtf;
			flTechPos.TechnologieRabatte = cbTechRabatte.Checked;
			techPos.FLTechPos = flTechPos;
			techPos.IsModFremdleistung = true;
			// If cbBerücksichtigen is checked, the Arbeitsgang's Beistellwert is copied; otherwise
			// -1 is stored instead.
			if(cbBerücksichtigen.Checked)
			{
				flTechPos.Beistellwert = techPos.Arbeitsgang.Beistellwert;
			}
			else
			{
				flTechPos.Beistellwert = -1;
			}
			techPos.Arbeitsgang.FremdleistungArtikel = ucArtikel.Artikel;
			techPos.Arbeitsgang.LBSBerechnen = cbBerücksichtigen.Checked;
			techPos.Arbeitsgang.LBSinPreisanfrage = cbLBSinPreisanfrage.Checked;

			// hier wird Beistellungen bzw. Halbzeug eingefügt.
			techPos.Arbeitsgang.Beistellungen = new List<BeistellartikelObjekt>();
			// The supply lists are rebuilt from scratch, with lvBeistellungen entries before
			// lvHalbzeug entries; the lists of items to delete are gathered in the same order.
			techPos.Arbeitsgang.Beistellungen.AddRange(lvBeistellungen.Beistellungen);
			techPos.Arbeitsgang.Beistellungen.AddRange(lvHalbzeug.Beistellungen);
			techPos.Arbeitsgang.zuLöschendeBeistellungen = new List<BeistellartikelObjekt>();
			techPos.Arbeitsgang.zuLöschendeBeistellungen.AddRange(lvBeistellungen.zuLöschendeLBS);
			techPos.Arbeitsgang.zuLöschendeBeistellungen.AddRange(lvHalbzeug.zuLöschendeLBS);
		}
		else if(techPos.CanFremdleistung && techPos.FLTechPos != null)
		{
			// The flag is true if any of these five fields differs. Beistellwert,
			// TechnologieRabatte and the supply lists, which are also overwritten below, do not
			// affect it.
			techPos.IsModFremdleistung = techPos.FLTechPos.TechPosID != techPos.PosID  ||
										techPos.FLTechPos.ArtikelNummer != ucArtikel.Text ||
										techPos.FLTechPos.ArtikelBezeichnung != tbArtikelBezeichnung.Text ||
										techPos.FLTechPos.ArtikelBezeichnung2 != tbArtikelBezeichnung2.Text ||
										techPos.FLTechPos.ArtikelBemerkung != rtbArtikelBemerkung.Rtf;
			techPos.FLTechPos.TechPosID = techPos.PosID;
			techPos.FLTechPos.ArtikelNummer = ucArtikel.Text;
			techPos.FLTechPos.ArtikelBezeichnung = tbArtikelBezeichnung.Text;
			techPos.FLTechPos.ArtikelBezeichnung2 = tbArtikelBezeichnung2.Text;
			techPos.FLTechPos.ArtikelBemerkung = rtbArtikelBemerkung.Rtf;
			techPos.Arbeitsgang.FremdleistungArtikel = ucArtikel.Artikel;

			if(cbBerücksichtigen.Checked)
			{
				techPos.FLTechPos.Beistellwert = techPos.Arbeitsgang.Beistellwert;
			}
			else
			{
				techPos.FLTechPos.Beistellwert = -1;
			}

			techPos.Arbeitsgang.LBSBerechnen = cbBerücksichtigen.Checked;
			techPos.Arbeitsgang.LBSinPreisanfrage = cbLBSinPreisanfrage.Checked;

			// hier wird Beistellungen bzw. Halbzeug eingefügt.
			techPos.Arbeitsgang.Beistellungen = new List<BeistellartikelObjekt>();
			techPos.Arbeitsgang.Beistellungen.AddRange(lvBeistellungen.Beistellungen);
			techPos.Arbeitsgang.Beistellungen.AddRange(lvHalbzeug.Beistellungen);

			techPos.Arbeitsgang.zuLöschendeBeistellungen = new List<BeistellartikelObjekt>();
			techPos.Arbeitsgang.zuLöschendeBeistellungen.AddRange(lvBeistellungen.zuLöschendeLBS);
			techPos.Arbeitsgang.zuLöschendeBeistellungen.AddRange(lvHalbzeug.zuLöschendeLBS);
			techPos.FLTechPos.TechnologieRabatte = cbTechRabatte.Checked;
		}
		// With Fremdleistung unchecked neither branch above runs, so an existing FLTechPos and the
		// Arbeitsgang's supply lists are left as they were.
		try
		{
			// original is the Arbeitsgang currently chosen in ucTechnologiePosition; its
			// Bezeichnung serves as the reference below.
			Arbeitsgang original = (Arbeitsgang) ucTechnologiePosition.TechnologiePosition;
			// For the list and resource controls only the change flags are set here; their data is
			// not copied by this method.
			if(lvMaterialZuordnung.IsChangedByUser())
			{
				techPos.IsModMaterialzuordnung = true;
			}
			if(ucRessourcen.IsChangedByUser())
			{
				techPos.IsModRessourcen = true;
			}
			if(ucFremdleistungArtikelAnbieterliste.IsChangedByUser())
			{
				techPos.IsModFremdleistungsartikel = true;
			}
			if(lvTechnologieZuordnung.IsChangedByUser())
			{
				techPos.IsModBaugruppen = true;
			}
			// tp is assigned only at this point, so an exception thrown before it leaves tp null
			// and the finally block skips LeaveEditmode.
			tp = techPos.Arbeitsgang;
			tp.QueryEditmode();
			// The stored copy always gets the chosen Arbeitsgang's name back, even if the
			// Eigenleistung differs.
			if(tp.Bezeichnung != original.Bezeichnung)
			{
				// update bei von AG abweichender eigenleistung
				tp.Bezeichnung = original.Bezeichnung;
				techPos.IsModArbeitsgang = true;
			}
			// The Bearbeitungsmenge is replaced and flagged only when IsIdentical reports a
			// difference.
			if(!IsIdentical(ucBearbeitungsmenge.WertEinheit, tp.Bearbeitungsmenge))
			{
				tp.Bearbeitungsmenge = ucBearbeitungsmenge.WertEinheit;
				techPos.IsModBearbeitungsmenge = true;
			}
			if(tp.Fertigungskonzept != (Fertigungskonzept) cobFertigungskonzept.SelectedItem)
			{
				tp.Fertigungskonzept = cobFertigungskonzept.SelectedItem as Fertigungskonzept;
				techPos.IsModFertigungskonzept = true;
			}
			// Without a stored Zeitobjekt the control's object is taken, and the change counts
			// only if the control has one. Otherwise the stored object is compared with the
			// zeitObjektKopie field, not with the control value.
			if(tp.Eigenleistung.Zeitobjekt == null)
			{
				tp.Eigenleistung.Zeitobjekt = ucDurchlaufZyklus.ZeitObjekt;
				techPos.IsModZeitobjekt = ucDurchlaufZyklus.ZeitObjekt != null;
			}
			else if(!tp.Eigenleistung.Zeitobjekt.IsIdentical(zeitObjektKopie))
			{
				tp.Eigenleistung.Zeitobjekt = ucDurchlaufZyklus.ZeitObjekt;
				techPos.IsModZeitobjekt = true;
			}
			if(tp.Eigenleistung.AusschussObjekt == null)
			{
				tp.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
				techPos.IsModAusschuss = ucAusschuss.AusschussObjekt != null;
			}
			else if(!tp.Eigenleistung.AusschussObjekt.IsIdentical(ausschussObjektKopie))
			{
				tp.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
				techPos.IsModAusschuss = true;
			}
			// The scrap object is assigned again whichever branch ran. Its fixed scrap is then
			// converted to the unit of the Bearbeitungsmenge set above; converting earlier would
			// use the old unit.
			tp.Eigenleistung.AusschussObjekt = ucAusschuss.AusschussObjekt;
			tp.Eigenleistung.AusschussObjekt.AusschussFix.ConvertTo(tp.Bearbeitungsmenge.AktEinheit);
			// The flag is computed here, before FixeKosten is overwritten a few lines below.
			techPos.IsModFixeKosten = tp.FixeKosten != tbFixeKosten.Value;
			// With no Werkbereich selected, the reference becomes null and the ID 0.
			tp.Werkbereich = ucWerkbereich.Organisationseinheit != null ? (Werkbereich) ucWerkbereich.Organisationseinheit : null;
			tp.WerkbereichID = ucWerkbereich.Organisationseinheit != null ? ucWerkbereich.Organisationseinheit.ID : 0;
			tp.Referenzdaten = tbReferenzdaten.Text;
			tp.FixeKosten = tbFixeKosten.Value;
            tp.Eigenleistung.Modified = true;
			tp.CanEigen = cbEigen.Checked;
			tp.CanFremd = cbFremd.Checked;
			tp.DurchschnittDauer = ucDurchschnittDauer.WertEinheit;
			// SetModified marks the copy as changed before Save writes it; all of this happens
			// inside the edit mode opened by QueryEditmode.
			tp.SetModified();
			tp.Save();
		}
		catch(Exception ex)
		{
			// Any failure is rethrown as an ApplicationException carrying only the inner message
			// text; the original exception is not attached.
			throw new ApplicationException(Sprachtools.Translate("Fehler beim Updaten der zugehörigen Arbeitsgangkopie! {0}", ex.Message));
		}
		finally
		{
			tp?.LeaveEditmode();
		}
	}

	private void DeletePreisAnfragen()
	{
		if(lvPreisanfragen.SelectedItems.Count == 0) return;
		// The confirmation text uses the singular for one selected entry and the plural for more.
		if(MessageBox.Show(this,
			Sprachtools.Translate("Möchten Sie die {0} wirklich löschen.", lvPreisanfragen.SelectedItems.Count == 1 ? Sprachtools.Translate("ausgewählte Preisanfrage") : Sprachtools.Translate("ausgewählten Preisanfragen")),Sprachtools.Translate("Preisanfrage löschen"),
			MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
		{
			foreach(ListViewItem lvi in lvPreisanfragen.SelectedItems)
			{
				lvPreisanfragen.Items.Remove(lvi);
				// Each item's Tag is cast to FremdleistungPreisanfrage, and its record is deleted
				// by ID after the row is removed.
				FremdleistungPreisanfrage.Delete(((FremdleistungPreisanfrage)lvi.Tag).ID);
			}
		}
	}

	/// <summary>
	/// Diese Methode kopiert die Baugruppen der ausgewählten Eigenleistung in die Baugruppenliste.
	/// </summary>
	private void EigenleistungBaugruppenHinzufügen()
	{
		// Each BaugruppenPosition receives techPos and the Baugruppe's technology ID at
		// construction. It is marked VonAG, which is how EigenleistungBaugruppenLöschen finds it
		// later.
		Arbeitsgang pos = (Arbeitsgang) ucTechnologiePosition.TechnologiePosition;
		foreach(EigenleistungBaugruppe elb in pos.Eigenleistung.Baugruppen)
		{
			BaugruppenPosition bgp = new BaugruppenPosition(techPos, elb.Baugruppe.Technologie.ID);
			bgp.MengeVar = elb.MengeVar;
			bgp.MengeFix = elb.MengeFix;
			bgp.Bemerkung = elb.Bemerkung;
			bgp.VonAG = true;
			bgp.CanEigenleistung = elb.CanEigen;
			// In a Fertigungsauftrag with equal CanEigen and CanLager, CanEinkauf is the inverse
			// of CanLager: both true gives false, both false gives true. In every other case
			// CanLager is copied.
			if(elb.CanEigen == elb.CanLager && isFertigungsauftrag)
			{
				bgp.CanEinkauf = !elb.CanLager;
			}
			else
			{
				bgp.CanEinkauf = elb.CanLager;
			}
			bgp.LagerplatzID = elb.LagerplatzID;
			// Optional Baugruppen stay optional only outside a Fertigungsauftrag.
			bgp.OptionalSelected = elb.IsOptional && !isFertigungsauftrag ? OptionalSelected.OptionalAndNonSelected : OptionalSelected.NonOptional;
			bgp.MaterialBaugruppenBezug = elb.MaterialBaugruppenBezug;
		}
		UpdateBaugruppenTreeView();
	}

	private void EigenleistungBaugruppenLöschen()
	{
		// Removing element i shifts the next one into index i, so i-- makes the loop check it. For
		// example, with VonAG entries at 0 and 1, removing 0 turns i into -1 and then 0, which is
		// the former entry 1.
		for(int i = 0; i < techPos.BaugruppenCollection.Count; i++)
		{
			BaugruppenPosition bgp = techPos.BaugruppenCollection[i];
			if(bgp.VonAG)
			{
				// Removing an existing key first lets Add succeed, so only the latest
				// StammtechnologieID is kept for each TechnologieID.
				if(gelöschteTechIDs.ContainsKey(bgp.TechnologieID))
				{
					gelöschteTechIDs.Remove(bgp.TechnologieID);
				}
				gelöschteTechIDs.Add(bgp.TechnologieID, bgp.StammtechnologieID);
				techPos.BaugruppenCollection.Remove(bgp, false);
				i--;
			}
		}
	}

	private void EigenleistungBaugruppenÜbernehmen()
	{
		// Deleting before adding replaces the entries taken over earlier instead of piling up
		// duplicates.
		EigenleistungBaugruppenLöschen();
		EigenleistungBaugruppenHinzufügen();
	}

	/// <summary>
	/// Diese Methode kopiert die Materialien der ausgewählten Eigenleistung in die Materialliste.
	/// </summary>
	private void EigenleistungMaterialHinzufügen(int EigenleistungID)
	{
		// The materials and the type ID come from the Arbeitsgang selected in
		// ucTechnologiePosition; the parameter EigenleistungID is passed on only for copying the
		// rebates.
		List<EigenleistungMaterial> liste = ((Arbeitsgang) ucTechnologiePosition.TechnologiePosition).Eigenleistung.Materialien;
		int EigenleistungTypID = ((Arbeitsgang) ucTechnologiePosition.TechnologiePosition).Eigenleistung.EigenleistungID;
		foreach(EigenleistungMaterial elt in liste)
		{
			MaterialPosition mp = new MaterialPosition(techPos, elt);
			// In a Fertigungsauftrag every taken-over material is forced to NonOptional.
			if(isFertigungsauftrag && mp.OptionalSelected != OptionalSelected.NonOptional)
			{
				mp.OptionalSelected = OptionalSelected.NonOptional;
			}
			// Direct articles pass variant ID 0 and are identified by their
			// DirektArtikelBezeichnung.
			RabattCollection.ArtikelRabatteZuMaterialPositionKopieren(elt.IsDirektArtikel ? 0 : elt.VariantenID, elt.DirektArtikelBezeichnung, EigenleistungID, EigenleistungTypID); // AG VorlagenRabatte übernehmen.
		}
		FillMaterialListView();
	}

	private void EigenleistungMaterialLöschen()
	{
		// Matches are collected first and removed afterwards, so the collection is not changed
		// while it is being enumerated.
		ArrayList toDelete = new ArrayList();
		foreach(MaterialPosition mp in techPos.MaterialCollection)
		{
			if(mp.VonAG)
			{
				toDelete.Add(mp);
			}
		}
		foreach(MaterialPosition mp in toDelete)
		{
			techPos.MaterialCollection.Remove(mp, false);
		}
	}

	private void EigenleistungMaterialÜbernehmen(int EigenleistungID)
	{
		EigenleistungMaterialLöschen();
		EigenleistungMaterialHinzufügen(EigenleistungID);
	}

	/// <summary>
	/// Diese Methode kopiert das EigenleistungsMaterial in die MaterialiePosition.
	/// </summary>
	private void EigenleistungMaterialZuMaterialpositionUmwandeln(EigenleistungMaterial Elm, bool Rekursiv)
	{
		// ArgumentNullException is not an ApplicationException, so the catch below does not handle
		// it.
		if(Elm == null) throw new ArgumentNullException();

		try
		{
			if(Elm != null)
			{
				// Duplicates are checked only for stock articles, by Artikel ID; direct articles
				// are always appended.
				if(!Elm.IsDirektArtikel)
				{
					foreach(MaterialPosition mp in techPos.MaterialCollection)
					{
						if(mp.Artikel != null && Elm.Artikel != null && mp.Artikel.ID == Elm.Artikel.ID)
						{
							// If the matching position is waiting for deletion, the deletion is
							// undone and the position is refreshed from Elm instead of adding a
							// second one. Otherwise only a hint is shown.
							if(zuLöschendeMatPositionen.ContainsKey(mp.VariantenID))
							{
								LöschVorbereitungRückgängig(mp);
								mp.UpdateMaterialPosition(Elm);
								return;
							}
							MessageBox.Show(this, Sprachtools.Translate("Das Material {0} ist bereits in der Materialliste vorhanden.", Elm.DirektArtikelBezeichnung), Sprachtools.S_Hinweis);
							return;
						}
					}
				}
				MaterialPosition mp2 = new MaterialPosition(TechPos, Elm);
				// The new position follows the last row of the list: if the last PosNum is 30, the
				// new one gets 31. If the last row's Tag is no MatZuordnungBase, the number is
				// left unchanged.
				if(lvMaterialZuordnung.Items.Count > 0 && lvMaterialZuordnung.Items[lvMaterialZuordnung.Items.Count - 1].Tag is MatZuordnungBase)
				{
					mp2.PosNum = ((MatZuordnungBase) lvMaterialZuordnung.Items[lvMaterialZuordnung.Items.Count - 1].Tag).PosNum + 1;
				}
				techPos.MaterialCollection.TableNeuSortieren();
				mp2.Update();
				AddFolgeartikel(Elm);
				// With Rekursiv true the list view is not refilled here, so the caller must
				// refresh it.
				if(!Rekursiv)
				{
					FillMaterialListView();
				}
			}
		}
		catch(ApplicationException ex)
		{
			// ApplicationExceptions raised while adding are only shown as a notification, and the
			// method ends normally.
			ZephirEvents.Notification(ex.Message);
		}
	}

	/// <summary>
	/// Methode zum Fangen von Eingabefehler.
	/// </summary>
	///<param name="Aktion">Für posnum ist zu prüfen ob es im vorhandenen Arbeitsgang schon diese posnum gibt</param>
	private bool EingabeFehlerAbfangen(Aktion Aktion)
	{
		// Bedingungen überprüfen
		if(ucTechnologiePosition.TechnologiePosition == null)
		{
			// Without a selected position the check fails silently, with no message.
			return false;
		}
		try
		{
			// Uniqueness of the position number is checked only on insert, compared as text, and
			// the position being edited is excluded by PosID.
			if(Aktion == Aktion.Insert)
			{
				foreach(TechnologiePosition posi in aktTechnologie.Positioncollection)
				{
					if(posi.PositionsNummer.ToString() == tbPosition.Text && posi.PosID != TechPos.PosID)
					{
						throw new ApplicationException(Sprachtools.Translate("Die Positionsnummer {0} ist bereits vergeben.\nBitte wählen Sie eine andere Nummer aus.",tbPosition.Text));
					}
				}
			}
			// Once a component number is set, fix 0 and var 0 are rejected, while fix 0 and var 2
			// pass.
			if(ucTechnologiePosition.TechnologiePositionNummer != "" && tbMengeFix.Value == decimal.Zero && tbMengeVar.Value == decimal.Zero)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Werte 'variable Menge' und 'fixe Menge' haben beide den Wert 0.\nEins von ihnen muss aber einen Wert größer als 0 haben."));
			}
			if(ucTechnologiePosition.TechnologiePositionNummer == "")
			{
				// The parsed position number is kept in aktPosNummer before the missing component
				// is reported.
				aktPosNummer = int.Parse(tbPosition.Text);
				throw new ApplicationException(Sprachtools.Translate("Wählen Sie bitte eine Technologiekomponente aus."));
			}
			if(!cbEigen.Checked && !cbFremd.Checked)
			{
				throw new ApplicationException(Sprachtools.Translate("Wählen sie eine Fertigungsart aus! (Eigenleistung, Fremdleistung)"));
			}
		}
		catch(ApplicationException ex)
		{
			// Only the first failed check is reported before false is returned.
			ZephirEvents.Notification(ex.Message, Sprachtools.S_Achtung);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Gibt true wenn möglich falsch wenn nicht. Alle Parameter sind correct falls true
	/// </summary>
	private bool EingabeFehlerBedingungAbfangen()
	{
		try
		{
			// Bedingungen überprüfen
			if(ucTechnologiePosition.TechnologiePosition == null)
			{
				// Focus is moved to the control at fault before throwing, so it is active when the
				// message appears.
				ucTechnologiePosition.Focus();
				throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie zunächst einen Arbeitsgang aus."));
			}
			if(rbProz.Checked && tbProz.Text.Length == 0)
			{
				tbProz.Focus();
				throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte für diese Bedingung noch einen Prozentwert ein."));
			}
			if(rbProz.Checked)
			{
				// new decimal(0,0,0,false,1) is 0.0, which equals zero. Any zero transfer or
				// transport amount is set to 1.0, and the check still fails so the user sees the
				// adjusted values.
				if(ucÜbergabemenge.Wert == new decimal(0, 0, 0, false, 1) || ucMaxTransport.Wert == new decimal(0, 0, 0, false, 1))
				{
					if(ucÜbergabemenge.Wert == new decimal(0, 0, 0, false, 1))
					{
						ucÜbergabemenge.Wert = new decimal(10, 0, 0, false, 1);
					}
					if(ucMaxTransport.Wert == new decimal(0, 0, 0, false, 1))
					{
						ucMaxTransport.Wert = new decimal(10, 0, 0, false, 1);
					}
					throw new ApplicationException(Sprachtools.Translate("Die Übergabe- als auch die Transportmenge dürfen nicht 0 sein. Die Werte wurden angepasst."));
				}
			}
			if(ucBearbeitungsmenge.WertEinheit == null)
			{
				ucBearbeitungsmenge.Focus();
				throw new ApplicationException(Sprachtools.Translate("Die Ausbringmenge darf nicht leer sein."));
			}
			if(ucBearbeitungsmenge.WertEinheit != null && ucBearbeitungsmenge.WertEinheit.Wert <= decimal.Zero)
			{
				ucBearbeitungsmenge.Focus();
				throw new ApplicationException(Sprachtools.Translate("Die Ausbringmenge darf nicht kleiner oder gleich 0 sein."));
			}
			if(ucBenötigteMenge.WertEinheit == null)
			{
				ucBenötigteMenge.Focus();
				throw new ApplicationException(Sprachtools.Translate("Die Losmenge darf nicht leer sein."));
			}
			if(ucBenötigteMenge.WertEinheit != null && ucBenötigteMenge.WertEinheit.Wert <= decimal.Zero)
			{
				ucBenötigteMenge.Focus();
				throw new ApplicationException(Sprachtools.Translate("Die Losmenge darf nicht kleiner oder gleich 0 sein."));
			}
			// For Fremdleistung either an article number or a description is enough; only both
			// empty fails.
			if(cbFremd.Checked && ucArtikel.Text == "" && tbArtikelBezeichnung.Text == "")
			{
				ucArtikel.Focus();
				throw new ApplicationException(
					Sprachtools.Translate("Die Technologieposition ist als fremdleistbar gekennzeichnet. Es wurden jedoch nicht die benötigten Angaben getätigt (Nummer bzw. Bezeichnung)."));
			}
			if(cbFremd.Checked)
			{
				// The price tiers stored for this position are loaded with quantity 0.0, and each
				// must have a supplier and a fixed-price-from or fixed-price-to type.
				RabattCollection coll = RabattCollection.EinkaufArtikelStaffelpreiseNachTechpos(techPos.PosID, new decimal(0, 0, 0, false, 1),
					MengenBezug.PPS, true, 0);
				foreach(Rabatt r in coll.Rabatte)
				{
					if(r.Lieferant == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Einer Preisstaffel für die Fremdleistung wurde kein Lieferant zugeordnet."));
					}
					if(r.RabattTyp != RabattTyp.FestpreisAbMenge && r.RabattTyp != RabattTyp.FestpreisBisMenge)
					{
						throw new ApplicationException(Sprachtools.Translate("Eine Preisstaffel für die Fremdleistung besitzt nicht den Rabatttyp 'Festpreis ab' oder 'Festpreis bis'."));
					}
				}
			}
			// sicherstellen dass die technolohie nicht als baugruppe im Ergebnispfad zu finden ist
			foreach(BaugruppenPosition bgp in techPos.BaugruppenCollection)
			{
				// No assigned Baugruppe's technology may contain the current technology, which
				// would make the assignment circular.
				if(BaugruppenCheck.IsTechInBGTech(aktTechnologie, bgp.Technologie))
				{
					throw new ApplicationException(Sprachtools.Translate("Der ausgewählte Arbeitsgang enthält die Technologie {0}! Zuweisung nicht möglich!", aktTechnologie.Bezeichnung));
				}
			}
		}
		catch(ApplicationException ex)
		{
			ZephirEvents.Notification(ex.Message, Sprachtools.S_Achtung);
			return false;
		}
		return true;
	}

	#endregion Methods
}
