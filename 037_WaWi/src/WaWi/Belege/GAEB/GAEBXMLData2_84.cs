/*
 * Serves as the root object for a GAEB DA84 XML file, filled by XmlSerializer, and as the importer
 * that turns its bill of quantities into unit prices. Prices are collected by walking the main
 * part recursively into a dictionary keyed by dotted ordinal number. They are then written into
 * each article position of a document whose alternative position number equals a key. The
 * dictionary is held in a field and replaced on each import, and the database connection is taken
 * from the current user at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using DatabaseLibrary;
using System.Xml.Serialization;
using System.Linq;
using WaWi.Belege.Interfaces;
using System.Windows;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WaWi;
using System.Resources;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.GAEB
{
	[XmlRoot(ElementName = "GAEB", Namespace = "http://www.gaeb.de/GAEB_DA_XML/DA84/3.2")]
	public partial class GAEBXMLData2_84 : IGAEBImport
	{
		[XmlIgnore]
		Dictionary<string, decimal> preise;
		[XmlIgnore]
		List<int> LagerPlanungIDs;
		[XmlIgnore]
		DB_Connection dbConn;

		/// <summary>
		/// XmlSerializer also calls this constructor, so a current user must be available before a
		/// file is deserialized into this type.
		/// </summary>
		public GAEBXMLData2_84()
		{
			this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
		}

		public GAEBXMLData2_84(IBeleg beleg) : this()
		{
			this.Beleg = beleg;
		}


		public void Init(string pfad)
		{
			using (FileStream fs = new FileStream(pfad, FileMode.Open, FileAccess.Read))
			{
				var serializer = new XmlSerializer(typeof(GAEBXMLData2));

				GAEBXMLData2 result = (GAEBXMLData2)serializer.Deserialize(fs);
				var hauptteilSatz = result.Items;
			}
		}

		[XmlElement("GAEBInfo")]
		public Info GAEBInfo { get; set; }
		[XmlElement("PrjInfo")]
		public ProjektInfo ProjektInfo { get; set; }
		[XmlElement("Award")]
		public Vergabe Vergabe { get; set; }
		[XmlElement("AddText")]
		public Zusatztext[] Zusatztexte { get; set; }
		[XmlIgnore]
		public LVHauptteil Hauptteil { get => Vergabe.Leistungsverzeichnis.Hauptteil; }

		[XmlIgnore]
		public IBeleg Beleg { get; set; }


		/// <summary>
		/// Walks this already loaded object, so Vergabe and its Leistungsverzeichnis must be set,
		/// because Hauptteil dereferences both.
		/// </summary>
		public Dictionary<string, Decimal> ImportPreiseVonDatei(string Pfad)
		{
			preise = new Dictionary<string, decimal>();
			this.BacktrackReadPreise(this.Hauptteil, "", ref preise);
			return preise;
		}

		public void ImportUndMatchPreiseVonDatei(string Pfad, IBeleg beleg)
		{
			preise = new Dictionary<string, decimal>();
			using (FileStream fs = new FileStream(Pfad, FileMode.Open, FileAccess.Read))
			{
				var serializer = new XmlSerializer(typeof(GAEBXMLData2));

				GAEBXMLData2 result = (GAEBXMLData2)serializer.Deserialize(fs);
				// The parsed copy takes the given document.
				result.Beleg = beleg;
				result.BacktrackReadPreise(result.Hauptteil, "", ref preise);
			}
			// Matching starts only after all prices are read and the file is closed.
			this.MatchPreiseInBeleg(beleg, preise);
		}
		public void MatchPreiseInBeleg(IBeleg beleg, Dictionary<string, decimal> preise)
		{
			foreach (var position in beleg.Positionen)
			{
				if (position is IArtikelPosition)
				{
					IArtikelPosition positionPlanung = (IArtikelPosition)position;
					// Keys look like "01.02.0010". A position matches only if its alternative
					// number has exactly this text, and Dictionary throws on a null number.
					if (preise.ContainsKey(positionPlanung.BelegPositionsNummerAlternativ))
					{
						positionPlanung.EinzelPreis = preise[positionPlanung.BelegPositionsNummerAlternativ];
						// Each matched position is saved at once, so a failure part way through
						// leaves the earlier positions already saved.
						positionPlanung.Save();
					}
				}
			}
		}

		/// <summary>
		/// Each category recurses with its TeilOZ and a dot added to the prefix, and a body without
		/// categories must have an item list. For example, category "01" holding category "02"
		/// holding item "0010" gives the key "01.02.0010".
		/// </summary>
		public void BacktrackReadPreise(LVHauptteil boqBody, string rNoPart, ref Dictionary<string, Decimal> preise)
		{
			if (boqBody.Kategorien != null)
			{
				foreach (var loS in boqBody.Kategorien)
				{
					this.BacktrackReadPreise(loS.BoQBody, rNoPart + loS.TeilOZ + ".", ref preise);
				}
			}
			else
			{
				foreach (var item in boqBody.Itemlist.Items)
				{
					string rNo = rNoPart + item.TeilOZ;
					// For a repeated ordinal number, the first price read is kept and later ones
					// are ignored.
					if (!preise.ContainsKey(rNo))
					{
						var preis = item.Einheitspreis;
						preise.Add(rNo, preis);
					}
				}
			}
		}

		/// <summary>
		/// Returns true when every slot is null, and also for a wrapper of length zero.
		/// </summary>
		private bool IsEmpty(Steuerschlüsselwrapper wrapper)
		{
			for (int i = 0; i < wrapper.Length; i++)
			{
				if (wrapper[i] != null)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Spans are joined by line breaks and each paragraph ends with one. For example, a
		/// paragraph with spans "A" and "B" followed by one with "C" gives "A\r\nB\r\nC\r\n".
		/// </summary>
		private string ExtractBeschreibung(List<P> pTags)
		{
			StringBuilder builder = new StringBuilder();
			foreach (var p in pTags)
			{
				var spanValues = p.Spans.Select(s => s.Text).ToList();
				builder.Append(string.Join("\r\n", spanValues));
				builder.Append("\r\n");
			}
			return builder.ToString();
		}

		/// <summary>
		/// Compares case-insensitively with each unit's raw sign and returns the first match, or
		/// null if none matches; a null abbreviation throws.
		/// </summary>
		private Einheit GetEinheitVonAbkürzung(string Abkürzung)
		{
			foreach (var einheit in EinheitenTabelle.GetAllEinheiten())
			{
				if (Abkürzung.ToLower() == einheit.Einheitenzeichen_Raw.ToLower())
				{
					return einheit;
				}
			}
			return null;
		}
	}
}
