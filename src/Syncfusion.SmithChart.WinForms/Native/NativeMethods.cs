namespace Syncfusion.WinForms.SmithChart
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows functions the smith chart calls.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Sends a window message (user32, Windows only).
        /// </summary>
        /// <param name="hWnd">The window.</param>
        /// <param name="msg">The message.</param>
        /// <param name="wParam">The first parameter.</param>
        /// <param name="lParam">The second parameter.</param>
        /// <returns>The result of the message.</returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
