/*
 * Four interfaces; the material and technology-position ones also extend the database record
 * contracts and allow writing number and name.
 */
using System.Collections;

namespace PPS
{
	public interface IBaugruppenInterface
	{
		string Bezeichnung { get; }
		string Nummer { get; }
	}

	public interface IExpandable
	{
		/// <summary>
		/// Loads the referenced objects and returns them as a new list.
		/// </summary>
		ArrayList ReferenzierteObjekteLaden();
		ArrayList ReferenziertePositionen { get; }
	}

	public interface IMaterialInterface : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		void ZuordnungAufheben(int maschinenID);
		string Bezeichnung { get; set; }
		string Nummer { get; set; }
	}

	public interface ITechnologiePositionInterface : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
	{
		string Nummer { get; set; }
		string Bezeichnung { get; set; }
		string BeschreibungRTF { get; set; }
	}
}
