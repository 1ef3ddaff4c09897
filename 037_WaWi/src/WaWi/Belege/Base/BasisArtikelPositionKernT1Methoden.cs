/*
 * Reads and changes the database rows behind one article position of a document (beleg) through
 * the shared dbConn. BerechneStücklistenGewicht adds up article weights from a parts list. The
 * Constraint… methods and GetTechPosNrFromBasisArtikelPositionID look up other tables' rows that
 * point at this position's ID. Delete runs one transaction: it unlinks follow-up positions,
 * deletes a linked position, reverses stock and quantity transfers, and removes the row.
 * Afterwards it re-checks the document and its predecessor and takes itself out of
 * beleg.ArtikelPositionen. FolgeBelegPosInfo builds a seven-column display table of the follow-up
 * documents that refer to this position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;
using Folgeverarbeitung = WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Serials;
using WaWi.Stückliste;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
// ReSharper disable SuggestBaseTypeForParameter

namespace WaWi.Belege.Base
{
	public partial class BasisArtikelPosition : IArtikelPosition, IPosition, IDatabaseRow, ILagerplanung, IDisposable
	{
		/// <summary>
		/// Walks every base parts list (BaseStklstID=0) with SL's number, then every article line
		/// in it, and reads the variant's weight and purchase factor. Each line adds weight × line
		/// quantity, and on purchase documents also × factor. The sum is then multiplied by Menge.
		/// Example: weight 2 kg, fpMenge 3, factor 4 with bFaktorVkZuEk set becomes 0.25, so a
		/// purchase document gets 1.5 kg per unit; Menge 10 gives 15 kg.
		/// </summary>
		public WertEinheit BerechneStücklistenGewicht(Stückliste.Stückliste SL, Decimal Menge)
		{
			// With no parts list, the result is zero, typed as a quantity unit.
			if (SL == null) return WertEinheit.GetWertEinheit(Decimal.Zero, EinheitenTyp.Mengeneinheiten);
			var GesamtGewicht = new WertEinheit();
			WertEinheit GewichtePositionstyp10 = new WertEinheit(), currentGewicht = new WertEinheit();
			var dataRead1 = dbConn.getResultReaderEx("Select StuecklistenID from stuecklisten where aNummer=? and BaseStklstID=0", new Parameter("aNummer", SL.SL_Nummer));
			while (dataRead1.Read())
			{
				Int32 IDStückliste = dataRead1.GetInt32("StuecklistenID");
				IDataReaderEx dataRead2 = dbConn.getResultReaderEx(String.Format("Select aArtikelnummer,fpMenge from stklst_positionen where StuecklistenID={0} and Art={1} and aArtikelnummer!=''", IDStückliste, (Int32) PositionsTyp.Artikel));
				//Alle Artikel der Stückliste

				while (dataRead2.Read())
				{
					// Reset for each line, so an article with no weight row, or a weight without a
					// unit (ID 0), adds an empty value rather than the previous line's weight; if
					// several rows come back, only the last one counts.
					currentGewicht = new WertEinheit();
					var dataRead3 = dbConn.getResultReaderEx("SELECT v.fpGewicht,v.fpGewichtWE,f.fpFaktorEkZuVk,f.bFaktorVkZuEk FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID JOIN einkauffaktor f ON b.EKFaktorID=f.EKFaktorID WHERE v.aArtikelnummer=" + DatabaseLibrary.DbTools.ValueToDBValue(dataRead2.GetString("aArtikelnummer")));
					//Holen des Artikelgewichts
					while (dataRead3.Read())
					{
						WertEinheit gewicht = WindowsControlLibrary.Misc.WE.GetWertEinheit(dataRead3, "fpGewicht");
						if (gewicht != null && gewicht.AktEinheit.ID != 0)
						{
							Decimal
								ArtikelMenge = dataRead2.GetDecimal("fpMenge"),
								FaktorEkZuVk = dataRead3.GetNullsafeDecimal("fpFaktorEkZuVk");
							Boolean
								FaktorUmkehren = false;
							// A stored factor of zero is treated as 1, so the weight is not wiped
							// out.
							if (FaktorEkZuVk == Decimal.Zero)
								FaktorEkZuVk = Decimal.One;
							if (!dataRead3.IsDBNull("bFaktorVkZuEk"))
								FaktorUmkehren = dataRead3.GetBoolean("bFaktorVkZuEk");
							if (FaktorUmkehren)
								FaktorEkZuVk = Decimal.One / FaktorEkZuVk;
							// Only purchase documents apply the EK-to-VK factor; every other
							// document type uses the plain weight × quantity.
							currentGewicht = BelegTypen.IsEinkaufbeleg(beleg.BelegTyp) ? gewicht * ArtikelMenge * FaktorEkZuVk : gewicht * ArtikelMenge;
						}
					}
					dataRead3.Close();
					GewichtePositionstyp10 += currentGewicht; //Summe der einzelnen Artikelgewichte
				}
				dataRead2.Close();
			}
			dataRead1.Close();
			//Stücklistenmenge einbeziehen

			GesamtGewicht = GesamtGewicht + (GewichtePositionstyp10 * Menge);
			GewichtePositionstyp10 = GewichtePositionstyp10 * 0;
			return GesamtGewicht;
		}

		/// <summary>
		/// Holt die UID einer hinterlegten FremdleistungPreisanfrage anhand der BapID für persistente Beziehung seitens BapID anstatt FrblPreisanfrageID bzw. PreisanfrageID.
		/// </summary>
		public int ConstraintPreisanfrageFremdleistungID()
		{
			// Returns 0 when no FremdleistungPreisanfrage row refers to this position.
			var result = dbConn.getScalar("SELECT FremdleistungPreisanfrageID FROM fremdleistungpreisanfrage WHERE bapid=" + ID);
			if (result != null)
				return Convert.ToInt32(result);
			return 0;
		}

		/// <summary>
		/// Holt die UIDs von Fertigungsauftrag-Belegzuordnungen anhand ihrer BapID für persistente Beziehung seitens BapID anstatt den direkten Fertigungsauftrag-UIDs.
		/// </summary>
		public int[] ConstraintFeAuftragBelegZuordnungIDs()
		{
			List<int> ls = new System.Collections.Generic.List<int>();
			// Collects every assignment row pointing at this position; gives an empty array when
			// there is none.
			using (IDataReaderEx dre = dbConn.getResultReaderEx("SELECT ZuordnungID FROM feauftragbelegzuordnung WHERE BestellungArtikelPositionenID=" + ID))
				while (dre.Read())
					ls.Add(dre.GetInt32("ZuordnungID"));
			return ls.ToArray();
		}

		/// <summary>
		/// Holt die UID einer hinterlegten Fremdleistung anhand der BapID für persistente Beziehung seitens BapID anstatt FlID.
		/// </summary>
		public int ConstraintFremdleistungID()
		{
			// Returns 0 when no Fremdleistung row refers to this position.
			var result = dbConn.getScalar("SELECT FlID FROM fremdleistung WHERE BapID=" + ID);
			if (result != null)
				return Convert.ToInt32(result);
			return 0;
		}

		/// <summary>
		/// Follows fremdleistung → production order position → technology position → technology for
		/// this position. If several rows come back, the last one wins. If none, or the number is
		/// empty, the base article's string form is used, and an empty string when the article or
		/// base article is null.
		/// </summary>
		public string GetTechPosNrFromBasisArtikelPositionID()
		{
			string techPosNr = string.Empty;
			string techPos =
				"SELECT t.aTechnologieNummer FROM fremdleistung fl LEFT JOIN fertigungsauftragsposition fap ON fap.PositionID=fl.FAPID LEFT JOIN techposition tpos ON tpos.PositionID = fap.TechPosID LEFT JOIN technologie t ON t.TechnologieID=tpos.TechnologieID WHERE fl.BapID=" + ID;
			using (var result = dbConn.getResultReaderEx(techPos))
			{
				while (result.Read())
					techPosNr = result.GetNullsafeString("aTechnologieNummer");
			}
			if (string.IsNullOrEmpty(techPosNr))
			{
				if (this.Artikel?.BasisArtikel != null)
					techPosNr = this.Artikel.BasisArtikel.ToString();
			}

			return techPosNr;
		}


		/// <summary>
		/// The new planning is also added to lagerPlanungen, so it is already tracked by this
		/// position when returned.
		/// </summary>
		private Lagerplanung CreateLagerplanung(LagerplanungsTyp Typ)
		{
			Lagerplanung l = new Lagerplanung(Typ);
			lagerPlanungen.Add(l);
			return l;
		}
		public void Delete()
		{
			// Default deletion resets stock, is not part of deleting the whole document and keeps
			// PPS constraints in force.
			Delete(true, false, false);
		}
		public void Delete(Boolean Bestandzurücksetzen, Boolean DeletingBeleg, Boolean IgnorePPSconstraints)
		{
			// Database work is skipped for a position already deleted or never saved (ID 0); the
			// checks and list removal after this block still run.
			if (!deleted && ID != 0)
			{
				// DummyTransaction gives the catch blocks something to roll back if
				// BeginTransaction itself throws.
				System.Data.IDbTransaction localTransaction = DummyTransaction.Instance;
				try
				{
					localTransaction = this.dbConn.BeginTransaction();

					if (this.HatHauptbelegFolgeposition)
					{
						// Answering No throws an ApplicationException, which the general catch
						// rolls back and rethrows, so the whole deletion stops.
						DialogResult uSERESULT = MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Position {0} wurde bereits in einen Folgebeleg überführt.\nMöchten sie diese Position trotzdem löschen?\n\n(Mit \"Nein\" können sie den komplette Löschvorgang abbrechen.)", this.belegPositionsNummer), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
						if (uSERESULT == DialogResult.No)
						{
							throw new ApplicationException(Sprachtools.Translate("Der Löschvorgang wurde abgebrochen."));
						}
						// Order matters: raw-material surcharge positions are first re-parented to
						// their FolgeVerarbeitungsParentID. Only then do the next two statements
						// clear all remaining references to this ID.
						this.dbConn.nonquery("UPDATE bestellungartikelpositionen SET VorgaengerartikelpositionenID=FolgeVerarbeitungsParentID WHERE VorgaengerFolgeVerarbeitungsID=" + this.id + " AND eFolgeverarbeitungsTyp=" + Folgeverarbeitung.FolgeverarbeitungsTyp.Rohstoffaufpreis.ID);
						this.dbConn.nonquery("UPDATE bestellungartikelpositionen SET VorgaengerArtikelpositionenID=NULL WHERE VorgaengerArtikelpositionenID=" + this.id);
						this.dbConn.nonquery("UPDATE bestellungartikelpositionen SET VorgaengerFolgeVerarbeitungsID=NULL WHERE VorgaengerFolgeVerarbeitungsID=" + this.id);
					}

					if (VerknuepfteBasisArtikelPosition != null)
					{
						// The linked position is found by ID and deleted with the same flags; the
						// break leaves the loop right after that nested Delete removed the entry
						// from the list being enumerated.
						foreach (BasisArtikelPosition position in beleg.ArtikelPositionen)
						{
							if (VerknuepfteBasisArtikelPosition.ID == position.ID)
							{
								position.Delete(Bestandzurücksetzen, DeletingBeleg, IgnorePPSconstraints);
								break;
							}
						}
					}

					if (this.Positionstyp == PositionsTyp.Seriennummer)
					{
						IPosition VorgängerPosition = beleg.GetVerknüpftePosition(this);
						if (VorgängerPosition != null)
						{
							BasisArtikelPosition basisVg = (BasisArtikelPosition)VorgängerPosition;
							if (basisVg != null)
							{
								if (!basisVg.Artikel.NummernverwaltungInLager)
								{
									// The single objects are copied into a separate list before
									// deleting, so the deletes do not run over the collection
									// being enumerated; this happens only when the predecessor's
									// numbering is not kept in stock.
									List<IPositionsEinzelObjekt> listEinzelobjectstodelete = new List<IPositionsEinzelObjekt>();
									foreach (IPositionsEinzelObjekt einzelobject in basisVg.EinzelObjekte)
									{
										listEinzelobjectstodelete.Add(einzelobject);
									}
									foreach (IPositionsEinzelObjekt einzelobject in listEinzelobjectstodelete)
									{
										einzelobject.Delete();
									}

								}

								basisVg.ResetVerknüpftePosition();
							}
						}
					}
					// wirdGelöscht is set while stock is reversed and is cleared in finally
					// whatever the outcome.
					this.wirdGelöscht = true;
					// Quantity-transfer positions skip the stock reversal and are undone through
					// Mengenüberführung_Rohstoff below instead.
					if (this.positionsTyp != PositionsTyp.Mengenüberführung)
						LagerUpdateRückgängig();
					// Only with IgnorePPSconstraints are dependent Fremdleistung and production
					// assignment rows removed; otherwise they stay and can trigger the
					// ZephirConstraintException handled below.
					if (IgnorePPSconstraints)
					{
						this.dbConn.nonquery("DELETE FROM fremdleistung WHERE BapID=" + this.ID);
						this.dbConn.nonquery("DELETE FROM feauftragbelegzuordnung WHERE BestellungArtikelPositionenID=" + this.ID);
					}
					if (this.positionsTyp == PositionsTyp.Mengenüberführung)
					{
						Mengenüberführung_Rohstoff(Option.Rückgängig);
					}
					else
					{
						IArtikelPosition forgängerPosition = VorgängerPosition;
						// The quantity transfer is undone only for a delivery from an order
						// intake, or for a return delivery from a shipment.
						if (forgängerPosition != null && ((this.beleg.BelegTyp == BelegTyp.Lieferung && forgängerPosition.Beleg.BelegTyp == BelegTyp.Auftragseingang) || (this.beleg.BelegTyp == BelegTyp.Rücklieferung && forgängerPosition.Beleg.BelegTyp == BelegTyp.Sendung)))
						{
							Mengenüberführung(Option.Rückgängig);
						}
					}


					this.dbConn.nonquery("DELETE FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + this.id);
					if (this.positionsTyp == PositionsTyp.Stückliste && DatensatzToolkit.IsValidID(this.stücklisteID))
					{

						// An ApplicationException from deleting the parts list is swallowed, so
						// the position's deletion still commits.
						try
						{
							WaWi.Stückliste.Stückliste.Delete(dbConn, null, stücklisteID, 0);
						}
						catch (ApplicationException)
						{
						}
					}
					WaWi.Belege.Allgemein.BelegHistoryHelper.ItemGelöscht(beleg, this);
					beleg.SetModified();
					localTransaction.Commit();
				}
				catch (ZephirConstraintException)
				{
					// The prefix "Fertigungsauftrag oder " goes into the message only when PPS
					// constraints were kept, since only then can such assignments still block the
					// delete.
					string pre = IgnorePPSconstraints ? "" : Sprachtools.Translate("Fertigungsauftrag oder ");
					localTransaction.Rollback();
					throw new ApplicationException(Sprachtools.Translate("Die Position konnte nicht gelöscht werden, da sie bereits in einem Folgebeleg verwendet wird oder eine Zuordnung zu einem {0}Vertrag hat.", pre));
				}
				catch (Exception)
				{
					localTransaction.Rollback();
					throw;
				}
				finally
				{
					wirdGelöscht = false;
				}
			}
			// When the whole document is being deleted, these per-position checks of the document
			// and its predecessor are skipped.
			if (!DeletingBeleg)
			{
				BestellungsPosition.Beleg.KomplettPrüfung();
				IArtikelPosition forgängerPosition = VorgängerPosition;
				if (forgängerPosition != null)
					forgängerPosition.Beleg.KomplettPrüfung();
			}
			// Runs even when no database row was deleted: marks the object deleted, removes it
			// from the document and clears the document's delivery addresses.
			this.deleted = true;
			this.beleg.ArtikelPositionen.Remove(this);
			this.beleg.LieferanschriftenLöschen();
		}

		/// <summary>
		/// Throws only if partial call-off is not allowed and the amount is neither 0, 1 nor the
		/// current quantity; for example, with menge 5 an amount of 3 throws, while 5 passes.
		/// </summary>
		public void DemandTeilabrufMenge(Decimal Abrufmenge)
		{
			if (!TeilabrufZulässig && Abrufmenge != Decimal.Zero && Abrufmenge != Decimal.One && menge != Abrufmenge)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es ist kein Teilabruf (Menge <> 1) zulässig, da die Stückliste mindestens einen seriennummernpflichtigen Artikel besitzt."));
		}
		/// <summary>
		/// Drops the document reference and the predecessor ID; no database rows are touched.
		/// </summary>
		public void Dispose()
		{
			Trace.WriteLine("DISPOSE BasisArtPos", "><<°>");
			_disposed_ = true;
			this.beleg = null;
			this.vorgängerPositionID = 0;
		}

		/// <summary>
		/// Runs for each production article in the position's article list. It updates that
		/// article's production assignment rows: order type Normal, document ID, and quantity
		/// converted to the PPS unit. Then it sets the resource bookings of the linked orders to
		/// Normal. The ? placeholders are bound by position, so the Parameter order must match the
		/// placeholder order.
		/// </summary>
		private void FertigungsauftragBelegzuordnungUpdaten()
		{
			if (DatensatzToolkit.IsValidID(this.ArtikelID) || DatensatzToolkit.IsValidID(this.stücklisteID))
				foreach (ArtikelObjekt ao in Belege.BasisPositionsArtikelIDListe(this, LagerführungsDatensatz, Menge, true))
				{
					if (DatensatzToolkit.IsValidID(ao.ArtikelID))
						if (ao.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel)
						{
							dbConn.nonquery(@"
						update FeAuftragBelegZuordnung fbz, bestellungartikelpositionen anp, Fertigungsauftrag feau
						set 
						feau.bFertigungsauftragTyp = ?,
						fbz.BestellungArtikelPositionenID = ?,
						fbz.WaWiBelegID = ?, 
						fbz.fpMenge = ?
						where 
						feau.AuftragID=fbz.FeAuftragID
						and fbz.BestellungArtikelPositionenID = anp.BestellungArtikelPositionenID 
						and anp.BestellungArtikelPositionenID = ?
						and fbz.variantenID = anp.artikelID 
						and fbz.variantenID =?",new Parameter("bFertigungsauftragTyp", FertigungsauftragTyp.Normal),
							new Parameter("BestellungArtikelPositionenID", this.ID),
							new Parameter("bestellungID", beleg.ID),
							new Parameter("fpMenge", ao.BasisArtikel.VkEinheitZuPpsEinheit(ao.Menge)),
							new Parameter("VorgaengerArtikelPositionenID", vorgängerPositionID),
							new Parameter("VariantenID", ao.ArtikelID));

							dbConn.nonquery(@"
						UPDATE ressourcenbelegung rb, feauftragbelegzuordnung fbz, fertigungsauftrag feau, bestellungartikelpositionen bap
						SET rb.eFertigungsAuftragTyp = ? 
						WHERE rb.FeAuID = feau.AuftragID
						AND feau.AuftragID = fbz.FeAuftragID
						AND fbz.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID
						AND bap.BestellungArtikelPositionenID =?", new Parameter("bFertigungsauftragTyp", FertigungsauftragTyp.Normal)
								, new Parameter("BestellungArtikelPositionenID", this.ID));
						}
				}
		}


		#region Folgebelege
		/// <summary>
		/// Returns null unless the document type is Bestellung or Auftrag, or when the count finds
		/// no follow-up documents. Otherwise the array has c rows: 0 a type/number/date text, 1 the
		/// position number, 2 quantity with unit, 3 the description, 4 the document ID, 5 the bare
		/// quantity, 6 the type number. Rows the query does not fill stay null.
		/// </summary>
		public virtual String[,] FolgeBelegPosInfo(Int32 EinkaufsArtikelPositionsID, BelegTyp BTyp)
		{
			String[,] ret = null;
			if (BTyp == BelegTyp.Bestellung || BTyp == BelegTyp.Auftrag)
			{
				String SqlCountText = @"SELECT COUNT(b1.belegid) + COUNT(b2.belegid) FROM bestellungartikelpositionen baUrPos
						LEFT JOIN bestellungartikelpositionen baFolgePos ON baFolgePos.VorgaengerArtikelPositionenID = baUrPos.BestellungartikelPositionenID ";
				// With a known follow-processing type only that type matches; Unbekannt also
				// accepts follow positions whose type is NULL.
				if (folgeverarbeitungsTyp.ID != Folgeverarbeitung.FolgeverarbeitungsTyp.Unbekannt.ID)
				{
					SqlCountText += " AND baFolgePos.eFolgeverarbeitungsTyp = " + folgeverarbeitungsTyp.ID;
				}
				else SqlCountText += " AND (baFolgePos.eFolgeverarbeitungsTyp IS NULL OR baFolgePos.eFolgeverarbeitungsTyp = " + folgeverarbeitungsTyp.ID + ")";
				SqlCountText += @" LEFT JOIN einkaufartikelpositionen e ON e.BestellungartikelPositionenID = baUrPos.BestellungartikelPositionenID
						LEFT JOIN einkaufbeleg b1 ON b1.BelegID = e.BelegID
						LEFT JOIN einkaufbeleg b2 ON baFolgePos.BestellungID = b2.BelegID
						WHERE baUrPos.BestellungartikelPositionenID = " + id;
				// The count adds matches from purchase documents (b1) and from follow positions'
				// documents (b2).
				Int32 c = Convert.ToInt32(dbConn.getScalar(SqlCountText));
				if (c > 0)
				{
					ret = new String[c, 7];
					String sql1 = @" LEFT JOIN einkauffaktor ekf ON ekf.EkFaktorID = baUrPos.EkFaktorID 
						LEFT JOIN ppseinheit eh ON eh.EinheitID = ekf.EkEinheitID 
						WHERE baUrPos.BestellungartikelPositionenID = " + id + @" AND BelegNummer IS NOT NULL ";
					// ELT picks the unit symbol, singular or plural name for eEinheitModus 1, 2 or
					// 3; any other value yields NULL and IFNULL falls back to the symbol.
					String sql = @"SELECT e.fpMenge AS fpMenge, IFNULL(ELT(baUrPos.eEinheitModus, eh.aEinheitenzeichen, eh.aBez, eh.aBezeichnungMZ), eh.aEinheitenzeichen) AS aEinheit, b1.BelegNummer AS BelegNummer,b1.BelegTyp AS BelegTyp,b1.dateErstellung AS dateErstellung, e.aBelegpositionsNummer AS aBelegpositionsNummer, baUrPos.aBez1, e.BelegID AS BelegID FROM bestellungartikelpositionen baUrPos LEFT JOIN einkaufartikelpositionen e ON e.BestellungartikelPositionenID = baUrPos.BestellungartikelPositionenID LEFT JOIN einkaufbeleg b1 ON b1.BelegID = e.BelegID 
" + sql1;
					String sql2 = @"SELECT baFolgePos.fpMenge AS fpMenge, IFNULL(ELT(baUrPos.eEinheitModus, eh.aEinheitenzeichen, eh.aBez, eh.aBezeichnungMZ), eh.aEinheitenzeichen) AS aEinheit, b2.BelegNummer AS BelegNummer,b2.BelegTyp AS BelegTyp,b2.dateErstellung AS dateErstellung, baFolgePos.aBelegpositionsNummer AS aBelegpositionsNummer,baUrPos.aBez1,baFolgePos.BestellungID AS BelegID FROM bestellungartikelpositionen baUrPos LEFT JOIN bestellungartikelpositionen baFolgePos ON baFolgePos.VorgaengerArtikelPositionenID = baUrPos.BestellungartikelPositionenID ";
					if (folgeverarbeitungsTyp.ID != Folgeverarbeitung.FolgeverarbeitungsTyp.Unbekannt.ID)
					{
						sql2 += "AND baFolgePos.eFolgeverarbeitungsTyp = " + folgeverarbeitungsTyp.ID;
					}
					else
						sql2 += "AND (baFolgePos.eFolgeverarbeitungsTyp IS NULL OR baFolgePos.eFolgeverarbeitungsTyp = " + folgeverarbeitungsTyp.ID + ")";
					sql2 += @" LEFT JOIN einkaufbeleg b2 ON baFolgePos.BestellungID = b2.BelegID 
" + sql1;

					// UNION merges purchase-document rows with follow-position rows and drops
					// identical rows; rows without a document number are excluded by sql1.
					sql = sql + @"
 UNION 
" + sql2;

					using (IDataReaderEx dataRead = dbConn.getResultReaderEx(sql))
					{
						Int32 i = 0;
						while (dataRead.Read())
						{
							ret[i, 0] = Sprachtools.TranslateVar(BelegTypenEnum.GetByID((BelegTyp)dataRead.GetInt32("Belegtyp")).Bezeichnung) + @" " + dataRead.GetInt64("BelegNummer") + @" " + Sprachtools.Translate("vom") + @" " + dataRead.GetDateTime("dateErstellung").ToShortDateString();
							ret[i, 1] = dataRead.GetNullsafeString("aBelegpositionsNummer");
							// Quantities use the configured number of decimals, and the unit text
							// is taken from its JSON for the current user's language.
							ret[i, 2] = dataRead.GetNullsafeDecimal("fpMenge").ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, dataRead.GetNullsafeString("aEinheit")).GetString();
							ret[i, 3] = dataRead.GetNullsafeString("aBez1");
							ret[i, 4] = dataRead.GetNullsafeString("BelegID");
							ret[i, 5] = dataRead.GetNullsafeDecimal("fpMenge").ToString("n"+WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
							ret[i, 6] = dataRead.GetInt32("Belegtyp").ToString();
							i++;
						}
					}
					return ret;
				}
			}
			return null;
		}
		#endregion
	}
}
