// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider (the one call part 002 makes).
// No key is accepted: the stand-in always works as unlicensed, and every PDF it saves carries a trial notice.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>Refuses every key; the PDF stand-in stays unlicensed.</summary>
        public static void RegisterLicense(string licenseKey)
        {
            System.Diagnostics.Trace.WriteLine("Syncfusion.Pdf stand-in: licence key refused, documents carry a trial notice.");
        }
    }
}
