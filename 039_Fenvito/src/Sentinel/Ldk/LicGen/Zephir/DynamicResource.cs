using System.Xml;

namespace Sentinel.Ldk.LicGen.Zephir {
	/// <summary>
	/// Placeholder for the dynamic resource section; it reads and writes nothing.
	/// </summary>
	public class DynamicResource {
		private void ReadXML(XmlTextReader Reader) {
		}
		private void WriteXML(XmlTextWriter Writer) {
		}
		public DynamicResource() { ; }
	}
}
