using System;
using System.Collections;
using System.Reflection;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Die öffentlichen Eigenschaften und Felder eines Typs, wie die Exportdialoge sie als Baum
	/// anbieten. felder ist die Liste der vollen Typnamen des gerade offenen Zweigs: der
	/// Konstruktor hängt den Namen des Typs an (die Aufrufer nehmen ihn nach dem Zweig wieder
	/// heraus), damit ein Typ, der sich selbst enthält, nicht ohne Ende gelesen wird.
	/// </summary>
	public class Metadaten
	{
		public readonly Type TypeInfo;
		public readonly PropertyInfo[] properties;
		public readonly FieldInfo[] fields;
		public readonly ArrayList felder;

		public Metadaten(Type typ, ArrayList felder)
		{
			TypeInfo = typ;
			this.felder = felder ?? new ArrayList();
			this.felder.Add(typ.FullName);
			ArrayList props = new ArrayList();
			// Indexer (außer Item, das die Einträge einer Sammlung beschreibt) haben keinen
			// einzelnen Wert.
			foreach (PropertyInfo p in typ.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (p.GetIndexParameters().Length == 0 || p.Name == "Item")
					props.Add(p);
			}
			properties = (PropertyInfo[])props.ToArray(typeof(PropertyInfo));
			fields = typ.GetFields(BindingFlags.Public | BindingFlags.Instance);
		}

		/// <summary>
		/// Die Eigenschaft des Typs mit dem Namen (z.B. Item, die Einträge einer Sammlung); null, wenn keine.
		/// </summary>
		public MemberInfo SearchForProperty(string name)
		{
			foreach (PropertyInfo p in properties)
			{
				if (p.Name == name)
					return p;
			}
			return null;
		}
	}
}
