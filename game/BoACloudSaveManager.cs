/*
 * Keeps a cloud copy of the player's progress in step with local saves; setup must run first to
 * hook the listeners. After login, the header of stored states is fetched, the newest state is
 * loaded, merged into SaveSystem when it is not behind the local game, and the merged state is
 * posted back; with no stored state the local one is posted. A post packs chosen int, float and
 * string keys, per-level grades and resource amounts into base64 text, and only one post runs at a
 * time. Resource gains from purchases and rewards are counted between posts and added on top of
 * cloud amounts when a cloud state is merged.
 */
using System;
using System.Collections.Generic;

public static class BoACloudSaveManager
{
	/// <summary>
	/// Raised after a load attempt settles: true when merging changed the local progression index,
	/// false when it did not or when no cloud state existed.
	/// </summary>
	public static event Action<bool> on_load_complete_event = null;

	private const string LAST_POSTED_FACEBOOK_ID_SAVE_KEY = "BoACloudSaveManager::LastPostedFacebookId";
	/// <summary>
	/// Per-resource running total of gains since the last successful post; {0} is the resource type
	/// name.
	/// </summary>
	private const string UNSYNCED_PURCHASES_SAVE_KEY = "BoACloudSaveManager::UnsyncedPurchases{0}";
	private const string PLAYER_RESOURCE_SAVE_KEY = "BoACloudSaveManager::Resources::{0}";
	private const string TIMESTAMP_SAVE_KEY = "BoACloudSaveManager::Timestamp";
	private const string SAVE_TYPE = "BoACloudSave";

	private static readonly List<string> INT_CLOUD_SAVE_KEYS = new List<string>
	{
		"DynamicDifficultyManager::CurrentLevelAssistPoints",
		"DynamicDifficultyManager::CurrentLevelNumFails",
		"DynamicDifficultyManager::CurrentLevelNumLaunches",
		"LevelManager::MaxLevelCompleted",
		"ProductManager::HasPurchasedIAP",
		"ProductManager::HasPurchasedMaxLivesIAP",
		"Statistics::TotalAttempts",
	};

	private static readonly List<string> FLOAT_CLOUD_SAVE_KEYS = new List<string>
	{
		"DynamicDifficultyManager::PlayerRating",
	};

	private static readonly List<string> STRING_CLOUD_SAVE_KEYS = new List<string>
	{
		TIMESTAMP_SAVE_KEY,
		"PopupDailyGift::DateGiftReady",
		"PlayerResourceManager::DateLifeAwarded",
	};

	private static readonly List<PlayerResourceType> CLOUD_SAVED_PLAYER_RESOURCES = new List<PlayerResourceType>
	{
		PlayerResourceType.Lives,
		PlayerResourceType.CurrencyPremium,
		PlayerResourceType.PowerUpExplosiveBarrel,
		PlayerResourceType.PowerUpFireball,
		PlayerResourceType.PowerUpLevelBalls,
		PlayerResourceType.PowerUpLightningBall,
		PlayerResourceType.PowerUpMagnetPaddle,
		PlayerResourceType.PowerUpMeteorStorm,
	};

	/// <summary>
	/// User id of the post in flight; empty when no post is pending.
	/// </summary>
	private static string s_pending_facebook_id = string.Empty;
	/// <summary>
	/// Progression index captured when the post in flight was serialized; -1 when none is pending.
	/// </summary>
	private static int s_pending_progression_index = -1;
	/// <summary>
	/// Progression index last known to be in the cloud, from a successful post or a parsed state;
	/// -1 while unknown.
	/// </summary>
	private static int s_cloud_progression_index = -1;

	public static string LastPostedFacebookId
	{
		get { return SaveSystem.get_string(LAST_POSTED_FACEBOOK_ID_SAVE_KEY, string.Empty); }
		private set { SaveSystem.set_string(LAST_POSTED_FACEBOOK_ID_SAVE_KEY, value); }
	}

	public static bool PendingPost
	{
		// True while a post is in flight, which makes post() a no-op until the success or failure
		// listener resets it.
		get { return s_pending_progression_index != -1 || !string.IsNullOrEmpty(s_pending_facebook_id); }
	}

