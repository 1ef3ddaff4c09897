using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.FiBuEinrichtung;
using Xunit;

namespace Tests
{
	public class UStAufbauTests
	{
		[Fact]
		public void Probe()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (var form = new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular(m.User, FiBuParameter.GetFibuParameter()))
			{
				form.Show();
			}
		}
	}
}
