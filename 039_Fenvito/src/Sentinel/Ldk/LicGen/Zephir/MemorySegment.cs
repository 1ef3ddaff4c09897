using System;
using System.Xml;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// One memory segment: a start offset and its content bytes, marked read-only or writable.
	/// </summary>
	public class MemorySegment {
		public int offset;                                      // >= 0
		public bool rw_memory = false;                          // true/false
		public byte[] buffer;

		public MemorySegment() {
			;
		}

		public MemorySegment(XmlTextReader Reader, bool RW_Memory) {
			rw_memory = RW_Memory;
			ReadXML(Reader);
		}

		private void ReadXML(XmlTextReader Reader) {
			bool b = true;
			// The decoded content is read once into this buffer, so it holds at most 8192 bytes;
			// anything longer is cut off.
			byte[] bufferSegment = new byte[8192];
			while(b && (Reader.MoveToContent() != XmlNodeType.None)) {
				if (Reader.NodeType == XmlNodeType.Element) {
					switch (Reader.Name) {
						case "offset":
							offset = Reader.ReadElementContentAsInt();
							continue;

						case "content":
						case "rw_memory":
						case "ro_memory":
							int i = Reader.ReadElementContentAsBase64(bufferSegment, 0, bufferSegment.Length);
							// Trims the buffer to the bytes actually decoded, e.g. 12 Base64
							// characters give 9 bytes.
							buffer = new byte[i];
							Array.Copy(bufferSegment, buffer, i);
							continue;
					}
				}
				else if (Reader.NodeType == XmlNodeType.EndElement) {
					// Ende "rw_memory_segment" oder "ro_memory_segment" erreicht?
					b = !(Reader.Name.StartsWith("ro_memory") || Reader.Name.StartsWith("rw_memory"));
				}

				Reader.Read();
			}
		}

		public void WriteXML(XmlTextWriter Writer) {
			// Segments with a negative offset or no content are dropped silently.
			if ((offset < 0) || (buffer == null) || (buffer.Length == 0)) {
				return;
			}

			Writer.WriteStartElement(rw_memory ? "rw_memory_segment" : "ro_memory_segment");
			Writer.WriteElementString("offset", offset.ToString());
			Writer.WriteStartElement("content");
			Writer.WriteBase64(buffer, 0, buffer.Length);
			Writer.WriteEndElement();		// content
			Writer.WriteFullEndElement();
		}
	}
}
