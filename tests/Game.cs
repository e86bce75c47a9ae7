/*
 * Each test builds one Game, which starts the example's host on its own and drives it with the
 * same text lines Program reads from standard input. The constructor opens a local HTTP server on
 * a free port and starts a background loop that answers from the served map. It then points the
 * two ad address variables at that server, gives the run a fresh save folder, captures console
 * output and seeds the random generator, and only after all that starts the host. Helpers find
 * objects by name and read managers and UI state. Dispose restores the console and closes the
 * server, which ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the example's host for one test: its own save folder, what it prints, and a
/// server on 127.0.0.1 for the ad addresses, which answers what the test serves and 404 otherwise.
/// </summary>
public class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    HttpListener server;

    public Game(Dictionary<string, byte[]> served = null, bool hasSave = false, Action beforeStart = null)
    {
        string url = null;
        // If starting fails, a new random port is tried; after ten failed attempts the exception
        // filter no longer matches and the exception leaves the constructor.
        for (int attempt = 0; server == null; attempt++)
        {
            url = "http://127.0.0.1:" + (20000 + new System.Random().Next(20000)) + "/";
            server = new HttpListener();
            server.Prefixes.Add(url);
            try { server.Start(); }
            catch (HttpListenerException) when (attempt < 10) { server = null; }
        }
        Task.Run(() => Serve(served ?? new Dictionary<string, byte[]>()));
        Environment.SetEnvironmentVariable("ADS_CONFIG_URL", url + "config.json");
        Environment.SetEnvironmentVariable("HOUSE_AD_URL", url + "promo.json");
        Url = url;
        // A new folder for each Game means no save left by an earlier test is seen unless hasSave
        // asks for one.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Console.SetOut(output);
        // With a fixed seed, the game's random choices repeat the same way in every test.
        UnityEngine.Random.InitState(1);
        Host.Start(() =>
        {
            if (hasSave) PlayerPrefs.SetInt("isGameSave", 1);
            beforeStart?.Invoke();
        });
    }

    public string Url { get; }
    public List<string> Requested { get; } = new List<string>();

    void Serve(Dictionary<string, byte[]> served)
    {
        while (server.IsListening)
        {
            HttpListenerContext context;
            // Closing the listener in Dispose makes GetContext throw, and this return ends the
            // loop.
            try { context = server.GetContext(); } catch { return; }
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            lock (Requested) Requested.Add(path);
            // In a .json body each {URL} becomes this server's address, so a served config can
            // point at other served files.
            if (served.TryGetValue(path, out byte[] body))
                context.Response.OutputStream.Write(path.EndsWith(".json") ? Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("{URL}", Url)) : body);
            else context.Response.StatusCode = 404;
            context.Response.Close();
        }
    }

    public string Output => output.ToString();
    public void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line);
    }
    public GameObject Obj(string name) => EngineHost.FindByName(name);
    public T Get<T>(string name) => Obj(name).GetComponent<T>();
    /// <summary>
    /// If Obj finds nothing, the first test fails and activeInHierarchy is never read.
    /// </summary>
    public bool Shown(string name) => Obj(name) && Obj(name).activeInHierarchy;
    public LevelManager Level => Singleton<LevelManager>.Instance;
    public StealManager Steal => Singleton<StealManager>.Instance;
    public ReferanceManager Refs => Singleton<ReferanceManager>.Instance;
    /// <summary>
    /// This is null while the panel itself is inactive, whatever the text still holds.
    /// </summary>
    public string Hint => Obj("InstructionPanel").activeSelf ? Get<Text>("InstructionText").text : null;

    /// <summary>Plays from the title through the ad and the intro into the first-person view.</summary>
    public void NewGame() => Do("click PlayButton", "wait 3.5", "wait 10");

    /// <summary>A new game in the first-person view.</summary>
    public static Game Playing()
    {
        var game = new Game();
        game.NewGame();
        return game;
    }

    /// <summary>The name and quantity of each row of a list.</summary>
    public static string Texts(GameObject list) => string.Join(";", Enumerable.Range(0, list.transform.childCount).Select(list.transform.GetChild)
        .Select(t => t.GetChild(1).GetComponent<Text>().text + "x" + t.GetChild(2).GetComponent<Text>().text));

    /// <summary>Presses a button in a row of a list.</summary>
    public static void Press(GameObject list, int row, int child) => list.transform.GetChild(row).GetChild(child).GetComponent<Button>().onClick.Invoke();

    public void Dispose()
    {
        // The console goes back first so later output is no longer captured.
        Console.SetOut(console);
        server.Close();
    }
}
