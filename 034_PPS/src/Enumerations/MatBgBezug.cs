/*
 * Defines what a material quantity refers to: the lot size of a technology, the output size of
 * this operation, or the number of times the operation is carried out.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{

	[Serializable()]
	public class MatBgBezug:EnumWrapper{
		/// <summary>
		/// The private constructor limits the instances to the three fields below.
		/// </summary>
		private MatBgBezug(int val,string bez):base(val,bez){}

		public static new MatBgBezug[] GetValues() 
		{					
			return (PPS.Enumerations.MatBgBezug[])EnumWrapper.GetValues(typeof(PPS.Enumerations.MatBgBezug));
		}
		public static new MatBgBezug GetByID(int val)
		{
			return (PPS.Enumerations.MatBgBezug)EnumWrapper.GetByID(typeof(PPS.Enumerations.MatBgBezug),val);
		}

		/// <summary>
		/// These labels are plain German strings that are not passed through Sprachtools.Translate,
		/// and the ids run 1, 2, 0 in declaration order rather than ascending.
		/// </summary>
		public static MatBgBezug BezugAufAusbringgröße=new MatBgBezug(1,"Bezug auf die Ausbringgröße dieses Arbeitsganges");
		public static MatBgBezug BezugAufDurchführungen=new MatBgBezug(2,"Bezug auf die Anzahl der Durchführungen des Arbeitsganges");
		public static MatBgBezug BezugAufLosgröße=new MatBgBezug(0,"Bezug auf die Losgröße einer Technologie");
	}
}
