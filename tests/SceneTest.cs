using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene in a data folder of its own and drives it with the
// example's commands; frames run without waiting for the wall clock unless a test waits for
// the server.
public abstract class SceneTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("signs").FullName;
    protected WebApplication Server;
    protected string ServerURL = "http://127.0.0.1:9/";

    protected void Start(bool admin = false)
    {
        Host.RealTime = false;
        Scene.Build(admin, ServerURL, Data);
        Host.Wait(Host.Frame);
    }

    protected void StartServer(string csvFolder = ".")
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = StandIn.ServerStandIn.Start(port, csvFolder);
        ServerURL = "http://127.0.0.1:" + port + "/";
    }

    protected static string Do(string line)
    {
        return Host.Do(line);
    }

    protected static T Get<T>(string name, int n = 1)
    {
        return Host.Find(name, n).GetComponent<T>();
    }

    protected static string Text(string name, int n = 1)
    {
        return Get<UnityEngine.UI.Text>(name, n).text;
    }

    // Runs frames on the wall clock until the condition holds (the server answers meanwhile).
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
        {
            Engine.Tick(Host.Frame);
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    // Takes the pre- (0) or post-training (1) test, answering each question with the given option.
    protected static void TakeTest(int type, params string[] answers)
    {
        Do(type == 0 ? "click PreTest" : "click PostTest");
        foreach (var answer in answers)
        {
            Do("click " + answer);
            Do("wait 0.2");
        }
        Do("wait 0.3");
    }

    protected string[] ReportLines(string file)
    {
        var path = Path.Combine(Data, file);
        return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    protected static Report Decode(string line)
    {
        return LitJson.JsonMapper.ToObject<Report>(STRINGUTILES.Decode(line));
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Server != null)
            Server.StopAsync().Wait();
        Directory.Delete(Data, true);
    }
}
