using System;
using System.Collections.Generic;
using System.Linq;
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
