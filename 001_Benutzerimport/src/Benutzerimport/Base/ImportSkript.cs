using WindowsControlLibrary.Base;
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Schema = Fenvito.Dal.Schema;
namespace Benutzerimport.Base
{
	/// <summary>
	/// <para> The Script, that defines how a file has to be read and how its contents have to be extracted. </para>
	/// <para> Contains the filepath, to the filecontaining the data, the codecs(charsets, that the file might be coded in), type of split (csv,txt... etc.). 
	/// To extrackt the data it needs the exact chars to split them or the startindex of the fields. </para>
	/// </summary>
	public class ImportSkript : ZephirLockableDatenklasse
	{
		private string transferdateipfad = "";
		private Dateityp format;
		private Codierung codierung;
		/// <summary>
		/// -1 means not chosen. Check treats trennzeichen -1 as a missing separator.
		/// </summary>
		private int sonderzeichen = -1;
		private int trennzeichen = -1;
		private int startidx;
		/// <summary>
		/// Defaults to true, so fields are trimmed unless the script turns this off.
		/// </summary>
		private bool trimmen = true;
		private ImportTyp importtyp;
		private string kommentar = "";
		private SortedList funktion = new SortedList();
		//Funktionen die vor dem Importieren aufgerufen werden
		private ArrayList funktionVorTransfer = new ArrayList();
		private ArrayList funktionNachTransfer = new ArrayList();
		private string funktionscode = "";
		private bool importieren = true;
		private bool funktionenAktiviert;
		private string langTextVerzeichnis;
		private bool folgebelegeanlegen;
		private int profilID;
		private string[] pflichtfelder;

		/// <summary>
		/// Returns or sets if this script has to be run or if it should be ignored.
		/// </summary>
		public bool SkriptImportieren
		{
			get{return this.importieren; }
			set{this.importieren = value; }
		}

		/// <summary>
		/// <para>ruft den Pfad zum langtext ab oder übergibt ihn.</para>
		/// </summary>
		public string LangTextVerzeichnis
		{
			get{return langTextVerzeichnis; }
			set{langTextVerzeichnis = value;}
		}

		/// <summary>
		/// <para>ruft ab oder legt fest, ob Transferfunktionen mit diesem Skript ausgeführt werden sollen oder nicht</para>
		/// </summary>
		public bool FunktionenAktiviert
		{
			get{ return funktionenAktiviert; }
			set{ funktionenAktiviert = value; }
		}
		
		/// <summary>
		/// ruft das Array mit den Fehlermeldungen der Pflichtfelder ab, es wird in der Check-methode erzeugt!
		/// </summary>
		public string[] Pflichtfelder
		{
			get{return pflichtfelder; }
		}
		
		/// <summary>
		/// Returns or sets the profile id in the database to which this script belongs.
		/// </summary>
		public int ProfilID {
			get {
				return profilID;
			}
			set {
				profilID = value;
			}
		}
		
		/// <summary>
		/// <para>ruft die Script-id aus der Datenbank ab.</para>
		/// </summary>
		public int SkriptID
		{
			get{return base.ID;}
		}

		/// <summary>
		/// <para>Retruns or sets the path to the file, that has to be read, and has to be run by this script.</para>
		/// </summary>
		public string TransferdateiPfad
		{
			get{return this.transferdateipfad;}
			set{transferdateipfad = value;}
		}

		/// <summary>
		/// <para>ruft den Typ der Transferdatei (txt, csv, xml,..) ab oder ubergibt ihn.</para>
		/// </summary>
		public Dateityp Dateiformat
		{
			get{return this.format;}
			set{format=value;}
		}
		
		/// <summary>
		/// <para>ruft dasCharacterset ab, das von der Transferdatei zum Kodieren benutzt wird. Wird für XML-Dateien ignoriert.</para>
		/// </summary>
		public Codierung Codierung
		{
			get{return this.codierung;}
			set{this.codierung = value;}		
		}

