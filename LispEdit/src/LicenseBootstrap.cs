/*
 * Sets up a static table, keyed case-insensitively under the current culture, that maps a name to
 * an action; its one entry calls FormLic.ShowLicHideQQ, passing the same string for both
 * arguments.
 */
using Jalvimex;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using System;
using System.Collections.Generic;

internal class LicenseBootstrap
{
	public static Dictionary<string, Action> ActionsByName;

	static LicenseBootstrap()
	{
		ActionsByName = new Dictionary<string, Action>(StringComparer.CurrentCultureIgnoreCase)
		{
			{
				StringTable.StringTable.x18ZyIKtY(0),
				delegate
				{
					FormLic.ShowLicHideQQ(StringTable.StringTable.x18ZyIKtY(10), StringTable.StringTable.x18ZyIKtY(10));
				}
			}
		};
	}

	public LicenseBootstrap()
	{
	}
}
