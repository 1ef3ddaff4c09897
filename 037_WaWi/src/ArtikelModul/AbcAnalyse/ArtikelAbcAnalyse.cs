/*
 * Classifies article variants as A, B or C by revenue or gross profit from goods documents in an
 * optional date, number and category range. GetQueryEinfach builds the per-variant aggregation SQL
 * for direct positions and, when parts lists are resolved, for articles one and two parts-list
 * levels deep. AnalyseDurchführen wraps this SQL so that the result lands in the temporary table
 * ArtikelAbcZuordnung, classified either by fixed thresholds or by a running sum. GetQuery reads
 * one class from that table and Übernehmen writes the new classes into Varianten.aABC, so both
 * need a prior analysis on the same connection. DeleteTempTable drops the table, since create
 * temporary table fails while it still exists.
 */
using System;
using System.Data.SqlClient;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;
using QueryPart = System.Collections.Generic.KeyValuePair<string, string>;
using WaWi.AbcAnalyse;
using WindowsControlLibrary.Benutzerverwaltung;
using AuswertungsArt = WaWi.AbcAnalyse.AuswertungsArt;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul.AbcAnalyse
{
	public class ArtikelABCAnalyse : IDatensatz, IDatabaseRow
	{
		#region Properties

		private AuswertungsArt auswertungsArt;
		public AuswertungsArt AuswertungsArt
		{
			get
			{
				return auswertungsArt;
			}
			set
			{
				this.auswertungsArt=value;
			}
		}

		private string nummerVon;
		public string NummerVon
		{
			get
			{
				return nummerVon;
			}
			set
			{
				this.nummerVon=value;
			}
		}

		private string nummerBis;
		public string NummerBis
		{
			get
			{
				return nummerBis;
			}
			set
			{
				this.nummerBis=value;
			}
		}

		private ZephirDate datumVon;
		public ZephirDate DatumVon
		{
			get
			{
				return datumVon;
			}
			set
			{
				this.datumVon=value;
			}
		}

		private ZephirDate datumBis;
		public ZephirDate DatumBis
		{
			get
			{
				return datumBis;
			}
			set
			{
				this.datumBis=value;
			}
		}

		/// <summary>
		/// In the simple comparison both bounds are absolute values of the sort column. In the
		/// cumulative modes they are percentages of the total or absolute amounts, and the B bound
		/// is the width of the B band above A.
		/// </summary>
		private decimal untergrenzeB;
		public decimal UntergrenzeB
		{
			get
			{
				return untergrenzeB;
			}
			set
			{
				this.untergrenzeB=value;
			}
		}

		private decimal untergrenzeA;
		public decimal UntergrenzeA
		{
			get
			{
				return untergrenzeA;
			}
			set
			{
				this.untergrenzeA=value;
			}
		}

		private Kategorie kategorie;
		public Kategorie Kategorie
		{
			get
			{
				return kategorie;
			}
			set
			{
				this.kategorie=value;
			}
		}


		// Wenn true, dann werden die Artikel, deren ABC Klassifizierung 
		// sich ändert selektiert. Ändert sich die Klassifizierung nicht,
		// dann kommt der Artikel nicht in die Selektion
		private bool nurGeänderte;
		public bool NurGeänderte
		{
			get
			{
				return nurGeänderte;
			}
			set
			{
				this.nurGeänderte=value;
			}
		}

		private WaWiBereich wawiBereich;
		public WaWiBereich WaWiBereich
		{
			get
			{
				return wawiBereich;
			}
			set
			{
				this.wawiBereich=value;
			}
		}

		/// <summary>
		/// Chooses between fixed thresholds (EinfacherUmsatzvergleich) and the running-sum modes in
		/// AnalyseDurchführen.
		/// </summary>
		private BerechnungsArt berechnungsArt;
		public BerechnungsArt BerechnungsArt
		{
			get
			{
				return berechnungsArt;
			}
			set
			{
				berechnungsArt=value;
			}
		}

		/// <summary>
		/// When true, articles inside parts lists one and two levels deep also receive a share of
		/// the parts list's position value.
		/// </summary>
		private bool stücklistenAuflösen;
		
		public bool StücklistenAuflösen
		{
			get
			{
				return stücklistenAuflösen;
			}
			set
			{
				stücklistenAuflösen=value;
			}
		}

		#endregion Properties

		#region Konstruktor

		public ArtikelABCAnalyse()
		{
		}

		#endregion Konstruktor

		#region Methoden

		/// <summary>
		/// Counts null, the empty string and a boxed int 0 as empty; a decimal 0 does not equal a
		/// boxed int, so it counts as set.
		/// </summary>
		private bool IsNullOrEmpty(object obj)
		{
			return (obj==null)||(obj.Equals(""))||(obj.Equals(0));
		}

		/// <summary>
		/// The condition starts with " and ", so it must follow an existing condition. Both bounds
		/// give between, one bound gives &gt;= or &lt;=, and no bound gives an empty string,
		/// meaning no filter.
		/// </summary>
		private string BetweenTest(string fieldname, object from, object to)
		{
			if(!IsNullOrEmpty(from) && !IsNullOrEmpty(to))
				return " and "+fieldname+" between "+DbTools.ValueToDBValue(from)+" and "+DbTools.ValueToDBValue(to);
			else if (!IsNullOrEmpty(from))
				return " and "+fieldname+">="+DbTools.ValueToDBValue(from);
			else if (!IsNullOrEmpty(to))
				return " and "+fieldname+"<="+DbTools.ValueToDBValue(to);
			return "";
		}

		/// <summary>
		/// Returns the column alias used in the generated queries; SortCriteriaColumn names the
		/// matching einkaufbeleg header column for GesamtwertErrechnen. Both end with a space so
		/// they can be concatenated.
		/// </summary>
		public string SortCriteria()
		{
			if(this.AuswertungsArt==AuswertungsArt.Rohertrag)
				return "rohgewinn ";
			return "umsatz ";
		}

		public string SortCriteriaColumn()
		{
			if(this.AuswertungsArt==AuswertungsArt.Rohertrag)
				return "fpRohgewinn ";
			return "fpGesamtwert ";
		}

		/// <summary>
		/// A level outside 0..2 throws. Verkauf counts Lieferschein and Rechnung documents; any
		/// other area counts Wareneingang and Ausgangsrechnung.
		/// </summary>
		private string GetQueryEinfach(int stücklistenLevel)
		{
			if(stücklistenLevel<0 || stücklistenLevel>2)
				throw new ArgumentOutOfRangeException(Sprachtools.Translate("stücklistenLevel"));

			WindowsControlLibrary.Belege.BelegTyp typ1;
			WindowsControlLibrary.Belege.BelegTyp typ2;

			if(wawiBereich==FiBuModul.Base.WaWiBereich.Verkauf)
			{
				typ1=WindowsControlLibrary.Belege.BelegTyp.Lieferschein;
				typ2=WindowsControlLibrary.Belege.BelegTyp.Rechnung;
			}
			else
			{
				typ1=WindowsControlLibrary.Belege.BelegTyp.Wareneingang;
				typ2=WindowsControlLibrary.Belege.BelegTyp.Ausgangsrechnung;
			}

			string where1="and (eb.belegtyp="+(int)typ1+" or eb.belegtyp="+(int)typ2+") "
				+BetweenTest("eb.dateausgang", this.DatumVon, this.DatumBis)+" ";

			string selector;
			string field;

			if(stücklistenLevel==1)
			{				
				selector="sum(if (stklst1.fpNetto=0, 0, sp1.fpGesamtpreis*eap.fpGesamtpreis / stklst1.fpNetto))";
				field="sum(if (stklst1.fpNetto=0, 0, sp1.fpGesamtpreis*eap.fpGesamtpreis / stklst1.fpNetto)) - "
					+"sum(ifnull(sp1.fpEK * sp1.fpMenge * eap.fpMenge * eap.fpEKP / nullif(stklst1.fpEKpreis,0),0))";
			}
			else if (stücklistenLevel==2)
			{
				// Level 2 also multiplies by the sub-list quantity sp2.fpMenge and divides by the
				// sub-list's own net and purchase price.
				selector="sum(if (stklst2.fpNetto=0, 0, sp1.fpGesamtpreis*sp2.fpMenge*eap.fpGesamtpreis / stklst2.fpNetto))";
				field="sum(if (stklst2.fpNetto=0, 0, sp1.fpGesamtpreis*sp2.fpMenge*eap.fpGesamtpreis / stklst2.fpNetto)) - "
					+"sum(ifnull(sp2.fpEK * sp1.fpMenge * sp2.fpMenge * eap.fpMenge * eap.fpEKP / nullif(stklst2.fpEKpreis,0),0))";
			}
			else 
			{
				// Level 0 uses the position's own total and its stored gross profit.
				selector="sum(eap.fpGesamtpreis)";
				field="sum(eap.fpRohertrag)";
			}

			string queryEinfach =@"
				select 
				v.aArtikelNummer as nummer, 
				v.aBez, 
				count(v.VariantenID) as anzahlPos, "
				+selector+" as umsatz, "
				+field+@" as rohgewinn, v.aABC as oldAbc, 
				v.VariantenID as ArtikelID
				from (einkaufbeleg eb, bestellungartikelpositionen bap, einkaufartikelpositionen eap)";
			
			// Each join follows the tables its condition references (sp1 before stklst1), as the
			// database asks.
			if(stücklistenLevel==1)
				queryEinfach+=@" join stklst_positionen sp1 on sp1.StuecklistenID=bap.StuecklisteID and sp1.art="+(int)Stücklistenelementtyp.Artikel+@" 
								join stuecklisten stklst1 on stklst1.StuecklistenID=sp1.StuecklistenID 
								join Varianten v on v.variantenID=sp1.artikelID";
			else if (stücklistenLevel==2)
				queryEinfach+=@" join stklst_positionen sp1 on sp1.StuecklistenID=bap.StuecklisteID and sp1.art="+(int)Stücklistenelementtyp.Stückliste+@"  
			     				join stklst_positionen sp2 on sp2.StuecklistenID=sp1.artikelID and sp2.art="+(int)Stücklistenelementtyp.Artikel+@"  
								join stuecklisten stklst2 on stklst2.StuecklistenID=sp2.StuecklistenID 
			     				join Varianten v on v.variantenID=sp2.artikelID";
			else
				queryEinfach+=" join Varianten v on v.variantenID=bap.ArtikelID ";
			
			if(Kategorie!=null)
				queryEinfach+=@"
					join kategorien kat on kat.KategorienID = "+Kategorie.KategorienID+@"
					join ArtikelKategorienzuordnung akz on akz.KategorienID=kat.KategorienID and v.BasisArtikelID=akz.BasisArtikelID ";

			queryEinfach+=@"
			where eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID
			and eap.BelegID=eb.belegID ";
			queryEinfach+= where1;
			queryEinfach+= BetweenTest("v.aArtikelnummer", this.NummerVon, this.NummerBis)+" ";
			// Grouping merges all positions of one variant; the having clause drops groups without
			// counted positions.
			queryEinfach+= "group by v.VariantenID ";
			queryEinfach+= "having anzahlPos!=0";

			return queryEinfach;
		}

		private void AnalyseDurchführenEinfachUmsatz()
		{
			// string.Compare orders numbers as text, so the range "20" to "100" throws because '2'
			// sorts after '1'.
			if(!string.IsNullOrEmpty(this.NummerBis) && string.Compare(this.NummerVon, this.NummerBis)>0)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Nummer Von darf nicht größer als Nummer Bis sein"));

			if(this.DatumVon!=null && this.DatumBis!=null && this.DatumVon>this.DatumBis)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Datum Von darf nicht größer als Datum Bis sein"));

			if(UntergrenzeB>UntergrenzeA)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Untergrenze B darf nicht größer als Untergrenze A sein"));

			// Example with UntergrenzeA 1000 and UntergrenzeB 100: 50 becomes C, 500 becomes B and
			// 1000 becomes A, since only values below a bound fall to the lower class.
			string query=@"
				create temporary table ArtikelAbcZuordnung

				select
				nummer, 
				aBez, 
				anzahlPos, 
				sum(umsatz) as umsatz,
				sum(rohgewinn) as rohgewinn,
				oldAbc, 
				ArtikelID,		
				if ("+SortCriteria()+"<"+DbTools.ValueToDBValue(UntergrenzeB)
				+", 'C', if ("+SortCriteria()+"<"+DbTools.ValueToDBValue(UntergrenzeA)+@", 'B', 'A')) as newABC
				from(";

			if(StücklistenAuflösen)
			{
				query+="(";
				query+=GetQueryEinfach(0);
				query+=")union(";
				query+=GetQueryEinfach(1);
				query+=")union(";
				query+=GetQueryEinfach(2);
				query+=")";
			}
			else
				query+=GetQueryEinfach(0);

			// Adds up one variant's rows from all parts-list levels.
			query+=")as umsatzliste group by artikelID";

			if(nurGeänderte)
				query+=" having newABC!=oldAbc ";

			User.Current.Datenbankverbindung.nonquery(query);
		}

		public void DeleteTempTable()
		{
			User.Current.Datenbankverbindung.nonquery("drop temporary table if exists ArtikelAbcZuordnung");
		}

		/// <summary>
		/// Sums the sort column over headers of both document types in the date range. Each
		/// subquery falls back to 0 so a missing type adds nothing, a null result yields 0, and
		/// decimal.Parse uses the current culture.
		/// </summary>
		private decimal GesamtwertErrechnen()
		{
			WindowsControlLibrary.Belege.BelegTyp typ1;
			WindowsControlLibrary.Belege.BelegTyp typ2;

			if(wawiBereich==FiBuModul.Base.WaWiBereich.Verkauf)
			{
				typ1=WindowsControlLibrary.Belege.BelegTyp.Lieferschein;
				typ2=WindowsControlLibrary.Belege.BelegTyp.Rechnung;
			}
			else
			{
				typ1=WindowsControlLibrary.Belege.BelegTyp.Wareneingang;
				typ2=WindowsControlLibrary.Belege.BelegTyp.Ausgangsrechnung;
			}

			string where1="b1.belegtyp="+(int)typ1+" "+BetweenTest("b1.dateausgang", this.DatumVon, this.DatumBis);
			string where2="b2.belegtyp="+(int)typ2+" "+BetweenTest("b2.dateausgang", this.DatumVon, this.DatumBis);

			string result=User.Current.Datenbankverbindung.gettext(@"select 
				  ifnull((select sum("+SortCriteriaColumn()+@") from einkaufbeleg b1 where "+where1+@"),0)
				+ ifnull((select sum("+SortCriteriaColumn()+@") from einkaufbeleg b2 where "+where2+@"),0)");
			if(result==null)
				return 0;
			else
				return decimal.Parse(result);
		}

		public void AnalyseDurchführen()
		{
			if(BerechnungsArt==BerechnungsArt.EinfacherUmsatzvergleich)
			{
				AnalyseDurchführenEinfachUmsatz();
				return;
			}
				
			// Example for ProzentualGesamtumsatz: a total of 10000 with A 80 and B 15 gives bands
			// of 8000 and 1500. Running sums up to 8000 are A, up to 9500 are B, and the rest are
			// C.
			decimal gesamtWert=GesamtwertErrechnen();
			decimal produktbereichA;
			decimal produktbereichB;

			if(this.BerechnungsArt == BerechnungsArt.ProzentualGesamtumsatz)
			{
				produktbereichA=(gesamtWert*UntergrenzeA)/100;
				produktbereichB=(gesamtWert*UntergrenzeB)/100;
			}
			else if (BerechnungsArt == BerechnungsArt.VomGesamtumsatz)
			{
				produktbereichA=this.UntergrenzeA;
				produktbereichB=this.UntergrenzeB;
			}
			else
				throw new InvalidOperationException();

			// Must run on the same connection before the statement; otherwise the running sum
			// continues from an earlier value.
			User.Current.Datenbankverbindung.nonquery("set @summe=0");


			string query=@"
			create temporary table ArtikelAbcZuordnung

			select
			*,
			@summe:=@summe+"+SortCriteria()+@" as counter,
			if (@summe<="+DbTools.ValueToDBValue(produktbereichA)+@", 'A',
				if (@summe<="+DbTools.ValueToDBValue(produktbereichB+produktbereichA)+@", 'B', 'C')) as newAbc

			from(";

			query+=@"
			select 			
			nummer,
			aBez,
			sum(anzahlPos)as anzahlPos,
			sum(umsatz) as umsatz,
			sum(rohgewinn) as rohgewinn,
			oldAbc,
			ArtikelID 
			from(";

			if(StücklistenAuflösen)
			{
				query+="(";
				query+=GetQueryEinfach(0);
				query+=")union(";
				query+=GetQueryEinfach(1);
				query+=")union(";
				query+=GetQueryEinfach(2);
				query+=")";
			}
			else
				query+=GetQueryEinfach(0);

			query+=")as zusammenfassung group by artikelID ";

			// Descending order lets the largest values fill band A first.
			query+=" order by "+SortCriteria()+" desc)as umsatzliste ";

			User.Current.Datenbankverbindung.nonquery(query);
		}


		/// <summary>
		/// nurGeänderte filters when reading here, which also covers the cumulative mode, whose
		/// table holds every article.
		/// </summary>
		public string GetQuery(char abc)
		{
			string where="select * from ArtikelAbcZuordnung kaz, Varianten v ";

			if(Kategorie!=null)
				where+=@"
					join kategorien kat on kat.KategorienID = "+Kategorie.KategorienID+@"
					join ArtikelKategorienzuordnung akz on akz.KategorienID=kat.KategorienID and v.BasisArtikelID=akz.BasisArtikelID ";

			where+=" where  v.VariantenID=kaz.ArtikelID and newabc='"+abc+"'"+BetweenTest("v.aArtikelnummer", this.NummerVon, this.NummerBis);

			if(nurGeänderte)
				where+=" and oldABC!=newAbc";

			return where;
		}

		/// <summary>
		/// Requires a prior analysis in the same database session, since the temporary table exists
		/// only there.
		/// </summary>
		public void Übernehmen()
		{
			string command=@"
				update Varianten v, ArtikelAbcZuordnung aaz 
				set v.aABC = aaz.newABC 
				where aaz.ArtikelID=v.VariantenID ";

			if(nurGeänderte)
				command+=" and aaz.oldABC!=aaz.newAbc";

			User.Current.Datenbankverbindung.nonquery(command);

		}
		#endregion Methoden

		#region IDatensatz Member

		/// <summary>
		/// IDatensatz is met without storage: IsNew is always false, ID is always 0, Save only
		/// clears the flag and Delete throws.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return false;
			}
		}

		private bool modified;
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public void SetModified()
		{
			modified=true;
		}

		public void Reject()
		{
			modified=false;
		}

		public void Delete()
		{
			throw new InvalidOperationException();
		}

		public void Save()
		{
			modified=false;
		}

		public int ID
		{
			get
			{
				return 0;
			}
		}

		#endregion
	}
}
