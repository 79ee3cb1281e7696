// Small working replacement for the shops' servers, which can't be reached here. It listens on
// 127.0.0.1 as an HTTP proxy: http comes in absolute form, https by CONNECT and is answered over
// TLS with the certificate given at start. It serves the site folder's files by host and path,
// gives each new visitor a session cookie, keeps the Pinduoduo addresses and merchant notes,
// and prints each request and what it stored.
// Start: SiteStub <port> <site folder> <cert.pem> <key.pem> <token> [token ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

static class Program
{
    static string site;
    static X509Certificate2 cert;
    static HashSet<string> tokens;
    static readonly Dictionary<int, JsonNode> addresses = new Dictionary<int, JsonNode>();
    static int nextAddressId = 1000;
    static int defaultAddressId;
    static readonly List<string> notes = new List<string>();
    static readonly object state = new object();
    static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static void Main(string[] args)
    {
        site = args[1];
        X509Certificate2 pem = X509Certificate2.CreateFromPemFile(args[2], args[3]);
        cert = X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);
        tokens = new HashSet<string>(args.Skip(4));
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Log("listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Log(string line)
    {
        lock (state)
        {
            Console.WriteLine(line);
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                Stream stream = client.GetStream();
                string host = null;
                while (true)
                {
                    string line = ReadLine(stream);
                    // An empty line where a request line is expected closes the connection here.
                    // HTTP/1.1 servers are meant to skip at least one such line before a request.
                    if (string.IsNullOrEmpty(line))
                    {
                        return;
                    }
                    string[] parts = line.Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string h = ReadLine(stream); !string.IsNullOrEmpty(h); h = ReadLine(stream))
                    {
                        int i = h.IndexOf(':');
                        headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
                    }
                    if (parts[0] == "CONNECT")
                    {
                        host = parts[1].Split(':')[0];
                        Log("CONNECT " + parts[1]);
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(cert);
                        stream = ssl;
                        continue;
                    }
                    string len;
                    // Only a Content-Length header sizes the request body here. A chunked body,
                    // which HTTP/1.1 servers accept, is not read, and its bytes are then taken as
                    // the next request line.
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out len) ? int.Parse(len) : 0];
                    for (int read = 0; read < body.Length;)
                    {
                        int n = stream.Read(body, read, body.Length - read);
                        if (n == 0)
                        {
                            return;
                        }
                        read += n;
                    }
                    Uri url = parts[1].StartsWith("/") ? new Uri("https://" + (host ?? headers["Host"]) + parts[1]) : new Uri(parts[1]);
                    Answer(stream, parts[0], url, headers, Encoding.UTF8.GetString(body));
                }
            }
            catch (Exception e) when (e is IOException || e is System.Security.Authentication.AuthenticationException)
            {
            }
        }
    }

    static string ReadLine(Stream stream)
    {
        List<byte> line = new List<byte>();
        for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
        {
            line.Add((byte)b);
        }
        return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
    }

    static void Write(Stream stream, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
    }

    static void Answer(Stream stream, string method, Uri url, Dictionary<string, string> headers, string body)
    {
        string cookie;
        headers.TryGetValue("Cookie", out cookie);
        Log(method + " " + url + (cookie == null ? "" : " Cookie: " + cookie) + (body == "" ? "" : " Body: " + WebUtility.UrlDecode(body)));
        string type = "application/json; charset=utf-8";
        string extra = "";
        byte[] content;
        int status = 200;
        if (url.Host == "mobile.yangkeduo.com" && url.AbsolutePath.StartsWith("/proxy/api/"))
        {
            string token;
            content = Encoding.UTF8.GetBytes(headers.TryGetValue("AccessToken", out token) && tokens.Contains(token) ? Api(method, url.AbsolutePath, body) : "");
        }
        else if (url.Host == "mms.pinduoduo.com" && url.AbsolutePath == "/mars/shop/addOrderNote")
        {
            content = Encoding.UTF8.GetBytes(AddOrderNote(cookie, body));
        }
        else
        {
            string file = Path.Combine(site, url.Host, url.AbsolutePath.TrimStart('/'));
            if (File.Exists(file))
            {
                content = File.ReadAllBytes(file);
                type = file.EndsWith(".png") ? "image/png" : "text/html; charset=utf-8";
                if (cookie == null || !cookie.Contains("sid="))
                {
                    extra = "Set-Cookie: sid=" + Guid.NewGuid().ToString("N") + "; Path=/\r\n";
                }
            }
            else
            {
                status = 404;
                content = Encoding.UTF8.GetBytes("not found");
            }
        }
        Write(stream, "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type + "\r\nContent-Length: " + content.Length + "\r\n" + extra + "\r\n");
        stream.Write(content, 0, content.Length);
        stream.Flush();
    }

    static string ServerTime()
    {
        return "\"server_time\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// The Pinduoduo address API: region lookup by parent id, and address create, set default
    /// and delete.
    /// </summary>
    static string Api(string method, string path, string body)
    {
        string[] seg = path.Split('/');
        string last = seg[seg.Length - 1];
        lock (state)
        {
            if (method == "GET" && path.StartsWith("/proxy/api/api/galen/v2/regions/"))
            {
                JsonArray all = JsonNode.Parse(File.ReadAllText(Path.Combine(site, "regions.json"))).AsArray();
                IEnumerable<JsonNode> regions = all.Where(r => r["parent_id"].ToString() == last).Select(r => r.DeepClone());
                return "{" + ServerTime() + ",\"regions\":" + new JsonArray(regions.ToArray()).ToJsonString(plain) + "}";
            }
            if (method == "POST" && path == "/proxy/api/api/origenes/address")
            {
                int id = nextAddressId++;
                addresses[id] = JsonNode.Parse(body);
                Console.WriteLine("address created " + id + ": " + addresses[id].ToJsonString(plain));
                return "{\"address_id\":\"" + id + "\"," + ServerTime() + "}";
            }
            int key;
            bool known = int.TryParse(last, out key) && addresses.ContainsKey(key);
            if (method == "POST" && path.StartsWith("/proxy/api/api/origenes/address_default/") && known)
            {
                defaultAddressId = key;
                Console.WriteLine("address default " + key);
                return "{\"success\":true," + ServerTime() + "}";
            }
            if (method == "DELETE" && path.StartsWith("/proxy/api/api/origenes/address/delete/") && known)
            {
                addresses.Remove(key);
                Console.WriteLine("address deleted " + key);
                return "{\"success\":true," + ServerTime() + "}";
            }
            Console.WriteLine("address call refused: " + method + " " + path);
            return "{\"success\":false," + ServerTime() + "}";
        }
    }

    static string AddOrderNote(string cookie, string body)
    {
        string orderSn = null;
        try
        {
            orderSn = JsonNode.Parse(body)?["orderSn"]?.ToString();
        }
        catch (JsonException)
        {
        }
        if (string.IsNullOrEmpty(cookie) || orderSn == null)
        {
            Log("order note refused");
            return "{\"success\":false}";
        }
        lock (state)
        {
            notes.Add(orderSn);
            Console.WriteLine("order note stored for " + orderSn + ": " + body);
        }
        return "{\"success\":true}";
    }
}
