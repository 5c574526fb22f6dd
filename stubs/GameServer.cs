// Stands in for the game's servers (the settings server's init_and.php, the log servers the screens
// post to, and the share server's str_a.php), which are not reachable here. Plain .NET, no Unity types.
// The game reaches it through the standard http_proxy variable (http_proxy=http://127.0.0.1:PORT):
// requests come in proxy form (absolute URL on the request line); origin form is accepted too.
// Each request is logged as "<path> <fields>" (URL path without host or query; fields are the query's
// and then the body's name=value pairs, decoded, joined by '&'; just "<path>" when there are none),
// kept in Received and printed as "[server] <line>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class StandInGameServer
{
    readonly TcpListener listener;
    readonly string settingsPath;

    public int Port { get; private set; }

    // The request lines so far; the server adds under lock (Received), so lock it too to read while it runs.
    public readonly List<string> Received = new List<string>();

    StandInGameServer(int port)
    {
        settingsPath = Path.Combine(AppContext.BaseDirectory, "settings.xml");
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    // port 0 takes any free port; Port tells which.
    public static StandInGameServer Start(int port)
    {
        var server = new StandInGameServer(port);
        server.listener.Start();
        server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
        Task.Run(server.AcceptLoop);
        return server;
    }

    public void Stop() { listener.Stop(); }

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; } // stopped
            _ = Task.Run(() => Handle(client));
        }
    }

    async Task Handle(TcpClient client)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                // Headers: read until the blank line; what follows it is the start of the body.
                var buffer = new MemoryStream();
                var chunk = new byte[8192];
                int headerEnd;
                while ((headerEnd = IndexOf(buffer.GetBuffer(), (int)buffer.Length, "\r\n\r\n")) < 0)
                {
                    int n = await stream.ReadAsync(chunk, 0, chunk.Length);
                    if (n == 0) return;
                    buffer.Write(chunk, 0, n);
                }
                var all = buffer.ToArray();
                var lines = Encoding.ASCII.GetString(all, 0, headerEnd).Split("\r\n");
                var requestLine = lines[0].Split(' ');
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                headers.TryGetValue("Content-Length", out var lengthText);
                int length = int.TryParse(lengthText, out var l) ? l : 0;
                var body = new MemoryStream();
                body.Write(all, headerEnd + 4, all.Length - headerEnd - 4);
                while (body.Length < length)
                {
                    int n = await stream.ReadAsync(chunk, 0, chunk.Length);
                    if (n == 0) break;
                    body.Write(chunk, 0, n);
                }

                var target = requestLine.Length > 1 ? requestLine[1] : "/";
                var uri = target.StartsWith("/") ? new Uri("http://localhost" + target) : new Uri(target);
                var fields = ParseUrlEncoded(uri.Query.TrimStart('?'));
                fields.AddRange(ParseUrlEncoded(Encoding.UTF8.GetString(body.ToArray()).Trim()));
                var form = string.Join("&", fields.Select(f => f.Key + "=" + f.Value));
                var entry = form.Length > 0 ? uri.AbsolutePath + " " + form : uri.AbsolutePath;
                lock (Received) Received.Add(entry);
                Console.Out.WriteLine("[server] " + entry);

                string type = "text/plain; charset=utf-8", answer = "OK";
                if (uri.AbsolutePath.EndsWith("/init_and.php"))
                {
                    type = "text/xml; charset=utf-8";
                    answer = File.ReadAllText(settingsPath);
                }
                else if (uri.AbsolutePath.EndsWith("/str_a.php"))
                {
                    var point = fields.LastOrDefault(f => f.Key == "point").Value ?? "0";
                    answer = "『脱出ゲーム 不思議の国のアリス』で" + point + "点を獲得しました！ #脱出ゲーム";
                }
                var payload = Encoding.UTF8.GetBytes(answer);
                var head = "HTTP/1.1 200 OK\r\n"
                    + "Content-Type: " + type + "\r\nContent-Length: " + payload.Length + "\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
                await stream.WriteAsync(payload);
                await stream.FlushAsync();
            }
            catch (Exception e) { Console.Out.WriteLine("[server] error: " + e.Message); }
        }
    }

    static int IndexOf(byte[] data, int count, string marker)
    {
        for (int i = 0; i + marker.Length <= count; i++)
        {
            int j = 0;
            while (j < marker.Length && data[i + j] == marker[j]) j++;
            if (j == marker.Length) return i;
        }
        return -1;
    }

    static List<KeyValuePair<string, string>> ParseUrlEncoded(string text)
    {
        return text.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(pair =>
        {
            var parts = pair.Split('=', 2);
            return new KeyValuePair<string, string>(Decode(parts[0]), parts.Length > 1 ? Decode(parts[1]) : "");
        }).ToList();
    }

    static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
}
