using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Lädt Klassen anderer Programmteile über ihren Namen, damit sich die Teile nicht
	/// gegenseitig kennen müssen (z.B. ein Picker der WaWi in einer Maske der Buchhaltung).
	/// </summary>
	public static class ObjectSupport
	{
		/// <summary>
		/// Erzeugt ein Objekt der Klasse "typName" (voller Name) aus dem Programmteil "dll" mit
		/// den Konstruktorargumenten "args".
		/// </summary>
		public static object ObjectLoader(Dlls dll, string typName, params object[] args)
		{
			Type typ = FindeTyp(typName);
			if (typ == null)
				throw new TypeLoadException("Die Klasse " + typName + " (" + dll + ") wurde nicht gefunden.");
			try
			{
				return Activator.CreateInstance(typ, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, args ?? new object[0], null);
			}
			catch (TargetInvocationException ex)
			{
				if (ex.InnerException != null)
					throw ex.InnerException;
				throw;
			}
		}

		/// <summary>
		/// Ruft die statische Methode "methode" der Klasse "typName" mit "args" auf und gibt ihr
		/// Ergebnis zurück.
		/// </summary>
		public static object InvokeStaticMethod(Dlls dll, string typName, string methode, params object[] args)
		{
			Type typ = FindeTyp(typName);
			if (typ == null)
				throw new TypeLoadException("Die Klasse " + typName + " (" + dll + ") wurde nicht gefunden.");
			try
			{
				return typ.InvokeMember(methode, BindingFlags.InvokeMethod | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy, null, null, args ?? new object[0]);
			}
			catch (TargetInvocationException ex)
			{
				if (ex.InnerException != null)
					throw ex.InnerException;
				throw;
			}
		}

		/// <summary>
		/// Setzt "neu" an die Stelle des Platzhalters "platzhalter" (gleicher Elterncontainer,
		/// Lage, Größe, Verankerung, Tab-Reihenfolge) und nimmt den Platzhalter
		/// heraus; er bleibt für einen weiteren Tausch erhalten.
		/// </summary>
		public static void SwapControls(Control platzhalter, Control neu)
		{
			if (platzhalter == null || neu == null)
				return;
			Control parent = platzhalter.Parent;
			neu.Location = platzhalter.Location;
			neu.Size = platzhalter.Size;
			neu.Anchor = platzhalter.Anchor;
			neu.Dock = platzhalter.Dock;
			neu.TabIndex = platzhalter.TabIndex;
			neu.TabStop = platzhalter.TabStop;
			neu.Enabled = platzhalter.Enabled;
			if (string.IsNullOrEmpty(neu.Name))
				neu.Name = platzhalter.Name;
			if (parent != null)
			{
				int index = parent.Controls.GetChildIndex(platzhalter);
				parent.Controls.Add(neu);
				parent.Controls.SetChildIndex(neu, index);
				parent.Controls.Remove(platzhalter);
			}
		}

		/// <summary>
		/// Lädt die Zusatz-DLL "pfad" und erzeugt ein Objekt ihrer Klasse "typName".
		/// </summary>
		public static object LoadDLLFromPathWithoutAppDomain(string pfad, string typName)
		{
			Assembly assembly = LoadPluginAssembly(pfad);
			Type typ = assembly.GetType(typName, true);
			return Activator.CreateInstance(typ);
		}

		/// <summary>
		/// Lädt die Zusatz-DLL "pfad".
		/// </summary>
		public static Assembly LoadPluginAssembly(string pfad)
		{
			if (!File.Exists(pfad))
				throw new FileNotFoundException("Die Datei wurde nicht gefunden.", pfad);
			return Assembly.LoadFrom(pfad);
		}

		/// <summary>
		/// Der Typ "typName" aus dem Programm oder der Assembly "assembly" (Name oder Pfad).
		/// </summary>
		public static Type LoadClass(string typName, string assembly)
		{
			Type typ = FindeTyp(typName) ?? FindeTyp(assembly);
			if (typ != null)
				return typ;
			foreach (string kandidat in new string[] { assembly, typName })
			{
				if (!string.IsNullOrEmpty(kandidat) && File.Exists(kandidat))
				{
					Assembly a = Assembly.LoadFrom(kandidat);
					Type t = a.GetType(kandidat == assembly ? typName : assembly, false);
					if (t != null)
						return t;
				}
			}
			throw new TypeLoadException("Die Klasse " + typName + " wurde nicht gefunden.");
		}

		private static Type FindeTyp(string typName)
		{
			if (string.IsNullOrEmpty(typName))
				return null;
			Type typ = Type.GetType(typName, false);
			if (typ != null)
				return typ;
			typ = typeof(ObjectSupport).Assembly.GetType(typName, false);
			if (typ != null)
				return typ;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				typ = a.GetType(typName, false);
				if (typ != null)
					return typ;
			}
			return null;
		}
	}
}