		/// <summary>
		/// <para>Ubergibt oder ruft das Trennzeichen ab, das in aufgeteilten Dateien benutzt wird.  Wird für XML-Dateien ignoriert.</para>
		/// </summary>
		public int Trennzeichen
		{
			get{return this.trennzeichen;}
			set{this.trennzeichen = value;}
		}
		/// <summary>
		/// <para>Ubergibt oder ruft das Sonderzeichen, das im TXT-Format zur Einrack verwendet werden soll. Wird für XML-Dateien ignoriert.</para>
		/// </summary>
		public int Zusatztrennzeichen
        {
			get{return this.sonderzeichen;}
			set{this.sonderzeichen = value;}
		}
		/// <summary>
		/// <para>Übergibt oder ruft den Index des ersten Zeichens im TXT-Format ab, das für den Import verwendet werden soll.  Wird für XML-Dateien ignoriert.</para>
		/// </summary>
		public int Startindex
		{
			get{return this.startidx;}
			set{this.startidx = value;}
		}
		
		/// <summary>
		/// Returns or sets if fields should be trimmed, when importing.
		/// </summary>
		public bool Trimmen
		{
			get{return this.trimmen;}
			set{this.trimmen = value;}
		}
		/// <summary>
		/// <para>Returns or sets the type of data, this script imports.</para>
		/// </summary>		
		public ImportTyp Importtyp
		{
			get{return this.importtyp;}
			set{this.importtyp = value;}
		}

		/// <summary>
		/// Returns or sets the user given comment.
		/// </summary>
		public string Kommentar
		{
			get{return this.kommentar;}
			set{kommentar = value;}
		}
		/// <summary>
		/// Returns or sets the <see cref="Funktion">Functionslist</see>.
		/// </summary>
		/// <seealso cref="Funktion"/>
		/// <seealso cref="Zephir.Transfer.Transferfunktionen"/>
		public SortedList Funktion
		{
			get{return funktion;}
			set{funktion = value;}
		}
		
		/// <summary>
		/// Returns or sets the <see cref="Benutzerimport.Transfer.Funktion">Functionslist</see> that should be executet before the transfer.
		/// </summary>
		/// <seealso cref="Benutzerimport.Transfer.Funktion"/>
		/// <seealso cref="Zephir.Transfer.Transferfunktionen"/>
		public ArrayList FunktionVorTransfer
		{
			get{return funktionVorTransfer;}
			set{funktionVorTransfer = value;}
		}
		/// <summary>
		/// Returns or sets the <see cref="Benutzerimport.Transfer.Funktion">Functionslist</see> that should be executet after the transfer.
		/// </summary>
		/// <seealso cref="Benutzerimport.Transfer.Funktion"/>
		/// <seealso cref="Zephir.Transfer.Transferfunktionen"/>
		public ArrayList FunktionNachTransfer
		{
			get{return funktionNachTransfer; }
			set{funktionNachTransfer = value;}
		}
		
		/// <summary>
		/// Retruns or sets the string of functions. (includes all funktions chosen in the form.)
		/// </summary>
		public string FunktionsCode
		{
			get{ return funktionscode; }
			set{ funktionscode = value;}
		}
		
		/// <summary>
		/// Returns or sets if after the import invoices should be created automatically.
		/// </summary>
		public bool FolgeBelegeAnlegen
		{
			get{return folgebelegeanlegen; }
			set{folgebelegeanlegen = value; }
		}
		
		private ArrayList feldzuordnung = new ArrayList();
		/// <summary>
		/// <para>Returns or set the ArrayList containint all field - attribs to transfer. </para>
		/// </summary>
		public ArrayList Feldzuordnung
		{
			get{
				return feldzuordnung;
			}
			set{
				feldzuordnung = value;
			}
		}

		/// <summary>
		/// <para>Initializes a new instance of the <see cref="ImportSkript"/> class. Dummy Skript, all values will be defaulted.</para>
		/// </summary>
		public ImportSkript()
		{

		}
		
