using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as one app launch does, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the process back where a new launch on a new device starts; Scene.load then starts the game.
/// </summary>
public static class Host
{
    private static readonly List<string> s_delivered_keys = new List<string>();

    // Every scene fetches the cross-promo files: they come from the file server stand-in, serving
    // example/crosspromo, so that no test waits on the network.
    static Host()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        string folder = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "example", "crosspromo"))) {
            folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
        }
        CrossPromoServer.start(Path.Combine(folder, "example", "crosspromo"), port);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public static void reset()
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
            UnityEngine.Object.Destroy(behaviour);
        }
        PlayerPrefs.DeleteAll();

        // Static events, so each test's start subscribes once.
        foreach (Type type in typeof(GameStartup).Assembly.GetTypes().Concat(typeof(GCStoreManager).Assembly.GetTypes()).Where(x => !x.ContainsGenericParameters)) {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsInitOnly) {
                    field.SetValue(null, null);
                }
            }
        }
        typeof(BoACloudSaveManager).GetField("s_cloud_progression_index", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1);

        s_delivered_keys.ForEach(x => ABVariables.find(x).set_remote_value(null));
        s_delivered_keys.Clear();
        GCStoreManager.PaidProducts.Clear();
        GCStoreManager.OwnedProducts.Clear();
        MarketUtilities.InstalledPackages.Clear();
        GCCloudSaveManager.PostError = null;
        GCFacebookManager.Instance.logout();
        NotificationsManager.Instance.NotificationsEnabled = false;
    }

    /// <summary>
    /// The A/B service delivers a value.
    /// </summary>
    public static void ab(string key, string value)
    {
        ABVariables.initialize();
        Assert.True(ABVariables.find(key).set_remote_value(value));
        s_delivered_keys.Add(key);
    }
}
