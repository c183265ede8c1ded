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
      RegistryKey registryKey1 = Registry.CurrentUser.OpenSubKey("Software\\Autodesk\\AutoCAD");
      if (registryKey1 != null)
      {
        string[] subKeyNames = registryKey1.GetSubKeyNames();
        for (int index = 0; index < subKeyNames.Length; ++index)
        {
          string release = subKeyNames[index];
          RegistryKey registryKey2 = null;
          try
          {
            registryKey2 = registryKey1.OpenSubKey(release);
            string currentVersion = registryKey2.GetValue("CurVer").ToString();
            registryKey2.Close();
            string format = "SOFTWARE\\Autodesk\\AutoCAD\\{0}\\{1}";
            registryKey2 = Registry.LocalMachine.OpenSubKey(string.Format(format, (object) release, (object) currentVersion));
            // Some installs register under AutoCAD-Localized instead of directly under AutoCAD.
            if (registryKey2 == null)
            {
              format = "SOFTWARE\\Autodesk\\AutoCAD\\AutoCAD-Localized\\{0}\\{1}";
              registryKey2 = Registry.LocalMachine.OpenSubKey(string.Format(format, (object) release, (object) currentVersion));
            }
            string location = registryKey2.GetValue("AcadLocation").ToString();
            if (File.Exists(location + "\\coree.dll"))
            {
              string productName = registryKey2.GetValue("ProductName").ToString();
              string[] versionParts = registryKey2.GetValue("CurrentVersion").ToString().Split('.');
              AcadDirs.AcadProductKey acadProductKey = new AcadDirs.AcadProductKey() {ProductKey = registryKey2, Location = location, ProductName = productName, Version = double.Parse(versionParts[0] + "." + versionParts[1], CultureInfo.InvariantCulture)};
              acadProductKeyList.Add(acadProductKey);
            }
            else
            {
              registryKey2.Close();
            }
          }
          catch
          {
            // A key that was not handed out is closed.
            registryKey2?.Close();
          }
        }
        registryKey1.Close();
      }
      return acadProductKeyList;
    }

    public struct AcadProductKey
    {
      /// <summary>
      /// This registry key is left open and is owned by the caller.
      /// </summary>
      public RegistryKey ProductKey;
      public string Location;
      public string ProductName;
      public double Version;
    }
  }
}
