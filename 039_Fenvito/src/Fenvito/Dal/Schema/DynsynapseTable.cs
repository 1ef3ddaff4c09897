using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// dynsynapse schema.
	/// </summary>
	public sealed class DynsynapseTable : Table
	{
		/// <summary>
		/// dynsynapse.DynSynapseID representation object.
		/// </summary>
		public readonly TableColumn DynSynapseID;

		/// <summary>
		/// dynsynapse.aTabControlGuid representation object.
		/// </summary>
		public readonly TableColumn aTabControlGuid;

		/// <summary>
		/// dynsynapse.aBeschriftung representation object.
		/// </summary>
		public readonly TableColumn aBeschriftung;

		/// <summary>
		/// dynsynapse.links representation object.
		/// </summary>
		public readonly TableColumn Links;

		/// <summary>
		/// dynsynapse.oben representation object.
		/// </summary>
		public readonly TableColumn Oben;

		/// <summary>
		/// dynsynapse.aTyp representation object.
		/// </summary>
		public readonly TableColumn aTyp;

		/// <summary>
		/// dynsynapse.aName representation object.
		/// </summary>
		public readonly TableColumn aName;

		/// <summary>
		/// dynsynapse.aModul representation object.
		/// </summary>
		public readonly TableColumn aModul;

		/// <summary>
		/// dynsynapse.aFormular representation object.
		/// </summary>
		public readonly TableColumn aFormular;

		/// <summary>
		/// dynsynapse.aKartei representation object.
		/// </summary>
		public readonly TableColumn aKartei;

		/// <summary>
		/// dynsynapse.aDynControlModul representation object.
		/// </summary>
		public readonly TableColumn aDynControlModul;

		/// <summary>
		/// dynsynapse.aDynControlPK representation object.
		/// </summary>
		public readonly TableColumn aDynControlPK;

		/// <summary>
		/// dynsynapse.aDynControlDestination representation object.
		/// </summary>
		public readonly TableColumn aDynControlDestination;

		/// <summary>
		/// dynsynapse.aDynControlSource representation object.
		/// </summary>
		public readonly TableColumn aDynControlSource;

		/// <summary>
		/// dynsynapse.aDynControlConfig representation object.
		/// </summary>
		public readonly TableColumn aDynControlConfig;

		/// <summary>
		/// dynsynapse.TabIndex representation object.
		/// </summary>
		public readonly TableColumn TabIndex;

		/// <summary>
		/// dynsynapse.bSynapseEnabled representation object.
		/// </summary>
		public readonly TableColumn bSynapseEnabled;

		/// <summary>
		/// dynsynapse.aPfad representation object.
		/// </summary>
		public readonly TableColumn aPfad;

		/// <summary>
		/// dynsynapse.aKlasse representation object.
		/// </summary>
		public readonly TableColumn aKlasse;

		/// <summary>
		/// dynsynapse.aBeschreibung representation object.
		/// </summary>
		public readonly TableColumn aBeschreibung;

		/// <summary>
		/// dynsynapse.ElementFrom representation object.
		/// </summary>
		public readonly TableColumn ElementFrom;

		/// <summary>
		/// dynsynapse.horizontal representation object.
		/// </summary>
		public readonly TableColumn Horizontal;

		/// <summary>
		/// dynsynapse.vertikal representation object.
		/// </summary>
		public readonly TableColumn Vertikal;

		/// <summary>
		/// dynsynapse.aSchriftart representation object.
		/// </summary>
		public readonly TableColumn aSchriftart;

		/// <summary>
		/// dynsynapse.aARGBSchrift representation object.
		/// </summary>
		public readonly TableColumn aARGBSchrift;

		/// <summary>
		/// dynsynapse.aARGBHintergrund representation object.
		/// </summary>
		public readonly TableColumn aARGBHintergrund;

		/// <summary>
		/// dynsynapse.VersionHash representation object.
		/// </summary>
		public readonly TableColumn VersionHash;

		/// <summary>
		/// DynsynapseTable constructor.
		/// </summary>
		public DynsynapseTable(string alias)
			: base("dynsynapse", alias)
		{
			// The key column is created first, then set as primaryKey and flagged auto-numbered.
			this.DynSynapseID = new TableColumn(this, "DynSynapseID");
			this.primaryKey = this.DynSynapseID;
			this.autoInc = true;
			this.aTabControlGuid = new TableColumn(this, "aTabControlGuid");
			this.aBeschriftung = new TableColumn(this, "aBeschriftung");
			// Several fields are capitalised while their column strings are lowercase ("links",
			// "oben", "horizontal", "vertikal"). Only the strings name the columns.
			this.Links = new TableColumn(this, "links");
			this.Oben = new TableColumn(this, "oben");
			this.aTyp = new TableColumn(this, "aTyp");
			this.aName = new TableColumn(this, "aName");
			this.aModul = new TableColumn(this, "aModul");
			this.aFormular = new TableColumn(this, "aFormular");
			this.aKartei = new TableColumn(this, "aKartei");
			this.aDynControlModul = new TableColumn(this, "aDynControlModul");
			this.aDynControlPK = new TableColumn(this, "aDynControlPK");
			this.aDynControlDestination = new TableColumn(this, "aDynControlDestination");
			this.aDynControlSource = new TableColumn(this, "aDynControlSource");
			this.aDynControlConfig = new TableColumn(this, "aDynControlConfig");
			this.TabIndex = new TableColumn(this, "TabIndex");
			this.bSynapseEnabled = new TableColumn(this, "bSynapseEnabled");
			this.aPfad = new TableColumn(this, "aPfad");
			this.aKlasse = new TableColumn(this, "aKlasse");
			this.aBeschreibung = new TableColumn(this, "aBeschreibung");
			this.ElementFrom = new TableColumn(this, "ElementFrom");
			// Like "links" and "oben", these column names are lowercase even though their fields
			// are capitalised.
			this.Horizontal = new TableColumn(this, "horizontal");
			this.Vertikal = new TableColumn(this, "vertikal");
			this.aSchriftart = new TableColumn(this, "aSchriftart");
			this.aARGBSchrift = new TableColumn(this, "aARGBSchrift");
			this.aARGBHintergrund = new TableColumn(this, "aARGBHintergrund");
			this.VersionHash = new TableColumn(this, "VersionHash");
		} // constructor.
	} // class DynsynapseTable.
} // namespace Fenvito.Dal.Schema.
