/*
 * Moves quantities along a chain of document positions, where each position follows a predecessor
 * position and belongs to an order position. Mengenüberführung checks the predecessor's
 * called-off, invoiced and return quantities, then adds or removes this position's quantity on
 * them, on bill-of-materials child rows and on the invoice chain. Changes to the predecessor are
 * written with QuickSave, which opens the document's edit mode if needed, checks the update right
 * and writes in a transaction. Load fills the fields from a database row, and the two-letter chain
 * properties classify how this document and its predecessor are linked.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base.Helper;
using WaWi.Stückliste;
using System.Text;
using System.Collections.Generic;
using System;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using System.Data;




namespace WaWi.Belege.Base;

public partial class FolgeArtikelPosition : IArtikelPosition, ILagerplanung
{
	/// <summary>
	/// Finds the delivery address for this position and registers it in the document's
	/// Lieferanschriften list. A delivery note uses the document's fixed address, and a collective
	/// invoice uses the fixed address of the predecessor's document. Any other case, a fixed ID of
	/// 0, or an exception in the collective-invoice branch falls through to the order position's
	/// address.
	/// </summary>
	public Allgemein.Lieferanschrift? Lieferanschriftladen()
	{
		if (beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein)
		{
			int fixeLieferanschriftID = beleg.FixeLieferanschriftID;
			if (fixeLieferanschriftID != 0)
			{
				return beleg.GetLieferanschriftFromID(fixeLieferanschriftID);
			}
		}
		else if (beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Sammelrechnung)
		{
			try
			{
				// This local shadows the field and refers to the predecessor's document, not this
				// one.
				IBeleg beleg = VorgängerPosition.Beleg;
				int fixeLieferanschriftID2 = beleg.FixeLieferanschriftID;
				if (fixeLieferanschriftID2 != 0)
				{
					Allgemein.Lieferanschrift anschrift = beleg.GetLieferanschriftFromID(fixeLieferanschriftID2);
					if (!Beleg.Lieferanschriften.Contains(anschrift))
					{
						Beleg.Lieferanschriften.Add(anschrift);
					}
					return anschrift;
				}
			}
			catch (Exception ex)
			{
				_ = ex.Message;
			}
		}

		// The order position must load its document-dependent values before its Lieferanschrift
		// can be read.
		var bp = BestellungsPosition;
		bp.BelegAbhängigeWerteLaden(BestellungsPosition.Beleg);
		// On a delivery note the order address is added only while the list is still empty, so the
		// note keeps a single address. Other types add it whenever it is missing.
		if (bp.Lieferanschrift != null && !Beleg!.Lieferanschriften.Contains(bp.Lieferanschrift) && (Beleg.BelegTyp != WindowsControlLibrary.Belege.BelegTyp.Lieferschein || Beleg.Lieferanschriften.Count == 0))
		{
			Beleg.Lieferanschriften.Add(bp.Lieferanschrift);
		}
		return bp.Lieferanschrift;
	}

	/// <summary>
	/// Gives the default due date as the document date plus a number of days. The partner's own
	/// delivery days come first when they are nonzero, for example 14 days after a document dated
	/// the 1st gives the 15th. Otherwise the setup value for sales or purchase documents is used,
	/// and any other document type gets null.
	/// </summary>
	private ZephirDate? LieferfristVoreinstellung()
	{
		if (beleg.Geschäftspartner != null && beleg.Geschäftspartner.LieferfristTage != 0)
		{
			return beleg.BelegDatum.AddDays(beleg.Geschäftspartner.LieferfristTage);
		}
		if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
		{
			return beleg.BelegDatum.AddDays(WawiEinrichtung.Lieferfrist);
		}
		if (BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
		{
			// Purchase documents that create a storage entry use the storage period, and all
			// others use the purchase delivery period.
			return beleg.BelegDatum.AddDays(beleg.EinlagerungErzeugen ? WawiEinrichtung.Einlagerungsfrist : WawiEinrichtung.EKLieferfrist);
		}
		return null;
	}

	/// <summary>
	/// Reads all stored fields of the position from one record. The record must contain every
	/// column named here, including the joined predecessor document ID.
	/// </summary>
	public virtual void Load(IDataRecordEx RD)
	{
		id = RD.GetInt32("EinkaufArtikelPositionenID");
		vorgängerPositionID = DB_Connection.DBToInt(RD["VorgaengerPositionID"]);
		bestellungsPositionID = DB_Connection.DBToInt(RD["BestellungArtikelPositionenID"]);
		belegID = RD.GetInt32("belegID");
		bestellungID = RD.GetInt32("BestellungID");
		vorgängerBelegID = RD.GetNullsafeInt("VgBelegID");
		belegPosition = RD.GetInt32("BelegPosition");
		posMengeImHB = RD.GetDecimal("fpPosMengeImHB");
		abgerufeneMenge = RD.GetDecimal("fpAbgerufeneMenge");
		abschlagMenge = RD.GetNullsafeDecimal("fpAbschlagMenge");
		retoureMenge = RD.GetDecimal("fpRetoureMenge");
		inRechnung = RD.GetDecimal("fpInRechnung");
		maxMenge = RD.GetDecimal("fpMaxMenge");
		menge = RD.GetDecimal("fpMenge");
		ab2reMenge = RD.GetNullsafeDecimal("fpAb2ReMenge");
		stSchlID = RD.GetInt32("SteuerschluesselID");
		sammelkontoEKID = RD.GetNullsafeInt("SammelkontoEK");
		sammelkontoVKID = RD.GetNullsafeInt("SammelkontoVK");
		kostenkontoID = DB_Connection.DBToInt(RD["KostenkontoID"]);
		lieferantenrabatt = RD.GetDecimal("fpEKRabatt");
		vkpreis = RD.GetDecimal("fpVKPreis");
		ekp = RD.GetDecimal("fpEKP");
		rabatt = RD.GetDecimal("fpRabatt");
		rohertrag = RD.GetDecimal("fpRohertrag");
		einzelpreis = RD.GetDecimal("fpEinzelpreis");
		gesamtpreis = RD.GetDecimal("fpGesamtpreis");
		vertreterID1 = RD.GetNullsafeInt("vertreterID1");
		vertreterID2 = RD.GetNullsafeInt("vertreterID2");
		prozentFürVertreter2 = RD.GetInt32("prozentfuervertreter2");
		lagerbebucht = RD.GetBoolean("bLagerbebucht");
		ArtikelDruckAnsicht = (WindowsControlLibrary.Belege.ArtikelDruckAnsicht)RD.GetInt32("xArtikelDruckAnsicht");
		BelegPositionsNummer = RD.GetString("aBelegPositionsNummer");
		kurzText = RD.GetString("aKurzText");
		langText = RD.GetString("aLangText");
		flnotiz = RD.GetString("aFlNotiz");
		artikelbezeichnungSprachvariante = RD.GetString("aArtikelbezeichnungSprache");
		artikelbezeichnung2Sprachvariante = RD.GetString("aArtikelbezeichnung2Sprache");
		ausgangslager = LagerManager.GetLagerPlatzEx(RD.GetNullsafeInt("AusgangslagerplatzID"));
		zielLager = LagerManager.GetLagerPlatzEx(RD.GetNullsafeInt("LagerPlatzID"));
		// Stored follow-up quantities are clamped to the range 0 to menge, so a row that was
		// over-booked, for example a called-off quantity of 7 on a quantity of 5, loads as 5.
		abgerufeneMenge = FMath.Clamp(abgerufeneMenge, decimal.Zero, menge);
		abschlagMenge = FMath.Clamp(abschlagMenge, decimal.Zero, menge);
		retoureMenge = FMath.Clamp(retoureMenge, decimal.Zero, menge);
		inRechnung = FMath.Clamp(inRechnung, decimal.Zero, menge);
		istRetourePos = RD.GetNullsafeBoolean("bRetourePos");
		// A stored weight unit of 0 falls back to unit code 19.
		gewicht = WertEinheit.GetWertEinheit(RD.GetDecimal("fpEinzelGewicht"), (RD.GetInt32("fpEinzelGewichtWE") != 0) ? RD.GetInt32("fpEinzelGewichtWE") : 19);
		fällig1 = RD.GetZephirDate("dateFaellig1");
		fällig2 = RD.GetZephirDate("dateFaellig2");
		verknuepfteFolgeArtikelPositionID = RD.GetNullsafeInt("VerknuepfteEinkaufArtikelPositionID");
	}

	/// <summary>
	/// Books this position's quantity onto its predecessor (Positiv true) or takes it back off
	/// (false). It returns early for a zero quantity or a proforma invoice. It can throw
	/// ApplicationException when the target quantity would be exceeded, and only then are no
	/// quantities moved.
	/// </summary>
	private void Mengenüberführung(bool Positiv, bool UpdateVGPosInRechnung)
	{
		if (menge == decimal.Zero || BelegTypen.IsProformarechnung(beleg.BelegTyp))
		{
			return;
		}
		WindowsControlLibrary.Belege.PositionsTyp positionsTyp = PositionsTyp;
		bool istBeschaffung = positionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Beschaffungsauftrag || positionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Fertigungsliste;
		IArtikelPosition vorgängerPosition = VorgängerPosition;
		// Partial invoices move their own menge and all other documents move maxMenge. For
		// example, maxMenge 5 with Positiv false gives -5.
		decimal mengenDelta = (Positiv ? decimal.One : decimal.MinusOne) * (BelegBase.IsAbschlagsrechnung(beleg) ? menge : maxMenge);
		WindowsControlLibrary.Belege.BelegTyp belegTyp = beleg.BelegTyp;
		WindowsControlLibrary.Belege.BelegTyp vgBelegTyp = vorgängerPosition.Beleg.BelegTyp;
		bool istRetoure = BelegTypen.IsRetourebelegEK(belegTyp) || BelegTypen.IsRetourebelegVK(belegTyp);
		bool rechnungAktualisieren = false;
		bool istEinzelbeleg = false;
		BelegkettenPos? belegkettenPos = null;
		BelegBase? belegBase;
		// The invoice chain is tracked for invoices and credit notes, but not for partial invoices
		// unless they follow a delivery note.
		if (!BelegBase.IsAbschlagsrechnung(beleg) || VorgängerPosition?.Beleg?.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein)
		{
			if (belegTyp == WindowsControlLibrary.Belege.BelegTyp.Rechnung || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Sammelrechnung || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Anzahlungsrechnung || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Anzahlungsrechnung_Inland || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Sammelrechnung_Inland)
			{
				rechnungAktualisieren = true;
			}
			else if (belegTyp == WindowsControlLibrary.Belege.BelegTyp.Gutschrift || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Einzelgutschrift)
			{
				rechnungAktualisieren = true;
				// Credit notes pass false as the last GetPosList argument, while invoices pass
				// true.
				istEinzelbeleg = true;
			}
			if (rechnungAktualisieren)
			{
				belegBase = beleg as BelegBase;
				if (belegBase != null)
				{
					belegkettenPos = new BelegkettenPos(dbConn, belegBase);
					belegkettenPos.GetPosList(BestellungsPosition.Beleg.ID, bestellungsPositionID, vorgängerPositionID, !istEinzelbeleg);
				}
				// Procurement and production-list positions on invoices get their printing
				// suppressed.
				if (PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Beschaffungsauftrag || PositionsTyp == WindowsControlLibrary.Belege.PositionsTyp.Fertigungsliste)
				{
					ArtikelDruckAnsicht = WindowsControlLibrary.Belege.ArtikelDruckAnsicht.DruckUnterdrücken;
				}
			}
		}
		if (BelegTypen.IsRechnungsbeleg(belegTyp) || BelegTypen.IsStornobeleg(belegTyp))
		{
			// Schlussrechnung chains after an Abrechnung are exempt, because they book to
			// Ab2ReMenge instead of InRechnung.
			if (!LS2ABR2SRE && !ABR2SRE)
			{
				BasisArtikelPosition bestellungsPosition;
				// Only additions are checked. Removing quantity can never exceed the limit.
				if (!istBeschaffung && Positiv && !IgnoreTransferMenge && MengeZugroß(vorgängerPosition!.InRechnung + mengenDelta, vorgängerPosition.Menge))
				{
					throw new ApplicationException(MengeZuGroß);
				}
				// When the predecessor is itself a follow-up position, the order position at the
				// start of the chain is checked as well.
				if (vorgängerPosition is FolgeArtikelPosition && !IgnoreTransferMenge && Positiv && !istBeschaffung)
				{
					bestellungsPosition = BestellungsPosition;
					if (MengeZugroß(bestellungsPosition.InRechnung + mengenDelta, bestellungsPosition.Menge))
					{
						throw new ApplicationException(MengeZuGroß);
					}
				}
			}
		}
		// Called-off quantity is checked only for ordinary forward transfers. Returns,
		// procurement, goods issue without invoice, quotations, partial invoices and
		// Schlussrechnung chains skip this check.
		if (Positiv && !istBeschaffung && !istRetoure && !IgnoreTransferMenge && belegTyp != WindowsControlLibrary.Belege.BelegTyp.Warenausgang_ohne_RE && belegTyp != WindowsControlLibrary.Belege.BelegTyp.Angebot && !BelegBase.IsAbschlagsrechnung(beleg) && !LS2ABR2SRE && !ABR2SRE && MengeZugroß(vorgängerPosition!.AbgerufeneMenge + mengenDelta, vorgängerPosition.Menge))
		{
			throw new ApplicationException(MengeZuGroß);
		}
		// The number of passes over the predecessor is 1 or 2. With two passes, the return
		// quantity and the forward-booking quantity of the predecessor are both changed by
		// mengenDelta.
		int durchläufe = 1;
		QuickSaveEnumPos quickSaveEnumPos;
		if (belegTyp == WindowsControlLibrary.Belege.BelegTyp.Wareneingang || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Versandlieferschein || vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Bestellung || vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Wareneingang || vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Streckenlieferschein || vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Kundenauftrag || vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Versandlieferschein || (belegTyp == WindowsControlLibrary.Belege.BelegTyp.Einzelrechnung && vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein))
		{
			durchläufe++;
		}
		else if (BelegTypen.IstRückgabeauftrag(belegTyp) && vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Warenausgang_ohne_RE || BelegTypen.IstRücknahmeauftrag(belegTyp) && vgBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein)
		{
			// A return order walks up the predecessor chain, at most 30 steps, looking for a
			// delivery note or goods issue. It gets a second pass if one is found, or if the chain
			// ends at a return order.
			IArtikelPosition artikelPosition = vorgängerPosition;
			IArtikelPosition artikelPosition2 = artikelPosition.VorgängerPosition;
			for (int j = 0; j < 30; j++)
			{
				if (artikelPosition2 == null)
				{
					if (BelegTypen.IstRetoureauftrag(artikelPosition.Beleg.BelegTyp))
					{
						durchläufe++;
					}
					break;
				}
				if (artikelPosition2.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein || artikelPosition2.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Warenausgang_ohne_RE)
				{
					durchläufe++;
					break;
				}
				artikelPosition = artikelPosition2;
				artikelPosition2 = artikelPosition2.VorgängerPosition;
			}
		}
		List<QuickSaveEnumPos> list = new List<QuickSaveEnumPos>();
		do
		{
			// The cap keeps the value at 2 even if it had been raised more than once.
			if (durchläufe > 2)
			{
				durchläufe = 2;
			}
			// Non-returns with two passes book the return quantity first (pass 2) and then the
			// forward quantity (pass 1). Returns book the forward quantity on pass 2 and the
			// return quantity on their last pass. For example, a goods receipt after an order
			// raises both RetoureMenge and AbgerufeneMenge of the order line by the delta.
			if ((istRetoure && durchläufe == 1) || (!istRetoure && durchläufe == 2))
			{
				if (BelegBase.IsAbschlagsrechnung(beleg))
				{
					quickSaveEnumPos = QuickSaveEnumPos.dummy;
				}
				else
				{
					quickSaveEnumPos = QuickSaveEnumPos.fpRetoureMenge;
					vorgängerPosition!.RetoureMenge = FMath.Clamp(vorgängerPosition.RetoureMenge + mengenDelta, decimal.Zero, vorgängerPosition.Menge);
				}
			}
			else if (BelegBase.IsAbschlagsrechnung(beleg))
			{
				quickSaveEnumPos = QuickSaveEnumPos.fpAbschlagsMenge;
				vorgängerPosition!.AbschlagsMenge = FMath.Clamp(vorgängerPosition.AbschlagsMenge + mengenDelta, decimal.Zero, vorgängerPosition.Menge);
			}
			else if (LS2ABR2SRE || ABR2SRE)
			{
				quickSaveEnumPos = QuickSaveEnumPos.fpAb2ReMenge;
				(vorgängerPosition as FolgeArtikelPosition).Ab2ReMenge = FMath.Clamp((vorgängerPosition as FolgeArtikelPosition).Ab2ReMenge + mengenDelta, decimal.Zero, vorgängerPosition.Menge);
				// This branch turns off the later invoice-chain update, so Schlussrechnung chains
				// change only Ab2ReMenge.
				rechnungAktualisieren = false;
			}
			else
			{
				quickSaveEnumPos = QuickSaveEnumPos.fpAbgerufeneMenge;
				vorgängerPosition.AbgerufeneMenge = FMath.Clamp(vorgängerPosition.AbgerufeneMenge + mengenDelta, decimal.Zero, vorgängerPosition.Menge);
			}
			// A selector with the numeric value 0 is neither queued for saving nor passed to
			// component rows.
			if (quickSaveEnumPos != 0)
			{
				list.Add(quickSaveEnumPos);
				if (vorgängerPosition.Stückliste != null)
				{
					// When the predecessor has a bill of materials, its component rows (position
					// type 60 under this order position) receive the same value the predecessor
					// now holds.
					using (DataReaderEx dataReaderEx = dbConn.getResultReaderEx("SELECT BestellungArtikelPositionenID FROM bestellungartikelpositionen" + $" WHERE VorgaengerArtikelPositionenID={vorgängerPositionID}" + $" AND FolgeVerarbeitungsParentID={bestellungsPositionID}" + 
						$" AND ePositionsTyp={60}"))
					{
						// Components are addressed by consecutive position numbers after the
						// parent's: the first row read gets parent position + 1, the next + 2, and
						// so on. This assumes they follow the parent without gaps.
						int positionsOffset = 1;
						while (dataReaderEx.Read())
						{
							Parameter? parameter = null;
							switch (quickSaveEnumPos)
							{
							case QuickSaveEnumPos.fpAbgerufeneMenge:
								parameter = new Parameter("fpAbgerufeneMenge", vorgängerPosition.AbgerufeneMenge);
								break;
							case QuickSaveEnumPos.fpAbschlagsMenge:
								parameter = new Parameter("fpAbschlagMenge", DbTools.NullSafeDecimal(vorgängerPosition.AbschlagsMenge));
								break;
							case QuickSaveEnumPos.fpInRechnung:
								parameter = new Parameter("fpInRechnung", vorgängerPosition.InRechnung);
								break;
							case QuickSaveEnumPos.fpRetoureMenge:
								parameter = new Parameter("fpRetoureMenge", vorgängerPosition.RetoureMenge);
								break;
							}
							if (dbConn.UpdateValues("bestellungartikelpositionen", $"BestellungID={vorgängerPosition.BelegID}" + $" AND FolgeVerarbeitungsParentID={bestellungsPositionID}" + 
								$" AND BelegPosition={vorgängerPosition.BestellungsPosition.BelegPosition + positionsOffset}", parameter) > 0)
							{
								vorgängerPosition.Beleg.SetModifiedExt();
							}
							positionsOffset++;
						}
					}
				}
			}
			durchläufe--;
		}
		while (durchläufe > 0);
		if (list.Count > 0)
		{
			// All changed predecessor fields are saved in one call, under this document's row-lock
			// token.
			vorgängerPosition.QuickSave(list.ToArray(), beleg.RowLockerToken);
		}
		if (istRetoure)
		{
			if (belegTyp == WindowsControlLibrary.Belege.BelegTyp.Gutschrift || belegTyp == WindowsControlLibrary.Belege.BelegTyp.Einzelgutschrift)
			{
				// A credit note on a return also moves its own return and called-off quantities,
				// each clamped to 0 to menge.
				retoureMenge = FMath.Clamp(retoureMenge + mengenDelta, decimal.Zero, menge);
				abgerufeneMenge = FMath.Clamp(AbgerufeneMenge + mengenDelta, decimal.Zero, menge);
			}
		}
		if (rechnungAktualisieren && belegkettenPos != null)
		{
			// The invoiced quantity is updated along the whole document chain, then mirrored on
			// this position's own in-memory fields.
			belegkettenPos.Update_InRechnung(mengenDelta);
			inRechnung = FMath.Clamp(InRechnung + mengenDelta, decimal.Zero, menge);
			abgerufeneMenge = FMath.Clamp(AbgerufeneMenge + mengenDelta, decimal.Zero, menge);
			if (BelegBase.IsAbschlagsrechnung(beleg))
			{
				abschlagMenge = FMath.Clamp(abschlagMenge + mengenDelta, decimal.Zero, menge);
			}
		}
		else if (BelegBase.IsAbschlagsrechnung(beleg))
		{
			abschlagMenge = FMath.Clamp(abschlagMenge + mengenDelta, decimal.Zero, menge);
		}
	}

	/// <summary>
	/// Checks a quantity against its limit in the limit's direction. For a positive limit 5, a
	/// total of 6 is too large. For a negative limit -4 on a return, a total of -5 is too large. A
	/// limit of 0 counts as positive.
	/// </summary>
	private bool MengeZugroß(decimal Abgerufen, decimal Menge)
	{
		if (Menge >= decimal.Zero)
		{
			return Abgerufen > Menge;
		}
		return Abgerufen < Menge;
	}

	/// <summary>
	/// Each of these chain flags dereferences VorgängerPosition, so they need a predecessor to
	/// exist.
	/// </summary>
	public virtual bool ABR2ABR => Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung && VorgängerPosition!.Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung;

	public virtual bool ABR2SRE => Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Schlussrechnung && VorgängerPosition!.Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung;

	public virtual bool AU2ABR => Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung && VorgängerPosition!.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Kundenauftrag;

	public virtual bool LS2ABR => Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung && VorgängerPosition!.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein;

	public virtual bool LS2ABR_(IArtikelPosition pos) => pos.Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Abrechnung && pos.VorgängerPosition!.Beleg.BelegTyp == WindowsControlLibrary.Belege.BelegTyp.Lieferschein;

	/// <summary>
	/// True for a Schlussrechnung whose predecessor is an Abrechnung that itself follows a delivery
	/// note.
	/// </summary>
	public virtual bool LS2ABR2SRE => Beleg.TypSchlüssel == WindowsControlLibrary.Belege.TypSchlüssel.Schlussrechnung && LS2ABR_(VorgängerPosition);

	/// <summary>
	/// Gives the quantity still open in the chain. For an Abrechnung after a delivery note it is
	/// InRechnung minus ab2reMenge, for example 10 - 4 = 6. For a Schlussrechnung after an
	/// Abrechnung it is menge minus InRechnung. Otherwise it is 0.
	/// </summary>
	public virtual decimal LS2ABR2SRE_Rest => (LS2ABR ? (InRechnung - ab2reMenge) : (ABR2SRE ? (menge - InRechnung) : decimal.Zero));

	/// <summary>
	/// Import helper that handles each non-null argument on its own and writes it at once. The
	/// quantities are added to the current values and clamped to 0 to menge: called-off 3, argument
	/// 4 and menge 5 give 5.
	/// </summary>
	public virtual void Only4Import_SetData(bool? Lagerbebucht, decimal? AbgerufeneMenge, decimal? InRechnung, decimal? Routoure, decimal? Auxilary)
	{
		if (Lagerbebucht.HasValue)
		{
			lagerbebucht = Lagerbebucht.Value;
			if (dbConn.UpdateValues("einkaufartikelpositionen", "EinkaufArtikelPositionenID=" + ID, new Parameter("bLagerBebucht", lagerbebucht)) > 0)
			{
				beleg.SetModifiedExt();
			}
		}
		if (AbgerufeneMenge.HasValue)
		{
			decimal neueMenge = AbgerufeneMenge.Value + abgerufeneMenge;
			abgerufeneMenge = FMath.Clamp(neueMenge, decimal.Zero, menge);
			if (dbConn.UpdateValues("einkaufartikelpositionen", "EinkaufArtikelPositionenID=" + ID, new Parameter("fpAbgerufeneMenge", abgerufeneMenge)) > 0)
			{
				beleg.SetModifiedExt();
			}
		}
		if (Routoure.HasValue)
		{
			decimal neueRetoureMenge = Routoure.Value + retoureMenge;
			retoureMenge = FMath.Clamp(neueRetoureMenge, decimal.Zero, menge);
			if (dbConn.UpdateValues("einkaufartikelpositionen", $"EinkaufArtikelPositionenID={ID}", new Parameter("fpRetoureMenge", retoureMenge)) > 0)
			{
				beleg.SetModifiedExt();
			}
		}
	}

	/// <summary>
	/// Sets the storage-booked flag, but writes it only for a position that already has a database
	/// ID. Otherwise the change stays in memory.
	/// </summary>
	public virtual void Only4Import_SetLagerBebucht(bool Lagerbebucht)
	{
		lagerbebucht = Lagerbebucht;
		if (id > 0 && user.Datenbankverbindung.UpdateValues("einkaufartikelpositionen", $"EinkaufartikelPositionenID={ID}", new Parameter("bLagerbebucht", lagerbebucht)) > 0)
		{
			beleg.SetModifiedExt();
		}
	}

	public virtual void QuickSave(QuickSaveEnumPos Param, Token Token)
	{
		QuickSave(new QuickSaveEnumPos[1] { Param }, Token);
	}

	/// <summary>
	/// Writes only the selected quantity fields of this position. A new position is fully saved
	/// instead.
	/// </summary>
	public virtual void QuickSave(QuickSaveEnumPos[] Params, Token Token)
	{
		if (isnew)
		{
			Save();
			return;
		}
		bool editmodusGeöffnet = false;
		// The document is put into edit mode just for this call. If that fails, the call throws.
		if (!((ILockableDatensatz)beleg).Editiermodus)
		{
			beleg.QueryEditmode(false, Token);
			if (!((ILockableDatensatz)beleg).Editiermodus)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Beleg kann nicht gespeichert werden, da er sich nicht im Bearbeitungsmodus befindet."));
			}
			editmodusGeöffnet = true;
		}
		// Without the update right for the document area, the call returns without saving and
		// without an error, after leaving any edit mode it opened.
		if (!User.Current.RolePermission(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? "0B" : "11", RoleAccess.Update))
		{
			if (editmodusGeöffnet)
			{
				try
				{
					beleg.LeaveEditmode(false, beleg);
				}
				catch
				{
				}
			}
			return;
		}
		IDbTransaction dbTransaction = null;
		try
		{
			dbTransaction = dbConn.BeginTransaction();
			ParameterArray parameterArray = new ParameterArray();
			foreach (QuickSaveEnumPos quickSaveEnumPos in Params)
			{
				switch (quickSaveEnumPos)
				{
				case QuickSaveEnumPos.fpAbgerufeneMenge:
					parameterArray.Add(new Parameter("fpAbgerufeneMenge", AbgerufeneMenge));
					break;
				case QuickSaveEnumPos.fpAbschlagsMenge:
					parameterArray.Add(new Parameter("fpAbschlagMenge", DbTools.NullSafeDecimal(abschlagMenge)));
					break;
				case QuickSaveEnumPos.fpAb2ReMenge:
					parameterArray.Add(new Parameter("fpAb2ReMenge", DbTools.NullSafeDecimal(ab2reMenge)));
					break;
				case QuickSaveEnumPos.fpInRechnung:
					parameterArray.Add(new Parameter("fpInRechnung", InRechnung));
					break;
				case QuickSaveEnumPos.fpRetoureMenge:
					parameterArray.Add(new Parameter("fpRetoureMenge", retoureMenge));
					break;
				}
			}
			if (parameterArray.Count > 0)
			{
				dbConn.UpdateValues("einkaufartikelpositionen", $"EinkaufArtikelPositionenID={id}", parameterArray.ToArray());
			}
			// The document is marked as modified inside the transaction and reset only after the
			// commit, so a failed commit leaves it modified.
			beleg.SetModified();
			dbTransaction.Commit();
			beleg.ResetModified();
		}
		catch
		{
			// Any failure rolls the transaction back and is rethrown to the caller.
			dbTransaction?.Rollback();
			throw;
		}
		finally
		{
			// Edit mode is left only if this call opened it. Errors on leaving are ignored so they
			// cannot hide the result of the save.
			if (editmodusGeöffnet)
			{
				try
				{
					beleg.LeaveEditmode(false, beleg);
				}
				catch
				{
				}
			}
		}
	}

	public virtual void RefreshLagerplanungen()
	{
		// Storage planning is kept on the order position, so the refresh goes to it.
		BestellungsPosition.RefreshLagerplanungen();
	}

	/// <summary>
	/// Has no body here. Derived classes can override it.
	/// </summary>
	public virtual void Reload()
	{
	}
}
