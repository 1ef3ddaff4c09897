using System;
using System.Collections;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.LaufendeNummern;

namespace AnlagenBuchhaltung.Kategorien
{
	/// <summary>
	/// Klasse für eine Objektorientierte Kategorie
	/// </summary>
	public class Kategorie : ILockableDatensatz
	{
		/// <summary>
		/// Zeichen zum trennen der Kategorieebenen
		/// </summary>
		public static readonly char[] Separators = {'\\', '/', '.'};

		private bool bDefault;
		private bool deleted;
		private bool isnew;
		private int anlagenkontoID;
		private int abschreibKontoID;
		private int kategorieID;
		private int kategorieNr;
		private int left;
		private int level;
		private int right;
		private int root;
		/// <summary>
		/// laufende Nummer für das ändern der Kategorie
		/// </summary>
        public LaufnummerAlpha lfdid;
		private bool modified;
		private IList anlagegüter;
		private DB_Connection dbConn;
		private User user;
		private WindowsControlLibrary.DataRowLocker rowVersionInfo;


		/// <summary>
		/// einen leeren Datensatz erstellen.
		/// </summary>
		public Kategorie()
		{
			// The connection is always that of the current user.
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
			dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

			kategorieID = 0;
			// Draws the next running number for KategorieNr from the AnlagenKategorien table.
			lfdid = new LaufnummerAlpha(NummerTyp.KategorieNr, "AnlagenKategorien", "KategorieNr");
			this.KategorieNr = Convert.ToInt32(lfdid.Nummer);	

			this.isnew = true;
		}

		/// <summary>
		/// Einen Datensatz im System Laden
		/// </summary>
		public Kategorie(User User, int KategorieID)
		{
			user = User.Current;
			dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

			this.kategorieID = KategorieID;
			Load();
		}

		/// <summary>
		/// einen neuen Datensatz erstellen. Dieser Datensatz wird noch nicht gesichert
		/// </summary>
		/// <param name="ID">Eine Eindeutige ID</param>
		/// <param name="Bezeichnung">Die Bezeichnung</param>
		public Kategorie(int ID, string Bezeichnung)
		{
			// Draws the next running number for KategorieNr from the AnlagenKategorien table.
			lfdid = new LaufnummerAlpha(NummerTyp.KategorieNr, "AnlagenKategorien", "KategorieNr");
			this.kategorieID = ID;
			this.KategorieNr = Convert.ToInt32(lfdid.Nummer);
			this.KategorieName = Bezeichnung;

			this.isnew = true;
		    modified = true;
        }

		/// <summary>
		/// The name is stored as JSON with one entry per language; reads and writes use the current
		/// user's language.
		/// </summary>
		private ZJson aKategorieName = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B);

		/// <summary>
		/// Die dieser Kategorie zugeordneten Anlagengüter
		/// </summary>
		public IList Anlagegüter
		{
			get
			{
				// A new list is built and queried on every read, with one database lookup for each
				// asset.
				anlagegüter = new ArrayList();
				foreach (string id in WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(string.Format("SELECT anlagegutID FROM anlagegut WHERE kategorieID = {0}",this.kategorieID)))
				{
					AnlagenBuchhaltung.AnlagenGüter.Anlagengut anlagengut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut(int.Parse(id));
					anlagegüter.Add(anlagengut);
				}

				return anlagegüter;
			}
		}


		/// <summary>
		/// Gibt <see langword="true"/> wenn der Datensatz gelöscht wurde.
		/// </summary>
		public bool Deleted
		{
			get{return this.deleted;}
		}
		
		/// <summary>
		/// Gibt true wenn der Datensatz im Bearbeitungsmodus ist
		/// </summary>
		public bool Editiermodus
		{
			get{return rowVersionInfo.Editiermodus;}
		}

		/// <summary>
		/// Gibt oder setzt an ob dieser Datensatz neu ist.
		/// </summary>
		public bool IsNew
		{
			get{ return isnew;	}
			set{ isnew = value;	}
		}

		/// <summary>
		/// Gibt an ob der Datensatz geändert wurde
		/// </summary>
		public bool Modified
		{
			get{	return modified; }
		}

		public bool StandardKategorie
		{
			get { return this.bDefault; }
			set { this.bDefault = value; }
		}

		/// <summary>
		/// Konto-ID des Abschreibungskontos
		/// </summary>
		public int AbschreibKontoID
		{
			get { return this.abschreibKontoID; }
			set { this.abschreibKontoID = value; }
		}

