/*
 * Instruction keys as EnumWrapper values whose IDs are single bits, so any set of keys fits in one
 * int by OR-ing the IDs, as AuslandsZV does. The named instances are built with autoAdd true,
 * while the int conversion builds a new instance named "combined" with autoAdd false. The implicit
 * conversions in both directions let an instance and its int be used in place of each other.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using FormularModul;

namespace BuchungModul
{
	/// <summary>
	/// Summary description for Weisungsschlüssel.
	/// </summary>
	public class Weisungsschlüssel:WindowsControlLibrary.Base.EnumWrapper
	{
		public readonly string Nummer;

		/// <summary>
		/// Passes autoAdd true to the base, unlike the int conversion below, which passes false.
		/// </summary>
		private Weisungsschlüssel(int id, string bez,string nummer):this(id,bez,true)
		{
			Nummer=nummer;
		}

		private Weisungsschlüssel(int id, string bez, bool autoAdd) : base(id,bez,autoAdd)
		{
		}

		public static implicit operator int(Weisungsschlüssel a)
		{
			// A null key converts to 0, meaning no bit is set.
			if(a!=null)
				return a.ID;
			return 0;
		}

		public static implicit operator Weisungsschlüssel(int a)
		{
			// Each conversion makes a new object with a null Nummer, so it is never the same
			// reference as a named instance with the same ID: ReferenceEquals against WS91 is
			// false for such an object even at ID 0x0800.
			return new Weisungsschlüssel(a,"combined",false);
		}

		public static Weisungsschlüssel GetByID(int val)
		{
			return (Weisungsschlüssel)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Weisungsschlüssel),val);
		}

		public static Weisungsschlüssel[] GetValues()
		{
			return (Weisungsschlüssel[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(Weisungsschlüssel));
		}
		
		/// <summary>
		/// The IDs run through the powers of two from 0x0001 to 0x1000, apart from the two-digit
		/// Nummer code; WS06, for example, has ID 0x0008 but Nummer "06". A new key needs the next
		/// free bit, 0x2000, so that combined values stay unambiguous.
		/// </summary>
		public static readonly Weisungsschlüssel WS01=new Weisungsschlüssel(0x0001,"01- Nur an Begünstigten zahlen","01");
		public static readonly Weisungsschlüssel WS02=new Weisungsschlüssel(0x0002,"02- Nur mittels Scheck zahlen","02");
		public static readonly Weisungsschlüssel WS04=new Weisungsschlüssel(0x0004,"04- Nur nach Identifikation zahlen","04");
		public static readonly Weisungsschlüssel WS06=new Weisungsschlüssel(0x0008,"06- Bank des Begünstigten per Telefon avisieren","06");
		public static readonly Weisungsschlüssel WS07=new Weisungsschlüssel(0x0010,"07- Bank des Begünstigten auf effektivste Weise per Telekommunikation avisieren","07");
		public static readonly Weisungsschlüssel WS09=new Weisungsschlüssel(0x0020,"09- Begünstigten per Telefon avisieren","09");
		public static readonly Weisungsschlüssel WS10=new Weisungsschlüssel(0x0040,"10- Begünstigten auf effektivste Weise per Telekommunikation avisieren","10");
		public static readonly Weisungsschlüssel WS11=new Weisungsschlüssel(0x0080,"11- Deckung z.B für Devisen- oder Wertpapier-Geschäft","11");
		public static readonly Weisungsschlüssel WS12=new Weisungsschlüssel(0x0100,"12- Konzern-interne Zahlung","12");
		public static readonly Weisungsschlüssel WS13=new Weisungsschlüssel(0x0200,"13- Zwischengeschaltetes Institut per Telefon avisieren","13");
		public static readonly Weisungsschlüssel WS14=new Weisungsschlüssel(0x0400,"14- Zwischengeschaltetes Institut auf effektivste Weise per Telekommunikation avisieren","14");
		public static readonly Weisungsschlüssel WS91=new Weisungsschlüssel(0x0800,"91- Euro-Gegenwertzahlung","91");
		public static readonly Weisungsschlüssel WS95=new Weisungsschlüssel(0x1000,"95- Beträge in Meldedatensätzen in Auftragswährung (empfohlen)","95");

	}

}
