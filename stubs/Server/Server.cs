// Stand-in for the app's server and the spreadsheet host (docs.google.com CSV via HTTP proxy); all in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace StandIn
{
    public static class ServerStandIn
    {
        class Rep { public long T; public JsonObject O; }
        class User { public string Id, Name; public long LastSync = -1; public List<Rep> Reports = new List<Rep>(); }
        class State
        {
            public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
            public readonly Dictionary<string, User> Tokens = new Dictionary<string, User>();
            long last;
            public long Now()
            {
                long t = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                last = t > last ? t : last + 1;
                return last;
            }
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: Server PORT [CSV_FOLDER]"); Environment.Exit(2); }
            int port = int.Parse(args[0]);
            WebApplication app = Start(port, args.Length > 1 ? args[1] : ".");
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        public static WebApplication Start(int port, string csvFolder)
        {
            string folder = Path.GetFullPath(csvFolder ?? ".");
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = new string[0] });
            builder.Logging.ClearProviders();
            builder.Configuration["AllowedHosts"] = "*";
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            WebApplication app = builder.Build();
            State s = new State();

            app.MapPost("/get_token.jsp", async (HttpRequest req) =>
            {
                IFormCollection f = await req.ReadFormAsync();
                string id = f["userID"].ToString(), token = Guid.NewGuid().ToString();
                lock (s)
                {
                    if (!s.Users.TryGetValue(id, out User u)) s.Users[id] = u = new User { Id = id };
                    u.Name = f["userName"].ToString();
                    s.Tokens[token] = u;
                }
                return Json(new JsonObject { ["token"] = token, ["Error"] = null });
            });

            app.MapPost("/sync_answers.jsp", async (HttpRequest req) =>
            {
                IFormCollection f = await req.ReadFormAsync();
                JsonArray posted = null;
                try { posted = JsonNode.Parse(f["data"].ToString()) as JsonArray; } catch (Exception) { }
                long since;
                if (!long.TryParse(f["time"].ToString(), out since)) since = 0;
                lock (s)
                {
                    if (!s.Tokens.TryGetValue(f["token"].ToString(), out User u))
                        return Json(new JsonObject { ["Reports"] = null, ["Time"] = null, ["Error"] = "Invalid token" });
                    long now = s.Now();
                    foreach (JsonNode n in posted ?? new JsonArray())
                    {
                        if (!(n is JsonObject o)) continue;
                        JsonObject c = (JsonObject)o.DeepClone();
                        c["LastUpdatedAt"] = now.ToString();
                        u.Reports.Add(new Rep { T = now, O = c });
                    }
                    u.LastSync = now;
                    JsonArray outList = new JsonArray();
                    foreach (Rep r in u.Reports) if (r.T > since) outList.Add(r.O.DeepClone());
                    return Json(new JsonObject { ["Reports"] = outList, ["Time"] = now.ToString(), ["Error"] = null });
                }
            });

            app.MapPost("/list_report.jsp", async (HttpRequest req) =>
            {
                IFormCollection f = await req.ReadFormAsync();
                int.TryParse(f["period"].ToString(), out int period);
                JsonArray result = new JsonArray();
                lock (s)
                {
                    long cutoff = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - period * 86400000L;
                    foreach (User u in s.Users.Values)
                    {
                        if (u.LastSync < 0 || u.LastSync < cutoff) continue;
                        JsonArray answers = new JsonArray();
                        int id = 0;
                        foreach (Rep r in u.Reports)
                        {
                            int version = 0;
                            try { if (r.O["version"] != null) version = r.O["version"].GetValue<int>(); } catch (Exception) { }
                            answers.Add(new JsonObject
                            {
                                ["id"] = ++id, ["version"] = version, ["data"] = r.O.DeepClone(), ["time"] = (r.T / 1000).ToString()
                            });
                        }
                        result.Add(new JsonObject
                        {
                            ["userID"] = u.Id, ["userName"] = u.Name, ["answers"] = answers, ["lastActiveTime"] = u.LastSync.ToString()
                        });
                    }
                }
                return Json(new JsonObject { ["result"] = result, ["Error"] = null });
            });

            app.MapGet("/spreadsheet/pub", (HttpRequest req) =>
            {
                string key = req.Query["key"].ToString();
                if (key.Length == 0 || key.Contains("..") || key.IndexOfAny(new[] { '/', '\\', ':', '\0' }) >= 0)
                    return Results.NotFound();
                string file = Path.Combine(folder, key + ".csv");
                if (!File.Exists(file)) return Results.NotFound();
                return Results.Bytes(File.ReadAllBytes(file), "text/csv");
            });

            app.MapFallback("{*path}", () => Results.NotFound());
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static IResult Json(JsonObject o)
        {
            return Results.Content(o.ToJsonString(), "application/json");
        }
    }
}
