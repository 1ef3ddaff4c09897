using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using XMLExport.Komponenten;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Eine XML-Struktur (XSD) des Exports oder Imports: das Schema selbst (exportschema) mit
	/// Name, Datum, Beschreibung, Bereich und Art, gespeichert als Zeile der Tabelle xmlschema
	/// (das Schema im Blob), oder aus einer XSD-Datei gelesen.
	/// </summary>
	public class XSDNeu
	{
		private const string Tabelle = "xmlschema";

		private readonly User user;
		private readonly bool isExport;
		private int id;

		public XmlSchema exportschema = new XmlSchema();

		public string Name = "";
		public DateTime Datum = DateTime.Today;
		public string Beschreibung = "";
		public string Ersteller = "";
		public string Bereich = "";
		public string Art = "";
		public bool IsNew;
		public bool IsModified;

		/// <summary>
		/// Eine neue, leere Struktur des Benutzers.
		/// </summary>
		public XSDNeu(User user, bool isExport)
		{
			this.user = user;
			this.isExport = isExport;
			IsNew = true;
			Ersteller = user == null ? "" : user.Username;
		}

		/// <summary>
		/// Die gespeicherte Struktur mit der ID "id".
		/// </summary>
		public XSDNeu(User user, int id, bool isExport)
		{
			this.user = user;
			this.isExport = isExport;
			this.id = id;
			DB_Connection db = user.Datenbankverbindung;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT x.*, u.aUserName FROM xmlschema x LEFT JOIN user u ON u.UserID = x.UserID WHERE x.XMLSchemaID = @id",
				new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new ArgumentException("Die XML-Struktur " + id + " gibt es nicht.");
				Name = rd.GetNullsafeString("aSchemaName");
				Datum = rd.GetNullsafeDateTime("dateSchemaDatum");
				Beschreibung = rd.GetNullsafeString("aBeschreibung");
				Bereich = rd.GetNullsafeString("aModul");
				Art = rd.GetNullsafeString("aArt");
				Ersteller = rd.GetNullsafeString("aUserName");
				byte[] blob = rd.GetBytes("blobXMLSchema");
				if (blob != null && blob.Length > 0)
				{
					using (MemoryStream ms = new MemoryStream(blob))
						exportschema = XmlSchema.Read(ms, null);
				}
			}
		}

		/// <summary>
		/// Die Struktur der XSD-Datei "datei" (noch nicht gespeichert).
		/// </summary>
		public XSDNeu(User user, string datei, bool isExport)
		{
			this.user = user;
			this.isExport = isExport;
			IsNew = true;
			Ersteller = user == null ? "" : user.Username;
			Name = Path.GetFileNameWithoutExtension(datei);
			using (XmlReader reader = XmlReader.Create(datei))
				exportschema = XmlSchema.Read(reader, null);
		}

		public int ID
		{
			get { return id; }
		}

		#region Aufbau des Schemas

		public void ClearSchema()
		{
			exportschema = new XmlSchema();
		}

		/// <summary>
		/// Der Name der Struktur, im Schema als appinfo abgelegt.
		/// </summary>
		public void SetSchemaName(string name)
		{
			Name = name;
			Annotation(new XmlSchemaAppInfo(), name);
		}

		/// <summary>
		/// Die Beschreibung der Struktur, im Schema als documentation abgelegt.
		/// </summary>
		public void SetSchemaDoku(string doku)
		{
			Beschreibung = doku;
			if (!string.IsNullOrEmpty(doku))
				Annotation(new XmlSchemaDocumentation(), doku);
		}

		private void Annotation(XmlSchemaObject eintrag, string text)
		{
			XmlNode[] markup = { new XmlDocument().CreateTextNode(text) };
			if (eintrag is XmlSchemaAppInfo)
				((XmlSchemaAppInfo)eintrag).Markup = markup;
			else
				((XmlSchemaDocumentation)eintrag).Markup = markup;
			XmlSchemaAnnotation annotation = new XmlSchemaAnnotation();
			annotation.Items.Add(eintrag);
			exportschema.Items.Add(annotation);
		}

		/// <summary>
		/// Das Wurzelelement des Dokuments.
		/// </summary>
		public XmlSchemaElement InsertRootNode(string name)
		{
			XmlSchemaElement elem = new XmlSchemaElement();
			elem.Name = XmlConvert.EncodeLocalName(name);
			exportschema.Items.Add(elem);
			return elem;
		}

		public XmlSchemaComplexType AddComplexTypeToElem(XmlSchemaElement elem)
		{
			XmlSchemaComplexType typ = new XmlSchemaComplexType();
			elem.SchemaType = typ;
			return typ;
		}

		public XmlSchemaSequence AddSequenceToCType(XmlSchemaComplexType typ)
		{
			XmlSchemaSequence seq = new XmlSchemaSequence();
			typ.Particle = seq;
			return seq;
		}

		/// <summary>
		/// Hängt ein Element an "seq": ein elementares (Simple, Extern) mit dem XML-Typ zu
		/// "dataType", ein zusammengesetztes oder eine Bereichswurzel ohne Typ (der Aufrufer gibt
		/// ihm seinen complexType). Intern (gespeicherte Struktur) trägt das Element den Tag des
		/// Knotens als id, damit der Baum ihn beim Laden wiederbekommt; multiline: beliebig oft.
		/// </summary>
		public XmlSchemaElement InsertSchemaElement(string name, string tag, Type dataType, XmlSchemaSequence seq, Datentypart type, bool intern, bool multiline)
		{
			XmlSchemaElement elem = new XmlSchemaElement();
			elem.Name = XmlConvert.EncodeLocalName(name);
			if (intern && !string.IsNullOrEmpty(tag))
				elem.Id = tag;
			if (type == Datentypart.Simple || type == Datentypart.Extern)
				elem.SchemaTypeName = new XmlQualifiedName(MappingNetToXMLDatatype.GetXMLTypeName(dataType), XmlSchema.Namespace);
			elem.MinOccurs = 0;
			if (multiline)
				elem.MaxOccursString = "unbounded";
			seq.Items.Add(elem);
			return elem;
		}

		public XmlSchemaElement AddElementToSeq(string name, string tag, Type dataType, XmlSchemaSequence seq, bool intern, bool multiline)
		{
			return InsertSchemaElement(name, tag, dataType, seq, Datentypart.Simple, intern, multiline);
		}

		#endregion

		#region Speichern

		private byte[] SchemaBytes()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				exportschema.Write(ms);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Speichert die Struktur (neu oder über die gespeicherte). Ohne Namen wird nicht
		/// gespeichert (ArgumentException).
		/// </summary>
		public void Save()
		{
			if (string.IsNullOrEmpty(Name) || Name.Trim().Length == 0)
				throw new ArgumentException("Die XML-Struktur braucht einen Namen.");
			DB_Connection db = user.Datenbankverbindung;
			Parameter[] werte = {
				new Parameter("UserID", user.ID),
				new Parameter("dateSchemaDatum", Datum),
				new Parameter("aSchemaName", Name),
				new Parameter("aModul", Bereich ?? ""),
				new Parameter("aArt", Art ?? ""),
				new Parameter("aBeschreibung", Beschreibung ?? ""),
				new Parameter("blobXMLSchema", SchemaBytes()),
				new Parameter("bIsExport", isExport ? 1 : 0)
			};
			if (IsNew)
			{
				id = db.InsertValues_ID(Tabelle, werte);
				IsNew = false;
			}
			else
			{
				db.nonquery("UPDATE xmlschema SET UserID = @UserID, dateSchemaDatum = @dateSchemaDatum, aSchemaName = @aSchemaName, aModul = @aModul, aArt = @aArt, " +
					"aBeschreibung = @aBeschreibung, blobXMLSchema = @blobXMLSchema, bIsExport = @bIsExport WHERE XMLSchemaID = @XMLSchemaID",
					werte[0], werte[1], werte[2], werte[3], werte[4], werte[5], werte[6], werte[7], new Parameter("XMLSchemaID", id));
			}
			if (user != null)
				Ersteller = user.Username;
		}

		public void Delete()
		{
			if (!IsNew)
				user.Datenbankverbindung.nonquery("DELETE FROM xmlschema WHERE XMLSchemaID = @id", new Parameter("id", id));
		}

		/// <summary>
		/// Schreibt das Schema als XSD-Datei "datei".
		/// </summary>
		public void SaveSchemaExt(string datei)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(datei, settings))
				exportschema.Write(writer);
		}

		#endregion
	}
}
