/*
 * Picks a game to promote and downloads its button image, popup image and store link from a remote
 * folder. The platform name and a package list from an A/B variable decide the game: the first
 * listed package not already installed is chosen, and its name with known prefixes removed builds
 * the lowercase file URLs. All values start as NONE, so when nothing is chosen no game files are
 * requested. Downloads started through the store link are remembered per package, and once a
 * remembered package shows up installed, on resume or after the remote package list arrives, the
 * installed event fires once for it.
 */
using System;
using System.Collections;
using UnityEngine;

public static class CrossPromo
{
	public static event Action<string> on_cross_promo_decline_event = null;
	public static event Action<string> on_cross_promo_download_event = null;
	public static event Action<string> on_cross_promo_installed_event = null;
	
	public static Texture ButtonTexture
	{ get; private set; }

	public static Texture PopupTexture
	{ get; private set; }
	
	public static string[] PackageNameList
	{ get; private set; }
	
	public static string PackageName
	{ get; private set; }

	public static string GameName
	{ get; private set; }
	
	public static string PlatformName
	{ get; private set; }
	
	public static string ButtonURL
	{ get; private set; }

	public static string PopupURL
	{ get; private set; }
	
	public static string MarketFilename
	{ get; private set; }
	
	public static string MarketURL
	{ get; private set; }

	public const string BASE_URL = "http://crosspromo-s3.example/";

	private const string PACKAGE_NAME_LIST_URL = BASE_URL + "package_names.txt";
	private const string BUTTON_URL_TEMPLATE = BASE_URL + "{0}/{1}_button_{2}.png";
	private const string POPUP_URL_TEMPLATE = BASE_URL + "{0}/{1}_popup_{2}.png";
	private const string MARKET_URL_TEMPLATE = BASE_URL + "{0}/{1}_market_url_{2}.txt";
    private const string GAME_URL_TOKEN = "BBH_Native";
	private const string DOWNLOAD_SAVE_KEY = "CrossPromo::Download{0}";
	
	private const string COIN_DOZER_IPAD = "com.dalratec.CoinDozerforiPad";
	private const string COIN_DOZER_NAME = "CoinDozer";
	
    private const string PLATFORM_AMAZON = "Amazon";
	private const string PLATFORM_GOOGLE = "Google";
	private const string PLATFORM_IPAD = "iPad";
	private const string PLATFORM_IOS = "iOS";
	
	private const string NONE = "NONE";

	private static readonly string[] PACKAGE_PREFIXES = new string[]
	{
		"com.dalratec.",
		"com.leftover.",
	};
	
    /// <summary>
    /// Passed as the first argument to every start and stop call so the named coroutines can be
    /// found and stopped again.
    /// </summary>
    private static object s_coroutine_object = new object();
	
	public static void setup()
	{
		// NONE marks unresolved values; fetch_data_from_urls checks it to skip requests.
		MarketURL = MarketFilename = PopupURL = ButtonURL = GameName = PackageName = PlatformName = NONE;
		
		fetch_platform_name();
		fetch_package_name();
		fetch_game_name();
		fetch_data_from_urls();
		
		SessionManager.OnApplicationResumeEvent += on_application_resume_listener;
	}
    
	public static void decline()
	{
		if (on_cross_promo_decline_event != null)
		{
			on_cross_promo_decline_event(PackageName);
		}
	}

	public static void download()
	{
		if (on_cross_promo_download_event != null)
		{
			on_cross_promo_download_event(PackageName);
		}

		string save_key = string.Format(DOWNLOAD_SAVE_KEY, PackageName);
		// The flag lets resolve_installed_games report the install later.
		SaveSystem.set_bool(save_key, true);
        Application.OpenURL(MarketURL);
    }
    
    /// <summary>
    /// Calls to this method are removed from builds where neither DEBUG nor UNITY_EDITOR is
    /// defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public static void debug_set_package_name(string package_name)
	{
		PackageName = package_name;
		fetch_game_name();
		fetch_data_from_urls();
	}

	private static void fetch_platform_name()
	{
		PlatformName = (Platforms.IsAmazon ? PLATFORM_AMAZON : PLATFORM_GOOGLE);
	}
	
	private static void fetch_package_name()
	{
		if (string.IsNullOrEmpty(ABVariables.CROSS_PROMO_WATERFALL.Value))
		{
			return;
		}

		// Entries are tried in order; if every one is installed, PackageName stays NONE.
		string[] entries = ABVariables.CROSS_PROMO_WATERFALL.Value.Split('\n');

		for (int i = 0; i < entries.Length; ++i)
		{
			// Trailing carriage returns and spaces are trimmed so lists with Windows line endings
			// still match installed packages.
			string package_name = resolve_package_name(entries[i]).TrimEnd('\r', '\n', ' ');

			if (!MarketUtilities.is_application_installed(package_name))
			{
				PackageName = package_name;
				break;
			}
		}
	}
	
	private static void fetch_game_name()
	{
		// Entries with this name map to one shared GameName, whatever their prefix or platform
		// variant.
		if (PackageName.Contains(COIN_DOZER_NAME))
		{
			GameName = COIN_DOZER_NAME;
			return;
		}

		GameName = PackageName;
		
		// Strips each known prefix, so a package of a listed prefix followed by Foo gives GameName
		// Foo, which names both the folder and the files.
		for (int i = 0; i < PACKAGE_PREFIXES.Length; ++i)
		{
			GameName = GameName.Replace(PACKAGE_PREFIXES[i], string.Empty);
		}
	}

