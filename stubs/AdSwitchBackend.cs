// Stand-in for the ad switch backend (a game's server, not part of this project). An HTTP listener on
// 127.0.0.1 at a free port: GET .../getNewSwitch?id=N&version=M answers {"data": {...}} with the switches
// of product N from the switch file (switches.json beside this file); an unknown id or no version gets 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class AdSwitchBackend : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string switchFile;

    /// <summary>The address HttpsMgr is pointed at.</summary>
    public string Url { get; }

    public AdSwitchBackend(string switchFile)
    {
        this.switchFile = switchFile;
        int port = FreePort();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Url = "http://127.0.0.1:" + port + "/index.php/getNewSwitch?";
        Task.Run(Serve);
    }

    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string id = context.Request.QueryString["id"];
        using var switches = JsonDocument.Parse(File.ReadAllText(switchFile));
        string body = "not found";
        context.Response.StatusCode = 404;
        if (context.Request.Url.AbsolutePath.EndsWith("/getNewSwitch") && id != null && context.Request.QueryString["version"] != null && switches.RootElement.TryGetProperty(id, out var product))
        {
            body = "{\"data\": " + product.GetRawText() + "}";
            context.Response.StatusCode = 200;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public void Dispose() => listener.Close();
}