	public static void setup()
	{
		GCCloudSaveManager.OnSaveStatePostSuccessEvent += on_save_state_post_success_listener;
		GCCloudSaveManager.OnSaveStatePostFailedEvent += on_save_state_post_failed_listener;
		GCCloudSaveManager.OnHeaderInfoLoadSuccessEvent += on_header_info_load_success_listener;
		GCCloudSaveManager.OnHeaderInfoLoadFailedEvent += on_header_info_load_failed_listener;
		GCCloudSaveManager.OnSaveStateLoadSuccessEvent += on_save_state_load_success_listener;
		GCCloudSaveManager.OnSaveStateLoadFailedEvent += on_save_state_load_failed_listener;
		GCFacebookManager.on_login_complete_event += on_login_complete_listener;
		PlayerResource.on_resource_changed_event += on_resource_changed_listener;
	}

	public static void post()
	{
		if (PendingPost)
		{
			return;
		}

		// Every early exit clears the pending fields, because get_serialized_bytes may already
		// have set the progression index and would otherwise block all later posts.
		if (!GCFacebookManager.Instance.IsInitialized || !GCFacebookManager.Instance.IsLoggedIn || GCFacebookManager.Instance.CurrentUser == null)
		{
			reset_pending();
			return;
		}

		// Refuses to overwrite a cloud state known to be further along, e.g. cloud index 8 against
		// local 6.
		if (s_cloud_progression_index > LevelManager.Instance.CurrentProgressionIndex)
		{
			reset_pending();
			return;
		}

		byte[] bytes = get_serialized_bytes();

		if (bytes == null)
		{
			reset_pending();
			return;
		}

		string data = Convert.ToBase64String(bytes);

		if (string.IsNullOrEmpty(data))
		{
			reset_pending();
			return;
		}

		// The id is stored before posting so the success listener can record which user the state
		// belongs to.
		s_pending_facebook_id = GCFacebookManager.Instance.CurrentUser.Id;
		GCCloudSaveManager.post_state(s_pending_facebook_id, SAVE_TYPE, data);
	}

	private static void reset_pending()
	{
		s_pending_facebook_id = string.Empty;
		s_pending_progression_index = -1;
	}

	/// <summary>
	/// Gathers the saved values into three typed dictionaries for SaveStateExporter, and sets
	/// s_pending_progression_index as a side effect.
	/// </summary>
	private static byte[] get_serialized_bytes()
	{
		s_pending_progression_index = LevelManager.Instance.CurrentProgressionIndex;
		// Stamped before the string keys are read so the new timestamp is part of the posted
		// state.
		SaveSystem.set_date(TIMESTAMP_SAVE_KEY, DateTime.UtcNow);

		Dictionary<string, int> int_dictionary = new Dictionary<string, int>(INT_CLOUD_SAVE_KEYS.Count);
		Dictionary<string, float> float_dictionary = new Dictionary<string, float>(FLOAT_CLOUD_SAVE_KEYS.Count + s_pending_progression_index);
		Dictionary<string, string> string_dictionary = new Dictionary<string, string>(STRING_CLOUD_SAVE_KEYS.Count);

		for (int i = 0; i < INT_CLOUD_SAVE_KEYS.Count; ++i)
		{
			int_dictionary[INT_CLOUD_SAVE_KEYS[i]] = SaveSystem.get_int(INT_CLOUD_SAVE_KEYS[i], 0);
		}

		for (int i = 0; i < FLOAT_CLOUD_SAVE_KEYS.Count; ++i)
		{
			float_dictionary[FLOAT_CLOUD_SAVE_KEYS[i]] = SaveSystem.get_float(FLOAT_CLOUD_SAVE_KEYS[i], 0f);
		}

		for (int i = 0; i < STRING_CLOUD_SAVE_KEYS.Count; ++i)
		{
			string_dictionary[STRING_CLOUD_SAVE_KEYS[i]] = SaveSystem.get_string(STRING_CLOUD_SAVE_KEYS[i], string.Empty);
		}

		// One grade per level before the current index, e.g. index 3 posts LevelGrade0 to
		// LevelGrade2.
		for (int i = 0; i < s_pending_progression_index; ++i)
		{
			string grade_key = string.Format("DynamicDifficultyManager::LevelGrade{0}", i);
			float_dictionary[grade_key] = SaveSystem.get_float(grade_key, 0f);
		}

		foreach (PlayerResourceType resource in CLOUD_SAVED_PLAYER_RESOURCES)
		{
			string resource_key = string.Format(PLAYER_RESOURCE_SAVE_KEY, resource);
			// Amounts come from PlayerResourceManager rather than SaveSystem, so they match what
			// the player sees now.
			int_dictionary[resource_key] = PlayerResourceManager.Instance.get_amount(resource);
		}

		return SaveStateExporter.build_serialized_bytes(int_dictionary, float_dictionary, string_dictionary);
	}

