/*
 * Keeps a pool of Arbeitskraft members whose membership is stored as rows in poolZuo, each linking
 * the pool's poolID to a ressourcenHeaderID. MemberList loads those rows into an in-memory list
 * and reuses that list until Modified is set, and most other members work on it. Adding or
 * removing a member writes the poolZuo row first and then updates the list. KickEntlassene and
 * KickKollisionen only prune the in-memory list and never touch the database. UnterTyp is resolved
 * lazily from its ID, and each change to it is recorded in the pool's History.
 */
using System;
using System.Collections;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;
using DatabaseLibrary;

using PPS.Konstanten;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Planung;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Ressourcen.Pool
{
    public class Lohnpool : PoolBase
    {
        private User user;

        /// <summary>
        /// Returns the cached Struktur if there is one, otherwise builds it from untertypID on
        /// first read. An ID of 0 means no subtype and yields null; nothing is cached then, so
        /// later reads test the ID again.
        /// </summary>
        public override Struktur UnterTyp
        {
            get
            {
                // Cache/Initialisierung
                if (untertyp != null)
                    return untertyp;
                
                if (untertypID != 0)
                    return untertyp = new Struktur(User.Current, untertypID);

                return null;
            }
            set
            {
                // Writes a History entry with the old and new Bezeichnung for every transition
                // except null to null, taking the old value from the base class's UnterTyp.
                // Example: changing from "A" to "B" logs ("A","B"), and clearing logs ("A","").
                if (base.UnterTyp == null && value != null)
                    this.History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME));
                else if (base.UnterTyp != null && value == null)
                    this.History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, "", Konstanten.Konstanten.UTYP_PROPNAME));
                else if (base.UnterTyp != null && value != null)
                    this.History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, Konstanten.Konstanten.UTYP_PROPNAME));

                this.untertyp = value;
                // Keeps the ID in step with the object, so a null subtype is stored as ID 0, which
                // the getter reads as no subtype.
                this.untertypID = untertyp != null ? untertyp.StrukturID : 0;
            }
        }
        /// <summary>
        /// Always reports Arbeitskraftpool, whatever the pool contains.
        /// </summary>
        public StrukturTyp Typ
        {
            get
            {
                return StrukturTyp.Arbeitskraftpool;
            }
        }

        public ArrayList ArbeitkraftIDListe;

        DB_Connection dbConn;

        /// <summary>
        /// erzeugt eine Instanz der Klasse Arbeitskraftpool
        /// </summary>
        public Lohnpool() : base(User.Current, PoolTyp.LohnPool)
        {
            dbConn = User.Current.Datenbankverbindung;
        }
        /// <summary>
        /// erzeugt eine Instanz der Klasse Arbeitskraftpool
        /// </summary>
        public Lohnpool(int id) : base(id)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
        }
        /// <summary>
        /// erzeugt eine Instanz der Klasse Arbeitskraftpool
        /// </summary>
        public Lohnpool(string nummer) : base(nummer, PoolTyp.LohnPool)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
        }


        /// <summary>
        /// Cached member list: null until MemberList is first read, and replaced by a fresh
        /// database load whenever Modified is true at read time.
        /// </summary>
        ArrayList zugewieseneArbeitskräfte = null;
        public override ArrayList MemberList
        {
            get
            {
                //wurde bisher nichts an der Zuordnungsmenge geändert, kann die im Speicher gehaltene Liste zurückgegeben werden
                if (zugewieseneArbeitskräfte != null && !Modified)
                    return zugewieseneArbeitskräfte;

                //sonst wird die Liste neu geladen
                zugewieseneArbeitskräfte = FillPoolWithItsMembers();
                return zugewieseneArbeitskräfte;
            }
        }

        public override void KickEntlassene(DateTime nach)
        {
            if (MemberList != null)
            {
                // MemberList is read first because its getter fills zugewieseneArbeitskräfte. The
                // loop runs backwards so RemoveAt does not shift entries still to be checked.
                // Members not active after the given date are dropped from the list only, not from
                // poolZuo.
                for (int i = zugewieseneArbeitskräfte.Count - 1; i >= 0; i--)
                {
                    if (!((Arbeitskraft)zugewieseneArbeitskräfte[i]).NochAktivNach(nach) )
                        zugewieseneArbeitskräfte.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes from the in-memory list each member that already appears in elrOrResList,
        /// matched by RessourcenHeaderID. Entries may be resource objects themselves or
        /// EigenleistungRessourcen wrapping one in Ressource; other types are ignored. An object
        /// implementing IRessourcenInterface takes the first branch.
        /// </summary>
        public override void KickKollisionen(ArrayList elrOrResList)
        {
            if (MemberList == null) return;

            //über alle reservierten Ressourcen iterieren
            foreach (object res in elrOrResList)
            {
                if (res is IRessourcenInterface)
                {
                    IRessourcenInterface iri = res as IRessourcenInterface;
                    for (int j = zugewieseneArbeitskräfte.Count - 1; j >= 0; j--)
                    {
                        //ich muss die Ressource über die ID suchen.
                        //Bei der List.Contains-Methode wird immer Equals aufgerufen und die dabei berücksichtigten Felder
                        //sind bei unterschiedlichen Instanzen bezogen auf das identifizierende Feld unterschiedlich
                        if (((Arbeitskraft)zugewieseneArbeitskräfte[j]).RessourcenHeaderID == iri.RessourcenHeaderID)
                        {
                            zugewieseneArbeitskräfte.RemoveAt(j);
                            // Stops after the first match, so each reserved entry removes at most
                            // one member; a header present twice in the pool would need two
                            // reserved entries to remove both.
                            break;
                        }
                    }
                }
                else if (res is EigenleistungRessourcen)
                {
                    EigenleistungRessourcen er = res as EigenleistungRessourcen;
                    for (int j = zugewieseneArbeitskräfte.Count - 1; j >= 0; j--)
                    {
                        //ich muss die Ressource über die ID suchen.
                        //Bei der List.Contains-Methode wird immer Equals aufgerufen und die dabei berücksichtigten Felder
                        //sind bei unterschiedlichen Instanzen bezogen auf das identifizierende Feld unterschiedlich
                        if (((Arbeitskraft)zugewieseneArbeitskräfte[j]).RessourcenHeaderID == er.Ressource.RessourcenHeaderID)
                        {
                            zugewieseneArbeitskräfte.RemoveAt(j);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// liefert die im DB Zugeordneten Ressourcen
        /// </summary>
        private ArrayList FillPoolWithItsMembers()
        {
            ArrayList members = new ArrayList();          

            string sqlstr = "";
            sqlstr += "SELECT rh.RessourcenID ";
            sqlstr += "FROM poolZuo pz, ressourcenHeader rh ";
            sqlstr += "WHERE pz.ressourcenHeaderID = rh.ressourcenHeaderID ";
            // Selects by poolID, and each matching poolZuo row becomes one member, so an empty
            // pool yields an empty list rather than null.
            sqlstr += "AND pz.poolID = " + poolID.ToString();

            //query
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            {
                while (reader.Read())
                {
                    int id = reader.GetInt32("ressourcenID");

                    // Converts the stored RessourcenID into an Arbeitskraft through
                    // GetArbeitskraft, so the list holds only Arbeitskraft instances, which the
                    // casts in the Kick methods and EnthaeltInaktiveArbeitskräfte rely on.
                    members.Add(Arbeitskraft.GetArbeitskraft(id));
                }
            }
            return members;
        }

        /// <summary>
        /// Counts the poolZuo rows for the given pool ID directly in the database without loading
        /// any members; returns 0 if the query yields no row.
        /// </summary>
        public static int GetAnzahlSubRessourcen(int LohnPoolID)
        {
            using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx("Select count(ressourcenHeaderID) as cnt from poolZuo where poolID=" + LohnPoolID.ToString()))
            {
                if (rdr.Read())
                    return rdr.GetInt32("cnt");
            }
            return 0;
        }

        public override void PoolMemberHinzufügen(IRessourcenInterface iri)
        {
            // Anything other than an Arbeitskraft, including null, is ignored without error. A
            // duplicate, matched by ID against the current members, throws an ApplicationException
            // before anything is written.
            if (iri != null && iri is Arbeitskraft)
            {
                foreach (IRessourcenInterface ari in MemberList)
                {
                    if (iri.ID == ari.ID)
                        throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die ausgewählte Ressource {0} ist bereits in der Liste vorhanden.", ari.Nummer + " - " + ari.Bezeichnung));
                }
                
                Arbeitskraft ak = iri as Arbeitskraft;

                //Zuordnung zur DB hinzufügen
                SavePoolMemberZuordnung(iri);
                MemberList.Add(ak);
                ZuordnMengeGeändert = true;
            }
        } 
        public override void PoolMemberEntfernen(IRessourcenInterface iri)
        {
            if (iri != null && iri is Arbeitskraft)
            {
                Arbeitskraft ak = iri as Arbeitskraft;

                // Deletes the database row first and then drops the instance from the cached list;
                // arguments that are not an Arbeitskraft are ignored.
                RemovePoolMemberZuordnung(iri);
                MemberList.Remove(ak);
                ZuordnMengeGeändert = true;
            }
        }

        /// <summary>
        /// liefert eine Liste aller Arbeitskräfte zurück, die nicht mehr aktiv sind
        /// </summary>
        public ArrayList EnthaeltInaktiveArbeitskräfte()
        {
            // Builds a new list of the members whose NochAktiv is false. The pool itself is not
            // changed, and a pool whose members are all active gives an empty list.
            ArrayList lst = new ArrayList();

            foreach (Arbeitskraft ak in MemberList)
                if (!ak.NochAktiv)
                    lst.Add(ak);

            return lst;
        }


        public override Kostenobjekt GetNeueKostenAusStamm()
        {
            // Returns the pool's existing Kostenobjekt rather than building a new one.
            return Kostenobjekt;
        }
        public override ArrayList ReferenzierteObjekteLaden()
        {
            // The referenced objects are the members, so this method and ReferenziertePositionen
            // can trigger the database load in MemberList.
            return MemberList;
        }
        public override ArrayList ReferenziertePositionen
        {
            get
            {
                return ReferenzierteObjekteLaden();
            }
        }
    }

}
