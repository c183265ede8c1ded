/*
 * Holds a license type and date, defaulting to None and the current local time.
 */
using System;
using Jalvimex.Net;

namespace Jalvimex.Net
{
	public class LicenseRturn
	{
		public LicenseType Type;
		public DateTime Date;

		public LicenseRturn()
		{
			this.Type = LicenseType.None;
			this.Date = DateTime.Now;
		}
	}
}