	/// <summary>
	/// Merges a loaded cloud state into SaveSystem unless the local game is ahead, then posts the
	/// result; bad base64 or an unreadable state returns without changes.
	/// </summary>
	private static void parse_data(string data)
	{
		byte[] bytes = null;

		try
		{
			bytes = Convert.FromBase64String(data);
		}
		catch (Exception)
		{
			return;
		}

		if (bytes == null)
		{
			return;
		}

		Dictionary<string, int> int_dictionary = null;
		Dictionary<string, float> float_dictionary = null;
		Dictionary<string, string> string_dictionary = null;

		if (!SaveStateExporter.load_game_state_from_data(bytes, ref int_dictionary, ref float_dictionary, ref string_dictionary))
		{
			return;
		}

		s_cloud_progression_index = -1;

		// When the key is missing, TryGetValue leaves the index at 0, not -1.
		if (!int_dictionary.TryGetValue("LevelManager::MaxLevelCompleted", out s_cloud_progression_index))
		{
			return;
		}

		// The local game is kept when this user made the last post and the cloud is behind, e.g.
		// cloud 4 against local 7.
		if (LastPostedFacebookId == GCFacebookManager.Instance.CurrentUser.Id && s_cloud_progression_index < LevelManager.Instance.CurrentProgressionIndex)
		{
			return;
		}

		int cloud_total_attempts = 0;

		if (int_dictionary.ContainsKey("Statistics::TotalAttempts"))
		{
			cloud_total_attempts = int_dictionary["Statistics::TotalAttempts"];
		}

		// On a tie in progression the one with more attempts wins, e.g. both at 5 with cloud 40
		// and local 52 attempts keeps local.
		if (s_cloud_progression_index == LevelManager.Instance.CurrentProgressionIndex && cloud_total_attempts < Statistics.TotalAttempts)
		{
			return;
		}

		// Purchase flags are captured before the cloud values overwrite them, so a purchase known
		// on either side survives the merge.
		bool had_purchased_iap = ProductManager.Instance.HasPurchasedProductIAP;
		bool had_purchased_max_lives_iap = ProductManager.Instance.HasPurchasedMaxLivesIAP;

		foreach (KeyValuePair<string, int> entry in int_dictionary)
		{
			SaveSystem.set_int(entry.Key, entry.Value);
		}

		foreach (KeyValuePair<string, float> entry in float_dictionary)
		{
			SaveSystem.set_float(entry.Key, entry.Value);
		}

		foreach (KeyValuePair<string, string> entry in string_dictionary)
		{
			SaveSystem.set_string(entry.Key, entry.Value);
		}

		// These bool writes replace the int values just copied from the cloud under the same keys.
		SaveSystem.set_bool("ProductManager::HasPurchasedIAP", ProductManager.Instance.HasPurchasedProductIAP || had_purchased_iap);
		SaveSystem.set_bool("ProductManager::HasPurchasedMaxLivesIAP", ProductManager.Instance.HasPurchasedMaxLivesIAP || had_purchased_max_lives_iap);

		resolve_player_resources(int_dictionary);
		// Pushes the merged state so the cloud matches the local result.
		post();
	}

