/*
 * Manages a pool of machines whose members are read from the database by joining the pool
 * assignment table to the resource headers. MemberList caches the loaded machines and reloads them
 * whenever the cache is empty or Modified is set. Adding or removing a member first writes the
 * assignment through the base class, then updates the cached list and sets ZuordnMengeGeändert.
 * Helper methods list, detect or remove decommissioned machines, and KickKollisionen drops cached
 * members whose resource header appears in a given list.
 */
using System;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using System.Collections;

using PPS.Ressourcen.Maschinen;
using PPS.Planung.Arbeitsgänge;
using PPS.Konstanten;

namespace PPS.Ressourcen.Pool
{
	public class Maschinenpool : PoolBase
	{
		#region Felddeklarationen
		User user;
		DB_Connection dbConn=null;
		
		/// <summary>
		/// Cache that the MemberList getter fills; it stays null until that getter first runs.
		/// </summary>
		ArrayList zugewieseneMaschinen;
		#endregion

		#region Properties
		public StrukturTyp Typ{get{return StrukturTyp.Maschinenpool;}}
		#endregion
		#region Konstruktoren

		public Maschinenpool():base(User.Current, PPS.Ressourcen.Pool.PoolTyp.MaschinenPool)
		{
			dbConn=User.Current.Datenbankverbindung;
			user=User.Current;
		}

		public Maschinenpool(int id) : base(id)
		{
			dbConn=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			user=User.Current;
		}

