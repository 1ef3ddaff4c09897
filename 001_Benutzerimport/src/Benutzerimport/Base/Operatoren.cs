/*
 * Sixteen members numbered 0 to 15; None is 0, so an unset value is None.
 */
namespace Benutzerimport.Base
{
	public enum Operatoren
	{
		None = 0,
		Add = 1,
		Subtract = 2,
		Multiply = 3,
		Divide = 4,
		Modulo = 5,
		GreaterThen = 6,
		LessThen = 7,
		GraterOrEqualTo = 8,
		LessOrEqualTo = 9,
		Equal = 10,
		NotEqual = 11,
		And = 12,
		Or = 13,
		Incremten = 14,
		Decrement = 15
	}
	
}
