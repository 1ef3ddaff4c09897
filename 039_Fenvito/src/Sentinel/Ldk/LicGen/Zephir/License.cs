using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Holds one license definition document: products, optional memory, acknowledgement flag and
	/// enforcement type, read from and written to XML.
	/// </summary>
	public class License {
		public bool sentinel_ldk_info;                      // or standard "sentinel_ldk:license"
		private bool acknowledgement_request;               // true or false
		private DynamicResource dynamic_resource;           // DynamicResource
		private Memory memory;                              // Memory
		private MemoryStream stream = new MemoryStream();

		[Flags]
		private enum e_enforcement_type {
			HL = 0x0001,
			SL_AdminMode = 0x0002,
			SL_UserMode = 0x0004
		}
		private e_enforcement_type enforcement_type = e_enforcement_type.HL; // LicenseEnforcementType

		private List<Product> products = new List<Product>();   // Product
		public License() {
			;
		}

		public License(XmlTextReader Reader) : this() {
			ReadXML(Reader);
		}

		public void AddProduct(Product Product) {
			products.Add(Product);
		}

		public bool RemoveProduct(Product Product) {
			return products.Remove(Product);
		}

		public Memory Memory {
			get {
				return memory;
			}
			set {
				memory = value;
			}
		}

		private void ReadXML(XmlTextReader Reader) {
			bool b = true;

			try {
				// Accepts either root element; if "sentinel_ldk:license" is absent,
				// "sentinel_ldk_info" is tried and the flag set so callers can tell which form was
				// read.
				Reader.ReadStartElement("sentinel_ldk:license");
			}
			catch {
				Reader.ReadStartElement("sentinel_ldk_info");
				sentinel_ldk_info = true;
			}

			while (b && (Reader.MoveToContent() != XmlNodeType.None)) {
				if (Reader.NodeType == XmlNodeType.Element) {
					switch(Reader.Name) {
						case "acknowledgement_request":
							acknowledgement_request = YesNo.ToBool(Reader.ReadElementContentAsString());
							break;

						case "enforcement_type":
							string s = Reader.ReadElementContentAsString();
							if (s.Trim() == "") {
								enforcement_type = e_enforcement_type.HL;
							}
							else {
								// Maps document text to flag names, e.g. "SL-AdminMode or HL"
								// becomes "SL_AdminMode, HL". If parsing fails, TryParse leaves
								// the default value (HL) in place.
								Enum.TryParse(s.Replace('-', '_').Replace(" or", ","), true, out enforcement_type);
							}
							break;

						case "product":
							products.Add(new Product(Reader));
							// The nested reader has already moved past its element, so the loop
							// skips the Read below to avoid swallowing the next node.
							continue;

						case "memory":
							memory = new Memory(Reader);
							continue;
					}
				}
				else if (Reader.NodeType == XmlNodeType.EndElement) {
					// Ende "sentinel_ldk:license" erreicht?
					b = Reader.Name != "sentinel_ldk:license";
				}

				Reader.Read();
			}
		}

		internal void WriteXML() {
			using (XmlTextWriter Writer = new XmlTextWriter(stream, Encoding.UTF8)) {
				Writer.Formatting = Formatting.Indented;
				Writer.WriteStartDocument();

				Writer.WriteStartElement("sentinel_ldk:license");
				Writer.WriteAttributeString("schema_version", "1.0");
				Writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
				Writer.WriteAttributeString("xmlns:sentinel_ldk", "http://www.safenet-inc.com/sentinelldk");

				Writer.WriteElementString("acknowledgement_request", YesNo.ToString(acknowledgement_request));
				// Reverse of the read mapping: HL | SL_UserMode prints as "HL or SL-UserMode".
				Writer.WriteElementString("enforcement_type", enforcement_type.ToString().Replace('_', '-').Replace(",", " or"));
				foreach (Product p in products) {
					p.WriteXML(Writer);
				}
				if (memory != null) {
					memory.WriteXML(Writer);
				}

				Writer.WriteFullEndElement();
                Writer.Flush();

				// The bytes are copied from a shared stream that is never reset, so a second call
				// writes the earlier output as well.
				byte[] b = stream.ToArray();
				FileStream stm = new FileStream(@"z:\Test-Lic.xml", FileMode.Create);
				// Skips the three-byte UTF-8 byte order mark that XmlTextWriter puts at the front
				// of the stream.
				stm.Write(b, 3, b.Length - 3);
				stm.Close();
			}
		}
	}
}
