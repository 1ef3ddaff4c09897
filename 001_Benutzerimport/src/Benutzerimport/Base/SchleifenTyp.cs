/*
 * Four members; IF is 0, so the default value is IF, not None (3).
 */
namespace Benutzerimport.Base
{
	public enum SchleifenTyp
	{
		IF=0,
		ELSEIF=1,
		ELSE=2,
		None=3
	}
}
