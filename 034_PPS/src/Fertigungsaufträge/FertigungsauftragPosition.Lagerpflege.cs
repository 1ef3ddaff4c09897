/*
 * Handles deleting, restoring and saving production order positions, and checks whether stock
 * records linked to removed material or technology children need correcting. A deleted position is
 * either archived or has its row deleted outright. Archiving takes a snapshot in
 * gelöschteFAPDaten, and for an Arbeitsgang also moves the position from the parent's
 * unterPositionen into verdeckteUnterPositionen. The three LöschenRückgängig methods undo
 * archiving inside a transaction on dbConn. PrepareLagerPflegeArbeitsgang does the delete-or-write
 * step for one position and then saves its children. NecessaryLagerPflege and
 * GetLagerPflegeMeldungen sum fpMenge in lagereinzelobjekte per storage place, variant and
 * position to decide on stock maintenance and build its messages.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using System;
using System.Text;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragPosition : ILockableDatensatz, IDatensatz, IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight, IFertigungsauftragPositionWCL
	{
		/// <summary>
		/// Group and pool types return the sub-resource count that the matching class reports for
		/// komponentenID, so cost or time can be scaled by pool size. Every other type, including a
		/// single Mitarbeiter or Maschine, gets the neutral factor 1.
		/// </summary>
		internal decimal GetPoolFaktorRessource()
		{
			if (Typ == FAPositionsTyp.Arbeitskraftgruppe)
			{
				return ArbeitskraftGruppe.GetAnzahlSubRessourcen(komponentenID);
			}
			if (Typ == FAPositionsTyp.LohnPool)
			{
				return Lohnpool.GetAnzahlSubRessourcen(komponentenID);
			}
			if (Typ == FAPositionsTyp.MaschPool)
			{
				return Maschinenpool.GetAnzahlSubRessourcen(komponentenID);
			}
			return 1m;
		}

		/// <summary>
		/// Resets the position to an unstarted, zero state. Quantities are zero in the given unit
		/// and times are zero in the unit with ID 12. The same WertEinheit instance is assigned to
		/// every quantity property, and a second one to every time property. Costs, supplier and
		/// storage place are cleared.
		/// </summary>
		private void FillWithEmptyData(Einheit einheit)
		{
			WertEinheit wert = new WertEinheit(0.0m, einheit);
			WertEinheit wert2 = new WertEinheit(0.0m, EinheitenTabelle.GetEinheitByID(12));
			Status = (int)ArbeitsgangStatus.NichtBegonnen;
			IstMenge = wert;
			SollMenge = wert;
			Nacharbeit = wert;
			Mehrarbeit = wert;
			Ausschuss = wert;
			IstZeit = wert2;
			SollZeit = wert2;
			IstZeitMaschine = wert2;
			SollZeitMaschine = wert2;
			RüstzeitIst = wert2;
			RüstzeitSoll = wert2;
			IstKosten = 0.0m;
			SollKosten = 0.0m;
			MengeEF = wert;
			MengeFF = wert;
			MengeLager = wert;
			Eingelagert = wert;
			Entnahme = wert;
			LieferantenID = 0;
			lagerPlatzID = 0;
			SeriennrMenge = wert;
		}

		/// <summary>
		/// Moves a child from the visible list to the hidden list, matching by ID rather than by
		/// reference. Only the first ID match is removed, and the break keeps the loop from running
		/// on a shifted list. The child is added to the hidden list only if no hidden entry has the
		/// same ID, so calling this twice leaves one entry. It is added even when it was not found
		/// in the visible list.
		/// </summary>
		private void UnterpositionVerdecken(FertigungsauftragPosition unterFap)
		{
			for (int i = 0; i < unterPositionen.Count; i++)
			{
				FertigungsauftragPosition fertigungsauftragPosition = (FertigungsauftragPosition)unterPositionen[i];
				if (fertigungsauftragPosition.ID == unterFap.ID)
				{
					unterPositionen.RemoveAt(i);
					break;
				}
			}
			bool flag = true;
			for (int j = 0; j < verdeckteUnterPositionen.Count; j++)
			{
				FertigungsauftragPosition fertigungsauftragPosition2 = (FertigungsauftragPosition)verdeckteUnterPositionen[j];
				if (fertigungsauftragPosition2.ID == unterFap.ID)
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				verdeckteUnterPositionen.Add(unterFap);
			}
		}

		/// <summary>
		/// Mirror image of UnterpositionVerdecken: removes the first hidden entry with the child's
		/// ID and adds the child to the visible list unless an entry with that ID is already there.
		/// Calling it repeatedly therefore never duplicates a child.
		/// </summary>
		private void UnterpositionVerdeckenRückgängig(FertigungsauftragPosition unterFap)
		{
			for (int i = 0; i < verdeckteUnterPositionen.Count; i++)
			{
				FertigungsauftragPosition fertigungsauftragPosition = (FertigungsauftragPosition)verdeckteUnterPositionen[i];
				if (fertigungsauftragPosition.ID == unterFap.ID)
				{
					verdeckteUnterPositionen.RemoveAt(i);
					break;
				}
			}
			bool flag = true;
			for (int j = 0; j < unterPositionen.Count; j++)
			{
				FertigungsauftragPosition fertigungsauftragPosition2 = (FertigungsauftragPosition)unterPositionen[j];
				if (fertigungsauftragPosition2.ID == unterFap.ID)
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				unterPositionen.Add(unterFap);
			}
		}

		/// <summary>
		/// Only Material and Technologie positions can be restored here; every other type returns
		/// false at once. The snapshot row is deleted, the material mapping and stock withdrawal
		/// are reapplied, and the position returns to the parent's visible list. Any exception
		/// rolls back the database work and returns false instead of propagating. Flags and list
		/// changes made before the failing step are not reverted in memory.
		/// </summary>
		internal bool LöschenRückgängigTechMat(MatZuordnungBase mbase)
		{
			if (Typ != FAPositionsTyp.Material && Typ != FAPositionsTyp.Technologie)
			{
				return false;
			}
			dbConn.BeginTransaction();
			try
			{
				gelöschteFAPDaten.Delete();
				MaterialZuordnungZuweisen(mbase);
				LagerentnahmeWiederherstellen();
				oberPosition.UnterpositionVerdeckenRückgängig(this);
				isDeleted = false;
				gelöschteFAPDaten = null;
				SetModified();
				dbConn.Commit();
				return true;
			}
			catch
			{
				dbConn.Rollback();
				return false;
			}
		}

		internal bool LöschenRückgängigAG(TechnologiePosition techPos)
		{
			// The guard rejects only a position that is neither hidden nor an Arbeitsgang. A
			// hidden position of any type is allowed through.
			if (!IsHidden && Typ != FAPositionsTyp.Arbeitsgang)
			{
				return false;
			}
			dbConn.BeginTransaction();
			try
			{
				gelöschteFAPDaten.Delete();
				TechnologiePositionZuweisen(techPos);
				oberPosition.UnterpositionVerdeckenRückgängig(this);
				// While the operation was deleted, its children carried the 999999 prefix set in
				// PrepareLagerPflegeArbeitsgang. Restoring gives each hidden child the restored
				// technology position's number as prefix and saves it at once, inside the open
				// transaction.
				foreach (FertigungsauftragPosition verdeckteUnterPosition in verdeckteUnterPositionen)
				{
					verdeckteUnterPosition.PositionsNummerSetPrefix(techPos.PositionsNummer);
					verdeckteUnterPosition.Save(feAuftrag.ID, false);
				}
				isDeleted = false;
				gelöschteFAPDaten = null;
				// The operation's own number becomes the technology position number as text,
				// matching the prefix just given to its children.
				aPositionsNummer = techPos.PositionsNummer.ToString();
				SetModified();
				dbConn.Commit();
				return true;
			}
			catch
			{
				dbConn.Rollback();
				return false;
			}
		}

		internal bool LöschenRückgängigRess()
		{
			// Rejects only a visible position whose type is not one of the five resource types.
			// Restoring a resource needs no technology or material reassignment, only the snapshot
			// removal and the move back into the parent's visible list.
			if (!IsHidden && Typ != FAPositionsTyp.Arbeitskraftgruppe && Typ != FAPositionsTyp.LohnPool && Typ != FAPositionsTyp.Mitarbeiter && Typ != FAPositionsTyp.Maschine && Typ != FAPositionsTyp.MaschPool)
			{
				return false;
			}
			dbConn.BeginTransaction();
			try
			{
				gelöschteFAPDaten.Delete();
				oberPosition.UnterpositionVerdeckenRückgängig(this);
				isDeleted = false;
				gelöschteFAPDaten = null;
				SetModified();
				dbConn.Commit();
				return true;
			}
			catch
			{
				dbConn.Rollback();
				return false;
			}
		}

		/// <summary>
		/// Forwards to the six-argument Save with the third flag false, the current oberPositionID
		/// as parent and true as the final argument.
		/// </summary>
		public void Save(int FEAID, bool delTechMember, bool lagerPflege)
		{
			Save(FEAID, delTechMember, false, oberPositionID, lagerPflege, true);
		}

		/// <summary>
		/// Returns true only for a position that has a parent, is marked deleted, is neither hidden
		/// nor new, and still has stock quantity booked against it. The check has side effects:
		/// isModified is set, and for an Arbeitsgang every child visited is flagged deleted.
		/// </summary>
		public bool NecessaryLagerPflege(int FEAID)
		{
			if (oberPositionID == 0)
			{
				return false;
			}
			bool flag = false;
			if (isDeleted && !IsHidden && !isNew)
			{
				// Set before any type test, so even a resource position that ends up returning
				// false is marked modified.
				isModified = true;
				if (Typ != FAPositionsTyp.Arbeitsgang)
				{
					// Resource types fall through both inner branches and reach the final return
					// false.
					if (typ == FAPositionsTyp.Material || typ == FAPositionsTyp.Technologie)
					{
						// Without an article or a stored ID (ID > 0) there is nothing to look up,
						// so no maintenance is needed.
						if (wawiArtikel != null && ID > 0)
						{
							decimal num = 0m;
							// Selects every stock record at the article's default storage place
							// for its variant that refers to this position. The IDs are
							// concatenated into the SQL text as integers.
							string text = "SELECT leo.fpMenge AS WertRepariertGesamtmenge FROM `lagereinzelobjekte` leo WHERE leo.LagerplatzID=" + wawiArtikel.DefaultLager.ID + " AND leo.VariantenID=" + wawiArtikel.VariantenID + " AND leo.FapID=" + ID;
							try
							{
								using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(text, null))
								{
									while (dataReaderEx.Read())
									{
										num += dataReaderEx.GetDecimal("WertRepariertGesamtmenge");
									}
								}
								// Only the sum decides. Records of +5 and −5 add up to 0 and give
								// false, while a single −2 gives true.
								if (num != 0m)
								{
									flag = true;
									return flag;
								}
								return flag;
							}
							catch (Exception)
							{
								// A failed query is treated as "no maintenance needed" after a
								// rollback on dbConn, not as an error.
								dbConn.Rollback();
								return false;
							}
						}
						return flag;
					}
				}
				else
				{
					// Children are checked from last to first, each flagged deleted first because
					// its own check requires isDeleted. The loop stops at the first child that
					// needs maintenance, so later-checked children keep their flag unchanged.
					for (int num2 = unterPositionen.Count - 1; num2 >= 0; num2--)
					{
						FertigungsauftragPosition fertigungsauftragPosition = (FertigungsauftragPosition)unterPositionen[num2];
						fertigungsauftragPosition.isDeleted = true;
						flag = fertigungsauftragPosition.NecessaryLagerPflege(FEAID);
						if (flag)
						{
							break;
						}
					}
					return flag;
				}
			}
			return flag;
		}

		/// <summary>
		/// Same stock query and sum rule as NecessaryLagerPflege, but with explicit IDs and no
		/// checks on the position's state. A nonzero total of fpMenge means maintenance is needed.
		/// A query error rolls back the current user's connection and yields false.
		/// </summary>
		private bool NecessaryLagerPflege4UFAP(int FapID, int LagerplatzID, int VariantenID)
		{
			DB_Connection dB_Connection = User.Current.Datenbankverbindung;
			decimal num = 0m;
			string text = "SELECT leo.fpMenge AS WertRepariertGesamtmenge FROM `lagereinzelobjekte` leo WHERE leo.LagerplatzID=" + LagerplatzID + " AND leo.VariantenID=" + VariantenID + " AND leo.FapID=" + FapID;
			try
			{
				using (IDataReaderEx dataReaderEx = dB_Connection.getResultReaderEx(text))
				{
					while (dataReaderEx.Read())
					{
						num += dataReaderEx.GetDecimal("WertRepariertGesamtmenge");
					}
				}
				if (num != 0m)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				dB_Connection.Rollback();
				return false;
			}
		}

		/// <summary>
		/// Returns the number of entries in unterPositionen. Each entry is cast while counting, so
		/// an element that is not a FertigungsauftragPosition throws InvalidCastException.
		/// </summary>
		public int NbrSB4LagerPflege()
		{
			int num = 0;
			foreach (object unterPosition in unterPositionen)
			{
				_ = (FertigungsauftragPosition)unterPosition;
				num++;
			}
			return num;
		}

		/// <summary>
		/// Carries out a pending deletion for this position, or else writes its row, and then saves
		/// its children. The deletion runs in one transaction, and any failure there is rethrown
		/// wrapped in an ApplicationException.
		/// </summary>
		public void PrepareLagerPflegeArbeitsgang(int FEAID, bool delTechMember, bool RessourcenArchivieren, int oberPositionID, bool lagerPflege)
		{
			// A nonzero parent ID from the caller replaces the stored one. Zero keeps the current
			// parent.
			if (oberPositionID != 0 && this.oberPositionID != oberPositionID)
			{
				this.oberPositionID = oberPositionID;
			}
			// flag means "removed for good, nothing left to save". It starts true for a deletion
			// and is cleared when the position is archived instead, so the archived row is still
			// written below.
			bool flag = false;
			if (isDeleted && !IsHidden)
			{
				flag = true;
				try
				{
					if (!isNew)
					{
						try
						{
							dbConn.BeginTransaction();
							// Resource positions are archived only when RessourcenArchivieren is
							// set. Otherwise they fall to the else branch and their row is deleted
							// outright.
							bool flag2 = (Typ == FAPositionsTyp.Arbeitskraftgruppe || Typ == FAPositionsTyp.LohnPool || Typ == FAPositionsTyp.Mitarbeiter || Typ == FAPositionsTyp.Maschine || Typ == FAPositionsTyp.MaschPool) & RessourcenArchivieren;
							if (flag2 || Typ == FAPositionsTyp.Material || Typ == FAPositionsTyp.Technologie || Typ == FAPositionsTyp.Arbeitsgang)
							{
								isModified = true;
								flag = false;
								// The snapshot is taken before any rows or lists change, so it
								// records the position as it was.
								gelöschteFAPDaten = GelöschteFAPDaten.ErzeugeGFAPausFAP(this);
								if (Typ != FAPositionsTyp.Arbeitsgang)
								{
									// Non-operation positions drop their own child rows by
									// OberPositionID. Material and Technologie also archive their
									// stock withdrawal, which LagerentnahmeWiederherstellen
									// reverses on restore.
									dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID);
									if (typ == FAPositionsTyp.Material || typ == FAPositionsTyp.Technologie)
									{
										LagerentnahmeArchivieren();
									}
								}
								else
								{
									// The operation is hidden in its parent and renumbered. Each
									// child is flagged deleted, given prefix 999999 and processed
									// recursively with archiving forced on and this ID as parent.
									// A child may remove itself from this list at the end of its
									// own processing, so the loop runs backwards to keep indexes
									// valid.
									oberPosition.UnterpositionVerdecken(this);
									PositionsNummerFürGelöschtePosition();
									for (int num = unterPositionen.Count - 1; num >= 0; num--)
									{
										FertigungsauftragPosition fertigungsauftragPosition = (FertigungsauftragPosition)unterPositionen[num];
										fertigungsauftragPosition.isDeleted = true;
										fertigungsauftragPosition.PositionsNummerSetPrefix(999999);
										fertigungsauftragPosition.PrepareLagerPflegeArbeitsgang(FEAID, delTechMember: false, RessourcenArchivieren: true, ID, lagerPflege);
									}
								}
							}
							else
							{
								dbConn.DeleteRow("FertigungsauftragsPosition", "PositionID=" + ID);
							}
							// With delTechMember set, an operation deletes its external services
							// and leaves the technology. The while loop ends only once the
							// fremdleistungen count reaches zero.
							if (Typ == FAPositionsTyp.Arbeitsgang && delTechMember)
							{
								if (fremdleistungen.Count != 0)
								{
									while (fremdleistungen.Count != 0)
									{
										fremdleistungen[0].Delete();
									}
								}
								feAuftrag.Technologie.Positioncollection.Remove(TechPosition);
								TechPosID = 0;
							}
							else if (delTechMember)
							{
								TechnologiePosition technologiePosition = OberPosition.TechPosition;
								if (technologiePosition != null)
								{
									if (Typ == FAPositionsTyp.Technologie)
									{
										dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID);
										foreach (BaugruppenPosition baugruppen in technologiePosition.BaugruppenCollection)
										{
											if (baugruppen.TechnologieID == KomponentenID)
											{
												technologiePosition.BaugruppenCollection.Remove(baugruppen, removeDirect: true);
												break;
											}
										}
									}
									else if (Typ == FAPositionsTyp.Material)
									{
										if (TechPosMatzuordnung.IsDirektArtikel)
										{
											foreach (MaterialPosition material in technologiePosition.MaterialCollection)
											{
												if (material.MatZuOrdnungID == TechPosMatZuordnungID)
												{
													technologiePosition.MaterialCollection.Remove(material, removeDirect: true);
													break;
												}
											}
										}
										else
										{
											foreach (MaterialPosition material2 in technologiePosition.MaterialCollection)
											{
												if (material2.VariantenID == KomponentenID)
												{
													technologiePosition.MaterialCollection.Remove(material2, removeDirect: true);
													break;
												}
											}
										}
									}
									else
									{
										if (typ != FAPositionsTyp.Maschine && typ != FAPositionsTyp.MaschPool && typ != FAPositionsTyp.Werkzeuge && typ != FAPositionsTyp.Mitarbeiter && typ != FAPositionsTyp.LohnPool && typ != FAPositionsTyp.Arbeitskraftgruppe)
										{
											// Any type outside the known resource types aborts the
											// transaction through this exception.
											throw new ApplicationException(Sprachtools.Translate("Unbekannter Typ in einer Unterfertigungsauftragposition."));
										}
										foreach (EigenleistungRessourcen ressource in technologiePosition.Arbeitsgang.Eigenleistung.Ressourcen)
										{
											if (ressource.Ressource.ID == KomponentenID)
											{
												technologiePosition.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(ressource);
												break;
											}
										}
									}
								}
							}
							dbConn.Commit();
						}
						catch (Exception)
						{
							dbConn.Rollback();
							throw;
						}
					}
					// Runs for new and stored positions alike, so a new position that was never
					// saved just drops out of the in-memory tree.
					if (oberPosition != null)
					{
						oberPosition.UnterPositionen.Remove(this);
					}
				}
				catch (Exception ex2)
				{
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der AuftragsPosition! {0}", ex2.Message), ex2);
				}
			}
			if (flag)
			{
				return;
			}
			// An archived, hidden position with a saved snapshot only has its quantities written,
			// and its children are not visited. The outer check needs gelöschteFAPDaten to be
			// non-null whenever IsHidden holds.
			if (IsHidden && gelöschteFAPDaten.ID > 0)
			{
				if (!isNew)
				{
					SaveMengen();
				}
				return;
			}
			try
			{
				// The row is written only when something changed. The snapshot is saved before its
				// ID is read, so fapGeloeschtID refers to an existing row. A missing parent or
				// snapshot is stored as NULL.
				if (isModified)
				{
					Parameter param;
					if (oberPosition == null)
					{
						param = new Parameter("OberPositionID", null);
					}
					else
					{
						param = new Parameter("OberPositionID", oberPosition.ID);
					}
					Parameter param2;
					if (gelöschteFAPDaten == null)
					{
						param2 = new Parameter("fapGeloeschtID", null);
					}
					else
					{
						gelöschteFAPDaten.Save();
						param2 = new Parameter("fapGeloeschtID", gelöschteFAPDaten.ID);
					}
					// The archive flag is stored as 1 or 0.
					int value = (bArchiv ? 1 : 0);
					Parameter[] pm = new Parameter[55]
					{
						new Parameter("AuftragID", FEAID),
						new Parameter("eTyp", typ),
						new Parameter("eStatus", eStatus),
						new Parameter("bArchiv", value),
						new Parameter("fixeKosten", fixeKosten),
						new Parameter("fpMengeAGSoll", mengeAGSoll),
						new Parameter("fpIstMenge", IstMenge.Wert),
						new Parameter("fpIstMengeWE", IstMenge.AktEinheit),
						new Parameter("fpSollMenge", SollMenge.Wert),
						new Parameter("fpSollMengeWE", SollMenge.AktEinheit),
						new Parameter("fpSollMengeOhneAusschuss", (fpSollMengeOhneGeplantenAusschuss != null) ? fpSollMengeOhneGeplantenAusschuss.Wert : 0m),
						new Parameter("fpSollMengeOhneAusschussWE", (fpSollMengeOhneGeplantenAusschuss != null) ? fpSollMengeOhneGeplantenAusschuss.AktEinheit : null),
						new Parameter("fpNacharbeit", Nacharbeit.Wert),
						new Parameter("fpNacharbeitWE", Nacharbeit.AktEinheit),
						new Parameter("fpAusschuss", Ausschuss.Wert),
						new Parameter("fpAusschussWE", Ausschuss.AktEinheit),
						new Parameter("fpMehrarbeit", Mehrarbeit.Wert),
						new Parameter("fpMehrarbeitWE", Mehrarbeit.AktEinheit),
						new Parameter("fpSollZeit", SollZeit.Wert),
						new Parameter("fpSollzeitWE", SollZeit.AktEinheit),
						new Parameter("fpIstZeit", IstZeit.Wert),
						new Parameter("fpIstZeitWE", IstZeit.AktEinheit),
						new Parameter("fpSollzeitMaschine", SollZeitMaschine.Wert),
						new Parameter("fpSollzeitMaschineWE", SollZeitMaschine.AktEinheit),
						new Parameter("fpIstzeitMaschine", IstZeitMaschine.Wert),
						new Parameter("fpIstzeitMaschineWE", IstZeitMaschine.AktEinheit),
						new Parameter("fpRuestzeitIst", RüstzeitIst.Wert),
						new Parameter("fpRuestzeitIstWE", RüstzeitIst.AktEinheit),
						new Parameter("fpRuestzeitSoll", RüstzeitSoll.Wert),
						new Parameter("fpRuestzeitSollWE", RüstzeitSoll.AktEinheit),
						new Parameter("fpSollKosten", SollKosten),
						new Parameter("fpIstKosten", IstKosten),
						new Parameter("fpMengeEF", MengeEF.Wert),
						new Parameter("fpMengeEFWE", MengeEF.AktEinheit),
						new Parameter("fpMengeFF", MengeFF.Wert),
						new Parameter("fpMengeFFWE", MengeFF.AktEinheit),
						new Parameter("fpMengeLager", MengeLager.Wert),
						new Parameter("fpMengeLagerWE", MengeLager.AktEinheit),
						new Parameter("fpEingelagert", Eingelagert.Wert),
						new Parameter("fpEingelagertWE", Eingelagert.AktEinheit),
						new Parameter("fpEntnahme", Entnahme.Wert),
						new Parameter("fpEntnahmeWE", Entnahme.AktEinheit),
						new Parameter("fpSeriennrMenge", SeriennrMenge.Wert),
						new Parameter("fpSeriennrMengeWE", SeriennrMenge.AktEinheit),
						new Parameter("aPositionsNummer", aPositionsNummer),
						new Parameter("KomponentenID", komponentenID),
						new Parameter("dateBestellung", Bestelldatum),
						new Parameter("LagerplatzID", DB_Connection.NullsafeInt(lagerPlatzID)),
						new Parameter("TechPosID", DB_Connection.NullsafeInt(TechPosID)),
						new Parameter("LieferantenID", DB_Connection.NullsafeInt(LieferantenID)),
						new Parameter("TechPosMatID", techposmatID),
						new Parameter("bFremdleistungAbgeschlossen", fremdleistungAbgeschloßen),
						new Parameter("fpFortschritt", Fortschritt),
						param,
						param2
					};
					// An insert returns the new key into positionID, which the children then use
					// as their parent ID. An update is keyed by the existing positionID.
					if (isNew)
					{
						positionID = dbConn.InsertValues_ID("Fertigungsauftragsposition", pm);
					}
					else
					{
						dbConn.UpdateValues("Fertigungsauftragsposition", "PositionID = " + positionID, pm);
					}
					// After writing, the row-lock info is refreshed and both flags are cleared, so
					// a second call writes nothing until the position changes again.
					rowVersionInfo = CreateDataRowLocker();
					isNew = false;
					isModified = false;
				}
				for (int num2 = 0; num2 < UnterPositionen.Count; num2++)
				{
					FertigungsauftragPosition fertigungsauftragPosition2 = (FertigungsauftragPosition)UnterPositionen[num2];
					// A deleted child that is not hidden removes itself from UnterPositionen while
					// saving, so the index steps back to avoid skipping the next child.
					if (fertigungsauftragPosition2.isDeleted && !fertigungsauftragPosition2.IsHidden)
					{
						num2--;
					}
					fertigungsauftragPosition2.Save(FEAID, delTechMember: true, false, ID);
				}
			}
			catch (Exception ex4)
			{
				throw new ZephirException(Sprachtools.Translate("Fehler beim Speichern der Auftragsposition: {0}", ex4.Message));
			}
		}

		/// <summary>
		/// Builds the stock-maintenance messages for this position's children into strbldr, always
		/// starting at index 0. The first corrected child adds a header entry, then each child adds
		/// one entry. With two corrected children, indexes 0, 1 and 2 get the header, article 1 and
		/// article 2. At most one header plus one entry per child is written, so at most
		/// NbrSB4LagerPflege() + 1 slots.
		/// </summary>
		public StringBuilder[] GetLagerPflegeMeldungen(string volleNummer, StringBuilder[] strbldr, int nSB, bool lagerPflege)
		{
			int num = 0;
			StringBuilder stringBuilder = new StringBuilder();
			int num2 = 0;
			foreach (FertigungsauftragPosition unterPosition in unterPositionen)
			{
				// Only Technologie children, or Material children with KomponentenID above 1,
				// count. Both need an article with a default storage place.
				if (unterPosition != null && !(unterPosition.Typ == null) && unterPosition.WaWiArtikel != null && !(unterPosition.WaWiArtikel.DefaultLager == null) && (unterPosition.Typ == FAPositionsTyp.Technologie || (unterPosition.Typ == FAPositionsTyp.Material && unterPosition.KomponentenID > 1)))
				{
					// The stock correction is attempted only when every key is positive and the
					// stock sum for that child is nonzero.
					if (unterPosition.ID > 0 && unterPosition.WaWiArtikel.DefaultLager.ID > 0 && unterPosition.WaWiArtikel.VariantenID > 0 && NecessaryLagerPflege4UFAP(unterPosition.ID, unterPosition.WaWiArtikel.DefaultLager.ID, unterPosition.WaWiArtikel.VariantenID))
					{
						StringBuilder stringBuilder2 = KorrigiertLagerPflege(unterPosition.ID, unterPosition.WaWiArtikel.DefaultLager.ID, unterPosition.WaWiArtikel.VariantenID, true);
						if (stringBuilder2 != null)
						{
							// num acts as a "header written" marker, so the header appears once,
							// before the first successful correction.
							if (num == 0)
							{
								stringBuilder.Append(volleNummer + ": " + Sprachtools.Translate("Lagerbestand wurde geändert") + ": ");
								// The header text depends on lagerPflege: maintenance according to
								// BDE when true, complete maintenance when false.
								if (lagerPflege)
								{
									stringBuilder.Append(Sprachtools.Translate("Lagerpflege gemäß BDE") + ":");
								}
								else
								{
									stringBuilder.Append(Sprachtools.Translate("Lagerpflege vollständig") + ":");
								}
								num++;
								strbldr[num2] = stringBuilder;
								num2++;
							}
							// One line per corrected article: full number, article number,
							// description and the text returned by KorrigiertLagerPflege.
							StringBuilder stringBuilder3 = new StringBuilder();
							stringBuilder3.Append(volleNummer).Append(": ").Append(Sprachtools.Translate("Artikel"))
								.Append(": ")
								.Append(unterPosition.KomponentenNummer)
								.Append(" - ");
							stringBuilder3.Append(unterPosition.Bezeichnung).Append(": ").Append(stringBuilder2);
							strbldr[num2] = stringBuilder3;
							num2++;
						}
						else
						{
							// A null result from KorrigiertLagerPflege counts as a failed
							// correction for this child. No header is written for it.
							StringBuilder stringBuilder4 = new StringBuilder();
							stringBuilder4.Append(volleNummer).Append(": ").Append(Sprachtools.Translate("Lagerpflege Fehler bei Fertigungsauftrag"))
								.Append(": ")
								.Append(unterPosition.Bezeichnung);
							// The error line takes its own entry, so a later message does not
							// overwrite it.
							strbldr[num2] = stringBuilder4;
							num2++;
						}
					}
				}
			}
			return strbldr;
		}
	}
}