		/// <summary>
		/// Konto-ID des Anlagenkontos
		/// </summary>
		public int AnlagenkontoID
		{
			get { return this.anlagenkontoID; }
			set { this.anlagenkontoID = value; }
		}

		public int ID
		{
			get { return this.kategorieID; }
		}

		/// <summary>
		/// Gibt oder setzt die Kategoriennummer
		/// </summary>
		public int KategorieNr
		{
			get { return this.kategorieNr; }
			set { this.kategorieNr = value; }
		}

		public int Level
		{
			get { return this.level; }
		}


		/// <summary>
		/// Gibt oder setzt die Stammkategorie-ID der Kategorie
		/// </summary>
		public int Root
		{
			get { return this.root; }
			set { this.root = value; }
		}

        /// <summary>
		/// Gibt die Multilingualte bezeichnung der Kategorie in der Sprache des aktuellen Benutzers zurück
		/// </summary>
        public string KategorieName
        {
            set { aKategorieName.SetString(value); }
            get { return aKategorieName.GetString(); }
        }

		/// <summary>
		/// Gibt die JSON-Repräsentation der Kategoriebezeichnung zurück
		/// </summary>
		public string KategorieNameJSon
        {
            get { return aKategorieName.JSON; }
        }

		/// <summary>
		/// Kind hinzufügen
		/// </summary>
		public Kategorie AddChild(string Name)
		{
			try 
			{
				// Datenbanktransaktion starten
				dbConn.BeginTransaction();

				// Nested set insert: every node right of this one's rgt shifts by 2 to open a gap;
				// the new child takes lft = old rgt and rgt = old rgt + 1, so it becomes the last
				// child of this category.
				dbConn.nonquery("UPDATE AnlagenKategorien set lft = lft + 2 where lft >?", new Parameter("rgt", this.right));
				// Uses >= so that this node's own rgt grows by 2 and still encloses the new child.
				// Example: this node 3..4 becomes 3..6 and the child gets 4..5. The in-memory
				// right field is updated after the commit.
				dbConn.nonquery("UPDATE AnlagenKategorien set rgt = rgt + 2 where rgt >=?", new Parameter("rgt", this.right));

				int i = dbConn.NextAvailableID("AnlagenKategorien", "KategorieID");
				dbConn.InsertValues("AnlagenKategorien", new Parameter("KategorieID", i), new Parameter("KategorieNr", new LaufnummerAlpha(NummerTyp.KategorieNr, "AnlagenKategorien", "KategorieNr").Nummer), new Parameter("aKategorieName", Name), new Parameter("lft", this.right), new Parameter("rgt", this.right + 1));

				// The locker is created for this.ID, the parent, and not for the new child.
				rowVersionInfo = CreateDataRowLocker();

				dbConn.Commit();
				this.right += 2;

				this.modified = true;

				// The child is reloaded from the database so that its lft/rgt and level are
				// current.
				return new Kategorie(user, i);
			}
			catch (Exception)
			{
				// Datenbanktransaktion beenden
				dbConn.Rollback();

				throw;
			}
		}

		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(WindowsControlLibrary.Benutzerverwaltung.User.Current, "AnlagenKategorien", "KategorieID", this.ID);
		}


		/// <summary>
		/// Die Kategorie wird gelöscht
		/// </summary>
		public void Delete()
		{
			try
			{
				// Standard categories must never be deleted; this check runs before the edit lock
				// is requested.
				if (this.StandardKategorie)
					throw(new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Eine Standardkategorie kann nicht gelöscht werden")));

				// The edit lock must be held before the row is removed. If another user holds it,
				// QueryEditmode throws.
				this.QueryEditmode();
				dbConn.nonquery("DELETE FROM AnlagenKategorien WHERE KategorieID=" + kategorieID.ToString());

				this.deleted = true;
			}
			catch (ApplicationException e)
			{
				deleted = false;

				// A constraint violation means the category is still referenced by other data, and
				// is reported as such.
				if (e is ZephirConstraintException)
					throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie kann nicht gelöscht werden da sie bereits verwendet wird."));
				else
					throw(e);
			}
		}
		
		/// <summary>
		/// Holt die ID der übergeordneten Kategorie
		/// </summary>
		/// <returns>
		/// Das oberste Element hat diese Kategorie als Eltern  -  In diesem Falle wird die Kategorie selbst zurückgegeben.
		/// </returns>
		public Kategorie GetParent()
		{
			// ID 1 is taken as the top element and is its own parent.
			if (this.kategorieID == 1)
				return this;

			StringBuilder hSQL = new StringBuilder();
			hSQL.Append("SELECT node1.KategorieID ");
			hSQL.Append("FROM AnlagenKategorien node1, AnlagenKategorien node2 ");
			// All ancestors enclose this node's lft/rgt; sorted by lft descending, the first row
			// is the nearest, the direct parent.
			hSQL.Append("WHERE node1.lft<node2.lft ");
			hSQL.Append("AND node1.rgt>node2.rgt and node2.KategorieID=");
			hSQL.Append(this.kategorieID);
			hSQL.Append(" ORDER BY node1.lft DESC");

			IList result = dbConn.getSingleColumn(hSQL.ToString());
			if (result == null)
				return this;

			return new Kategorie(user, int.Parse((string) result[0]));
		}

		/// <summary>
		/// Bestimmt ob diese Kategorie ein Kind einer anderen Kategorie ist.
		/// </summary>
		/// <param name="B">die Kategorie die zu überpüfende ist</param>
		public bool IsChildVon(Kategorie B)
		{
			// Selects every node whose lft lies in B's range, which includes B itself, so
			// IsChildVon(B) on B returns true.
			string SQL = string.Format("SELECT KategorieID FROM AnlagenKategorien WHERE lft between {0} AND {1}", B.left, B.right);

			IList result = this.user.Datenbankverbindung.getSingleColumn(SQL);
			if (result == null)
				return false;
			else
				return result.Contains(kategorieID.ToString());
		}

		/// <summary>
		///  Beendet den Editiermodus ohne die Änderungen zu speichern.
		///  </summary>
		public void LeaveEditmode()
		{
			if (this.rowVersionInfo != null)
				this.rowVersionInfo.LeaveEditmode();
		}

		/// <summary>
		/// lädt den Datenbankaktuellen Stand der Kategorie
		/// </summary>
		private void Load()
		{
			try
			{
				string SQL = string.Format("SELECT * FROM AnlagenKategorien WHERE KategorieID={0}", this.ID);
				using(IDataReaderEx dr = dbConn.getResultReaderEx(SQL))
				{
					if (!dr.Read())
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie konnte nicht gefunden werden"));

					this.right = dr.GetInt32("rgt");
					this.left = dr.GetInt32("lft");
					this.root = dr.GetInt32("root");
					this.kategorieNr = dr.GetInt32("kategorienr");
					this.aKategorieName = new ZJson(user.ISO639_2B, dr.GetString("aKategorieName"));
					this.bDefault = dr.GetBoolean("bDefault");
					// A missing account is read as a null-safe int; Save writes it back with
					// NullsafeInt.
					this.AnlagenkontoID = dr.GetNullsafeInt("AnlageKontoID");
					this.AbschreibKontoID = dr.GetNullsafeInt("AbschrKontoID");
					this.lfdid = new LaufnummerAlpha(this.kategorieNr.ToString());
				}

				// Counts the nodes whose range contains this node, itself included; one is
				// subtracted so that a top node has level 0. With no result the level becomes 0.
				SQL = new StringBuilder().Append("SELECT count(*) AS level ").
					Append("FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 ").
					Append("WHERE 1=1 AND node1.root = 1 AND node2.root = 1 ").
					Append("AND node1.lft BETWEEN node2.lft AND node2.rgt AND node1.KategorieID>0 AND node1.KategorieID=").Append(this.ID).
					Append(" GROUP BY node1.lft").ToString();

				string i = dbConn.gettext(SQL);
				// If the SELECT returns no row, "1" is used, giving level 0.
				level = int.Parse(i == null ? "1" : i) - 1;

				this.rowVersionInfo = CreateDataRowLocker();
			}
			catch (Exception)
			{
				// Any loading error, including a missing row, ends in this one message with the
				// ID.
				throw(new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Fehler beim Laden der Kategorie #{0}\" aufgetreten",this.ID)));
			}
		}

		/// <summary>
		///  Versucht den Editiermodus zu starten.
		///  </summary>
		public bool QueryEditmode()
		{
			try 
			{
				if (this.rowVersionInfo == null)
					this.rowVersionInfo = CreateDataRowLocker();
				// After the lock is obtained the row is read again, so editing starts from the
				// current database state and not from a stale copy.
				if (this.rowVersionInfo.QueryEditmode())
				{
					// aktuelle Version aus DB holen
					Load();
					return true;
				}
				else
					return false;
			}
			catch (WindowsControlLibrary.EditmodeFailedException e)
			{
				throw(new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird",e.User.VollName)));
			}
		}

		/// <summary>
		/// lehnt die Änderungen
		/// </summary>
		public void Reject()
		{
			// A new record that is rejected is deleted, not just taken out of edit mode.
			if (isnew)
			{
				this.Delete();
				return;
			}

			this.LeaveEditmode();

			this.modified = false;
		}

		/// <summary>
		/// Speichert diese Instanz in der Datenbank falls Sie verändert wurde.
		/// </summary>
		public void Save()
		{
            try
            {
                dbConn.BeginTransaction();

                // The separator characters split FullPath strings into levels, so a name must not
                // contain them.
                if (this.KategorieName.IndexOfAny(Separators) != -1)
                    throw(new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Kategorie darf keines der folgenden Zeichen enthalten: {0}",new string(Separators))));

                Parameter[] hParameters = new Parameter[] {
                                                              new Parameter("aKategorieName",aKategorieName.JSON),
                                                              new Parameter("KategorieNr",kategorieNr),
                                                              new Parameter("bDefault",bDefault), 
                                                              new Parameter("AnlageKontoID", DB_Connection.NullsafeInt(AnlagenkontoID)), 
                                                              new Parameter("AbschrKontoID", DB_Connection.NullsafeInt(AbschreibKontoID)), 
                                                              new Parameter("lft", left), 
                                                              new Parameter("rgt", right), 
                                                              new Parameter("root", root)};

                if (this.isnew)
                {
                    // A new record is inserted, under the next free ID if none is set yet.
                    if (kategorieID == 0)
                        kategorieID = dbConn.NextAvailableID("AnlagenKategorien", "KategorieID");
                    Parameter[] iParameters = new Parameter[hParameters.Length + 1];
                    iParameters[0] = new Parameter("KategorieID", kategorieID);
                    hParameters.CopyTo(iParameters, 1);
                    dbConn.InsertValues("AnlagenKategorien", iParameters);
                }
                else
                    // Writes lft, rgt and root back as well; a Save on an out-of-date instance
                    // overwrites tree positions that changed in the meantime.
                    dbConn.UpdateValues("AnlagenKategorien", "KategorieID=" + kategorieID.ToString(), hParameters);

                dbConn.Commit();
                this.modified = false;
                this.isnew = false;
            }
            catch (Exception)
            {
                dbConn.Rollback();
                throw;
            }
		}

		/// <summary>
		/// markiert den datensatz als modifiziert
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}

		/// <summary>
		/// Gibt den vollen Pfad einer Kategorie zurück
		/// </summary>
		public static string FullPath(User User, int PK)
		{
			// 0 stands for no category and gives an empty path.
			if (PK == 0)
				return "";

			IList result;
			Kategorie B = new Kategorie(User,PK);
			string path = B.KategorieName;

			// Walks upward one ancestor at a time: the enclosing node with the largest lft is the
			// direct parent. The loop ends once no row encloses B.
			while((result = User.Datenbankverbindung.getSingleRow("SELECT KategorieID, aKategorieName FROM AnlagenKategorien WHERE lft<" + B.left.ToString() + " AND rgt>" + B.right.ToString() + " ORDER BY lft desc limit 1"))!=null)
			{
				path = new ZJson(WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B, result[1].ToString()).GetString() + Separators[0].ToString() + path;
				B = new Kategorie(User,int.Parse(result[0].ToString()));
			}

			// Removes separators left at either end of the joined path.
			path = path.Trim(Separators);
			return path;
		}

		static public IList GetAnlagegutListe(User User, int KategorieID)
		{
			IList retVal = new ArrayList();
			string SQL = "SELECT AnlagegutID FROM Anlagegut WHERE KategorieID =" + KategorieID.ToString();
			using (IDataReaderEx dr = User.Datenbankverbindung.getResultReaderEx(SQL))
			{
				while(dr.Read())
				{
					AnlagenBuchhaltung.AnlagenGüter.Anlagengut Anlagengut = new AnlagenBuchhaltung.AnlagenGüter.Anlagengut(dr.GetInt32("AnlagegutID"));
					retVal.Add(Anlagengut);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Die Anlagegüter einer Kategorie und aller Unterkategorien auflisten
		/// </summary>
		public static IList GetAnlagegutListeAll(User user, int kategorieID)
		{
			Kategorie kat = new Kategorie(user, kategorieID);
			IList returnList = new ArrayList();

			foreach (AnlagenBuchhaltung.Kategorien.Kategorie kategorie in Kategorie.GetListe(user))
			{
				// A node is in the subtree when its lft/rgt lies inside the range of kat, kat
				// itself included.
				if ((kategorie.left >= kat.left) && (kategorie.right <= kat.right))
				{
					foreach (AnlagenBuchhaltung.AnlagenGüter.Anlagengut anlagengut in GetAnlagegutListe(user, kategorie.kategorieID))
					{
						returnList.Add(anlagengut);
					}
				}
			}
			return returnList;
		}

		/// <summary>
		/// Gibt eine Liste aller Anlagenkategorien zurück
		/// </summary>
		static public IList GetListe(User User)
		{
			IList retVal = new ArrayList();
			
			// Level is the number of nodes whose range contains node1, counting node1 itself. Rows
			// with ID 0 or below are skipped.
			string SQL = "SELECT node1.KategorieID AS ID, node1.aKategorieName AS Bez, count(*) AS level FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 WHERE node1.lft BETWEEN node2.lft AND node2.rgt AND node1.KategorieID>0 GROUP BY node1.lft";
			using (IDataReaderEx dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(SQL))
			{
				while(dr.Read())
				{
					Kategorie Kategorie = new Kategorie(User,dr.GetInt32("ID"));
					// Here level keeps the count with the node itself included and is not reduced
					// by one, so it is one higher than the value Load computes.
					Kategorie.level = dr.GetInt32("level");
					retVal.Add(Kategorie);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Verschiebt eine Kategorie und dessen Unterkategorien in eine andere
		/// </summary>
		/// <param name="user">Benutzerinformationen</param>
		/// <param name="old">Zu verschiebendes Element</param>
		/// <param name="ziel">Ziel wohin die Kategorie verschoben wird</param>
		public static bool Verschieben(User user, Kategorie old, Kategorie ziel)
		{
			try
			{
				// A target inside the moved subtree would put the subtree under itself; false is
				// returned and nothing changes.
				if(ziel.IsChildVon(old))
					return false; // Zirkuläre Verschiebung verhindert

				// Lists all descendants of old (lft strictly inside old's range), ordered by lft,
				// so each parent is moved before its children and is already under the target when
				// its children are re-attached.
				string SQL = new StringBuilder().Append("SELECT node2.KategorieID AS child ").
					Append("FROM AnlagenKategorien AS node1, AnlagenKategorien AS node2 WHERE node1.lft<node2.lft AND node1.rgt>node2.rgt ").
					Append("AND node2.KategorieID IN (SELECT KategorieID from AnlagenKategorien WHERE lft BETWEEN ").
					Append(old.left+1).Append(" AND ").Append(old.right).Append(") GROUP BY node2.KategorieID ORDER BY node2.lft").ToString();

				IList children = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn(SQL);
				IList parents = new ArrayList();

				// Kategorie freistellen
				foreach(string pk in children)
				{
					parents.Add(new Kategorie(user,int.Parse(pk)).GetParent().kategorieID);
				}

				// Each move goes through a placeholder: AddChild opens a free lft/rgt slot under
				// the target, the moved node takes over that slot, and the placeholder row is then
				// deleted.
				Kategorie hl = ziel.AddChild(old.KategorieNameJSon);

				old.left = hl.left;
				old.right = hl.right;
				old.Save();
				hl.Delete();

				// children and parents are parallel lists; index i of parents is the old parent of
				// child i, which by then already sits in its new place.
				for (int i = 0; i < children.Count; i++)
				{
					old = new Kategorie(user,int.Parse((string) children[i]));
					ziel = new Kategorie(user,(int) parents[i]);
					hl = ziel.AddChild(old.KategorieNameJSon);

					old.left = hl.left;
					old.right = hl.right;
					old.Save();
                    hl.Delete();
				}

				return true;
			}
			catch (Exception e)
			{
				ZephirEvents.Notification(e, WindowsControlLibrary.Globalization.Sprachtools.S_Achtung);

				return false;
			}
		}
	}
}
