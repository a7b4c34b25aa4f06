using System.Diagnostics;

namespace JalleVik.Utility
{
    public class LogWriter
    {
        /// <summary>
        /// Write log
        /// </summary>
        /// <param name="section">section to specify common area</param>
        /// <param name="message">Debug message</param>
        public static void WriteLine(string section, string message)
        {
            // Goes to Debug output only, so release builds write nothing.
            Debug.WriteLine(section+": "+message);
        }
    }

    public static class DebugExtensions
    {
        /// <summary>
        /// Writes a swallowed exception to the debug output.
        /// </summary>
        public static void perform_Step_IfInDebug(this System.Exception ex)
        {
            LogWriter.WriteLine("Exception", ex.ToString());
        }
    }
}
