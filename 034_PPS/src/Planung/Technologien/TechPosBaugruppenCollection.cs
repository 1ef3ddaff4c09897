using System;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien
	{
	/// <summary>
	/// Collection der Baugruppenpositionen einer TechnologiePosition.
	/// </summary>
	public class TechPosBaugruppenCollection
		{
		private FenvitoDataTable table						= null;
		private User user												= User.Current;
		private DB_Connection dbConn						= User.Current.Datenbankverbindung;
		private TechnologiePosition aktTechPosition			= null;
		private ArrayList DeletedTechnologies = new ArrayList();


		/// <summary>
		/// Gibt die Anzahl der Elemente in der Collection zurück.
		/// </summary>
		public int Count
		{
			get{return this.table.RowCount;}
		}
	
		/// <summary>
		/// Gibt die Tabelle der Dependencies zurück.
		/// </summary>
		public FenvitoDataTable Table
		{
			get{return this.table;}
		}

		/// <summary>
		/// Every assignment of this position without a variant that still points to an original
		/// technology (kopienummer 0) gets a copy and is repointed to it. Each row has its own
		/// transaction. A failed copy rolls back only that row, and the loop goes on with the next
		/// one.
		/// </summary>
		public static void KorrigiereZuordnung(TechnologiePosition aktTechPosition)
		{
			#region fehlerhafte Zuordnungen beheben
			const string rückwärtszeiger = "SELECT m.TechPosMatZuordnungID, m.OberTechnologieID, m.TechnologieID, m.TechPosID " +
				"FROM techPosMatZuordnung m JOIN technologie t ON t.technologieid = m.TechnologieID AND t.kopienummer = 0 " +
				"WHERE techPosID = ";
			
			string str =  rückwärtszeiger + aktTechPosition.PosID + " AND VariantenID IS NULL";
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(str))
			{
				while (reader.Read())
				{
					Technologie t = new Technologie(reader.GetInt32("TechnologieID"));
					User.Current.Datenbankverbindung.BeginTransaction();
					try
					{
						Technologie newCopie = t.CopyForTechnologie(false);
						newCopie.LeaveEditmode();
						// An ID of 0 means the copy was not stored. The throw sends this case to
						// the rollback.
						if (newCopie.ID == 0)
						{
							throw new ApplicationException("goto catch-Block und rolle zurück");
						}

						User.Current.Datenbankverbindung.nonquery("UPDATE techposmatzuordnung SET technologieid = " +
							newCopie.ID + " WHERE techposmatzuordnungid = " + reader.GetInt32("techposmatzuordnungid"));

						User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
						User.Current.Datenbankverbindung.Rollback();
					}
				}
			}
			#endregion
		}


		/// Fehler in der Tabelle berichtigen. Passiert nach einem Löschen   ///
		/// eines Bauteils zwischendrin und übernehmen in die Datenbank      ///
		public void TableNeuSortieren()
		{
			// Restores ascending posnum order. The loop scans from the end for a row smaller than
			// its predecessor. That row moves behind the nearest earlier row with posnum less than
			// or equal to its own, or to the front if there is none. Then the scan restarts.
			// Example: 1,3,2 becomes 1,2,3.
			bool elementMovedOrigin = true;
			do
			{
				elementMovedOrigin = false;// wird hier der Wert des letzten Elementes verändert wird es auf true gesetzt
				for(int i = this.table.RowCount - 1; i > 0; i--)
				{
					if(table.GetDataRow(i).GetNullsafeInt("posnum") < table.GetDataRow(i - 1).GetNullsafeInt("posnum"))
					{
						elementMovedOrigin = true;
						DatabaseLibrary.FenvitoDataRow temp = this.table.GetDataRow(i);
						bool elementMoved = false;
						for(int j = i - 2; j >= 0; j--)
						{
							if(temp.GetNullsafeInt("posnum") >= this.table.GetDataRow(j).GetNullsafeInt("posnum"))
							{
								this.table.MoveRow(i, j + 1);
								elementMoved = true;
								break;
							}
						}
						if(!elementMoved)
                            this.table.MoveRow(i, 0);
						//läuft durch und wird gemoved, es ist also wichtig, dass die Liste sortiert ist
						if(elementMovedOrigin)
							break;
					}
				}
			}while(elementMovedOrigin);
		}

		#region create BgCollection
		/// <summary>
		/// Neue BauteilCollection erstellen auf Grundlage einer leeren Tabelle.
		/// </summary>
		public TechPosBaugruppenCollection(TechnologiePosition aktTechPosition)
		{
			// Runs before loading, so the table already reads the repointed technology IDs.
			TechPosBaugruppenCollection.KorrigiereZuordnung(aktTechPosition);

			this.aktTechPosition = aktTechPosition;

			#region alter Kram

			string str = "";
			str += "SELECT TechPosMatZuordnungID,OberTechnologieID,TechnologieID,VariantenID,TechPosID,LagerplanungID,fpMengeVar,fpMengeVarWE,lagerplatzid,";
			str += "fpMengeFix,fpMengeFixWE,bEigenfertigung,bLagerentnahme,eOptionalSelected,eBezug,fpMaterialFaktor,aBemerkung,fpEntnommen,fpEntnommenWE,bKundenbeistellung,posnum ";
			str += "FROM techPosMatZuordnung ";
			str += "WHERE techPosID=" + aktTechPosition.PosID + " AND VariantenID IS NULL ORDER BY posnum";

			this.table = new FenvitoDataTable(user.Datenbankverbindung, "techPosMatZuordnung", str, new ColumnDescriptor[] { new ColumnDescriptor("object") }, new string[] { "TechPosMatzuordnungID" });
			this.table.AutoInc = true;
			#endregion
		}

		/// <summary>
		/// Neue TechPosBaugruppenCollection erstellen auf Grundlage einer anderen TechnologiePosition.<br />
		/// Die TechnologiePosition "oldPos" muss einen Eintrag in der Datenbank haben.
		/// und der entsprechende Datensatz in techposmatzuordnung muss zu dem Zeitpunkt auch vorhanden sein. 
		/// (z.B. falls er noch nicht aus der Datenbank geladen wurde, muss er sich in der undo-liste befinden)
		/// </summary>
		public TechPosBaugruppenCollection(TechnologiePosition newPos, TechPosBaugruppenCollection alteBGColl) :
			this(newPos)
		{
			foreach(BaugruppenPosition alterBG in alteBGColl)
			{
				new BaugruppenPosition(newPos, newPos.ParentTechnologieID, alterBG);
			}
			// Saves the copied positions right away under the new position's ID, with copies not
			// made for an order.
			this.Update(newPos.PosID, false);
		}
		#endregion

		#region IEnumerator
		/// <summary>
		/// Erstelle einen Enumerator.
		/// </summary>
		/// <returns>Enumerator.</returns>
		public IEnumerator GetEnumerator()
		{
			return new TechBaugruppeEnumerator(this.table);
		}
		#endregion

		/// <summary>
		/// Indexer.
		/// </summary>
		public BaugruppenPosition this[int index]
		{
			get
			{
				// Valid range is 0 to Count-1. MoveTo changes the table's current row, so reading
				// the indexer moves the cursor.
				if(index < 0 || index > this.Count - 1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

				this.table.MoveTo(index);
				FenvitoDataRow row = this.table.CurrentDataRow;
				return new BaugruppenPosition(row);
			}
		}

		/// <summary>
		/// Den POS_ID für alle Bauteil-Elemente der TechnologiePosition setzen
		/// </summary>
		/// <param name="techPosID">ID des Bauteils</param>
		public void SetTechPosIDForElements(int techPosID)
		{
			// Each item wraps its table row, so setting TechPosID writes into the table before it
			// is saved.
			foreach(BaugruppenPosition item in this)
			{
				item.TechPosID = techPosID;
			}
		}

		/// <summary>
		/// Alles updaten.
		/// </summary>
		/// <param name="techPosID">ID des Bauteils.</param>
		/// <param name="fürAuftrag"></param>
		/// <returns>Erfolg ja oder nein.</returns>
		public bool Update(int techPosID, bool fürAuftrag)
		{
			try
			{
                if (this.table != null)
				{
					// Order matters. IDs are set and technologies copied before the table is
					// saved. Queued technologies are removed from the tree only after the save
					// succeeds, and the queue is then cleared so they are not removed twice.
					this.SetTechPosIDForElements(techPosID);
					
					// abfrage nach kopienummer ist überflüssig, wenn die originale vor der Kopie gespeichert wird
					EnsureTechnologienKopiert(fürAuftrag);
					this.table.Update(true);

					if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
					{
						Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
						DeletedTechnologies.Clear();
					}


				}
				else
					return false;


				return true;
			}
			catch(Exception e)
			{
				// Only the message of the original exception is carried over.
				throw new ApplicationException(e.Message);
			}
		}

		/// <summary>
		/// Every new position, and every one still pointing to an original (KopieNummer 0), gets
		/// its own copy before saving. Saved rows therefore reference copies.
		/// </summary>
		private void EnsureTechnologienKopiert(bool fürAuftrag)
		{
			foreach (BaugruppenPosition bgPos in this)
			{
				if (bgPos.IsNew || bgPos.Technologie.KopieNummer == 0)
				{
					bgPos.Technologie = bgPos.Technologie.CopyForTechnologie(fürAuftrag);
					bgPos.Technologie.LeaveEditmode();
				}
			}
			table.Fehlerdiagnose_SpeichernErlauben = true;
		}

		/// <summary>
		/// Position löschen.
		/// </summary>
		/// <param name="bgPos">Zu löschende Position.</param>
		/// <param name="removeDirect">Sofort in der Datenbank übernehmen.</param>
		public bool Remove(BaugruppenPosition bgPos, bool removeDirect)
		{
			try
			{
				if (DeletedTechnologies == null)
				{
					DeletedTechnologies = new ArrayList();
				}

				// Only technologies of already stored positions are queued for removal.
				if (!bgPos.IsNew)
				{
					DeletedTechnologies.Add(bgPos.Technologie.ID);
				}

				table.DeleteRow(bgPos.Row.Cursor);

				// Without removeDirect, the row deletion and the queued technologies wait for the
				// next Update.
				if (removeDirect)
				{
					EnsureTechnologienKopiert(false);
					table.Update();

					if (DeletedTechnologies != null && DeletedTechnologies.Count > 0)
					{
						Technologie.DeleteFromTechnologiebaum(DeletedTechnologies);
						DeletedTechnologies.Clear();
					}
				}
				return true;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message);
			}		
		}
	}
}
