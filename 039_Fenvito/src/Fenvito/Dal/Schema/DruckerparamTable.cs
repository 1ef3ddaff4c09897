using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// druckerparam schema.
	/// </summary>
	public sealed class DruckerparamTable : Table
	{
		/// <summary>
		/// druckerparam.DruckerParamID representation object.
		/// </summary>
		public readonly TableColumn DruckerParamID;

		/// <summary>
		/// druckerparam.FormularID representation object.
		/// </summary>
		public readonly TableColumn FormularID;

		/// <summary>
		/// druckerparam.UserID representation object.
		/// </summary>
		public readonly TableColumn UserID;

		/// <summary>
		/// druckerparam.aDruckerName representation object.
		/// </summary>
		public readonly TableColumn aDruckerName;

		/// <summary>
		/// druckerparam.aPapierQuelle representation object.
		/// </summary>
		public readonly TableColumn aPapierQuelle;

		/// <summary>
		/// druckerparam.aPapierName representation object.
		/// </summary>
		public readonly TableColumn aPapierName;

		/// <summary>
		/// druckerparam.aParamName representation object.
		/// </summary>
		public readonly TableColumn aParamName;

		/// <summary>
		/// druckerparam.bSortierung representation object.
		/// </summary>
		public readonly TableColumn bSortierung;

		/// <summary>
		/// druckerparam.Kopien representation object.
		/// </summary>
		public readonly TableColumn Kopien;

		/// <summary>
		/// druckerparam.eDuplex representation object.
		/// </summary>
		public readonly TableColumn eDuplex;

		/// <summary>
		/// druckerparam.bCustomFormat representation object.
		/// </summary>
		public readonly TableColumn bCustomFormat;

		/// <summary>
		/// druckerparam.bQuerformat representation object.
		/// </summary>
		public readonly TableColumn bQuerformat;

		/// <summary>
		/// druckerparam.RandOben representation object.
		/// </summary>
		public readonly TableColumn RandOben;

		/// <summary>
		/// druckerparam.RandUnten representation object.
		/// </summary>
		public readonly TableColumn RandUnten;

		/// <summary>
		/// druckerparam.RandLinks representation object.
		/// </summary>
		public readonly TableColumn RandLinks;

		/// <summary>
		/// druckerparam.RandRechts representation object.
		/// </summary>
		public readonly TableColumn RandRechts;

		/// <summary>
		/// druckerparam.bQuick representation object.
		/// </summary>
		public readonly TableColumn bQuick;

		/// <summary>
		/// druckerparam.UID representation object.
		/// </summary>
		public readonly TableColumn UID;

		/// <summary>
		/// DruckerparamTable constructor.
		/// </summary>
		public DruckerparamTable(string alias)
			: base("druckerparam", alias)
		{
			// The column is created first so primaryKey refers to a real object rather than null.
			this.DruckerParamID = new TableColumn(this, "DruckerParamID");
			this.primaryKey = this.DruckerParamID;
			// DruckerParamID is flagged as auto-numbered. The remaining columns are plain mappings
			// in declaration order.
			this.autoInc = true;
			this.FormularID = new TableColumn(this, "FormularID");
			this.UserID = new TableColumn(this, "UserID");
			this.aDruckerName = new TableColumn(this, "aDruckerName");
			this.aPapierQuelle = new TableColumn(this, "aPapierQuelle");
			this.aPapierName = new TableColumn(this, "aPapierName");
			this.aParamName = new TableColumn(this, "aParamName");
			this.bSortierung = new TableColumn(this, "bSortierung");
			this.Kopien = new TableColumn(this, "Kopien");
			this.eDuplex = new TableColumn(this, "eDuplex");
			this.bCustomFormat = new TableColumn(this, "bCustomFormat");
			this.bQuerformat = new TableColumn(this, "bQuerformat");
			this.RandOben = new TableColumn(this, "RandOben");
			this.RandUnten = new TableColumn(this, "RandUnten");
			this.RandLinks = new TableColumn(this, "RandLinks");
			this.RandRechts = new TableColumn(this, "RandRechts");
			this.bQuick = new TableColumn(this, "bQuick");
			this.UID = new TableColumn(this, "UID");
		} // constructor.
	} // class DruckerparamTable.
} // namespace Fenvito.Dal.Schema.
