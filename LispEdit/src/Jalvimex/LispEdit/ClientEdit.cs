using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Jalvimex.LispEdit
{
  public static class ClientEdit
  {
    private static ServiceHost host;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Open()
    {
      string uriString = "net.pipe://localhost/CadBack/";
      Uri[] baseAddresses = new Uri[1]{ new Uri(uriString) };
      ServiceHost serviceHost = new ServiceHost(typeof (EditService), baseAddresses);
      NetNamedPipeBinding binding = new NetNamedPipeBinding();
      // Lifts the string-length quota so that large text messages are not rejected.
      binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
      ClientEdit.host = serviceHost;
      serviceHost.AddServiceEndpoint(typeof (IEditService), binding, "CadEditService");
      serviceHost.Open();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Close()
    {
      // Does nothing until Open has stored a host, and clears it so that a second call is also a
      // no-op.
      if (ClientEdit.host == null)
        return;
      ClientEdit.host.Close();
      ClientEdit.host = null;
    }
  }
}