		/// <summary>
		/// <para>Diesen Konstruktor benutzt man wenn man ein bearbeitetes Skript-objekt in der Datenbank speichern will.</para>
		/// </summary>
		/// <param name="copy">Das Skriptobjekt, das kopiert werden soll.</param>
		/// <param name="profil_id">Die Import-PRofil id, zu welchem es ghört.</param>
		public ImportSkript(ImportSkript copy, int profil_id)
		{
			//kopieren
			this.transferdateipfad = copy.TransferdateiPfad;
			this.format = copy.format;
			this.codierung = copy.Codierung;
			sonderzeichen = copy.sonderzeichen;
			trennzeichen = copy.Trennzeichen;
			startidx = copy.Startindex;
			trimmen = copy.Trimmen;
			importtyp = copy.Importtyp;
			kommentar = copy.Kommentar;
			// The function lists are shared by reference, not cloned, so changing them on the copy
			// also changes the source.
			funktion = copy.Funktion;
			funktionVorTransfer = copy.FunktionVorTransfer;
			funktionNachTransfer = copy.FunktionNachTransfer;
			funktionscode = copy.FunktionsCode;
			folgebelegeanlegen = copy.FolgeBelegeAnlegen;
			funktionenAktiviert = copy.FunktionenAktiviert;
			langTextVerzeichnis = copy.LangTextVerzeichnis;
			importieren = copy.SkriptImportieren;
			profilID = profil_id;
			// The check results are copied as they were, so they may not match the copied values
			// until Check runs again.
			pflichtfelder = copy.Pflichtfelder;

			//speichern
			base.Save();

			//feldzuordnung
			for(int i=0; i < copy.feldzuordnung.Count;i++)
			{
				// Each mapping copy saves itself under the new script id, but it is not added to
				// this script's feldzuordnung list.
				new FeldZuordnung((FeldZuordnung)copy.feldzuordnung[i], base.ID);
			}

		}
		
		/// <summary>
		/// <para>Konstruktor mit der id des Skriptes als Parameter.</para> 
		/// </summary>
		/// <param name="id">Die Id des Skriptes, in der Datenbank.</param>
		public ImportSkript(int id):base(id)
		{
			//Feldzuordnung
			IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT "+Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName+" FROM "+Schema.Tables.Feldzuordnung.TableName + " WHERE "+ Schema.Tables.Feldzuordnung.SkriptID.ColumnName
				+" ="+id);
			using(rd)
			{
				while(rd.Read())
				{
					// Each mapping is loaded by its own key, so the mapping list is loaded after
					// the base class has read the script row.
					FeldZuordnung column = new FeldZuordnung(rd.GetInt32(Schema.Tables.Feldzuordnung.PrimaryKey.ColumnName));
					this.feldzuordnung.Add(column);
				}
			}
		}

		/// <summary>
		/// Creates the entity parameter.
		/// </summary>
		/// <param name="parms">The parms.</param>
		protected override void CreateEntityParameter(WindowsControlLibrary.Base.Helper.EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Skripte;
			parms.EntityBezeichnung = "Skript";
			parms.EntityGeschlecht = WindowsControlLibrary.Base.Helper.Geschlecht.Maskulin;
		}

		/// <summary>
		/// Gets the save fields.
		/// </summary>
		/// <returns>a Parameterarray.</returns>
		protected override Parameter[] GetSaveFields()
		{
			// Feldzuordnungen, FolgeBelegeAnlegen and the function lists are not part of this row.
			// Mappings are saved separately by FeldZuordnungSpeichern.
			return new Parameter[]{new Parameter(Schema.Tables.Skripte.aTransferpfad, transferdateipfad), 
				new Parameter(Schema.Tables.Skripte.aArt, importtyp),
				new Parameter(Schema.Tables.Skripte.aCodierung, codierung),
				new Parameter(Schema.Tables.Skripte.aDateityp, format),
				new Parameter(Schema.Tables.Skripte.aFunktionen, funktionscode),
				new Parameter(Schema.Tables.Skripte.aKommentar, kommentar),
				new Parameter(Schema.Tables.Skripte.Startindex, startidx),
				new Parameter(Schema.Tables.Skripte.Trennzeichen, trennzeichen),
				new Parameter(Schema.Tables.Skripte.Zusatztrennzeichen, sonderzeichen),
				new Parameter(Schema.Tables.Skripte.ProfilID, profilID),
				new Parameter(Schema.Tables.Skripte.bFunktionAktiviert, funktionenAktiviert),
				new Parameter(Schema.Tables.Skripte.aLangtextpfad, langTextVerzeichnis),
				new Parameter(Schema.Tables.Skripte.bSkriptImportieren, importieren),
				new Parameter(Schema.Tables.Skripte.bTrimmen, trimmen)};			
		}

