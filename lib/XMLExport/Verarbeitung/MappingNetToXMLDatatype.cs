using System;
using DatabaseLibrary;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Zuordnung der .NET-Typen (und der Typen des Programms wie ZephirDate) zu den eingebauten
	/// Datentypen von XML Schema und zurück.
	/// </summary>
	public static class MappingNetToXMLDatatype
	{
		private static readonly Type[] netTypen = {
			typeof(string), typeof(bool), typeof(decimal), typeof(double), typeof(float),
			typeof(int), typeof(short), typeof(long), typeof(byte), typeof(uint), typeof(ushort), typeof(ulong), typeof(sbyte),
			typeof(DateTime), typeof(char)
		};
		private static readonly string[] xmlTypen = {
			"string", "boolean", "decimal", "double", "float",
			"int", "short", "long", "unsignedByte", "unsignedInt", "unsignedShort", "unsignedLong", "byte",
			"dateTime", "string"
		};

		/// <summary>
		/// Ob der Typ ein elementarer Wert ist (Zahl, Text, Wahrheitswert, Datum, Aufzählung).
		/// </summary>
		public static bool TypeIsPrimitive(Type typ)
		{
			if (typ == null)
				return false;
			typ = Nullable.GetUnderlyingType(typ) ?? typ;
			return typ.IsPrimitive || typ.IsEnum || typ == typeof(ZephirDate) || Array.IndexOf(netTypen, typ) >= 0;
		}

		public static bool TypeIsENum(Type typ)
		{
			return typ != null && (Nullable.GetUnderlyingType(typ) ?? typ).IsEnum;
		}

		/// <summary>
		/// Der .NET-Typ, unter dem ein elementarer Typ des Programms exportiert wird: ein ZephirDate
		/// als DateTime, eine Aufzählung als Text, ein Nullable als sein Grundtyp.
		/// </summary>
		public static Type GetTypeFromZephir(Type typ)
		{
			typ = Nullable.GetUnderlyingType(typ) ?? typ;
			if (typ == typeof(ZephirDate))
				return typeof(DateTime);
			if (typ.IsEnum)
				return typeof(string);
			return typ;
		}

		/// <summary>
		/// Name des XML-Schema-Datentyps zu einem .NET-Typ ("string" für alle anderen).
		/// </summary>
		public static string GetXMLTypeName(Type typ)
		{
			if (typ == null)
				return "string";
			int i = Array.IndexOf(netTypen, GetTypeFromZephir(typ));
			return i < 0 ? "string" : xmlTypen[i];
		}

		/// <summary>
		/// Der .NET-Typ zu einem XML-Schema-Datentyp; null für einen leeren oder unbekannten Namen
		/// (ein zusammengesetztes Element hat keinen).
		/// </summary>
		public static Type getNetTypefromXML(string xmlTyp)
		{
			if (string.IsNullOrEmpty(xmlTyp))
				return null;
			if (xmlTyp == "date" || xmlTyp == "time")
				return typeof(DateTime);
			if (xmlTyp == "integer")
				return typeof(long);
			int i = Array.IndexOf(xmlTypen, xmlTyp);
			return i < 0 ? null : netTypen[i];
		}
	}
}
