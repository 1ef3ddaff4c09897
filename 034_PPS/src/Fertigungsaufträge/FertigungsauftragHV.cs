/*
 * Keeps a production order's position tree in step with its technology. TechnologieÜbernehmen
 * resets the main position from the technology, then rebuilds positions and quantities. The three
 * Uebernahme methods each take a parent position and the last position number. For every
 * sub-assembly, material or resource they reuse a matching visible sub-position, else a restorable
 * hidden one, else they create a new one. SynchronisiereUnterauftrag and
 * UpdateFertigungsauftragsPositionOnÄnderung drive this for a sub-order or a changed work step,
 * suspending the shared progress dialog around their modal dialogs and rebuilding sub-orders
 * afterwards. Other helpers unschedule sub-orders, split reported quantities, validate the
 * work-step dialog and bulk-update order flags through SQL.
 */
using DatabaseLibrary.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using DatabaseLibrary;


namespace PPS.Fertigungsaufträge
{

    /// Recordklasse für Fertigungsaufträge
public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
{		

	/// <summary>
	/// Synchronisiert einen Unterauftrag mit einer neuen Technologie.
	/// </summary>
	bool SynchronisiereUnterauftrag( Fertigungsauftrag Ua, Planung.Technologien.Technologie NeueTechnologie)
	{
		// Only orders in status Ausgesteuert or Erstellt can be synchronized; any other status
		// shows an information box and returns false without changing anything.
		if( ((Ua.Status != FertigungsauftragStatus.Ausgesteuert) && (Ua.Status != FertigungsauftragStatus.Erstellt)))
		{
			// The progress bar is suspended for the duration of the modal message box and resumed
			// after it closes.
			ProgressDialogAsync.SuspendProgressbar();
			
			MessageBox.Show(	WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow,
								Sprachtools.Translate("Auftrag {0} ist vom Status {1} und kann deshalb nicht synchronisert werden.", Ua.VolleNummer, Ua.Status.ToString()),
								Sprachtools.Translate("Synchronisation"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Information);
			
			ProgressDialogAsync.ResumeProgressbar(null);
			
			return false;
		}
		
		
		try
		{
			// Failing to enter edit mode raises the ApplicationException caught below, which
			// reports the order as already being edited; the finally block calls LeaveEditmode on
			// every path, including a cancelled dialog.
			Ua.QueryEditmode();
			
			ProgressDialogAsync.SuspendProgressbar();
			using(FertigungsauftragSynchronisierenDlg sd = new(Ua, NeueTechnologie))
			{

				// Any result other than OK returns false here, before dispo or positions are
				// touched.
				DialogResult dr = sd.ShowDialog(ZephirBaseForm4.MainWindow);
				
				ProgressDialogAsync.ResumeProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird synchronisiert...", Ua.VolleNummer));
				
				if (dr != DialogResult.OK)
				{
					return false;
				}
			}
			
			// Dispo löschen
			Ua.KillDispo();
			
			// The loop runs backwards because PositionLöschen removes entries from the list being
			// walked, and a forward index would skip the element after each removal. Positions
			// with SynchronisierenMitTechPos 0 are deleted outright; the rest survive but lose all
			// their own sub-positions.
			for(int i = Ua.HauptPosition.UnterPositionen.Count - 1; i >= 0; i--)
			{
				FertigungsauftragPosition fap = (FertigungsauftragPosition)Ua.HauptPosition.UnterPositionen[i];
				if(fap.SynchronisierenMitTechPos == 0)
				{
					Ua.PositionLöschen(fap, false);
				}
				else
				{
					for(int j = fap.UnterPositionen.Count - 1; j >= 0; j--)
					{
						Ua.PositionLöschen((FertigungsauftragPosition)fap.UnterPositionen[j], false);
					}
				}
			}
			
			// The costing is moved while Ua.technologie still holds the old ID; after the
			// assignment below both IDs would be equal.
			Planung.Technologien.Kalkulation.Kalkulation.ChangeTechID(Ua.technologie.ID, NeueTechnologie.ID);
			
			
			
			// Both the property and the technologieID field are set before TechnologieÜbernehmen
			// rebuilds the main position. Only then is the order saved and its sub-orders
			// regenerated.
			Ua.Technologie = NeueTechnologie;
			Ua.technologieID = NeueTechnologie.ID;
			Ua.TechnologieÜbernehmen();
			Ua.Save();
			


			Ua.CreateUnteraufträge(true, true);
		}
		catch(System.ApplicationException)
		{
			ProgressDialogAsync.SuspendProgressbar();
			
			MessageBox.Show(ZephirBaseForm4.MainWindow,
			                Sprachtools.Translate("Auftrag {0} wird bereits bearbeitet und kann deshalb nicht synchronisert werden.", Ua.VolleNummer),
			                Sprachtools.Translate("Synchronisation"),
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Information);
			
			ProgressDialogAsync.ResumeProgressbar(null);		
			
			return false;
		}
		finally
		{
			Ua.LeaveEditmode();
		}
		
		// Reached only when the dialog was confirmed and no ApplicationException occurred; other
		// exceptions propagate after LeaveEditmode.
		return true;
	}
	
	
	
	
	
	/// <summary>
	/// Neue Technologie einstellen. Die alte wird gelöscht, falls FA schon gespeichert.
	/// </summary>
	internal void TechnologieÜbernehmen()
	{
		// When the main position still points to a technology other than the current one, the
		// order row gets the new TechnologieID and the technology the main position referenced is
		// removed from the order. A missing main position skips this step.
		if (HauptPosition != null &&
		    technologie.ID != HauptPosition.KomponentenID)
		{
			Parameter par = new("TechnologieID", Technologie.ID);
			dbConn.UpdateValues("Fertigungsauftrag", "AuftragID = " + ID, new Parameter[]{par});
			// Prognosetechnologie löschen
			new Planung.Technologien.Technologie(HauptPosition.KomponentenID).DeleteFromFertigungsauftrag();
		}
		
		// Drawing number, version, version date and second description come from the technology's
		// base article.
		zeichnungsNummer = Technologie.BasisArtikel.Zeichnungsnummer;
		version = Technologie.BasisArtikel.Version;
		dateVersionVon = Technologie.BasisArtikel.VersionVon;
		bez2 = Technologie.BasisArtikel.DefaultVariante.Beschreibung;

		
		// The main position is created on the first call only, but its fields are overwritten on
		// every call. No parent and an empty position number mark it as the root of the tree.
		if(HauptPosition == null)
		{
			HauptPosition = new FertigungsauftragPosition(this);
		}
		HauptPosition.Bezeichnung = Technologie.Bezeichnung;
		HauptPosition.KomponentenID = Technologie.ID;
		HauptPosition.MengeEF = MengeGesamt;
		HauptPosition.SollMenge = MengeGesamt;
		HauptPosition.OberPosition = null;
		HauptPosition.PositionsNummer = "";
		HauptPosition.Typ = FAPositionsTyp.Technologie;
		HauptPosition.DefaultLagerbereichÜbernehmen();
		// The serial number quantity is one unit of the technology's current lot-size unit.
		HauptPosition.SeriennrMenge = new WertEinheit(decimal.One, Technologie.Losgröße.AktEinheit);
		TechnologieÜbernehmen(HauptPosition);
	}
	
	
	
	
	
	/// <summary>
	/// Übernimmt eine evtl. veränderte Prognosetechnologie. Wird verwendet, wenn direkt aus dem FeAuftrag ins
	/// Planungsmodul zum Ändern der Technologie gewechselt wird.
	/// </summary>
	private void TechnologieÜbernehmen(FertigungsauftragPosition OberPosition)
	{
		// Positions are taken over first, because the quantity calculation that follows runs on
		// them, and it runs with NICHT_SPEICHERN, so nothing is saved here.
		PositionenÜbernehmen(OberPosition);
		MengenVerrechnen(OberPosition, NICHT_SPEICHERN);
	}



	/// <summary>
	/// Collects the scheduled or dispatched sub-orders at any depth and asks whether their
	/// scheduling should be deleted too. Returns false only on Cancel. On No the list is emptied,
	/// so the caller gets just this order. When no sub-order qualifies, no dialog appears and the
	/// result is true with an empty list.
	/// </summary>
	internal bool TerminerungLöschenUnteraufträgeMsgBox (out ArrayList UaList)
	{
		UaList = new ArrayList();
		string  uaText = "";
		int i= 0;
		
        foreach(Fertigungsauftrag fe in this.UnteraufträgeRekursiv)
		{
			// Nur Terminierte und Disponierte Unteraufträge anzeigen.
			if( (fe.Status == FertigungsauftragStatus.Terminiert) || (fe.Status == FertigungsauftragStatus.Disponiert) )
			{
				uaText += fe.VolleNummer + ", ";
				
				
				// A line break follows every 15th number. With exactly 15 entries the text ends in
				// ", \r\n" and loses four characters below; with 16 entries it ends in ", " and
				// loses two.
				if(++i % 15 == 0)
				{
					uaText += "\r\n";
				}
				
				UaList.Add(fe);
			}
		}
		
		if(uaText.EndsWith(", \r\n"))
		{
			uaText = uaText.Substring(0, uaText.Length - 4);
		}
		else if(uaText.EndsWith(", "))
		{
			uaText = uaText.Substring(0, uaText.Length - 2);
		}

		if(UaList.Count > 0)
		{
			DialogResult dr = MessageBox.Show(	WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow,
			                          		Sprachtools.Translate("Soll auch die Terminierung für folgende Unteraufträge gelöscht werden?\r\n") + uaText,
			                          		Sprachtools.Translate("{0} - Terminierung löschen", VolleNummer),
			                          		MessageBoxButtons.YesNoCancel,
			                          		MessageBoxIcon.Question);
			if(dr == DialogResult.Cancel)
			{
				return false;
			}
			else if(dr == DialogResult.No)
			{
				UaList.Clear();
			}
		}
		return true;
	}

	public override string ToString()
	{
		return VolleNummer;
	}
	
	
	
	
	
	/// <summary>
	/// Position numbers step by 10 from LetzteNummer, and the last number used is returned so the
	/// next Uebernahme call continues from it. For example, LetzteNummer 20 and two sub-assemblies
	/// under parent P give P-30 and P-40 and return 40. An empty collection returns LetzteNummer
	/// unchanged.
	/// </summary>
	int UebernahmeBaugruppe(int LetzteNummer, FertigungsauftragPosition FapParent)
	{
		int PosNr = LetzteNummer;
		
		
		foreach(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgp in FapParent.TechPosition.BaugruppenCollection)
		{
			PosNr += 10;
			FertigungsauftragPosition fap = null;
			FAPositionsTyp typ = FAPositionsTyp.Technologie;
			int technologieID = bgp.TechnologieID;
			int stammtechnologieID = bgp.StammtechnologieID;
			
			foreach(FertigungsauftragPosition fap1 in FapParent.UnterPositionen)
			{
				if(fap1.Typ == typ)
				{
					// A visible position matches by technology ID or master technology ID, but
					// only when its quantity unit belongs to the same category, so the quantity
					// can be converted. The match is unmarked for deletion and takes over the
					// current IDs.
					if(fap1.KomponentenID == technologieID || fap1.StammtechnologieID == stammtechnologieID)
					{
						if(fap1.SollMenge.AktEinheit.Kategorie == bgp.MengeVar.AktEinheit.Kategorie)
						{
							fap1.ZumLöschenVormerken = false;
							if(fap1.IstMenge.AktEinheit != bgp.MengeVar.AktEinheit)
							{
								fap1.IstMenge.ConvertTo(bgp.MengeVar.AktEinheit);
							}
							
							fap = fap1;
							fap.KomponentenID = technologieID;
							fap.StammtechnologieID = stammtechnologieID;
							break;
						}
					}
				}
			}
			if(fap == null)
			{
				// Hidden positions match by the master technology ID kept in their deleted data.
				// SollMenge is converted before LöschenRückgängigTechMat is called, and the
				// position is reused only if that call returns true.
				foreach(FertigungsauftragPosition fap1 in FapParent.VerdeckteUnterPositionen)
				{
					if(fap1.Typ == typ && fap1.GelöschteFAPDaten.TechnologieID == stammtechnologieID && fap1.SollMenge.AktEinheit.Kategorie == bgp.MengeVar.AktEinheit.Kategorie)
					{
						if(fap1.SollMenge.AktEinheit != bgp.MengeVar.AktEinheit)
						{
							fap1.SollMenge.ConvertTo(bgp.MengeVar.AktEinheit);
						}
						
						if(fap1.LöschenRückgängigTechMat(bgp))
						{
							fap1.ZumLöschenVormerken = false;
							if(fap1.IstMenge.AktEinheit != bgp.MengeVar.AktEinheit)
							{
								fap1.IstMenge.ConvertTo(bgp.MengeVar.AktEinheit);
							}
							fap = fap1;
							fap.StammtechnologieID = stammtechnologieID;
							break;
						}
					}
				}
			}
			
			if(fap == null)
			{
				fap = new(this, bgp, FapParent);
			}
			// Each position, whether reused, restored or new, gets the current assignment ID and
			// number and is marked modified so it is saved.
			fap.TechPosMatZuordnungID = bgp.MatZuOrdnungID;
			fap.PositionsNummer = FapParent.PositionsNummer + "-" + PosNr;
			fap.SetModified();
		}
		return PosNr;
	}

	int UebernahmeMaterial(int LetzteNummer, FertigungsauftragPosition FapParent)
	{
		int PosNr = LetzteNummer;
		
		
		foreach(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition mp in FapParent.TechPosition.MaterialCollection)
		{
			PosNr += 10;
			FertigungsauftragPosition fap = null;
			FAPositionsTyp typ = FAPositionsTyp.Material;
			int artikelID = mp.Artikel.ID;
			
			foreach(FertigungsauftragPosition fap1 in FapParent.UnterPositionen)
			{
				if(fap1.Typ == typ && 
				   fap1.KomponentenID == artikelID &&
				   fap1.SollMenge.AktEinheit.Kategorie == mp.MengeVar.AktEinheit.Kategorie)
				{
					// Article IDs above 1 match on ID alone. ID 1 matches only for direct
					// articles, with the same assignment ID among visible positions or the same
					// description among hidden ones. IDs below 1 never match and always get a new
					// position.
					if(artikelID > 1 || 
					   (artikelID == 1 && mp.IsDirektArtikel && fap1.TechPosMatZuordnungID == mp.MatZuOrdnungID))
					{
						if(fap1.SollMenge.AktEinheit != mp.MengeVar.AktEinheit)
						{
							fap1.SollMenge.ConvertTo(mp.MengeVar.AktEinheit);
						}
						
						fap1.ZumLöschenVormerken = false;
						if(fap1.IstMenge.AktEinheit != mp.MengeVar.AktEinheit)
						{
							fap1.IstMenge.ConvertTo(mp.MengeVar.AktEinheit);
						}
						fap = fap1;
						break;
					}
				}
			}
			if(fap == null)
			{
				foreach(FertigungsauftragPosition fap1 in FapParent.VerdeckteUnterPositionen)
				{
					if(fap1.Typ == typ && 
					   fap1.KomponentenID == artikelID &&
					   fap1.SollMenge.AktEinheit.Kategorie == mp.MengeVar.AktEinheit.Kategorie)
					{
						if(artikelID > 1 || 
						   artikelID == 1 && mp.IsDirektArtikel && fap1.Bezeichnung == mp.DirektArtikelBezeichnung)
						{
							if(fap1.SollMenge.AktEinheit != mp.MengeVar.AktEinheit)
							{
								fap1.SollMenge.ConvertTo(mp.MengeVar.AktEinheit);
							}
							
							if(fap1.LöschenRückgängigTechMat(mp))
							{
								fap1.ZumLöschenVormerken = false;
								if(fap1.IstMenge.AktEinheit != mp.MengeVar.AktEinheit)
								{
									fap1.IstMenge.ConvertTo(mp.MengeVar.AktEinheit);
								}
								fap = fap1;
								break;
							}
						}
					}
				}				
			}
			if(fap == null)
			{
				fap = new(this, mp, FapParent);
			}
			fap.TechPosMatZuordnungID = mp.MatZuOrdnungID;
			fap.PositionsNummer = FapParent.PositionsNummer + "-" + PosNr;
			fap.SetModified();
		}
		return PosNr;
	}
	
	int UebernahmeRessourcen(int LetzteNummer, FertigungsauftragPosition FapParent)
	{
		int PosNr = LetzteNummer;
		
		// Resources come from the work step's own-performance list. The position type is derived
		// from the resource's structure type, and matching uses only type and ID, without unit
		// conversion.
		foreach(Planung.Arbeitsgänge.EigenleistungRessourcen ress in FapParent.TechPosition.Arbeitsgang.Eigenleistung.Ressourcen)
		{
			PosNr += 10;
			FertigungsauftragPosition fap = null;
			FAPositionsTyp typ = FertigungsauftragPosition.RessourcenStrukturTyp2PositionsTyp(ress.Ressource.StrukturTyp);
			int ressourceID = ress.Ressource.ID;
			
			foreach(FertigungsauftragPosition fap1 in FapParent.UnterPositionen)
			{
				if(fap1.Typ == typ && 
				   fap1.KomponentenID == ressourceID)
				{
					fap1.ZumLöschenVormerken = false;
					fap = fap1;
					break;
				}
			}
			if(fap == null)
			{
				foreach(FertigungsauftragPosition fap1 in FapParent.VerdeckteUnterPositionen)
				{
					// Because of the short-circuit &&, LöschenRückgängigRess runs only on hidden
					// positions that already match type and ID.
					if(fap1.Typ == typ && 
					   fap1.KomponentenID == ressourceID && fap1.LöschenRückgängigRess())
					{
						
						fap1.ZumLöschenVormerken = false;
						fap = fap1;
						break;
					}
				}				
			}
			
			if(fap == null)
			{
				fap = new(this, ress, FapParent);
			}
			fap.PositionsNummer = FapParent.PositionsNummer + "-" + PosNr;
			// Resource positions share the technology position ID of their parent work step.
			fap.TechPosID = FapParent.TechPosID;
			fap.SetModified();
		}
		
		return PosNr;
	}
	
	int UnterAuftragID(int AuftragID, int MatZuOrdnungID, int ParentFapID, out int Techid)
	{
		Techid=0;
		// Picks the newest order, the one with the highest AuftragID, below the given root that
		// hangs on either the material assignment ID or the parent position ID.
		string query = "SELECT DISTINCT AuftragID, technologieid FROM fertigungsauftrag WHERE root=" + AuftragID + " AND (ParentFAPID=" + MatZuOrdnungID + " OR ParentFAP= " +ParentFapID+ ") ORDER BY AuftragID DESC LIMIT 1";
		
		using(IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(query))
		{
			if(!dr.Read())
			{
				// With no match the result is 0 and Techid stays 0.
				return 0;
			}
			
			Techid = dr.GetInt32("technologieid");
            return dr.GetInt32("AuftragID");
		}
	}

	public bool UnterPositionenVollständig()
	{
        foreach(FertigungsauftragPosition fap in this.GetAllePositionen())
        {
			// The main position is ignored; an order with no other positions counts as complete.
			if(!fap.IstHauptPosition && fap.IstMenge < fap.SollMenge)
			{
				return false;
			}
        }
        return true;
	}

	/// <summary>
	/// Spreads a reported quantity over the booking assignments in collection order. Fully covered
	/// assignments stay unchanged and their quantity is subtracted; the first uncovered one is cut
	/// to the remainder and saved; all later ones are set to zero and saved. For example, 7 over 5,
	/// 4 and 3 leaves 5, cuts 4 to 2 and sets 3 to 0.
	/// </summary>
	public void UpdateBelegZuordnung(WertEinheit IstMenge)
	{
		try
		{
			if(BelegZuordnungCollection != null)
			{
				WertEinheit iMenge = IstMenge;
				foreach(BelegZuordnung bz in BelegZuordnungCollection)
				{
					if(iMenge.Wert == (decimal)0.0)
					{
						bz.Menge = new WertEinheit(decimal.Zero, bz.Menge.AktEinheit);

						bz.Menge.SaveWerteinheit("FeAuftragBelegzuordnung", "WHERE ZuordnungID="+bz.ZuordnungID, "fpMenge", "fpmengeWE");

						
					}
					else if(bz.Menge <= iMenge)
					{
						iMenge -= bz.Menge;
					}
					else
					{
						bz.Menge = iMenge;

						bz.Menge.SaveWerteinheit("FeAuftragBelegzuordnung", "WHERE ZuordnungID="+bz.ZuordnungID, "fpMenge", "fpmengeWE");

						
						iMenge = new WertEinheit(decimal.Zero, iMenge.AktEinheit);
					}
				}
			}
		}
		catch(System.Exception ex)
		{
			// Any failure is rethrown as ApplicationException carrying only the original message.
			throw new ApplicationException(ex.Message);
		}
	}
	
	/// <summary>
	/// Nach der Änderung der Positionen der Arbeitspläne auch die Stücklisten und den Fertigungsauftrag
	/// entsprechend anpassen.
	/// </summary>
	public void UpdateFertigungsauftragsPositionOnÄnderung(FertigungsauftragPosition Fap, Planung.Technologien.PositionenUndCollections.TechnologiePosition Techpos, Hashtable Ht)
	{
		// A null table is treated as empty, so no stock withdrawals are archived.
		if(Ht == null)
		{
			Ht = new();
		}
		
		// Everything up to Commit runs in one transaction. Any exception rolls it back and is
		// rethrown with a translated prefix, and the change history is cleared in every case.
		User.Current.Datenbankverbindung.BeginTransaction();
		
		try
		{
			// The history state is captured before any change and written by
			// SchreibeHistoryEintragBeiÄnderung just before the commit.
			InitHistoryEintragBeiÄnderung(Fap);
				
			foreach(FertigungsauftragPosition fap in Fap.UnterPositionen)
			{
				if(fap.Typ ==FAPositionsTyp.Material || fap.Typ ==FAPositionsTyp.Technologie)
				{
					// Only material and technology sub-positions whose assignment ID is a key of
					// Ht have their withdrawals archived.
					if(Ht.ContainsKey(fap.TechPosMatZuordnungID))
					{
						fap.LagerentnahmeArchivieren();
					}
				}
			}

			technologie.Positioncollection.UpdateSinglePosition(Techpos, true);
			
			Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition.ÜberschriebeneBGTechnologienLöschen();
			
			string errormsg = "";
			
			
			
			
			// For each sub-assembly, the ID of the technology sub-position with the same component
			// number is looked up, or 0 if there is none. Where the sub-assembly is produced
			// in-house and a sub-order already exists, the technology chooser is shown when
			// required. Errors are collected, the sub-assembly is switched to purchase, and the
			// position is stored again.
			foreach(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bgp in Techpos.BaugruppenCollection)
			{
			    int NeueFAPID = 0;

				foreach(FertigungsauftragPosition fap2 in Fap.UnterPositionen)
				{
					if(fap2.Typ == FAPositionsTyp.Technologie)
					{
						if(fap2.KomponentenNummer == bgp.Nummer)
						{
							NeueFAPID = fap2.ID;
							break;
						}
					}
				}
				
				if(bgp.CanEigenleistung)
				{
					// The technology ID returned through dummy is not needed; only the existence
					// of a sub-order matters.
					if(UnterAuftragID(this.ID, bgp.MatZuOrdnungID, NeueFAPID, out int dummy) != 0)
					{
						try
						{
							using(Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog tcd = new(bgp.Technologie, false))
							{
								if(tcd.MustShow || tcd.MustShowMessages())
								{
									ProgressDialogAsync.SuspendProgressbar();
									tcd.ShowMessages();
								    if (tcd.MustShow)
								    {
								        tcd.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow);
								    }
								}
							}
						}
						catch(Exception ex)
						{
							errormsg += Sprachtools.Translate("\r\nBaugruppe '{0} - {1}': {2}", bgp.Nummer, bgp.Bezeichnung, ex.Message);
							bgp.CanEigenleistung = false;
							bgp.CanEinkauf = true;
							technologie.Positioncollection.UpdateSinglePosition(Techpos, true);
						}
					}
				}
			}
			
			Fap.Bezeichnung = Techpos.Arbeitsgang.Bezeichnung;            
            Fap.FixeKosten = Techpos.Arbeitsgang.FixeKosten;

			// Alle Änderungen aus der Technologie übernehmen
			PositionÜbernehmen(Fap, Ht);

			try
			{
				// A quantity error reloads the order and raises a notification instead of rolling
				// back the transaction.
				MengenVerrechnen(Fap.OberPosition, POSITIONEN_UND_UA_SPEICHERN);
			}
			catch(Exception ex)
			{
				Load(true);
				ZephirEvents.Notification(ex);
			}


			

				try
				{
					Fap.FEAuftrag.CreateUnteraufträge(false, false);
					if(errormsg != "")
					{
						// Collected sub-assembly errors are thrown here so they appear in the same
						// warning box as sub-order failures; none of these abort the transaction.
						throw new System.Exception(errormsg);
					}
				}
				catch(Exception ex2)
				{
					MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Kann Unterauftrag nicht erstellen.\r\n") + ex2.Message, Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

			
				
			SchreibeHistoryEintragBeiÄnderung(Fap);
			
			User.Current.Datenbankverbindung.Commit();
		}
		catch(Exception ex)
		{
			User.Current.Datenbankverbindung.Rollback();
			throw new ApplicationException(Sprachtools.Translate("Fehler beim Aktualisieren der Fertigungsauftragsposition:\r\n") + ex.Message);
		}
		finally
		{
			LeereÄnderungsHistory();
		}
	}

	/// <summary>
	/// Walks the main position's sub-positions from last to first and computes, per position ID,
	/// the quantity to report so that ZuProd finished pieces result. The order's last position gets
	/// ZuProd. Wherever a predecessor exists, scrap, work already done and the carried quantity are
	/// scaled by the predecessor's processing quantity. Earlier positions get carried quantity plus
	/// done plus scrap minus their own done, never below zero.
	/// </summary>
	public Dictionary<int, decimal> ZuMeldendeMenge(decimal ZuProd)
	{
		Dictionary<int, decimal> proZuordnungsID = new();
		
		decimal verluste;
		verluste = default(decimal);
		decimal temp;
		temp = default(decimal);
		decimal newMenge;
		newMenge = default(decimal);
		
		for(int i = HauptPosition.UnterPositionen.Count - 1; i >= 0; i--)
		{
			FertigungsauftragPosition fap = (FertigungsauftragPosition)HauptPosition.UnterPositionen[i];
			// Example: ZuProd 10, last position with scrap 1, actual 4, extra work 0 and
			// predecessor processing quantity 2 gives 10. Carried values become scrap 2, done 8
			// and quantity 20. A previous position with actual 25 then gets max(20+8+2-25, 0) = 5.
			if(fap.ID == fap.FEAuftrag.LetztePosition.ID)
			{
				temp = ZuProd;
				proZuordnungsID.Add(fap.ID, temp);
				if(fap.VorgängerArbeitsgangFAP != null)
				{
					verluste = fap.Ausschuss.Wert * fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
					newMenge = (fap.IstMenge.Wert + fap.Mehrarbeit.Wert) * fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
					temp *= fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
				}
			}
			else
			{
				// Positions listed after the order's last position are visited while every carried
				// value is still zero, so they get 0.
				temp = System.Math.Max(temp + newMenge + verluste - fap.IstMenge.Wert - fap.Mehrarbeit.Wert, decimal.Zero);
				proZuordnungsID.Add(fap.ID, temp);
				if(fap.VorgängerArbeitsgangFAP != null)
				{
					verluste = fap.Ausschuss.Wert * fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
					newMenge = (fap.IstMenge.Wert + fap.Mehrarbeit.Wert) * fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
					temp *= fap.VorgängerArbeitsgangFAP.TechPosition.BearbeitungsMenge.Wert;
				}
			}
		}
		
		return proZuordnungsID;
	}

	private void tpd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		PPS.Planung.Technologien.TechArbeitsgangAddDlg tpd = sender as PPS.Planung.Technologien.TechArbeitsgangAddDlg;
		// Validation runs only when the dialog closes with OK, Yes or No. Other results close it
		// unchecked.
		if(tpd != null && (tpd.DialogResult == DialogResult.OK || tpd.DialogResult == DialogResult.Yes || tpd.DialogResult == DialogResult.No ))
		{
            // Without a pre-calculation the warning flag is forced false; with one it becomes true
            // once the dialog reports a modification and then stays true.
            this.TechnologieGeändertWarnung = (vorkalkulation == null) ? false : (this.TechnologieGeändertWarnung || tpd.IsModified);

			// Exactly one of own and external production must be chosen, otherwise closing is
			// cancelled.
			if(tpd.TechPos.CanEigenleistung && tpd.TechPos.CanFremdleistung || !tpd.TechPos.CanEigenleistung && !tpd.TechPos.CanFremdleistung)
			{
				MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, 
				                Sprachtools.Translate("Bitte zwischen 'Eigenfertigung' und 'Fremdfertigung' wählen!"),
				                Sprachtools.S_Achtung,
				                MessageBoxButtons.OK, 
				                MessageBoxIcon.Error);
				                
				e.Cancel = true;
				return;
			}
			
			if(tpd.TechPos.CanFremdleistung)
				return;

			// Every sub-assembly with both or neither of purchase and own production gets its own
			// message, and closing is cancelled.
			foreach(Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition bg in tpd.TechPos.BaugruppenCollection)
			{
				if(bg.CanEinkauf && bg.CanEigenleistung
				   || !bg.CanEinkauf && !bg.CanEigenleistung)
				{
					MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, 
					                Sprachtools.Translate("Bei der Baugruppe '{0}' zwischen 'Eigenfertigung' und 'Auch Lagerentnahme' wählen!", bg.Bezeichnung),
					                Sprachtools.S_Achtung,
					                MessageBoxButtons.OK, 
					                MessageBoxIcon.Error);
				                
					e.Cancel = true;
				}
			}
		}
	}








	
	
	/// <summary>
	/// Angebote werden aus Sicht der Fertigung zu Aufträgen.
	/// </summary>
	/// <param name="FaList">Liste aller Fertigungsaufträge, die geändert werden sollen.</param>
	internal static void AngeboteInAufträgeÜberführen (ArrayList FaList)
	{
		// Starting the ID list with 0 keeps the SQL valid for an empty list and lets each ID be
		// appended with a leading comma. Orders 5 and 8 give IN (0,5,8).
		string sqlFe = "UPDATE fertigungsauftrag SET bfertigungsauftragtyp = 1 WHERE auftragid IN (0";
		string sqlRb = "UPDATE ressourcenbelegung SET efertigungsauftragtyp = 1 WHERE feauid IN (0";
		string ids = "";
		
		foreach(Fertigungsauftrag fa in FaList)
		{
			ids = ids + ","+fa.auftragID;
		}
		
		// Both tables are updated with the same IDs in two separate statements.
		User.Current.Datenbankverbindung.nonquery(sqlFe + ids +")");
		User.Current.Datenbankverbindung.nonquery(sqlRb + ids +")");
	}
	
	/// <summary>
	/// Archivierung bis anhin fertiggestellter Aufträge.
	/// </summary>
	/// <param name="zd">Stichdatum für die Archivierung</param>
	public static void AufträgeArchivieren(ZephirDate zd, DB_Connection DBConn)
	{
		// Only orders completed strictly before the given date are flagged as archived.
		DBConn.UpdateValues("Fertigungsauftrag", "dateFertiggestellt<"+DbTools.ValueToDBValue(zd), new Parameter("bArchiv", DbTools.ValueToDBValue(true)));
	}
}
}
