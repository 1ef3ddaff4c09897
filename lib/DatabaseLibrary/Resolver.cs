using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace DatabaseLibrary
{
	/// <summary>
	/// Löst den Namen eines Servers in seine IPv4-Adressen auf (z.B. für den Namen der ODBC-Verbindung eines Berichts).
	/// </summary>
	public class Resolver
	{
		private readonly List<IPAddress> adressen = new List<IPAddress>();

		public Resolver(string Host)
		{
			if (string.IsNullOrEmpty(Host))
				return;
			try
			{
				foreach (IPAddress a in Dns.GetHostAddresses(Host))
					if (a.AddressFamily == AddressFamily.InterNetwork)
						adressen.Add(a);
			}
			catch (SocketException)
			{
			}
		}

		/// <summary>
		/// Die Index-te IPv4-Adresse in Punktschreibweise (null: der Name hat keine solche).
		/// </summary>
		public string DottetAddress(int Index)
		{
			return Index >= 0 && Index < adressen.Count ? adressen[Index].ToString() : null;
		}
	}
}
