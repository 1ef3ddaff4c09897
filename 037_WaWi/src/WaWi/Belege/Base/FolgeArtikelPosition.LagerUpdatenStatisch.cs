/*
 * Books the stock movements of one follow-up document position inside a single database
 * transaction and then adjusts the stock planning entries. Each article object of the position is
 * dispatched by document type, predecessor type and quantity sign to an inbound, outbound or
 * relocation call on Lagerverwaltung, all sharing one Bewegungsobjekt. A local flag records
 * whether booking happened; it selects whether planning entries are reversed or created
 * afterwards. For stock receipts, an article's inventory value may also be set once from the
 * position price. The position is then marked as booked, and any exception rolls the transaction
 * back and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.ImportExport.Kardex;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal.Schema;

namespace WaWi.Belege.Base;

public partial class FolgeArtikelPosition : IArtikelPosition, ILagerplanung, IDisposable
{
	private static readonly BestellungartikelpositionenTable hauptBelegTable = new BestellungartikelpositionenTable("bap");

	/// <summary>
	/// The caller supplies the connection, the position, its position type, the document type and
	/// its predecessor type, the movement object and the business partner. BWO is changed here
	/// (ArtPos, Einkauf, Stages), and those changes carry over to later items in the same call.
	/// </summary>
	private static void staticLagerUpdaten(DB_Connection DbConn, FolgeArtikelPosition FoArtPos, PositionsTyp PositionsTyp, BelegTyp Belegtyp, BelegTyp Vorbelegtyp, Bewegungsobjekt BWO, Geschäftspartner.Geschäftspartner GP)
	{
		// Returns before any transaction is opened, so the position is not marked as booked in
		// this case.
		if (FoArtPos.Artikel == null && FoArtPos.Stückliste == null)
		{
			return;
		}
		// Automatic Kardex mode is true only if Kardex is possible, the setup is complete,
		// automatic reconciliation is on, LagerBuchen is off, and the Kardex place is the source
		// place, the target place or the article's default place. In that mode no movements are
		// booked, but the flag stays true, so planning entries are still reversed.
		bool aCPKardexAuto = false;
		if (MsSQLEinrichtung.KardexMöglich)
		{
			MsSQLEinrichtung msSQLEinrichtung = new MsSQLEinrichtung(User.Current);
			aCPKardexAuto = msSQLEinrichtung.Vollständig;
			aCPKardexAuto = aCPKardexAuto && msSQLEinrichtung.AutomatischerAbgleich;
			aCPKardexAuto = aCPKardexAuto && (msSQLEinrichtung.Lagerplatz == FoArtPos.Ausgangslager || msSQLEinrichtung.Lagerplatz == FoArtPos.ZielLager || ((FoArtPos.Artikel != null) ? (FoArtPos.Artikel.DefaultLager == msSQLEinrichtung.Lagerplatz) : false));
			aCPKardexAuto = aCPKardexAuto && !MsSQLEinrichtung.LagerBuchen;
		}
		IDbTransaction dbTransaction = null;
		BasisArtikelPosition bestellungsPosition = FoArtPos.BestellungsPosition;
		try
		{
			dbTransaction = DbConn.BeginTransaction();
			// A position that is already booked gets its booked state set again and is committed
			// without any movement or planning change.
			if (FoArtPos.lagerbebucht)
			{
				FoArtPos.SetLagerBebucht_(true);
				dbTransaction.Commit();
				return;
			}
			bool flag = false;
			// With an empty list the whole booking part is skipped and the position is only marked
			// as booked.
			List<ArtikelObjekt> list = Belege.PositionsArtikelIDListe(FoArtPos);
			if (list.Count > 0)
			{
				BWO.ArtPos = FoArtPos;
				flag = true;
				// Reserviert when the order position reserves, otherwise Verfügt; used below as
				// the planning type for non-negative quantities of Wareneingang, Rücklieferung,
				// Auftrag and DirektFaktura.
				LagerplanungsTyp type = (bestellungsPosition.PositionReservieren ? LagerplanungsTyp.Reserviert : LagerplanungsTyp.Verfügt);
				if (!aCPKardexAuto)
				{
					foreach (ArtikelObjekt item in list)
					{
						// Items without stock keeping, or with neither a target nor a source
						// place, are skipped and do not change the flag.
						if (!item.BasisArtikel.Bestandführung || (item.LagerPlatz == null && item.UrsprungsLagerPlatz == null))
						{
							continue;
						}
						// A negative quantity is negated so that the movement calls receive a
						// positive amount, and the finally block restores the sign even when an
						// exception is thrown. For example, -3 is booked as 3 and is -3 again for
						// the planning step below.
						if (item.Menge < 0m)
						{
							try
							{
								item.Menge = decimal.Negate(item.Menge);
								// These document types reject negative quantities; the exception
								// reaches the outer catch and rolls back the whole transaction,
								// including items already booked.
								if ((Belegtyp == BelegTyp.FreieLieferung && Vorbelegtyp == BelegTyp.Verkaufskommissionierung)
									|| Belegtyp == BelegTyp.Warenrücknahme || Belegtyp == BelegTyp.Gutschrift || Belegtyp == BelegTyp.ZugangEinlagerung
									|| Belegtyp == BelegTyp.Verkaufskommissionierung || Belegtyp == BelegTyp.ZugangAuslagerung || Belegtyp == BelegTyp.Kassenbeleg
									|| ((Belegtyp == BelegTyp.Wareneingang || Belegtyp == BelegTyp.Rücklieferung) && (Vorbelegtyp == BelegTyp.Kassenbeleg || Vorbelegtyp == BelegTyp.Rechnung))
									|| Belegtyp == BelegTyp.Lieferschein)
								{
									throw new ApplicationException(Sprachtools.Translate("Negative Positionsmengen sind für diesen Belegtyp nicht zulässig."));
								}
								switch (Belegtyp)
								{
								// When the predecessor is Lagereingang, nothing is booked, but the
								// flag stays true.
								case BelegTyp.FreieLieferung:
									if (Vorbelegtyp != BelegTyp.Lagereingang)
									{
										if (item.LagerObjekt != null)
										{
											// Without a stock object, the current database date
											// goes into the order position's FälligkeitsDatum2,
											// which is saved at once.
											item.LagerObjekt.EinkaufsDatum = (ZephirDate)DbConn.GetDate();
										}
										else
										{
											bestellungsPosition.FälligkeitsDatum2 = (ZephirDate)DbConn.GetDate();
											bestellungsPosition.Save();
										}
										if (bestellungsPosition.EinlagerungErzeugen)
										{
											if (PositionsTyp == PositionsTyp.FreierArtikel)
											{
												// A free article has no place of its own, so the
												// default goods-out place is used as the target.
												item.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
											}
											Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
										}
										else
										{
											Lagerverwaltung.Aus_lagern_AO(item, null, BWO, GP);
										}
									}
									break;
								case BelegTyp.Stückliste:
								{
									if (item.LagerObjekt != null)
									{
										item.LagerObjekt.EinkaufsDatum = (ZephirDate)DbConn.GetDate();
									}
									if (bestellungsPosition.EinlagerungErzeugen)
									{
										if (PositionsTyp == PositionsTyp.FreierArtikel)
										{
											item.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
										}
										Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
									}
									else
									{
										Lagerverwaltung.Aus_lagern_AO(item, null, BWO, GP);
									}
									break;
								}
								case BelegTyp.Lieferung:
								case BelegTyp.Lagerausgang:
									if (PositionsTyp == PositionsTyp.FreierArtikel)
									{
										// A negative delivery or stock issue takes its source from
										// the default goods-out place for free articles.
										item.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
									}
									Lagerverwaltung.Aus_lagern_AO(item, null, BWO, GP);
									break;
								case BelegTyp.Wareneingang:
									if (PositionsTyp == PositionsTyp.FreierArtikel)
									{
										item.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
									}
									// Inbound booking uses the item's own purchase price and
									// factor.
									Lagerverwaltung.Ein_lagern_AO(item, new EinkaufDaten(item.EKP, item.EKFaktorID), BWO, GP);
									break;
								case BelegTyp.Warenausgang:
								case BelegTyp.Lagereingang:
									if (PositionsTyp == PositionsTyp.FreierArtikel)
									{
										item.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
									}
									Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
									break;
								case BelegTyp.Rücklieferung:
									// If the predecessor is Wareneingang, the goods are moved from
									// the default goods-in place; otherwise they are booked
									// inbound.
									if (Vorbelegtyp != BelegTyp.Wareneingang)
									{
										Lagerverwaltung.Ein_lagern_AO(item, new EinkaufDaten(item.EKP, item.EKFaktorID), BWO, GP);
										break;
									}
									if (PositionsTyp == PositionsTyp.FreierArtikel)
									{
										item.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
									}
									Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
									break;
								default:
									// Clearing the flag makes the planning step create entries
									// instead of reversing them; one item reaching a default
									// branch clears it for the whole list.
									flag = false;
									break;
								}
							}
							finally
							{
								item.Menge = decimal.Negate(item.Menge);
							}
							continue;
						}
						// Dispatch for non-negative quantities.
						switch (Belegtyp)
						{
						case BelegTyp.FreieLieferung:
							// When the predecessor is Lagereingang, only a relocation is booked,
							// with no purchase date or price.
							if (Vorbelegtyp == BelegTyp.Lagereingang)
							{
								Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
								break;
							}
							if (item.LagerObjekt != null)
							{
								item.LagerObjekt.EinkaufsDatum = (ZephirDate)DbConn.GetDate();
							}
							if (PositionsTyp == PositionsTyp.FreierArtikel && FoArtPos.einlagerung_Erzeugen)
							{
								item.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
							}
							// Einkauf is set before the inbound call, and the purchase data come
							// from the order position's net unit price and factor, not from the
							// item.
							BWO.Einkauf = true;
							Lagerverwaltung.Ein_lagern_AO(item, new EinkaufDaten(bestellungsPosition.EinzelNettoEKP, bestellungsPosition.EKFaktorID), BWO, GP);
							break;
						case BelegTyp.Kassenbeleg:
							if (PositionsTyp == PositionsTyp.FreierArtikel && FoArtPos.einlagerung_Erzeugen)
							{
								item.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
							}
							BWO.Einkauf = true;
							Lagerverwaltung.Ein_lagern_AO(item, null, BWO, GP);
							break;
						case BelegTyp.Stückliste:
						{
							if (item.LagerObjekt != null)
							{
								item.LagerObjekt.EinkaufsDatum = (ZephirDate)DbConn.GetDate();
							}
							// Bill-of-materials receipts are booked with zero purchase data, using
							// the extra Option.Normal and false arguments.
							EinkaufDaten ekd = new EinkaufDaten(0m, 0);
							Lagerverwaltung.Ein_lagern_AO(item, ekd, BWO, GP, Option.Normal, false);
							break;
						}
						case BelegTyp.Rücklieferung:
						case BelegTyp.Verkaufskommissionierung:
						case BelegTyp.Retoure:
						{
							if (PositionsTyp == PositionsTyp.FreierArtikel)
							{
								// Free articles picked with a picking slip go to the default
								// goods-in place; after a receipt predecessor, the source is the
								// default goods-out place.
								if (Belegtyp == BelegTyp.Verkaufskommissionierung && FoArtPos.rüstschein_Erzeugen)
								{
									item.LagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
								}
								else if (Vorbelegtyp == BelegTyp.Wareneingang || Vorbelegtyp == BelegTyp.ZugangEinlagerung)
								{
									item.UrsprungsLagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
								}
							}
							if (Vorbelegtyp == BelegTyp.Auftrag || Vorbelegtyp == BelegTyp.Kassenbeleg || Vorbelegtyp == BelegTyp.Rechnung)
							{
								// Stages is set to 2 for sales predecessors; since BWO is shared,
								// the value stays for the following items.
								BWO.Stages = 2;
							}
							Lagerverwaltung.Aus_lagern_AO(item, null, BWO, GP);
							break;
						}
						case BelegTyp.Wareneingang:
							if (PositionsTyp == PositionsTyp.FreierArtikel)
							{
								item.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
							}
							// Stages is set to 2 only when the predecessor is Auftrag.
							if (Vorbelegtyp == BelegTyp.Auftrag)
							{
								BWO.Stages = 2;
							}
							Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
							break;
						case BelegTyp.Lieferung:
						case BelegTyp.Rechnung:
						case BelegTyp.Lagerausgang:
						case BelegTyp.Lagereingang:
						case BelegTyp.Warenausgang:
						case BelegTyp.ZugangEinlagerung:
							if (PositionsTyp == PositionsTyp.FreierArtikel)
							{
								// For free articles, Lieferung and Rechnung take the default
								// goods-in place as source, ZugangEinlagerung takes the default
								// goods-out place as target, and the other types in this group
								// keep their places.
								if (Belegtyp == BelegTyp.Lieferung || Belegtyp == BelegTyp.Rechnung)
								{
									item.UrsprungsLagerPlatz = LagerManager.GetWareneingangsLagerDefaultPlatz();
								}
								else if (Belegtyp == BelegTyp.ZugangEinlagerung)
								{
									item.LagerPlatz = LagerManager.GetWarenausgangsLagerDefaultPlatz();
								}
							}
							Lagerverwaltung.Um_lagern_AO(item, null, BWO, GP);
							break;
						default:
							flag = false;
							break;
						}
					}
				}
				// After booking, the planning entries that the earlier document created are
				// reversed with the type matching that document.
				if (flag)
				{
					if (Belegtyp == BelegTyp.FreieLieferung)
					{
						// Reversal happens only when the predecessor is a main document;
						// non-negative quantities reverse Bestellt, negative ones reverse Verfügt.
						if (BelegTypen.IsHauptbeleg(Vorbelegtyp))
						{
							foreach (ArtikelObjekt item2 in list)
							{
								FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item2, item2.Menge >= 0m ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
							}
						}
					}
					else if (Belegtyp == BelegTyp.Stückliste)
					{
						foreach (ArtikelObjekt item3 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item3, LagerplanungsTyp.Bestellt);
						}
					}
					else if (Belegtyp == BelegTyp.Warenausgang || Belegtyp == BelegTyp.Lagereingang)
					{
						foreach (ArtikelObjekt item4 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item4, LagerplanungsTyp.Verfügt);
						}
					}
					else if (Belegtyp == BelegTyp.Wareneingang || (!BelegTypen.IstRüstbeleg(Vorbelegtyp) && Belegtyp == BelegTyp.Rücklieferung))
					{
						foreach (ArtikelObjekt item5 in list)
						{
							// For example, with PositionReservieren set and quantity 5, a
							// Reserviert entry is reversed; with quantity -5, a Bestellt entry is
							// reversed.
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item5, (item5.Menge >= 0m) ? type : LagerplanungsTyp.Bestellt);
						}
					}
					else if (Belegtyp == BelegTyp.ZugangEinlagerung || (!BelegTypen.IstRüstbeleg(Vorbelegtyp) && Belegtyp == BelegTyp.Verkaufskommissionierung))
					{
						foreach (ArtikelObjekt item6 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item6, LagerplanungsTyp.Rückgabe);
						}
					}
					else if (Belegtyp == BelegTyp.Kassenbeleg)
					{
						foreach (ArtikelObjekt item7 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item7, LagerplanungsTyp.Rücknahme);
						}
					}
				}
				else
				{
					// Without booking, order-like documents create planning entries.
					if (Belegtyp == BelegTyp.Angebot)
					{
						foreach (ArtikelObjekt item8 in list)
						{
							FoArtPos.Lagerplanung_Erstellen_2T_rdy(item8, item8.Menge >= 0m ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
						}
					}
					else if (Belegtyp == BelegTyp.Auftrag)
					{
						foreach (ArtikelObjekt item9 in list)
						{
							FoArtPos.Lagerplanung_Erstellen_2T_rdy(item9, (item9.Menge >= 0m) ? type : LagerplanungsTyp.Bestellt);
						}
					}
					else if (Belegtyp == BelegTyp.Mahnung || Belegtyp == BelegTyp.Angebotsaufforderung)
					{
						foreach (ArtikelObjekt item10 in list)
						{
							FoArtPos.Lagerplanung_Erstellen_2T_rdy(item10, LagerplanungsTyp.Rücknahme);
						}
					}
					else if (Belegtyp == BelegTyp.Warenrücknahme || Belegtyp == BelegTyp.Gutschrift)
					{
						foreach (ArtikelObjekt item11 in list)
						{
							FoArtPos.Lagerplanung_Erstellen_2T_rdy(item11, LagerplanungsTyp.Rückgabe);
						}
					}
					else if (Belegtyp == BelegTyp.DirektFaktura)
					{
						// DirektFaktura and Anfrage reverse entries even in this branch.
						foreach (ArtikelObjekt item12 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item12, (item12.Menge >= 0m) ? type : LagerplanungsTyp.Bestellt);
						}
					}
					else if (Belegtyp == BelegTyp.Anfrage)
					{
						foreach (ArtikelObjekt item13 in list)
						{
							FoArtPos.Lagerplanung_Rückgängig_2T_rdy(item13, (item13.Menge >= 0m) ? LagerplanungsTyp.Bestellt : LagerplanungsTyp.Verfügt);
						}
					}
				}
				// The inventory value is set only for stock receipts with a positive unit price,
				// an ArtikelID above 1, a current value of zero and no row in inventurvariante for
				// the article.
				if (Belegtyp == BelegTyp.Warenzugang && FoArtPos.einzelpreis > 0m && FoArtPos.ArtikelID > 1 && FoArtPos.Artikel.Inventurwert == 0m && DbConn.getScalar($"SELECT InventurVarianteID FROM inventurvariante WHERE VariantenID={FoArtPos.ArtikelID} LIMIT 1") == null)
				{
					// The article is loaded without the cache so that the value is written to a
					// fresh instance.
					WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.LoadNoCache(FoArtPos.ArtikelID);
					BasisArtikel basisArtikel = null;
					try
					{
						basisArtikel = artikel.BasisArtikel;
						basisArtikel.QueryEditmode();
						Lieferantenkatalog lieferantenartikel = FoArtPos.Lieferantenartikel;
						if (lieferantenartikel != null)
						{
							// Without a selected sales unit, the price is converted to a per-stock
							// unit price and scaled to the sales quantity. For example, price 12,
							// MengeProPreis 1, factor 6 and VKMenge 1 give 2. With a selected
							// sales unit, the price is multiplied by VKMenge.
							artikel.Inventurwert = ((!FoArtPos.bVerkaufseinheitAusgewählt) ? (FoArtPos.einzelpreis / lieferantenartikel.MengeProPreis / lieferantenartikel.FaktorEkZuLagerZurBerechnung * (decimal)basisArtikel.VKMenge) : (FoArtPos.einzelpreis * (decimal)basisArtikel.VKMenge));
						}
						else
						{
							// The same conversion without a supplier catalog entry, using the base
							// article's EKMenge and factor.
							artikel.Inventurwert = ((!FoArtPos.bVerkaufseinheitAusgewählt) ? (FoArtPos.einzelpreis / (decimal)basisArtikel.EKMenge / basisArtikel.FaktorEkZuLagerZurBerechnung * (decimal)basisArtikel.VKMenge) : (FoArtPos.einzelpreis * (decimal)basisArtikel.VKMenge));
						}
						artikel.Save();
					}
					catch
					{
					}
					finally
					{
						// Edit mode is left only if it was entered, so a failure before
						// QueryEditmode does not call LeaveEditmode. An exception in this block is
						// caught and does not reach the outer rollback.
						if (basisArtikel != null && basisArtikel.Editiermodus)
						{
							basisArtikel.LeaveEditmode();
						}
					}
				}
			}
			// The booked state is set inside the same transaction, so a rollback undoes it
			// together with the movements.
			FoArtPos.SetLagerBebucht_(true);
			dbTransaction.Commit();
		}
		catch (Exception ex)
		{
			// The transaction is null only if BeginTransaction itself failed.
			if (dbTransaction != null)
			{
				dbTransaction.Rollback();
			}
			throw ex;
		}
	}
}