	/// <summary>
	/// Reloads resources from the saves just written, then sets each tracked resource to the cloud
	/// amount (or the local one if the cloud lacks it) plus gains not yet posted, e.g. cloud 3
	/// lives plus 2 unsynced gives 5.
	/// </summary>
	private static void resolve_player_resources(Dictionary<string, int> int_dictionary)
	{
		PlayerResourceManager.Instance.load();

		foreach (PlayerResourceType resource in CLOUD_SAVED_PLAYER_RESOURCES)
		{
			string unsynced_key = string.Format(UNSYNCED_PURCHASES_SAVE_KEY, resource);
			int unsynced_amount = SaveSystem.get_int(unsynced_key, 0);
			// Cleared before set_amount because the gain is now folded into the new amount.
			SaveSystem.set_int(unsynced_key, 0);

			string resource_key = string.Format(PLAYER_RESOURCE_SAVE_KEY, resource);
			int amount = PlayerResourceManager.Instance.get_amount(resource);

			if (int_dictionary.ContainsKey(resource_key))
			{
				amount = int_dictionary[resource_key];
			}

			// The CloudSaveResolution source is not one the resource-change listener counts, so
			// this write does not add to the unsynced totals.
			PlayerResourceManager.Instance.set_amount(resource, amount + unsynced_amount, PlayerResourceSource.CloudSaveResolution);
		}
	}

	#region Callback Handler

	private static void on_login_complete_listener()
	{
		// Starts the load chain; the header result decides whether a state is fetched or the local
		// one is posted.
		GCCloudSaveManager.load_header(GCFacebookManager.Instance.CurrentUser.Id, GCFacebookManager.Instance.CurrentUser.SecondaryIds);
	}

	/// <summary>
	/// Counts only gains from IAP, store, ad video and daily gift sources, so they can be added
	/// back if a cloud state replaces local amounts before the next post.
	/// </summary>
	private static void on_resource_changed_listener(PlayerResourceType resource, int new_amount, int delta, PlayerResourceSource source)
	{
		if (!CLOUD_SAVED_PLAYER_RESOURCES.Contains(resource))
		{
			return;
		}

		if (source != PlayerResourceSource.IAP && source != PlayerResourceSource.Store && source != PlayerResourceSource.AdVideo && source != PlayerResourceSource.DailyGift)
		{
			return;
		}

		string unsynced_key = string.Format(UNSYNCED_PURCHASES_SAVE_KEY, resource);
		// Delta is added to the running total, so several gains between posts accumulate.
		SaveSystem.set_int(unsynced_key, SaveSystem.get_int(unsynced_key, 0) + delta);
	}

	/// <summary>
	/// Commits the pending values as the cloud's state; unsynced totals reset because the posted
	/// amounts already include them.
	/// </summary>
	private static void on_save_state_post_success_listener()
	{
		LastPostedFacebookId = s_pending_facebook_id;
		s_cloud_progression_index = s_pending_progression_index;
		reset_pending();

		foreach (PlayerResourceType resource in CLOUD_SAVED_PLAYER_RESOURCES)
		{
			SaveSystem.set_int(string.Format(UNSYNCED_PURCHASES_SAVE_KEY, resource), 0);
		}
	}

	private static void on_save_state_post_failed_listener(string error)
	{
		reset_pending();
	}

	private static void on_header_info_load_success_listener()
	{
		// A stored state exists, so it is loaded and the completion event waits for that load.
		if (GCCloudSaveManager.get_available_save_states(SAVE_TYPE).Count > 0)
		{
			GCCloudSaveManager.load_latest_save_state(GCFacebookManager.Instance.CurrentUser.Id, GCFacebookManager.Instance.CurrentUser.SecondaryIds, SAVE_TYPE);
			return;
		}

		post();

		if (on_load_complete_event != null)
		{
			on_load_complete_event(false);
		}
	}

	/// <summary>
	/// A failed header load changes nothing and raises no completion event.
	/// </summary>
	private static void on_header_info_load_failed_listener(string error)
	{
	}

	private static void on_save_state_load_success_listener(string type, int epoch_date, string data)
	{
		// Captured before merging so the event can report whether the merge moved progression.
		int previous_progression_index = LevelManager.Instance.CurrentProgressionIndex;

		parse_data(data);

		if (on_load_complete_event != null)
		{
			on_load_complete_event(previous_progression_index != LevelManager.Instance.CurrentProgressionIndex);
		}
	}

	/// <summary>
	/// A failed state load changes nothing and raises no completion event.
	/// </summary>
	private static void on_save_state_load_failed_listener(string error)
	{
	}

	#endregion
}
