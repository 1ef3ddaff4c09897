/*
 * Carries one DynSynapse row's ID, destination, source and enabled flag between the dialog and its
 * callers. The constructors chain, each adding one field, and both strings start as empty rather
 * than null.
 */
namespace CustomizingModul.Controls {
	public class DynControlTag {
		int dynSynapseID;
		bool synapseEnabled;

		/// <summary>
		/// Runs the shorter constructors first, so the ID and the destination are set before the
		/// source and then the flag.
		/// </summary>
		public DynControlTag(int id, string destination, string source, bool enabled) : this(id, destination, source) {
			this.synapseEnabled = enabled;
		}
		public DynControlTag(int id, string destination, string source) : this(id, destination) {
			this.dynContentSource = source;
		}

		public DynControlTag(int id, string destination) {
			this.dynSynapseID = id;
			this.dynContentDestination = destination;
		}

		public DynControlTag(int id) {
			this.dynSynapseID = id;
		}

		public DynControlTag() {}

		public int DynSynapseID {
			get { return this.dynSynapseID; }
			set { this.dynSynapseID = value; }
		}

		string dynContentDestination = "";		
		public string DynContentDestination {
			get { return this.dynContentDestination; }
			set { this.dynContentDestination = value; }
		}

		string dynContentSource = "";
		public string DynContentSource {
			get { return this.dynContentSource; }
			set { this.dynContentSource = value; }
		}

		public bool SynapseEnabled {
			get { return this.synapseEnabled; }
			set { this.synapseEnabled = value;  }
		}
	}
}