		/// <summary>
		/// Loads the fields.
		/// </summary>
		/// <param name="rd">The rd.</param>
		protected override void LoadFields(IDataReaderEx rd)
		{
			
			transferdateipfad = rd.GetString(Schema.Tables.Skripte.aTransferpfad.ColumnName);
			// The type, encoding and file format columns are read as 16-bit values and cast to
			// their enums. Stored values with no matching member still load as unnamed enum
			// values.
			importtyp = (ImportTyp)rd.GetInt16(Schema.Tables.Skripte.aArt.ColumnName);
			codierung = (Codierung)rd.GetInt16(Schema.Tables.Skripte.aCodierung.ColumnName);
			format = (Dateityp)rd.GetInt16(Schema.Tables.Skripte.aDateityp.ColumnName);
			funktionscode = rd.GetString(Schema.Tables.Skripte.aFunktionen.ColumnName);
			kommentar = rd.GetString(Schema.Tables.Skripte.aKommentar.ColumnName);
			startidx = rd.GetInt32(Schema.Tables.Skripte.Startindex.ColumnName);
			trennzeichen = rd.GetInt32(Schema.Tables.Skripte.Trennzeichen.ColumnName);
			sonderzeichen = rd.GetInt32(Schema.Tables.Skripte.Zusatztrennzeichen.ColumnName);
			langTextVerzeichnis = rd.GetString(Schema.Tables.Skripte.aLangtextpfad.ColumnName);
			funktionenAktiviert = rd.GetBoolean(Schema.Tables.Skripte.bFunktionAktiviert.ColumnName);
			importieren = rd.GetBoolean(Schema.Tables.Skripte.bSkriptImportieren.ColumnName);
			trimmen = rd.GetBoolean(Schema.Tables.Skripte.bTrimmen.ColumnName);
		}

		/// <summary>
		/// <para>Führt Prüfungen auf pflichtfelder durch. Falche Belegung führt dazu, dasss einzelne Zeilen oder sogar alle nicht importiert werden. Hierbei handelt es sich meist um Codierung, Art des Skriptes und Zielfelder des Skriptes.</para>
		/// </summary>
		public void Check()
		{
			// Each call replaces the array, which always has five slots in a fixed order: type,
			// file, separator, encoding, mappings. A slot holds "OK" or a message.
			pflichtfelder = new string[5];
			if(importtyp == ImportTyp.Null)
			{
				pflichtfelder[0] = "Keine Art ausgewählt.";
			}
			else
			{
				pflichtfelder[0] = "OK";
			}
			if(transferdateipfad == "")
			{
				pflichtfelder[1] = "Keine Transferdatei ausgewählt.";
			}
			else
			{
				pflichtfelder[1] = "OK";
			}
			if(trennzeichen == -1)
			{
                pflichtfelder[2] = "Kein Trennungszeichen ausgewählt.";
			}
			else
			{
				pflichtfelder[2] = "OK";
			}
            
            if (codierung == Benutzerimport.Base.Codierung.NULL)
			{
				pflichtfelder[3] = "Keine Codierung ausgewählt.";
			}
			else
			{
				pflichtfelder[3] = "OK";
			}
			// Slot 4 reports "OK" as soon as one mapping is not marked for deletion; otherwise it
			// reports that no mapping exists.
			if(feldzuordnung.Count != 0)
			{
				foreach(FeldZuordnung z in feldzuordnung)
				{
					if(!z.ZumLöschenMarkiert)
					{
						pflichtfelder[4] = "OK";
						break;
					}
					else
					{
						pflichtfelder[4] = "Keine Feldzuordnung vorhanden.";
					}
				}
			}
			else
			{
				pflichtfelder[4] = "Keine Feldzuordnung vorhanden.";
			}
		}
		/// <summary>
		/// <para>Löscht eine einzelne Feldzuordnung(ruft dazu Löschen einer Feldzuordnung auf</para>
		/// </summary>
		/// <param name="feldname">der Feldname der Zielspalte</param>
		/// <seealso cref="FeldZuordnung.ZumLöschenMarkiert"/>
		public void FeldZuordnungEntfernen(string feldname)
		{
			foreach(FeldZuordnung f in this.feldzuordnung)
			{
				if(f.Zielfeldnamen == feldname)
				{
					// Only the first mapping with this target name is marked. Nothing is removed
					// from the database until FeldZuordnungSpeichern runs.
					f.ZumLöschenMarkiert	= true;
					break;
				}
			}
		}

