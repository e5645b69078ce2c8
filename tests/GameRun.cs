using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameServerStub;
using ixdelin.unitysdk;
using MyFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game as the player starts it, on a fresh engine and fresh game singletons, against a game
/// server stand-in of its own on a free port (the game reads that port from its own IP.xml).
/// </summary>
public sealed class GameRun : IDisposable
{
    static readonly int port = FreePort();
    static readonly string root = MakeRoot();
    public readonly GameServer Server = new GameServer();

    public GameRun(bool startServer = true)
    {
        Host.Reset();
        IxdelinBridge.Reset();
        ((System.Collections.IDictionary)typeof(MsgDispatcher).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        foreach (Type t in typeof(App).Assembly.GetTypes())
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && !b.ContainsGenericParameters && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(MonoSingleton<>)))
                {
                    b.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
        if (startServer) Server.Start(port);
        Scenes.RegisterGame();
        Host.LoadScene(SysDefine.Scenes.MainUI);
    }

    public void StartServer() => Server.Start(port);

    /// <summary>
    /// The server's record of the player signed in.
    /// </summary>
    public User Me => Server.Users[AppData.Instance().IEC_SDK_ID];

    public bool Until(Func<bool> done, float seconds = 30) => Host.RunUntil(done, seconds);

    public void Run(string command) => Player.Execute(command, TextWriter.Null);

    public string Show()
    {
        StringWriter output = new StringWriter();
        Player.Show(output);
        return output.ToString();
    }

    /// <summary>
    /// Boots to the main screen: answers the first-launch notice and sets a nickname.
    /// </summary>
    public void Login(string nickname = "Tom")
    {
        Assert.True(Until(() => Show().Contains("请使用一键登陆游戏")));
        Run("click PushPanel/noticUI/Button1");
        Assert.True(Until(() => GameObject.Find("PushPanel/login") != null));
        Run("type PushPanel/login/inputField " + nickname);
        Run("click PushPanel/login/btn_ok");
        Assert.True(Until(() => App.Instance().gmState == GameState.LoginFinish));
    }

    public void Dispose() => Server.Stop();

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int p = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return p;
    }

    /// <summary>
    /// A copy of the game's data folders whose IP.xml names this run's port.
    /// </summary>
    static string MakeRoot()
    {
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Game.csproj"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + port);
        foreach (string file in Directory.GetFiles(Path.Combine(repo, "002_MyFramework"), "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".cs")))
        {
            string target = Path.Combine(dir, Path.GetRelativePath(repo, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        File.WriteAllText(Path.Combine(dir, "002_MyFramework/StreamingAssets/IP.xml"), "<Con><server ip=\"127.0.0.1\" port=\"" + port + "\"/></Con>");
        Environment.SetEnvironmentVariable("GAME_ROOT", dir);
        return dir;
    }
}