	private static void fetch_data_from_urls()
	{
		// Stops any earlier run first, so a repeat call does not let older downloads overwrite
		// newer results.
		CoroutineManager.Instance.stop_coroutine(s_coroutine_object, "cross_promo_button_texture_coroutine");
		CoroutineManager.Instance.stop_coroutine(s_coroutine_object, "cross_promo_popup_texture_coroutine");
		CoroutineManager.Instance.stop_coroutine(s_coroutine_object, "cross_promo_market_url_coroutine");
		CoroutineManager.Instance.stop_coroutine(s_coroutine_object, "cross_promo_package_name_list_coroutine");
		// The package list is fetched even when no game was chosen, because installs of earlier
		// downloads are still reported.
		CoroutineManager.Instance.start_coroutine(s_coroutine_object, "cross_promo_package_name_list_coroutine", package_name_list_coroutine());
		
		if (GameName == NONE || PlatformName == NONE)
		{
			return;
		}
		
		// MarketFilename holds the URL of a text file whose content is the store link.
		MarketFilename = string.Format(MARKET_URL_TEMPLATE, GameName, GameName, PlatformName).ToLower();
		// Variants are padded to two digits, e.g. 3 becomes "03", and the whole URL is lowercased.
		ButtonURL = string.Format(BUTTON_URL_TEMPLATE, GameName, GameName, ABVariables.CROSS_PROMO_BUTTON_VARIANT.Value.ToString("00")).ToLower();
		PopupURL = string.Format(POPUP_URL_TEMPLATE, GameName, GameName, ABVariables.CROSS_PROMO_POPUP_VARIANT.Value.ToString("00")).ToLower();

		CoroutineManager.Instance.start_coroutine(s_coroutine_object, "cross_promo_button_texture_coroutine", button_texture_coroutine());
		CoroutineManager.Instance.start_coroutine(s_coroutine_object, "cross_promo_popup_texture_coroutine", popup_texture_coroutine());
		CoroutineManager.Instance.start_coroutine(s_coroutine_object, "cross_promo_market_url_coroutine", market_url_coroutine());
	}
	
	private static string resolve_package_name(string package_name)
	{
		// Maps this entry to a tablet-specific package only when the platform is the tablet one.
		if (package_name.Contains(COIN_DOZER_NAME))
		{
			if (PlatformName == PLATFORM_IPAD)
			{
				return COIN_DOZER_IPAD;
			}
		}
		
		return package_name;
	}
	
	/// <summary>
	/// Reports each package that was opened through download() and is now installed, then deletes
	/// its flag so it is reported once.
	/// </summary>
	private static void resolve_installed_games()
	{
		if (PackageNameList == null)
		{
			return;
		}

		for (int i = 0; i < PackageNameList.Length; ++i)
		{
			string save_key = string.Format(DOWNLOAD_SAVE_KEY, PackageNameList[i]);
			
			if (!SaveSystem.has_key(save_key))
			{
				continue;
			}
			
			if (!SaveSystem.get_bool(save_key))
			{
				continue;
			}
			
            if (!MarketUtilities.is_application_installed(PackageNameList[i]))
            {
                continue;
            }

            SaveSystem.delete_key(save_key);
			
			if (on_cross_promo_installed_event != null)
			{
				on_cross_promo_installed_event(PackageNameList[i]);
			}
		}
	}
	
	#region Coroutines
	
	private static IEnumerator package_name_list_coroutine()
	{
        WWW www = new WWW(PACKAGE_NAME_LIST_URL);
		
		yield return www;
		
		// Entries are trimmed the same way as waterfall entries so the save keys match those
		// written by download().
		PackageNameList = www.text.Split('\n');
		
		for (int i = 0; i < PackageNameList.Length; ++i)
		{
			PackageNameList[i] = PackageNameList[i].TrimEnd('\r', '\n', ' ');
		}
		
		resolve_installed_games();
	}
	
	private static IEnumerator market_url_coroutine()
	{
        WWW www = new WWW(MarketFilename);
		
		yield return www;
		
		// On a failed request MarketURL keeps its previous value, NONE at first.
		if (!string.IsNullOrEmpty(www.error))
		{
			yield break;
		}
		
		MarketURL = www.text;
		
		// A link with a {0} placeholder gets the game token filled in.
		if (MarketURL.Contains("{0}"))
		{
			MarketURL = string.Format(MarketURL, GAME_URL_TOKEN);
		}
	}

	private static IEnumerator button_texture_coroutine()
	{
        WWW www = new WWW(ButtonURL);
        
		yield return www;
		
		ButtonTexture = www.texture;
	}

	private static IEnumerator popup_texture_coroutine()
	{
        WWW www = new WWW(PopupURL);

		yield return www;

		PopupTexture = www.texture;
	}
	
	#endregion
	
	#region Callback Handler
	
	/// <summary>
	/// Checked on each resume, since the promoted game is usually installed while this app is in
	/// the background.
	/// </summary>
	private static void on_application_resume_listener(bool is_new_session_on_return)
	{
		resolve_installed_games();
	}
	
	#endregion
}
