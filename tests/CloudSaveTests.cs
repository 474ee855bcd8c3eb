using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CloudSaveTests
{
    /// <summary>
    /// These are the game's own save keys, set directly to stand for earlier play.
    /// </summary>
    private const string PROGRESS_SAVE_KEY = "LevelManager::MaxLevelCompleted";
    private const string UNSYNCED_GEMS_SAVE_KEY = "BoACloudSaveManager::UnsyncedPurchasesCurrencyPremium";

    private readonly List<bool> m_loads_complete = new List<bool>();

    public CloudSaveTests()
    {
        Host.reset();
        Scene.load();
        BoACloudSaveManager.on_load_complete_event += x => m_loads_complete.Add(x);
    }

    [Fact]
    public void a_new_device_restores_the_cloud_and_keeps_what_was_bought_meanwhile()
    {
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        grant_gems(40, PlayerResourceSource.Store);
        login("alice");
        new_device();
        grant_gems(7, PlayerResourceSource.IAP);
        login("alice");

        // The first login finds no cloud save and only stores, so nothing loads. The second, on a
        // wiped device, restores.
        Assert.Equal(new[] { false, true }, m_loads_complete);
        Assert.Equal(5, LevelManager.Instance.CurrentProgressionIndex);
        // The 40 gems come back with the cloud, and the 7 bought on the new device are still
        // unsynced and are added: 40 + 7 = 47.
        Assert.Equal(47, PlayerResourceManager.Instance.get_amount(PlayerResourceType.CurrencyPremium));
        // Once the restore has added them, the unsynced count is back to 0.
        Assert.Equal(0, SaveSystem.get_int(UNSYNCED_GEMS_SAVE_KEY));
    }

    [Fact]
    public void the_same_player_ahead_of_the_cloud_keeps_the_local_progress()
    {
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        login("bob");
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 9);
        login("bob");

        Assert.Equal(9, LevelManager.Instance.CurrentProgressionIndex);
    }

    [Fact]
    public void equal_progress_with_fewer_cloud_attempts_keeps_the_local_state()
    {
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        SaveSystem.set_int("Statistics::TotalAttempts", 2);
        login("carol");
        new_device();
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        SaveSystem.set_int("Statistics::TotalAttempts", 3);
        login("carol");

        Assert.Equal(3, Statistics.TotalAttempts);
        // Progress is equal, and the cloud has 2 attempts against 3 here, so neither login loads.
        Assert.Equal(new[] { false, false }, m_loads_complete);
    }

    [Fact]
    public void a_restore_keeps_the_purchases_of_this_device()
    {
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        login("dave");
        new_device();
        SaveSystem.set_bool("ProductManager::HasPurchasedIAP", true);
        SaveSystem.set_bool("ProductManager::HasPurchasedMaxLivesIAP", true);
        login("dave");

        Assert.Equal(5, LevelManager.Instance.CurrentProgressionIndex);
        Assert.True(ProductManager.Instance.HasPurchasedProductIAP);
        Assert.True(ProductManager.Instance.HasPurchasedMaxLivesIAP);
    }

    [Fact]
    public void no_post_while_logged_out_or_behind_the_cloud()
    {
        grant_gems(3, PlayerResourceSource.AdVideo);
        BoACloudSaveManager.post();
        // While logged out, a post sends nothing and the 3 gems stay unsynced.
        Assert.Equal(3, SaveSystem.get_int(UNSYNCED_GEMS_SAVE_KEY));

        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        login("erin");
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 4);
        grant_gems(2, PlayerResourceSource.DailyGift);
        BoACloudSaveManager.post();
        // The earlier 3 no longer count after the login. With local progress 4 behind the cloud's
        // 5, the post is refused and the 2 new gems stay unsynced.
        Assert.Equal(2, SaveSystem.get_int(UNSYNCED_GEMS_SAVE_KEY));
    }

    [Fact]
    public void a_failed_post_keeps_the_purchases_for_the_next_restore()
    {
        SaveSystem.set_int(PROGRESS_SAVE_KEY, 5);
        login("frank");
        grant_gems(7, PlayerResourceSource.IAP);
        GCCloudSaveManager.PostError = "network error";
        // The failed post leaves the 7 gems unsynced, so the next login's restore adds them back.
        BoACloudSaveManager.post();
        GCCloudSaveManager.PostError = null;
        login("frank");

        Assert.Equal(7, PlayerResourceManager.Instance.get_amount(PlayerResourceType.CurrencyPremium));
        Assert.Equal(0, SaveSystem.get_int(UNSYNCED_GEMS_SAVE_KEY));
    }

    [Fact]
    public void only_bytes_of_a_state_load()
    {
        Dictionary<string, int> ints = null;
        Dictionary<string, float> floats = null;
        Dictionary<string, string> strings = null;
        byte[] bytes = SaveStateExporter.build_serialized_bytes(new Dictionary<string, int> { { "a", 1 } }, new Dictionary<string, float> { { "b", 2.5f } }, new Dictionary<string, string> { { "c", "d" } });

        // Six bytes are too short to be a state, and cutting the last byte of a valid state fails
        // too.
        Assert.False(SaveStateExporter.load_game_state_from_data(new byte[] { 1, 2, 3, 4, 5, 6 }, ref ints, ref floats, ref strings));
        Assert.False(SaveStateExporter.load_game_state_from_data(bytes[..^1], ref ints, ref floats, ref strings));
        // A failed load leaves the out dictionaries as they were.
        Assert.Null(ints);
        Assert.True(SaveStateExporter.load_game_state_from_data(bytes, ref ints, ref floats, ref strings));
        Assert.Equal((1, 2.5f, "d"), (ints["a"], floats["b"], strings["c"]));
    }

    private static void grant_gems(int amount, PlayerResourceSource source)
    {
        PlayerResourceManager.Instance.add_amount(PlayerResourceType.CurrencyPremium, amount, source);
    }

    private static void login(string id)
    {
        GCFacebookManager.Instance.login(id, new List<string>());
    }

    // The device's saved data is gone, and the game reads it anew.
    private static void new_device()
    {
        PlayerPrefs.DeleteAll();
        PlayerResourceManager.Instance.load();
    }
}