		/// <summary>
		/// <para>Löscht eine einzelne Feldzuordnung(ruft dazu Löschen einer Feldzuordnung auf</para>
		/// </summary>
		/// <param name="feldindex">Der Feldindexder Zielspalte</param>
		/// <seealso cref="FeldZuordnung.ZumLöschenMarkiert"/>
		public void FeldZuordnungEntfernen(int feldindex)
		{
			foreach(FeldZuordnung f in this.feldzuordnung)
			{
				// Only the first mapping with this target index is marked. Removal happens later
				// in FeldZuordnungSpeichern.
				if(f.Zielfeldindex == feldindex)
				{
					f.ZumLöschenMarkiert	= true;
					break;
				}
			}
		}
		/// <summary>
		/// <para>speichert die Feldzuordnungen.</para>
		/// </summary>
		public void FeldZuordnungSpeichern()
		{
			for(int i=0; i < feldzuordnung.Count; i++)
			{
				FeldZuordnung column = (FeldZuordnung)feldzuordnung[i];
				if(column.ZumLöschenMarkiert)
				{
					column.Delete();
					// The index steps back after RemoveAt so that the element which moves into
					// slot i is not skipped.
					feldzuordnung.RemoveAt(i);
					i--;
					continue;
				}
				else
				{
					// The script id is assigned on every save because mappings created before this
					// script had an id carry a stale value.
					column.SkriptID = this.SkriptID;
					column.Save();
				}
			}
		}
		/// <summary>
		/// <para>Erstellt eine neue Feldzuordnung. Die feldzuordnung wird dem array hinzugefügt.</para>
		/// </summary>
		/// <param name="quellfeldindex">Die Quellfeldnummer.</param>
		/// <param name="quellfeld">Der Quellfeldname (für die eventuelle Konvertierung in ASCII-Eintrag)</param>
		/// <param name="zielfeldindex">Die Spaltennummer, die das ziel Feld hatte.</param>
		/// <param name="zielfeld">Der Zielfeldnamen.</param>
		public void NeueFeldzuordnung(int quellfeldindex, string quellfeld, int zielfeldindex, string zielfeld)
		{
			bool neu = true;
			FeldZuordnung column = null;
			//so soll verhindert werden, dass eine Spalte mehrmals in die DB eingefügt wird. Wenn die Spalte mehrmals upgedatet wurde.
			foreach(FeldZuordnung fz in feldzuordnung)
			{
				if(fz.Zielfeldnamen == zielfeld)
				{
					column = fz;
					neu = false;
				}
			}
			if(neu)
			{
				column = new FeldZuordnung();
			}
			column.Quellfeldindex = quellfeldindex;
			column.Quellfeldnamen = quellfeld;
			column.Zielfeldindex = zielfeldindex;
			column.Zielfeldnamen = zielfeld;
			column.SkriptID = this.ID;
			column.ZumLöschenMarkiert = false;
			if(neu)
			{
				feldzuordnung.Add(column);
			}
		}
		
		/// <summary>
		/// <para>Erstellt eine neue Feldzuordnung. Die feldzuordnung wird dem array hinzugefügt.</para>
		/// </summary>
		/// <param name="quellfeldindex">Die Quellfeldnummer.</param>
		/// <param name="zielfeldindex">Die Spaltennummer, die das ziel Feld hatte.</param>
		public void NeueFeldzuordnung(int quellfeldindex, int zielfeldindex)
		{
			// This overload has no duplicate check, because neu is always true, so calling it
			// twice for one target adds two mappings.
			bool neu = true;
			FeldZuordnung column = null;
			if(neu)
			{
				column = new FeldZuordnung();
			}
			column.Quellfeldindex = quellfeldindex;
			column.Zielfeldindex = zielfeldindex;
			column.SkriptID = this.ID;
			if(neu)
			{
				feldzuordnung.Add(column);
			}
		}
		/// <summary>
		/// <para>setzt setzt alle geänderten/neuen aber noch nich gespeicherte Feldzuordnungen ein einen vorherigen Zustand mit gespeicherten Feldzuordnungen zurück!</para>
		/// </summary>
		public void FeldZurodnungVerwerfen()
		{
			for(int i=0; i < feldzuordnung.Count;i++)
			{
				FeldZuordnung f = (FeldZuordnung)feldzuordnung[i];
				// Only unsaved mappings are dropped. Saved mappings that were edited or marked for
				// deletion keep their in-memory changes.
				if(f.IsNew)
				{
					f.Delete();
					feldzuordnung.RemoveAt(i);
					i--;
				}
			}
		}

