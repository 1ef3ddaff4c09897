using System.Collections.Generic;
using System.Xml;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Product entry: an ID, a name, a vclock flag and its features, or a cancel request for the
	/// ID.
	/// </summary>
	public class Product {
		bool cancel;                                                // Element entfallen, wenn ein NEUES Produkt !
		public int id;                                              // ID ist das Feld der Produktnummer in Zephir.Produkte 
		public string name = "";
		public bool use_vclock = false;
		List<Feature> features = new List<Feature>();

		public Product() {
			;
		}

		public Product(XmlTextReader Reader) {
			ReadXML(Reader);
		}

		// Entweder Produkt tauschen...
		public bool Cancel {
			get {
				return cancel;
			}
			set {
				cancel = value;
			}
		}

		// ODER
		public void AddFeature(Feature Feature) {
			features.Add(Feature);
		}

		public bool RemoveFeature(Feature Feature) {
			return features.Remove(Feature);
		}

		private void ReadXML(XmlTextReader Reader) {
			bool b = true;

			// Reads the attribute before the loop, while the reader is still on the product
			// element.
			if (Reader.GetAttribute("action") == "cancel") {
				cancel = true;
			}

			// Nested feature readers advance the reader themselves, so each case continues without
			// calling Read.
			while (b && (Reader.MoveToContent() != XmlNodeType.None)) {
				if (Reader.NodeType == XmlNodeType.Element) {
					switch(Reader.Name) {
						case "id":
							id = Reader.ReadElementContentAsInt();
							continue;

						case "name":
							name = Reader.ReadElementContentAsString();
							continue;

						case "use_vclock":
							use_vclock = YesNo.ToBool(Reader.ReadElementContentAsString());
							continue;

						case "feature":
							features.Add(new Feature(Reader));
							continue;
					}
				}
				else if (Reader.NodeType == XmlNodeType.EndElement) {
					// Ende "product" erreicht?
					b = Reader.Name != "product";
				}

				Reader.Read();
			}
		}

		internal void WriteXML(XmlTextWriter Writer) {
			Writer.WriteStartElement("product");
			// A cancelled product is written with only its ID; the name and features are left out.
			if (cancel) {
				Writer.WriteAttributeString("action", "cancel");
				Writer.WriteElementString("id", id.ToString());
			}
			else {
				Writer.WriteElementString("id", id.ToString());
				Writer.WriteElementString("name", name);
				// Always writes "No", whatever use_vclock holds.
				Writer.WriteElementString("use_vclock", YesNo.ToString(false));
				foreach (Feature f in features) {
					f.WriteXML(Writer);
				}
			}
			Writer.WriteFullEndElement();
		}
	}
}
