using System;
using System.IO.Ports;

namespace BcdScanner
{
	/// <summary>
	/// Base class of the serial scanner drivers (IT3800, MG1100i): opens the COM port with the settings that the
	/// driver hands in (CommSettings), passes every received byte to OnRxChar and sends raw bytes.
	/// </summary>
	public abstract class CommBase : IDisposable
	{
		public enum Parity { none, odd, even, mark, space }

		public enum StopBits { one, onePointFive, two }

		/// <summary>
		/// Port settings of a driver; port may carry the Win32 device prefix \\.\.
		/// </summary>
		public class CommBaseSettings
		{
			public string port = "COM1";
			public int baudRate = 9600;
			public int dataBits = 8;
			public Parity parity = Parity.none;
			public StopBits stopBits = StopBits.one;
		}

		private SerialPort serialPort;

		/// <summary>
		/// The settings used by Open.
		/// </summary>
		protected abstract CommBaseSettings CommSettings();

		/// <summary>
		/// Called for each byte received.
		/// </summary>
		protected virtual void OnRxChar(byte c)
		{
		}

		/// <summary>
		/// true while the port is open.
		/// </summary>
		public bool Online
		{
			get { return serialPort != null && serialPort.IsOpen; }
		}

		/// <summary>
		/// Opens the port; false when it cannot be opened.
		/// </summary>
		public bool Open()
		{
			if (Online)
				return true;
			CommBaseSettings s = CommSettings();
			string name = s.port.StartsWith(@"\\.\") ? s.port.Substring(4) : s.port;
			SerialPort sp = new SerialPort(name, s.baudRate, (System.IO.Ports.Parity)s.parity, s.dataBits,
				s.stopBits == StopBits.two ? System.IO.Ports.StopBits.Two : s.stopBits == StopBits.onePointFive ? System.IO.Ports.StopBits.OnePointFive : System.IO.Ports.StopBits.One);
			try
			{
				sp.Open();
			}
			catch (Exception)
			{
				sp.Dispose();
				return false;
			}
			sp.DataReceived += SerialPort_DataReceived;
			serialPort = sp;
			return true;
		}

		private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			try
			{
				SerialPort sp = (SerialPort)sender;
				byte[] buffer = new byte[sp.BytesToRead];
				int n = sp.Read(buffer, 0, buffer.Length);
				for (int i = 0; i < n; i++)
					OnRxChar(buffer[i]);
			}
			catch (Exception ex)
			{
				throw new CommPortException(ex);
			}
		}

		/// <summary>
		/// Sends the bytes; throws CommPortException when the port is not open.
		/// </summary>
		public void Send(byte[] Data)
		{
			if (!Online)
				throw new CommPortException("Die Schnittstelle ist nicht geöffnet.");
			serialPort.Write(Data, 0, Data.Length);
		}

		/// <summary>
		/// Closes the port.
		/// </summary>
		public void Close()
		{
			if (serialPort != null)
			{
				serialPort.DataReceived -= SerialPort_DataReceived;
				serialPort.Close();
				serialPort = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
