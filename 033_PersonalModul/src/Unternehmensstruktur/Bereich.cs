using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace Unternehmensstruktur
{
	/// <summary>
	/// The Bereich (Region?) represents a node in a tree, which itself is representing the corporate structure.
	/// </summary>
	public class Bereich : ILockableDatensatz
	{
		/// <summary>
		/// Just a little help: In some rare cases, when the nodes themselves don't have inherent constraints,
		/// the '.'-character should not be used either
		/// </summary>
		public static readonly Char[] Separators = new Char[] { '\\', '/', '.' };

		DB_Connection dbConn;

		/// <summary>
		/// Datebank ID des Bereiches (0 für das Wurzelelement)
		/// </summary>
		public int BereichID;

		/// <summary>
		/// Datenbank ID des Mitarbeiters, der der Leiter des Bereiches ist
		/// </summary>
		public int leiterID;

		/// <summary>
		/// Datenbank ID des Bereichstyps
		/// </summary>
		public int typID;

		/// <summary>
		/// Beschreibung des Bereiches
		/// </summary>
		public string bemerkung; //Beschreibung

		/// <summary>
		/// Name des Bereichs
		/// </summary>
		public string bezeichnung; //Name

		/// <summary>
		/// ID des Bereiches
		/// </summary> 
		public int ID
		{			
			get { return BereichID; }
		}
        
		int left;
		int right;
		int level;

		private bool isNew = false;

		/// <summary>
		/// Wert der Auskunft darüber geben kann, ob es sich bei diese Instanz um diejenige
		/// handelt, die gerade im Editiermodus ist.
		/// </summary>
		DataRowLocker rowVersionInfo;

		/// <summary>
		/// Gibt alle Bereichstypen als IList zurück
		/// </summary>
		public IList BereichTypen
		{
			get { return GetBereichTypen(); }
		}

		/// <summary>
		/// Gibt an, ob dieser Bereich erst angelegt worden ist
		/// </summary>
		public bool IsNew
		{
			get { return isNew; }
		}

		private bool isModified = false;

		/// <summary>
		/// Gibt an, ob der Bereich geändert wurde
		/// </summary>
		public bool Modified
		{
			get { return isModified; }
		}

		private bool isDeleted = false;

		/// <summary>
		/// Gibt an, ob der Betriebsbereich gelöscht wurde
		/// </summary>
		public bool IsDeleted
		{
			get { return isDeleted; }
		}

		/// <summary>
		/// Die Hierarchieebene des Bereiches
		/// </summary>
		public int Level
		{
			get { return level; }
		}

		/// <summary>
		/// Erzeugt einen völlig neuen Bereich.
		/// </summary>
		/// <param name="typ"></param>
		/// <param name="bezeichnung"></param>
		/// <param name="bemerkung"></param>
		public Bereich(string bezeichnung, int typ, string bemerkung)
		{
			dbConn = User.Current.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();

				this.bezeichnung = bezeichnung;
				this.bemerkung = bemerkung;
				typID = typ;
				right = int.Parse(dbConn.gettext("SELECT rgt FROM Bereiche WHERE BereicheID=0"));

				// Opens a two-slot gap at the current right value: every node right of it shifts
				// left by 2, and every node whose rgt is at or beyond it widens by 2. Example:
				// right=5 gives a new node with lft=5 and rgt=6, and a former rgt of 5 becomes 7.
				// Only rows with root = 0 are shifted.
				dbConn.nonquery("UPDATE Bereiche set lft = lft + 2 where root = 0 and lft >?", new Parameter("rgt", right));
				dbConn.nonquery("UPDATE Bereiche set rgt = rgt + 2 where root = 0 and rgt >=?", new Parameter("rgt", right));

				BereichID = dbConn.NextAvailableID("Bereiche", "BereicheID");

				// The new row takes the two freed slots, so rgt - lft = 1 marks it as a leaf.
				dbConn.InsertValues("Bereiche", new Parameter("BereicheID", BereichID), new Parameter("lft", right),
					                                    new Parameter("rgt", right + 1), new Parameter("typID", typ),
					                                    new Parameter("aBemerkung", bemerkung), new Parameter("aBez", bezeichnung));
				left = right;
				right = right + 1;
				if (ID == 0)
				{
					level = 0;
				}
				else
				{
					// Depth equals the number of nodes whose lft..rgt range contains this node's
					// lft, the node itself included, so one is subtracted. Example: root, then a
					// child, then a grandchild gives a count of 3 for the grandchild and a level
					// of 2.
					string levelq = "SELECT count(*) AS level FROM Bereiche AS node1, Bereiche AS node2 WHERE "
					                + "node1.root=0 AND node2.root=0 AND node1.lft BETWEEN node2.lft AND node2.rgt AND "
					                + "node1.bereicheID=" + ID + " GROUP BY node1.lft";
					string levelresult = dbConn.gettext(levelq);
					// No row yields level 0, the same as the root.
					if (levelresult == null)
					{
						levelresult = "1";
					}
					level = int.Parse(levelresult) - 1;
				}

				rowVersionInfo = CreateDataRowLocker();

				dbConn.Commit();

				// The constructor already writes the row, so the instance counts as new and
				// unsaved; Reject then deletes the row again.
				isModified = true;
				isNew = true;
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Ruft die Daten eines Bereiches aus der Datenbank ab.
		/// </summary>
		/// <param name="BereichID"></param>
		public Bereich(int BereichID)
		{
			dbConn = User.Current.Datenbankverbindung;
			this.BereichID = BereichID;
			Load();
		}

		/// <summary>
		/// Manuelles Construieren, insbesondere im EditingModus, da dann auch Bereiche ohne DB-ID
		/// erzeugt wrefen
		/// </summary>
		/// <param name="id"></param>
		/// <param name="bezeichnung"></param>
		public Bereich(int id, string bezeichnung)
		{
			BereichID = id;
			this.bezeichnung = bezeichnung;

			isModified = true;
		}

		/// <summary>
		/// Läd die Werte des Datensatzes aus der Datenbank
		/// </summary>
		private void Load()
		{
			using (DataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM Bereiche WHERE BereicheID=" + this.ID))
			{
				if (!reader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der Bereich konnte nicht gefunden werden"));
				}

				right = reader.GetInt32("rgt");
				left = reader.GetInt32("lft");
				bezeichnung = reader.GetString("aBez");
				string tmp = reader.GetString("aBemerkung");
				// The literal "[NULL]" is stored for an empty remark and is mapped back to an
				// empty string.
				bemerkung = (tmp == "[NULL]" ? "" : tmp);
				typID = reader.GetInt32("typID");
				leiterID = reader.GetNullsafeInt("leiterID");
			}

			if (ID == 0)
			{
				level = 0;
			}
			else
			{
				string levelq = "SELECT count(*) AS level FROM Bereiche AS node1, Bereiche AS node2 WHERE "
				                + "node1.root=0 AND node2.root=0 AND node1.lft BETWEEN node2.lft AND node2.rgt AND "
				                + "node1.bereicheID=" + ID + " GROUP BY node1.lft";
				string levelresult = dbConn.gettext(levelq);
				level = int.Parse(levelresult==null?"1":levelresult) - 1;
			}
			// Load runs again on entering edit mode, so the locker is replaced each time.
			rowVersionInfo = CreateRowVersionInfo();
		}

		/// <summary>
		/// Speichert die Bereichsdaten in der Datenbank ab, falls die Instanz verändert wurde.
		/// </summary>
		public void Save()
		{


			try
			{
				dbConn.BeginTransaction();
				// The separators would split the name in FullPath, so a name containing one is
				// rejected before anything is written.
				if (bezeichnung.IndexOfAny(Separators) != -1)

				{
					throw new ApplicationException(
						String.Format(Sprachtools.Translate(
						              	"Die Bezeichnung darf keines der folgenden Zeichen enthalten: {0}"), new string(Separators)));
				}

				if (ID == 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Standardbereich"));

				}

				Parameter[] updatevalues = new Parameter[]
				{
					new Parameter("aBez", bezeichnung), new Parameter("aBemerkung", bemerkung),
					new Parameter("typID", (typID > 0 ? typID : 0)), new Parameter("leiterID", DB_Connection.NullsafeInt(leiterID)),
					new Parameter("lft", left), new Parameter("rgt", right),
				};
				dbConn.UpdateValues("bereiche", "bereicheID=" + BereichID, updatevalues);
				dbConn.Commit();

				isModified = false;
				isNew = false;
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Löscht die Bereichsdaten aus der Datenbank
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("DELETE FROM Bereiche WHERE BereicheID=" + BereichID);

				dbConn.Commit();
				isDeleted = true;
			}
			catch (Exception)
			{
				dbConn.Rollback();
				// Every database failure, whatever its cause, is reported as the unit being in
				// use.
				throw new ApplicationException(
					Sprachtools.Translate("Der Bereich kann nicht gelöscht werden da er bereits verwendet wird."));
			}
		}


		public void Reject()
		{
			// A new unit was already inserted by its constructor, so rejecting it means deleting
			// the row.
			if (isNew)
			{
				this.Delete();
				return;
			}
			this.LeaveEditmode();
			isModified = false;
		}

		/// <summary>
		/// Nur der Bereichsname ist editierbar, da dies von keinen weiteren Führenden Parametern abhängt
		/// -> Keine Probleme mit dem Nested Set - Model
		/// </summary>
		/// <param name="newlabel"></param>
		public void Rename(string newlabel)
		{
			if (BereichID == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Standardbereich"));
			}
			if (newlabel.IndexOfAny(Separators) != -1)
			{
				throw new ApplicationException(
					String.Format(Sprachtools.Translate("Die Bezeichnung darf keines der folgenden Zeichen enthalten: {0}")
					              , new string(Separators)));
			}
			// Only the name changes, so the lft/rgt numbering stays valid. The update is written
			// at once, outside a transaction and without calling Save.
			dbConn.UpdateValues("Bereiche", "BereicheID=" + BereichID, new Parameter("aBez", newlabel));

			bezeichnung = newlabel;
			isModified = true;
		}

		public void SetModified()
		{
			isModified = true;
		}

		/// <summary>
		/// Gibt die Beschreibung des Bereichstyps zurück
		/// </summary>
		/// <param name="typID">ID des Bereichstyps</param>
		/// <returns></returns>
		public string GetBereichTypByID(int typID)
		{
			string bezeichnung = "";
			using (DataReaderEx reader = dbConn.getResultReaderEx("SELECT aBezeichnung FROM bereicheTyp WHERE bereicheTypID = " + typID))
			{
				if (!reader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Der BereichTyp konnte nicht gefunden werden"));
				}

				
				bezeichnung = reader.GetString("aBezeichnung");
			}

			return bezeichnung;
		}

		/// <summary>
		/// Fügt einen neuen KindBereich hinzu
		/// </summary>
		/// <param name="name">Bezeichnung des neuen Bereiches</param>
		/// <param name="typ">Bereichstyp</param>
		/// <returns></returns>
		public Bereich AddChild(string name, int typ)
		{
			 Bereich newItem = null;
			try
			{
				dbConn.BeginTransaction();

				// Opens the same two-slot gap as the constructor, but across every row, without
				// the root filter. The child is placed at the parent's old rgt, which makes it the
				// last child.
				dbConn.nonquery("UPDATE Bereiche set lft = lft + 2 where lft >?", new Parameter("rgt", right));
				dbConn.nonquery("UPDATE Bereiche set rgt = rgt + 2 where rgt >=?", new Parameter("rgt", right));

				int id = dbConn.NextAvailableID("Bereiche", "BereicheID");

				if (id == 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Standard"));
				}

				dbConn.InsertValues("Bereiche", new Parameter("BereicheID", id), new Parameter("aBez", name), new Parameter("lft", right), new Parameter("rgt", right + 1), new Parameter("typID", typ));
				right += 2;
				// This replaces the locker of this parent instance, not of the child; the parent
				// is then flagged as modified, and the child as new.
				rowVersionInfo = CreateRowVersionInfo();

				dbConn.Commit();

				isModified = true;

				newItem = new Bereich(id);
				newItem.isNew = true;
			}
			catch (Exception)
			{
				dbConn.Rollback();
				throw;
			}
			return newItem;
		}

		/// <summary>
		/// Gibt eine Liste mit allen Bereichen zurück
		/// </summary>
		/// <returns>Eine Liste mit allen Bereichen</returns>
		public static IList GetListe()
		{
			IList bereichsliste = new ArrayList();

			// Counting the ancestors that contain each node gives a level that includes the node
			// itself, one higher than Level from Load. The root (ID 0) is left out, and rows come
			// in lft order, which is depth-first order.
			string q = "SELECT node1.BereicheID AS ID, node1.aBez AS Bez, count(*) AS level FROM Bereiche AS node1, Bereiche "
			           + "AS node2 WHERE node1.lft BETWEEN node2.lft AND node2.rgt AND node1.bereicheID>0 GROUP BY node1.lft";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(q))
			{
				while (reader.Read())
				{
					Bereich bereich = new Bereich(reader.GetInt32("ID"));
					bereich.level = reader.GetInt32("level");

					bereichsliste.Add(bereich);
				} //while
			}
			return bereichsliste;
		} //GetListe()

		/// <summary>
		/// Gibt die Liste aller Mitarbeiter innerhalb des Bereichs mit der angegebenen ID zurück
		/// </summary>
		/// <param name="bereichID">ID des Bereichs, zu dem die Mitarbeiter gesucht werden</param>
		/// <returns>Eine ILsit mit den Mitarbeitern eines Bereichs</returns>
		public static IList GetPersonalListe(int bereichID)
		{
			IList personalliste = new ArrayList();

			string q = "SELECT PersID FROM Personal WHERE BereichID = " + bereichID + " and bMitarbeiternochaktiv = 1";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(q))
			{
				while (reader.Read())
				{
					Personal mitarbeiter = new Personal(reader.GetInt32("PersID"));
					personalliste.Add(mitarbeiter);
				} //while
			}
			return personalliste;
		} //GetPersonalListe()

		/// <summary>
		/// Gibt die Liste aller Mitarbeiter innerhalb des Bereichs mit der angegebenen ID
		/// und aller Unterbereiche zurück
		/// </summary>
		/// <param name="bereichID">ID des Bereichs, zu dem die Mitarbeiter gesucht werden</param>
		/// <returns>Eine ILsit mit den Mitarbeitern eines Bereichs</returns>
		public static IList GetPersonalListeAll(int bereichID)
		{
			Bereich bereich = new Bereich(bereichID);

			IList personalliste = new ArrayList();

			IList bereiche = GetListe();

			foreach (Bereich b in bereiche)
			{
				// A unit lies inside the subtree when its lft..rgt range falls within the start
				// unit's range, the start unit included.
				if (b.left >= bereich.left && b.right <= bereich.right)
				{
					IList plist = GetPersonalListe(b.BereichID);

					foreach (Personal p in plist)
					{
						personalliste.Add(p);
					}
				}
			}

			return personalliste;
		} //GetPersonalListeAll()


		/// <summary>
		/// Gibt die Liste aller Arbeitsplätze innerhalb des Bereichs mit der angegebenen ID zurück
		/// </summary>
		/// <param name="bereichID">ID des Bereichs, zu dem die Arbeitsplätze gesucht werden</param>
		/// <returns>Eine ILsit mit den Arbeitsplätzen eines Bereichs</returns>
		public static IList GetArbeitsplätzeListe(int bereichID)
		{
			IList arbeitsplatzliste = new ArrayList();

			string q = "SELECT ArbeitsplatzID FROM Arbeitsplaetze WHERE BereicheID = " + bereichID;

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(q))
			{
				while (reader.Read())
				{
					Arbeitsplatz mitarbeiter = new Arbeitsplatz(reader.GetInt32("ArbeitsplatzID"));
					arbeitsplatzliste.Add(mitarbeiter);
				} //while
			}
			return arbeitsplatzliste;
		} //GetArbeitsplatzListe()

		/// <summary>
		/// Gibt die Liste aller Arbeitsplätze innerhalb des Bereichs mit der angegebenen ID
		/// und aller Unterbereiche zurück
		/// </summary>
		/// <param name="bereichID">ID des Bereichs, zu dem die Arbeitsplätze gesucht werden</param>
		/// <returns>Eine ILsit mit den Arbeitsplätzen eines Bereichs</returns>
		public static IList GetArbeitsplätzeListeAll(int bereichID)
		{
			Bereich bereich = new Bereich(bereichID);

			IList arbeitsplatzliste = new ArrayList();

			IList bereiche = GetListe();

			foreach (Bereich b in bereiche)
			{
				if (b.left >= bereich.left && b.right <= bereich.right)
				{
					IList plist = GetArbeitsplätzeListe(b.BereichID);

					foreach (Arbeitsplatz p in plist)
					{
						arbeitsplatzliste.Add(p);
					}
				}
			}

			return arbeitsplatzliste;
		} //GetArbeitsplätzeListeAll()

		/// <summary>
		/// Moves old and its whole subtree under ziel. It returns false when ziel lies inside old's
		/// subtree or when any step throws; the error is shown to the user instead of being raised.
		/// </summary>
		public static bool Verschieben(Bereich old, Bereich ziel)
		{
			try
			{
				// Moving a node into its own subtree would create a cycle.
				if (ziel.IsChildVon(old))
				{
					return false;
				}

				// Collects all descendants of old in lft order, so every parent comes before its
				// children. The parent IDs are captured before any renumbering.
				string getkids = "SELECT node2.bereicheID AS child FROM Bereiche AS node1, Bereiche AS node2 WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt AND node2.bereicheID IN (SELECT bereicheID from bereiche WHERE lft BETWEEN " + (old.left+1) + " AND "+old.right +") GROUP BY node2.bereicheID ORDER BY node2.lft";
				
				IList kids = User.Current.Datenbankverbindung.getSingleColumn(getkids);
				IList parentids = new ArrayList();
				foreach(string x in kids)
				{
					parentids.Add(new Bereich(Int32.Parse(x)).GetParent().BereichID);
				}



				// A temporary child of ziel reserves a slot. old takes over that lft/rgt, and the
				// placeholder row is deleted. Each step commits on its own, so a failure part-way
				// leaves a partly moved tree.
				Bereich neuerbereich = ziel.AddChild(old.bezeichnung, old.typID);
				old.left = neuerbereich.left;
				old.right = neuerbereich.right;
				old.Save();
				neuerbereich.Delete();

				//Unter bereiche verschieben
				for (int i = 0; i < kids.Count; i++)
				{
					// Descendants are reattached one by one under their recorded parents, which by
					// then have already moved.
					old = new Bereich(Int32.Parse((string)kids[i]));
					ziel = new Bereich((int)parentids[i]);
					neuerbereich = ziel.AddChild(old.bezeichnung, old.typID);
					old.left = neuerbereich.left;
					old.right = neuerbereich.right;
					old.Save();
					neuerbereich.Delete();

				}

				return true;
			}
			catch(Exception e)
			{
				ZephirEvents.Notification(e , Sprachtools.Translate("Achtung"));
				return false;
			}
		}

		public bool IsChildVon(Bereich b)
		{
			// Includes b itself, so a node counts as a child of itself.
			string getkids = "SELECT bereicheID FROM bereiche WHERE lft between " + b.left + " AND " + b.right;
			IList kids = User.Current.Datenbankverbindung.getSingleColumn(getkids);
			if(kids == null)
			{
				return false;
			}
			return kids.Contains(BereichID.ToString());
		}


		public Bereich GetParent()
		{
			if(BereichID == 0)
			{
				return this;
			}
			// Ancestors are sorted by lft descending, so the first one is the direct parent.
			string getparent = "SELECT node1.bereicheID FROM bereiche node1, bereiche node2 WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt and node2.bereicheID="
			                   + BereichID + " ORDER BY node1.lft DESC";

			IList parents = dbConn.getSingleColumn(getparent);
			if(parents == null)
			{
				return this;
			}
			return new Bereich(int.Parse((string)parents[0]));
		}
		#region private Methoden

		/// <summary>
		/// Erstellt ein ArrayList mit den Bezeichnungen der Bereichstypen
		/// </summary>
		/// <returns></returns>
		static IList GetBereichTypen()
		{
			IList typenliste = new ArrayList();

			string q = "SELECT aBezeichnung FROM BereicheTyp WHERE BereicheTypID > 0";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(q))
			{
				while (reader.Read())
				{
					typenliste.Add(reader.GetString("aBezeichnung"));
				} //while
			}
			return typenliste;
		} //GetBereichTypen()

		/// <summary>
		/// Ermittelt den Pfad im Baum anhand der ID
		/// </summary>
		/// <param name="pk"></param>
		/// <returns>Der Pfad</returns>
		public static string FullPath(int pk)
		{
			// The root has an empty path.
			if(pk == 0)
			{
				return "";
			}
			IList row;
			Bereich b = new Bereich(pk);
			string result = b.bezeichnung;
			while (true)
			{
				
				row =
					User.Current.Datenbankverbindung.getSingleRow("SELECT BereicheID, aBez FROM Bereiche WHERE lft<" + b.left +
					                                              " AND rgt>" + b.right + " ORDER BY lft desc limit 1");
				if(row == null)
				{
					break;
				}
				result = row[1].ToString() + Separators[0] + result;
				b = new Bereich(int.Parse(row[0].ToString()));
			}
			// Strips leading and trailing separators, for example one that follows an empty root
			// name.
			result = result.Trim(Separators);
			return result;
		}



		public override string ToString()
		{
			return "Bezeichnung: " + bezeichnung + "\n"
			       + "Bemerkung: " + bemerkung + "\n"
			       + "ID: " + BereichID + "\n"
			       + "Typ: " + typID + "\n"
			       + "Leiter: " + leiterID + "\n"
			       + "Modified: " + Modified;
		}
		#endregion
		#region Interaktung mit ZephirDB in Bereich

		DataRowLocker CreateRowVersionInfo()
		{
			return new DataRowLocker(User.Current, "Bereiche", "BereicheID", ID);
		}

		private DataRowLocker CreateDataRowLocker()
		{
			return new DataRowLocker(User.Current, "Bereiche", "BereicheID", ID);
		}

		public bool QueryEditmode()
		{
			try
			{
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				return false;
			}
			catch (EditmodeFailedException eefe)
			{
				throw new ApplicationException(
					String.Format(Sprachtools.Translate("Der Bereich kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird")
					              , eefe.User.VollName));
			}
		}  

		public void LeaveEditmode()
		{
			rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// Indikator ob es sich bei diese Instanz um diejenige handelt, die gerade im Editiermodus ist.
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return rowVersionInfo.Editiermodus;
			}
		}

		#endregion
	}
}
