/*
 * Declares a public enum with four states, nested in the form class BelegEditFormularBase.
 */
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;

namespace WaWi.Belege.BaseGUI;

public partial class BelegEditFormularBase : ZephirBaseForm2, IBelegFormular
{
	public enum VorundZurückzuStände
	{
		GeschütztBeides,
		GeschütztVor,
		GeschütztZurück,
		NichtsGeschützt
	}
	
}
