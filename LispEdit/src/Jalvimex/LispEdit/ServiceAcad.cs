using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Jalvimex.LispEdit
{
  public class ServiceAcad : IDisposable
  {
    private ChannelFactory<IAcadService> channelFactory;
    public IAcadService l_Service;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ServiceAcad()
    {
      string remoteAddress = "net.pipe://localhost/CadBack";
      NetNamedPipeBinding namedPipeBinding = new NetNamedPipeBinding();
      namedPipeBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      // Buffers and received messages are capped at 3,000,000 bytes, and a send gives up after 5
      // seconds.
      namedPipeBinding.MaxBufferSize = 3000000;
      namedPipeBinding.MaxBufferPoolSize = 3000000L;
      namedPipeBinding.MaxReceivedMessageSize = 3000000L;
      EndpointAddress endpointAddress = new EndpointAddress(remoteAddress);
      this.channelFactory = new ChannelFactory<IAcadService>(namedPipeBinding, endpointAddress);
      this.channelFactory.Endpoint.Binding.SendTimeout = new TimeSpan(0, 0, 5);
      this.l_Service = this.channelFactory.CreateChannel();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      this.channelFactory.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendOutBreak()
    {
      using (ServiceAcad serviceAcad = new ServiceAcad())
        serviceAcad.l_Service.OutBreak();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LoadCode(string code)
    {
      ServiceAcad.CodeSender sender = new ServiceAcad.CodeSender();
      sender.code = code;
      DocLisp doc = MainForm.Instance.ActivateDoc;
      if (doc != null)
      {
        // Only the first line of the active document is inspected; with no active document the
        // code goes straight to the AutoCAD checks.
        string str = doc.Editor.Lines[0];
        if (str == "loadall")
        {
          // A line that is exactly "loadall" shows the code in a message instead of sending it.
          MainForm.ShowMessage(sender.code);
          return;
        }
        if (str.StartsWith("loadsec ", StringComparison.CurrentCultureIgnoreCase))
        {
          Action value;
          // "loadsec " is 8 characters long, so "loadsec foo" looks up "foo"; a match runs that
          // action, and in either case nothing is sent.
          if (LicenseBootstrap.ActionsByName.TryGetValue(str.Substring(8), out value))
            value();
          return;
        }
      }

      if (!MainForm.AcadIsOpen)
      {
        MainForm.ShowMessage("Autocad 未打开");
      }
      else
      {
        if (!MainForm.IsRegistered())
        {
          MainForm.ShowMessage("Autocad 已打开，但是没有任何文档已打开\n请打开任意文档，再重试");
        }
        else
        {
          Jalvimex.Net.WinApi.SwitchToThisWindow(MainForm.FindAcadWindow(), true);
          // The send runs on a thread-pool thread after the AutoCAD window is brought forward; any
          // failure there is only written to the console.
          ThreadPool.QueueUserWorkItem(new WaitCallback(sender.SendCodeToAcad));
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string[] GetSymValue(string sym)
    {
      try
      {
        using (ServiceAcad serviceAcad = new ServiceAcad())
          return serviceAcad.l_Service.GetSymValue(sym);
      }
      catch (Exception)
      {
        // Any failure yields two "nil" strings instead of an exception.
        return new string[2] { "nil", "nil" };
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static object InvokeLisp(params object[] args)
    {
      // Returns null when either check fails or the call throws, so these cases cannot be told
      // apart from a null result.
      if (!MainForm.IsRegistered())
      {
        MainForm.ShowMessage("Autocad 已打开，但是没有任何文档已打开\n请打开任意文档，再重试");
        return null;
      }
      if (!MainForm.AcadIsOpen)
      {
        MainForm.ShowMessage("Autocad 未打开");
        return null;
      }
      try
      {
        using (ServiceAcad serviceAcad = new ServiceAcad())
          return serviceAcad.l_Service.Invoke(args);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Carries the code to the thread-pool callback; the callback ignores its state argument.
    /// </summary>
    private sealed class CodeSender
    {
      public string code;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SendCodeToAcad(object state)
      {
        try
        {
          using (ServiceAcad serviceAcad = new ServiceAcad())
            serviceAcad.l_Service.LoadCode(this.code);
        }
        catch (Exception)
        {
          Console.Write("出现错误，未知原因");
        }
      }
    }
  }
}
