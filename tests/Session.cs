using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the player as a user starts it, with its own data folder, and what it printed.
/// </summary>
public static class Session
{
    static StringWriter output;
    static int read;

    public static string DataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");

    /// <summary>
    /// A new data folder and a new start; promo requests go to a closed port unless a server is given.
    /// </summary>
    public static void Start(string promo = "http://127.0.0.1:9")
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "musicquiz-tests", Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("WWW_REDIRECT", promo);
        Restart();
    }

    /// <summary>
    /// The game started again on the same data, as on the next day of use.
    /// </summary>
    public static void Restart()
    {
        Host.Reset();
        MyCommon.playingGame = 0;
        MyCommon._CreatedGlobalOBJ = false;
        output = new StringWriter();
        read = 0;
        Console.SetOut(output);
        Player.Start();
    }

    /// <summary>
    /// Runs the commands and returns what was printed since the last call.
    /// </summary>
    public static string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Command(command);
        }
        string text = output.ToString().Substring(read);
        read = output.ToString().Length;
        Assert.DoesNotContain("error:", text);
        return text;
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// An object of the scene, active or not.
    /// </summary>
    public static T Any<T>(string name) => Host.Objects(true).First(g => g.name == name).GetComponent<T>();

    /// <summary>
    /// Runs frames until the condition holds, a minute at the most; the next Do returns what they printed.
    /// </summary>
    public static void WaitFor(Func<bool> condition)
    {
        for (int a = 0; a < 600 && !condition(); a++)
        {
            Player.Command("wait 0.1");
        }
        Assert.True(condition());
    }

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    /// <summary>
    /// A script's private field, where the test needs to know the right answer.
    /// </summary>
    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

    /// <summary>
    /// The button whose text is the right answer.
    /// </summary>
    public static int Right(UnityEngine.UI.Text[] texts, string answer) => Array.FindIndex(texts, t => t.text == answer);

    public static void Play(int game) => Do("tap HomeControl ClickPlayAGame " + game, "wait 1");

    /// <summary>
    /// Serves files by path on 127.0.0.1 and returns the base URL.
    /// </summary>
    public static string Serve(Func<string, byte[]> files)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = files(context.Request.Url.AbsolutePath) ?? Array.Empty<byte>();
                context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port;
    }
}
