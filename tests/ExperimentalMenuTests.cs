/*
 * Serves a folder of four empty level files from a levels server on a free loopback port, points
 * GAME_HOSTS at it and checks that the menu fills its three labels with the level names in sorted
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExperimentalMenuTests : GameTest
{
    [Fact]
    public void ExperimentalMenu_ShowsTheSortedLevelListFromTheLevelsServer()
    {
        string folder = Path.Combine(DataPath, "levels");
        Directory.CreateDirectory(folder);
        foreach (string name in new[] { "north_wall_1", "main_wall_2", "main_wall_1", "zeta_wall_1" })
            File.WriteAllText(Path.Combine(folder, name + ".json"), "[]");

        // Port 0 lets the system pick a free port; the listener is stopped so the server can bind
        // to it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        LevelsServer server = LevelsServer.Start(port, folder);
        Environment.SetEnvironmentVariable("GAME_HOSTS", "levels-api.example=127.0.0.1:" + port);
        try
        {
            ExperimentalMenu menu = null;
            Host.Build(() =>
            {
                menu = new GameObject("ExperimentalMenu").AddComponent<ExperimentalMenu>();
                for (int i = 0; i < 3; i++)
                    new GameObject("Level" + i).AddComponent<Text>().transform.SetParent(menu.transform);
            });
            Host.Step();
            Text[] labels = menu.GetComponentsInChildren<Text>(true);
            Assert.All(labels, label => Assert.False(label.gameObject.activeSelf));

            menu.LoadLevels();
            // The reply comes in real time, while the frames pass.
            Assert.True(Host.RunUntil(() => { Thread.Sleep(1); return labels.All(label => label.gameObject.activeSelf); }, 5000));
            // Four files but three labels: the first three sorted names, leaving zeta_wall_1 out.
            Assert.Equal(new[] { "main_wall_1", "main_wall_2", "north_wall_1" }, labels.Select(label => label.text));
            Assert.Empty(Host.Errors);
        }
        finally
        {
            // Cleared and stopped even when an assertion fails.
            Environment.SetEnvironmentVariable("GAME_HOSTS", null);
            server.Stop();
        }
    }
}
