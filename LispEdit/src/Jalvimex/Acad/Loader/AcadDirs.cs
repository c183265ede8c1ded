/*
 * Finds installed AutoCAD releases through the registry. Each release listed under the current
 * user's AutoCAD key names a machine-wide product key through its CurVer value, and a release is
 * kept only when its install folder holds coree.dll. Each result keeps that product key open, so
 * whoever receives the list owns it and must close it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace Jalvimex.Acad.Loader
{
  public static class AcadDirs
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<AcadDirs.AcadProductKey> Get()
    {
      List<AcadDirs.AcadProductKey> acadProductKeyList = new List<AcadDirs.AcadProductKey>();
      // Null when the user has no AutoCAD key; the list is then returned empty.
      RegistryKey autocadKey = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD");
      if (autocadKey != null)
      {
        string[] subKeyNames = autocadKey.GetSubKeyNames();
        for (int index = 0; index < subKeyNames.Length; ++index)
        {
          string release = subKeyNames[index];
          RegistryKey releaseKey = null;
          // Any failure while reading this release's values, such as a missing value whose
          // ToString throws, lands in the catch, so one bad release does not stop the scan of the
          // others.
          try
          {
            releaseKey = autocadKey.OpenSubKey(release);
            string currentVersion = releaseKey.GetValue("CurVer").ToString();
            releaseKey.Close();
            string format = "SOFTWARE\\Autodesk\\AutoCAD\\{0}\\{1}";
            // Tries the plain product path first, then the localized one; if both are missing the
            // key stays null, the next read throws, and the release is skipped.
            releaseKey = Registry.LocalMachine.OpenSubKey(string.Format(format, release, currentVersion));
            if (releaseKey == null)
            {
              format = "SOFTWARE\\Autodesk\\AutoCAD\\AutoCAD-Localized\\{0}\\{1}";
              releaseKey = Registry.LocalMachine.OpenSubKey(string.Format(format, release, currentVersion));
            }
            string location = releaseKey.GetValue("AcadLocation").ToString();
            if (File.Exists(location + "\\coree.dll"))
            {
              string productName = releaseKey.GetValue("ProductName").ToString();
              string[] versionParts = releaseKey.GetValue("CurrentVersion").ToString().Split('.');
              acadProductKeyList.Add(new AcadDirs.AcadProductKey() {ProductKey = releaseKey, Location = location, ProductName = productName, Version = double.Parse(versionParts[0] + "." + versionParts[1], CultureInfo.InvariantCulture)});
            }
            else
            {
              releaseKey.Close();
            }
          }
          catch
          {
            // A key that was not handed out is closed.
            releaseKey?.Close();
          }
        }
        autocadKey.Close();
      }
      return acadProductKeyList;
    }

    public struct AcadProductKey
    {
      public RegistryKey ProductKey;
      public string Location;
      public string ProductName;
      public double Version;
    }
  }
}
