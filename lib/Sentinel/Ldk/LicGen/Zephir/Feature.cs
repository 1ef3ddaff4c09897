using System.Xml;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Feature entry of a product: an ID and a name, or a cancel request for the ID; read and written
	/// like Product.
	/// </summary>
	public class Feature {
		bool cancel;
		public int id;
		public string name = "";

		public Feature() {
			;
		}

		public Feature(XmlTextReader Reader) {
			ReadXML(Reader);
		}

		public bool Cancel {
			get {
				return cancel;
			}
			set {
				cancel = value;
			}
		}

		private void ReadXML(XmlTextReader Reader) {
			bool b = true;

			if (Reader.GetAttribute("action") == "cancel") {
				cancel = true;
			}

			while (b && (Reader.MoveToContent() != XmlNodeType.None)) {
				if (Reader.NodeType == XmlNodeType.Element) {
					switch (Reader.Name) {
						case "id":
							id = Reader.ReadElementContentAsInt();
							continue;

						case "name":
							name = Reader.ReadElementContentAsString();
							continue;
					}
				}
				else if (Reader.NodeType == XmlNodeType.EndElement) {
					// Ende "feature" erreicht?
					b = Reader.Name != "feature";
				}

				Reader.Read();
			}
		}

		internal void WriteXML(XmlTextWriter Writer) {
			Writer.WriteStartElement("feature");
			if (cancel) {
				Writer.WriteAttributeString("action", "cancel");
				Writer.WriteElementString("id", id.ToString());
			}
			else {
				Writer.WriteElementString("id", id.ToString());
				Writer.WriteElementString("name", name);
			}
			Writer.WriteFullEndElement();
		}
	}
}
