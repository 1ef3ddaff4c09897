using System;
using System.Collections.Generic;
using System.Xml;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Memory section: a list of read-only and writable segments.
	/// </summary>
	public class Memory {
		private List<MemorySegment> memory_segments = new List<MemorySegment>();
		public Memory() {
			;
		}
		public Memory(XmlTextReader Reader) {
			ReadXML(Reader);
		}

		public void AddMemorySegment(MemorySegment MemorySegment) {
			memory_segments.Add(MemorySegment);
		}

		public bool RemoveMemorySegment(MemorySegment MemorySegment) {
			return memory_segments.Remove(MemorySegment);
		}

		private void ReadXML(XmlTextReader Reader) {
			bool b = true;

			// Reads until the closing "memory" tag. Both the short and the long segment element
			// names are accepted.
			while (b && (Reader.MoveToContent() != XmlNodeType.None)) {
				if (Reader.NodeType == XmlNodeType.Element) {
					switch(Reader.Name) {
						case "ro_memory":
						case "ro_memory_segment":
							memory_segments.Add(new MemorySegment(Reader, false));
							continue;

						case "rw_memory":
						case "rw_memory_segment":
							memory_segments.Add(new MemorySegment(Reader, true));
							continue;
					}
				}
				else if (Reader.NodeType == XmlNodeType.EndElement) {
					// Ende "memory" erreicht?
					b = Reader.Name != "memory";
				}

				Reader.Read();
			}
		}

		internal void WriteXML(XmlTextWriter Writer) {
			// An empty memory block is left out entirely, not written as an empty element.
			if ((memory_segments == null) || (memory_segments.Count == 0)) {
				return ;
			}
			Writer.WriteStartElement("memory");
			// Read-only segments are written before writable ones, whatever order they were added
			// in.
			foreach (MemorySegment m in memory_segments) {
				if (!m.rw_memory) {
					m.WriteXML(Writer);
				}
			}
			foreach (MemorySegment m in memory_segments) {
				if (m.rw_memory) {
					m.WriteXML(Writer);
				}
			}
			Writer.WriteFullEndElement();
		}
	}
}
