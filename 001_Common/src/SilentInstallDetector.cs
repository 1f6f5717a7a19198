/*
 * Decides whether an install runs without interactive UI by combining four signals: quiet-style
 * command-line words, a /UILEVEL argument of 0 or 2, an MSIUILEVEL environment variable of 0 or 2,
 * or a non-interactive session; any one suffices.
 */
using System;
using System.Linq;

namespace Common
{
    public static class SilentInstallDetector
    {
        public static bool IsSilentInstall(String[] args)
        {
            // Matching is a lowercase substring test, so any argument merely containing these
            // words counts, e.g. "--quietmode".
            bool hasSilentFlag = args.Any(arg =>
                   arg.ToLower().Contains("/qn") ||  // /qn = quiet mode
                   arg.ToLower().Contains("silent") ||
                   arg.ToLower().Contains("quiet")
               );
            var uiLevelArg = args.FirstOrDefault(arg =>
                arg.StartsWith("/UILEVEL=", StringComparison.OrdinalIgnoreCase));

            bool hasNoUILevel = false;
            if (!string.IsNullOrEmpty(uiLevelArg))
            {
                // Takes the text after the first '=', so "/UILEVEL=2" yields "2"; any other value
                // leaves this false.
                var value = uiLevelArg.Split('=')[1];
                hasNoUILevel = (value == "2" || value == "0");
            }

            // Check MSIUILEVEL environment variable
            var msiEnv = Environment.GetEnvironmentVariable("MSIUILEVEL");
            bool isMsiSilent = !string.IsNullOrEmpty(msiEnv) &&
                               (msiEnv == "2" || msiEnv == "0");

            // Check if running non-interactively (no UI session)
            bool isNonInteractive = !Environment.UserInteractive;

            return hasSilentFlag || hasNoUILevel || isMsiSilent || isNonInteractive;
        }
    }
}
