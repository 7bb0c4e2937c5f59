using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Utilities
{
   public static class SystemUtilities
   {

      /// <summary>
      /// Determine if the OS is Windows 11 version 24H2 or superior.
      /// Use RuntimeInformation.OSDescription to read OS build version number.
      /// Parse the OS build version number to extract the major (NT) versoion (e.g. 10.0.26100)
      /// and compare with the Windows 11 24H2 build version of 10.0.26100
      /// </summary>
      public static bool IsWindows1124H2OrSuperior()
      {
         // Takes the first dotted triple in the OS description, e.g. "Microsoft Windows
         // 10.0.26100" gives major 10 and build 26100; the middle number is ignored.
         var match =  Regex.Match(RuntimeInformation.OSDescription, @"\b(?<major>\d+)\.(?:\d+)\.(?<build>\d+)\b");

         // Parse the pattern for a match. There should
         // be only 1 match. If more, there needs to be a change
         // on how this extraction is handled.
         if (!match.Success)
         {
            // No version triple in the description means the OS is not treated as 24H2.
            return false;
         }         

         // This may be a versioning scheme that we do not recognize.
         if (!int.TryParse(match.Groups["major"].Value, out int major) ||
             !int.TryParse(match.Groups["build"].Value, out int build))
         {
            return false;
         }

         const int kOsNtMajorVersionDigit = 10;
         const int kWindows11BuildVersion24H2 = 26100;

         // Windows 11 still reports major version 10, so only the build number tells releases
         // apart; any build of 26100 or more counts.
         return major == kOsNtMajorVersionDigit
             && (build >= kWindows11BuildVersion24H2);
      }

      /// <summary>
      /// Determine if the OS is Windows 11.
      /// Use RuntimeInformation.OSDescription to read OS build version number.
      /// Parse the OS build version number to extract the major (NT) versoion (e.g. 10.0.22631)
      /// and compare with the Windows 11 build version of 10.0.22631
      /// </summary>
      public static bool IsWindows11()
      {
         // Same extraction as the 24H2 check, e.g. "10.0.22631" gives major 10 and build 22631.
         var match = Regex.Match(RuntimeInformation.OSDescription, @"\b(?<major>\d+)\.(?:\d+)\.(?<build>\d+)\b");

         // Parse the pattern for a match. There should
         // be only 1 match. If more, there needs to be a change
         // on how this extraction is handled.
         if (!match.Success)
         {
            return false;
         }

         // This may be a versioning scheme that we do not recognize.
         if (!int.TryParse(match.Groups["major"].Value, out int major) ||
             !int.TryParse(match.Groups["build"].Value, out int build))
         {
            return false;
         }

         const int kOsNtMajorVersionDigit = 10;         
         const int kWindows11BuildVersion = 22631;         

         // Builds of 22631 or more pass; a build below that returns false even on major version
         // 10.
         return major == kOsNtMajorVersionDigit
             && (build >= kWindows11BuildVersion);
      }
   }
}