		public Maschinenpool(string nummer):base(nummer, PPS.Ressourcen.Pool.PoolTyp.MaschinenPool)
		{
			user=User.Current;
			dbConn=user.Datenbankverbindung;
		}
		#endregion
		#region Methoden
		public override WindowsControlLibrary.Strukturen.Struktur UnterTyp
		{
			get
			{
				// Returns the cached subtype if there is one, otherwise builds it from untertypID;
				// an id of 0 means there is no subtype and gives null.
				if (untertyp!=null) return untertyp;
				if (untertypID!=0)
				{
					return untertyp=new WindowsControlLibrary.Strukturen.Struktur(User.Current, untertypID);
				}
				else return null;
			}
			set {
				// A history entry is written only when the old or new value is non-null, e.g. null
				// to X logs ("", X.Bezeichnung); null to null logs nothing.
				if (base.UnterTyp == null && value != null) {
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME));
				} else if (base.UnterTyp != null && value == null) {
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.UnterTyp.Bezeichnung, "", Konstanten.Konstanten.UTYP_PROPNAME));
				} else if (base.UnterTyp != null && value != null) {
					History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME));
				}
				untertyp = value;
				// Keeps the id in step with the object, so clearing the subtype stores 0 and the
				// getter later returns null.
				untertypID = value != null ? value.StrukturID : 0;
			}
		}

		/// <summary>
		/// Kollisionen durch Member machen, die es schon gibt...
		/// </summary>
		/// <param name="elrOrResList"></param>
		public override void KickKollisionen(ArrayList elrOrResList)
		{
			// Reading MemberList also loads zugewieseneMaschinen, so the loops below can index the
			// cache.
			if(MemberList == null)
				return;

			foreach(object o in elrOrResList)
			{				
				if(o is IRessourcenInterface)
				{
					IRessourcenInterface ri = o as IRessourcenInterface;
					// Scans backwards and removes only the first match found from the end, then
					// stops.
					for(int i = zugewieseneMaschinen.Count -1; i >= 0; i--)
					{
						if(((Maschine)zugewieseneMaschinen[i]).RessourcenHeaderID == ri.RessourcenHeaderID)
						{
							zugewieseneMaschinen.RemoveAt(i);
							break;
						}
					}
				}
				else if(o is EigenleistungRessourcen)
				{
					// A self-service entry is matched through the header id of its wrapped
					// resource.
					EigenleistungRessourcen ele = o as EigenleistungRessourcen;
					for(int i = zugewieseneMaschinen.Count -1; i >= 0; i--)
					{
						if(((Maschine)zugewieseneMaschinen[i]).RessourcenHeaderID == ele.Ressource.RessourcenHeaderID)
						{
							zugewieseneMaschinen.RemoveAt(i);
							break;
						}
					}
				}
			}
		}
		public override void PoolMemberHinzufügen(IRessourcenInterface iri)
		{
			// A null argument or a non-machine is ignored without any error.
			if (iri !=null && iri is Maschine)
			{
				foreach(IRessourcenInterface ri in MemberList)
				{
					// Duplicates are detected by ID, not by reference, and abort the whole add.
					if (iri.ID == ri.ID) throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die ausgewählte Ressource {0} ist bereits in der Liste  vorhanden.",ri.Nummer +" - "+ri.Bezeichnung));
				}
                var ri_ = iri as Maschine;
                // The assignment is persisted before the list changes, so if the save throws the
                // cached list stays as it was.
                SavePoolMemberZuordnung(iri);
                MemberList.Add(ri_);
                ZuordnMengeGeändert = true;
            }
		}
		public override void PoolMemberEntfernen(IRessourcenInterface iri)
		{
			if (iri!=null && iri is Maschine)
			{
				var ri = iri as Maschine;
                // Removal uses the same order: persist first, then update the in-memory list.
                RemovePoolMemberZuordnung(iri);
                MemberList.Remove(ri);
                ZuordnMengeGeändert = true;
            }
		}

        public ArrayList EnthaeltStillglMaschinen()
        {
            // Returns a new list, which is empty when no member is decommissioned.
            ArrayList ret = new ArrayList();
            foreach (Maschine m in MemberList)
            {
                if (m.MaschineStillgelegt)
                {
                    ret.Add(m);
                }
            }
            return ret;
        }

        public bool EsM()
        {
            bool ret = false;
            // Checks every member without stopping early and returns true if any one of them is
            // decommissioned.
            foreach (Maschine m in MemberList)
            {
                if (m.MaschineStillgelegt)
                {
                    ret = true;
                }
            }
            return ret;
        }

        public void StllglLöschen()
        {
            // Iterates backwards so that removing an element does not shift the entries still to
            // be checked.
            for (int i = MemberList.Count - 1; i >= 0; i--)
            {
                if (((Maschine)MemberList[i]).MaschineStillgelegt)
                {
                    this.PoolMemberEntfernen((Maschine)MemberList[i]);
                }
            }
        }

		private ArrayList FillPoolWithItsMembers()
		{
			ArrayList retList=new ArrayList();
			
			string query="";
			query+="SELECT rh.RessourcenID ";
			query+="FROM poolZuo pz, ressourcenHeader rh ";
			query+="WHERE pz.ressourcenHeaderID = rh.ressourcenHeaderID ";
			// The pool id is concatenated into the SQL; each matching row yields one resource id.
			query+="AND pz.poolID = "+poolID.ToString();
			
			using(IDataReaderEx reader=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					// Each id is resolved to a Maschine object, so the list holds machines rather
					// than raw ids.
					retList.Add(Maschine.GetMaschine(reader.GetInt32("ressourcenID")));
				}
			}
			
			return retList;
		}

		public static int GetAnzahlSubRessourcen(int MaschinenPoolID)
		{
			using(IDataReaderEx reader=WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select count(ressourcenHeaderID) as cnt from poolZuo where poolID="+MaschinenPoolID.ToString()))
			{
				// The count query always returns one row; the 0 fallback covers an empty reader.
				if (reader.Read())
					return reader.GetInt32("cnt");
			}
			return 0;
		}
		#endregion

		#region Interface IPoolInterface
		public override ArrayList MemberList
		{
			get {
				// The cache is reused only while the pool is unmodified; otherwise the members are
				// reloaded from the database.
				if(zugewieseneMaschinen != null && Modified == false)
					return zugewieseneMaschinen;
				return zugewieseneMaschinen = FillPoolWithItsMembers();
			}
		}
        #endregion

        /// <summary>
        /// The objects this pool references are exactly its current members.
        /// </summary>
        public override ArrayList ReferenzierteObjekteLaden() { return MemberList; }
        public override ArrayList ReferenziertePositionen { get => ReferenzierteObjekteLaden(); }
    }
}
