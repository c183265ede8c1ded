/*
 * Supplies a network-sourced current date for trial-expiry checks, held only as DES-encrypted text
 * in a static field. Reading InternetDate before any fetch has stored a value queues a background
 * fetch on the thread pool and returns a 3000-01-01 sentinel. Once a fetch succeeds, later reads
 * decrypt the stored text, using CheckTime as the key. Check compares a license date against that
 * value and, when alert is set, shows message boxes on failure.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;
using Jalvimex.Net;
using System.Net;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Jalvimex.Net
{
	public static class CheckDateTime
	{
		/// <summary>
		/// Captured once at type initialisation and used as the key text for both encryption and
		/// decryption, so a stored value only decodes within the same process run.
		/// </summary>
		private static long CheckTime = DateTime.Now.Ticks;

		private static string _InternetDateTime;

		/// <summary>
		/// Set while a fetch runs, so repeated reads of InternetDate do not queue more fetches.
		/// </summary>
		private static bool GettingTime;

		public static DateTime InternetDate
		{
			get
			{
				if (string.IsNullOrEmpty(_InternetDateTime))
				{
					if (!GettingTime)
					{
						StartGetInternetTime();
					}
					// Callers detect this sentinel to tell that no time is available yet.
					return new DateTime(3000, 1, 1);
				}
				else
				{
					string r = CryptoService.DesDecrypt(_InternetDateTime, CheckTime.ToString());
					long n = long.Parse(r);
					return DateTime.FromBinary(n);
				}
			}
		}

		public static void StartGetInternetTime()
		{
			if (string.IsNullOrEmpty(_InternetDateTime))
			{
				// The delegate is created on first use and reused for later queued fetches.
				if (getTime == null) getTime = new WaitCallback(LoadInternetTime);
				ThreadPool.QueueUserWorkItem(getTime);
			}
		}
		public static bool Check(DateTime date, bool alert)
		{
			// A date after the sentinel passes without any lookup, so 3001-01-01 returns true even
			// offline.
			if (date > new DateTime(3000, 1, 1))
			{
				return true;
			}

			var now = InternetDate;
			if (now == new DateTime(3000, 1, 1))		
			{
				if(alert)
				{
					MessageBox.Show("当前时间验证出现异常(检查联网状态)，请联系开发者再启动软件！",
						"授权管理", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return false;
			}
			if (now > date)
			{
				if(alert)
				{
					MessageBox.Show("当前试用已经过期，请注册后继续使用！",
									"授权管理", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Process.Start("tencent://message/?uin=" + LicenseControl.QQ + "&Site=&Menu=yes");
				}
				return false;
			}
			return true;
		}

		public static bool Check(DateTime date)
		{
			return Check(date, true);
		}

		/// <summary>
		/// Tries three sources in turn, and any exception falls through to the next; if all fail
		/// the field stays empty and the next read retries. The service result is stored exactly as
		/// returned, while the two HTTP results are parsed and encrypted here.
		/// </summary>
		private static void FetchInternetTime()
		{
			try
			{
				EndpointAddress remote = new EndpointAddress("http://www.baidu.com");
				using (ChannelFactory<INetService> netService = new ChannelFactory<INetService>(new BasicHttpBinding(), remote))
				{
					INetService soap2 = netService.CreateChannel();
					_InternetDateTime = soap2.GetTime(CheckTime);
					return;
				}
			}
			catch {
			}
			using (WebClient wc = new WebClient())
			{
				try
				{
					string sDT = wc.DownloadString("http://timeservice.example/time.asmx");
					DateTime dt = DateTime.Parse(sDT);
					long l = dt.Ticks;
					_InternetDateTime = CryptoService.DesEncrypt(l.ToString(), CheckTime.ToString());
					return;
				}
				catch { }
				try
				{
					string sDT = wc.DownloadString("http://www.baidu.com");
					DateTime dt = DateTime.Parse(sDT);
					_InternetDateTime = CryptoService.DesEncrypt(dt.Ticks.ToString(), CheckTime.ToString());
					return;
				}
				catch { }
			}
		}

		private static void LoadInternetTime(object state)
		{
			GettingTime = true;
			FetchInternetTime();
			GettingTime = false;
		}

		[ServiceContract]
		public interface INetService
		{
			[OperationContract()]
			string GetTime(Int64 i);
		}

		private static WaitCallback getTime;
	}
}
