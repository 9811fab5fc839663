// Stand-in for the computational-knowledge web service: answers the app's endpoints on 127.0.0.1, each answer built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>The app id and secret it checks come from WELVILIA_APPID / WELVILIA_SECRET, the client addresses it blocks from WELVILIA_BLOCKED (comma-separated) (environment or --KEY=value).</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            string appId = app.Configuration["WELVILIA_APPID"], secret = app.Configuration["WELVILIA_SECRET"];
            string[] blocked = (app.Configuration["WELVILIA_BLOCKED"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);

            app.MapGet("/v2/query", c => Query(c, appId, secret, blocked));
            app.MapGet("/v2/recalculate", c => Xml(c, Answers.Recalculate(new Ask(c.Request))));
            app.MapGet("/v2/async", c => Xml(c, Answers.AsyncPod(new Ask(c.Request))));
            app.MapGet("/v2/related", c => Xml(c, Answers.Related(new Ask(c.Request))));
            app.MapGet("/v2/image", c => Png(c));
            app.MapGet("/api/v2/ping.jsp", c => c.Response.WriteAsync("ok"));
            app.MapPost("/input/sendmessage.jsp", c => Feedback(c));
            return app;
        }

        /// <summary>A blocked client gets error 3000; an input the service cannot answer, an HTTP status (Answers.Status).</summary>
        static Task Query(HttpContext c, string appId, string secret, string[] blocked)
        {
            var a = new Ask(c.Request);
            string address = c.Connection.RemoteIpAddress?.ToString(), error = Check(c.Request, appId, secret);
            if (blocked.Contains(address))
                return Xml(c, Answers.Error(3000, "Queries from " + address + " are blocked"));
            int status = error == null ? Answers.Status(a) : 0;
            if (status == 0)
                return Xml(c, Answers.Query(a, error));
            c.Response.StatusCode = status;
            return Task.CompletedTask;
        }

        /// <summary>Characters are written as they come, so a control character of the input leaves the answer unreadable.</summary>
        static Task Xml(HttpContext c, XElement answer)
        {
            c.Response.ContentType = "text/xml";
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { CheckCharacters = false, OmitXmlDeclaration = true }))
                answer.WriteTo(writer);
            return c.Response.WriteAsync(text.ToString());
        }

        /// <summary>Null when appid and sig are right, else the error message.</summary>
        static string Check(HttpRequest r, string appId, string secret)
        {
            if (!string.IsNullOrEmpty(appId) && r.Query["appid"] != appId)
                return "Invalid appid";
            if (string.IsNullOrEmpty(secret))
                return null;
            // The signature is over the raw, still-encoded tokens, sorted by key then value.
            string sig = null;
            var pairs = new List<KeyValuePair<string, string>>();
            foreach (string t in (r.QueryString.Value ?? "").TrimStart('?').Split('&'))
            {
                int i = t.IndexOf('=');
                if (i <= 0)
                    continue;
                if (t.Substring(0, i) == "sig")
                    sig = t.Substring(i + 1);
                else
                    pairs.Add(new KeyValuePair<string, string>(t.Substring(0, i), t.Substring(i + 1)));
            }
            pairs.Sort((x, y) => x.Key != y.Key ? string.CompareOrdinal(x.Key, y.Key) : string.CompareOrdinal(x.Value, y.Value));
            string text = secret + string.Concat(pairs.Select(p => p.Key + p.Value));
            return sig == Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text))) ? null : "Invalid signature";
        }

        static Task Feedback(HttpContext c)
        {
            Console.WriteLine("feedback received (user agent " + c.Request.Headers.UserAgent + "): "
                + string.Join(", ", c.Request.Query.Select(q => q.Key + "=" + q.Value)));
            return c.Response.WriteAsync("Thank you for your feedback.");
        }

        /// <summary>A blank white PNG of the size asked for.</summary>
        static Task Png(HttpContext c)
        {
            int w, h;
            int.TryParse(c.Request.Query["w"], out w);
            int.TryParse(c.Request.Query["h"], out h);
            w = Math.Clamp(w, 1, 2000);
            h = Math.Clamp(h, 1, 2000);
            var raw = new byte[(w + 1) * h];
            for (int y = 0; y < h; y++)
                Array.Fill(raw, (byte)255, y * (w + 1) + 1, w);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            c.Response.ContentType = "image/png";
            return c.Response.Body.WriteAsync(png.ToArray()).AsTask();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }

        static byte[] BigEndian(int v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }
    }
}
