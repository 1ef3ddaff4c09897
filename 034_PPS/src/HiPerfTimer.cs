/*
 * Measures elapsed time with the Windows high-resolution performance counter. The constructor
 * reads the counter frequency once and throws a Win32Exception if the counter is unsupported.
 * Start and Stop each record a raw counter value, and Duration turns the difference into seconds,
 * so Start must run before Stop.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;

namespace PPS
{
  internal class HiPerfTimer
  {
    [DllImport("Kernel32.dll")]
    private static extern bool QueryPerformanceCounter(
       out long lpPerformanceCount);

    [DllImport("Kernel32.dll")]
    private static extern bool QueryPerformanceFrequency(
       out long lpFrequency);

    private long startTime;
    private long stopTime;
    private long freq;

    // Constructor
    public HiPerfTimer()
    {
      startTime = 0;
      stopTime = 0;
      if (QueryPerformanceFrequency(out freq) == false)
      {
        // high-performance counter not supported
        throw new Win32Exception();
      }
    }

    // Start the timer
    public void Start()
    {
      // lets do the waiting threads there work
      Thread.Sleep(0);
      QueryPerformanceCounter(out startTime);
    }

    // Stop the timer
    public void Stop()
    {
      QueryPerformanceCounter(out stopTime);
    }

    /// <summary>
    /// Converts ticks to seconds; for example, 3,000,000 ticks at a frequency of 10,000,000 per
    /// second gives 0.3.
    /// </summary>
    public double Duration
		{ get { return (stopTime - startTime) / (double) freq;	} }

    public void WriteDebugDurationMessage(string message)
    {
      message +=  " :" + Duration.ToString()  + " sec.";
      System.Diagnostics.Debug.WriteLine(message);
    }
  }
}