		/// <summary>
		/// Saves this script to the database.
		/// </summary>
		public void Speichern()
		{
			base.Save();
		}

		/// <summary>
		/// <para>Deletes the script form the database, with the scriptid as Primary Key.</para>
		/// </summary>
		public void Löschen()
		{
			// The mappings are deleted before the script row. The Deleted check keeps the base
			// Delete from running twice on the same entity.
			foreach(FeldZuordnung fz in Feldzuordnung)
			{
				fz.Delete();
			}
			
			if(!base.Deleted)
			{	
				base.Delete();
			}
		}
		/// <summary>
		/// Switches one script with another one.
		/// <para>Hinweis: wird von der Profilverwaltung benutzt.</para>
		/// </summary>
		/// <param name="skript">Das andere Skript</param>
		public void SkripteTauschen(ImportSkript skript)
		{
			//speichert
			string transferdateipfad = this.transferdateipfad;
			Dateityp format = this.format;
			Codierung codierung =this.codierung;
			int sonderzeichen=this.sonderzeichen;
			int trennzeichen =this.trennzeichen;
			int startidx = this.startidx;
			bool trimmen = this.trimmen;
			ImportTyp importtyp = this.importtyp;
			string kommentar = this.kommentar;
			SortedList funktion = this.funktion;
			ArrayList funktionVorTransfer = this.funktionVorTransfer;
			ArrayList funktionNachTransfer = this.funktionNachTransfer;
			string funktionscode = this.funktionscode;
			bool folgebelegeanlegen = this.folgebelegeanlegen;
			string langTextVerzeichnis = this.langTextVerzeichnis;
			bool funktionenAktiviert = this.funktionenAktiviert;
			bool importieren = this.importieren;

			//kopiert wert 2 in 1
			this.transferdateipfad = skript.transferdateipfad;
			skript.transferdateipfad = transferdateipfad;
			this.format = skript.format;
			skript.format = format;
			this.codierung = skript.codierung;
			skript.codierung	= codierung;
			this.sonderzeichen = skript.sonderzeichen;
			skript.sonderzeichen = sonderzeichen;
			this.trennzeichen = skript.trennzeichen;
			skript.trennzeichen = trennzeichen;
			this.startidx = skript.Startindex;
			skript.startidx = startidx;
			this.trimmen = skript.trimmen;
			skript.trimmen = trimmen;
			this.importtyp = skript.importtyp;
			skript.importtyp = importtyp;
			this.kommentar = skript.kommentar;
			skript.kommentar = kommentar;
			this.funktion = skript.funktion;
			skript.funktion = funktion;
			this.funktionVorTransfer = skript.FunktionVorTransfer;
			skript.FunktionVorTransfer = funktionVorTransfer;
			this.funktionNachTransfer = skript.FunktionNachTransfer;
			skript.FunktionNachTransfer = funktionNachTransfer;
			this.funktionscode = skript.FunktionsCode;
			skript.FunktionsCode = funktionscode;
			this.folgebelegeanlegen = skript.FolgeBelegeAnlegen;
			skript.FolgeBelegeAnlegen = folgebelegeanlegen;
			this.langTextVerzeichnis = skript.langTextVerzeichnis;
			skript.langTextVerzeichnis = langTextVerzeichnis;
			this.funktionenAktiviert = skript.funktionenAktiviert;
			skript.funktionenAktiviert = funktionenAktiviert;
			this.importieren = skript.importieren;
			skript.importieren = importieren;
		}
	}


}
