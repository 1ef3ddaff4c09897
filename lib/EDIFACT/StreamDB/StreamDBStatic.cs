using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// The connection to the streamdb database that all StreamDB forms share. The first form opens it,
	/// each form registers itself in OpenForms, and the last one to close closes it and sets it to null.
	/// </summary>
	public static class StreamDBStatic
	{
		public static DB_Connection StreamDbCon;

		public static readonly List<Form> OpenForms = new List<Form>();
	}
}
