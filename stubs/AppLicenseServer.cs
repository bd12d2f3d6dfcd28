// Stand-in for the licence server, which this build cannot reach. It is not the real server: it
// refuses every key, so the program stays in its unlicensed mode. Nothing else accepts a licence.
namespace AppObjectsAndFunctions
{
    public class AppLicenseServer
    {
        /// <summary>
        /// Asks the server to activate the key. Returns the activation answer and the licence
        /// type, or string.Empty for both when the key is refused; this stand-in always refuses.
        /// </summary>
        public string ActivateLicense(string licenseKey, out string licenseType)
        {
            licenseType = string.Empty;
            return string.Empty;
        }
    }
}
