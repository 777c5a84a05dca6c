using System.Runtime.InteropServices;

namespace CORE.Toolkit
{
    /// <summary>
    /// Running-object lookups that AiApp needs without starting the application.
    /// </summary>
    internal static class Marshal2
    {
        /// <summary>
        /// The running instance registered for the ProgID; throws when none is running.
        /// </summary>
        public static object GetActiveObject(string progId)
        {
            return Marshal.GetActiveObject(progId);
        }
    }
}
