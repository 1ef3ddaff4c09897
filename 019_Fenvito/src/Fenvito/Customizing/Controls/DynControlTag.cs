namespace Fenvito.Customizing.Controls
{
    /// <summary>
    /// Tag zum Speichern von Steuerelementeigenschaften für dynamische Steuerelemente.
    /// </summary>
    public class DynControlTag
    {
        /// <summary>
        /// Links the control to its row in the Synapse table.
        /// </summary>
        private int dynSynapseID;
        private string dynContentDestination = "";
        private string dynContentSource = "";
        private bool synapseEnabled;

        /// <summary>
        /// Each constructor chains to the shorter one, so fields not passed keep their defaults:
        /// empty strings and false.
        /// </summary>
        public DynControlTag(int id, string destination, string source, bool enabled)
            : this(id, destination, source)
        {
            this.synapseEnabled = enabled;
        }

        public DynControlTag(int id, string destination, string source)
            : this(id, destination)
        {
            dynContentSource = source;
        }

        /// <summary>
        /// Konstruktor für einen DynControlTag-Objekt.
        /// </summary>
        /// <param name="id">Die zum dynamischen Steuerelement zugehörige SynapseID</param>
        public DynControlTag(int id, string destination)
        {
            dynSynapseID = id;
            dynContentDestination = destination;
        }

        /// <summary>
        /// Konstruktor für einen DynControlTag-Objekt.
        /// </summary>
        /// <param name="id">Die zum dynamischen Steuerelement zugehörige SynapseID</param>
        public DynControlTag(int id)
        {
            // Destination and source stay empty strings, never null.
            dynSynapseID = id;
        }

        /// <summary>
        /// Konstruktor für ein leeres DynControlTag-Objekt im Form-Designer.
        /// </summary>
        public DynControlTag()
        {
        }

        /// <summary>
        /// Die zum dynamischen Steuerelement zugehörige SynapseID
        /// </summary>
        public int DynSynapseID
        {
            get { return dynSynapseID; }
            set { dynSynapseID = value; }
        }

        /// <summary>
        /// Der Datenbankpfad an dem ein dynamisches Steuerelement seinen Wert hinterlegt.
        /// </summary>
        public string DynContentDestination
        {
            get { return dynContentDestination; }
            set { dynContentDestination = value; }
        }

        public string DynContentSource
        {
            get { return dynContentSource; }
            set { dynContentSource = value; }
        }

        public bool SynapseEnabled
        {
            get { return synapseEnabled; }
            set { synapseEnabled = value; }
        }
    }
}
