/*
 * Declares the game's tunable settings as static fields. Each field is an ABVariable object built
 * from a name string and a built-in value, grouped by feature: metrics sampling, lives and gems,
 * store and sale bonuses, power-up prices and unlock points, social popups, notifications, ads,
 * popup waterfalls, ball speed and difficulty tuning, boss vitality and gift weights. Per-kingdom
 * ball speeds and boss vitality sit in private arrays. Helper methods read them by returning the
 * Value of the first entry whose Name contains a given key, or a fixed fallback if none does.
 * Other code can also read any setting by name through get_bool, get_int, get_float and
 * get_string. These go through ABVariableBase.find and return a caller-chosen fallback when the
 * name yields nothing of the requested type.
 */
using System.Collections.Generic;

/// <summary>
/// Every member is static, so the class works as one shared table of settings rather than something
/// to instantiate. The kingdom and boss helpers compare keys against each variable's Name, so
/// changing a name string changes which lookups reach that entry.
/// </summary>
public class ABVariables
{
	// CoreTech.Metrics
	public static readonly ABVariableBool LEANPLUM_METRICS_ENABLED = new ABVariableBool("SendLeanplumMetrics", true);
	public static readonly ABVariableString LEANPLUM_DISABLED_EVENTS = new ABVariableString("DisabledMetricEvents", string.Empty);
	/// <summary>
	/// The two sampling thresholds are separate entries with the same default of 100, so each
	/// metrics channel can be tuned on its own.
	/// </summary>
	public static readonly ABVariableInt RANDOM_SAMPLING_THRESHOLD_LEANPLUM = new ABVariableInt("CoreTech.Metrics.RandomSamplingThreshold.Leanplum", 100);
	public static readonly ABVariableInt RANDOM_SAMPLING_THRESHOLD_GCMETRICS = new ABVariableInt("CoreTech.Metrics.RandomSamplingThreshold.GCMetrics", 100);

	/// <summary>
	/// Set by the first initialize call and never cleared afterwards, so every later call returns
	/// at once.
	/// </summary>
	private static bool s_initialize_called = false;

	/// <summary>
	/// The trailing null, null leave two optional constructor arguments unset, as on most fields
	/// here; compare LEVEL_STARTING_BALLS, which passes 1 and 5 instead.
	/// </summary>
	public static readonly ABVariableInt PLAYER_RESOURCE_LIVES_MAX = new ABVariableInt("MaxLives", 5, null, null);
	public static readonly ABVariableFloat PLAYER_RESOURCE_LIVES_REGEN_RATE = new ABVariableFloat("LivesRegenRate", 1f, null, null);
	public static readonly ABVariableBool PLAYER_RESOURCE_LIVES_PRORATED_PRICE = new ABVariableBool("LifeRestoreProratedCost", false);
	public static readonly ABVariableInt PLAYER_RESOURCE_GEMS_STARTING_BALANCE = new ABVariableInt("StartingGemBalance", 2123456789, null, null);
	public static readonly ABVariableFloat PLAYER_RESOURCE_GEMS_SPAWN_RATE_MULTIPLIER = new ABVariableFloat("GemSpawnRateMultiplier", 1f, null, null);
	public static readonly ABVariableInt PLAYER_RESOURCE_GEMS_MAX_PER_DAY = new ABVariableInt("MaxSpawnedGemsPerDay", -1, null, null);

	public static readonly ABVariableBool IAP_TWO_DOLLAR_GEM_PACKAGE_ACTIVE = new ABVariableBool("TwoDollarGemPackageActive", false);
	/// <summary>
	/// Seven entries addressed by position, suffixed One to Seven, all defaulting to 0; only
	/// indices 0 through 6 exist, and any other index throws IndexOutOfRangeException.
	/// </summary>
	public static readonly ABVariableInt[] IAP_EXTRA_GIFT_AMOUNTS = new ABVariableInt[]
	{
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantOne", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantTwo", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantThree", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantFour", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantFive", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantSix", 0, null, null),
		new ABVariableInt("IAPExtraGiftAmountsCurrencyPremiumVariantSeven", 0, null, null)
	};
	public static readonly ABVariableInt LIVES_MAX_IAP_RPI = new ABVariableInt("MaxLivesIAPRPI", 999, null, null);
	public static readonly ABVariableInt LIVES_MAX_IAP_POPUP_COOLDOWN = new ABVariableInt("MaxLivesPopupCooldown", 8, null, null);
	public static readonly ABVariableString LIVES_MAX_IAP_VARIANT = new ABVariableString("MaxLivesIAPVariant", "MaxLivesOne");

	//starter packs
	public static readonly ABVariableString STARTER_PACK_CONTENTS = new ABVariableString("StarterPackContents", "CurrencyPremiumPackOne\nCurrencyPremium 100\nPowerUpFireball 2\nPowerUpExplosiveBarrel 1");
	/// <summary>
	/// The contents string above is newline-separated as written: a first line naming a pack, then
	/// lines of an item name followed by a count, such as "CurrencyPremium 100".
	/// </summary>
	public static readonly ABVariableBool STARTER_PACK_TUTORIAL = new ABVariableBool("StarterPackTutorial", false);
	public static readonly ABVariableInt STARTER_PACK_SESSION_MAX = new ABVariableInt("StarterPackSessionMax", 100, null, null);
	public static readonly ABVariableInt STARTER_POPUP_CURRENCY_PREMIUM_RPI = new ABVariableInt("StarterPackGemShopRPI", 10, null, null);
	public static readonly ABVariableInt STARTER_POPUP_STARTER_PACK_COOLDOWN = new ABVariableInt("StarterPackPopUpCooldown", 14400, null, null);
	public static readonly ABVariableInt STARTER_POPUP_STARTER_PACK_RPI = new ABVariableInt("StarterPackPopUpRPI", 10, null, null);
	public static readonly ABVariableInt STARTER_SCREEN_MAP_RPI = new ABVariableInt("StarterPackWorldMapRPI", 10, null, null);
	//end starter packs

	//Tapjoy sale
	public static readonly ABVariableString TAPJOY_SALE_END_DATE = new ABVariableString("TapjoySale.TapjoySaleEndDateUTC", "MM/DD/YYYY HH:MM:SS");
	/// <summary>
	/// Unlike most fields, this cooldown and the gem sale entries below pass 0 rather than null as
	/// the third constructor argument.
	/// </summary>
	public static readonly ABVariableInt TAPJOY_SALE_POPUP_COOLDOWN = new ABVariableInt("TapjoySale.TapjoySalePopupCooldown", 14400, 0, null);
	//End Tapjoy sale

	//Gem Sale
	public static readonly ABVariableInt GEM_SALE_RPI = new ABVariableInt("GemSale.GemSaleRPI", 16, null, null);
	public static readonly ABVariableString GEM_SALE_END_DATE = new ABVariableString("GemSale.GemSaleEndDateUTC", "MM/DD/YYYY HH:MM:SS");
	public static readonly ABVariableInt GEM_SALE_POPUP_COOLDOWN = new ABVariableInt("GemSale.GemSalePopupCooldown", 14400, 0, null);
	/// <summary>
	/// Also seven entries with suffixes One to Seven, so index i here lines up with index i of
	/// IAP_EXTRA_GIFT_AMOUNTS; unlike that array these defaults are non-zero.
	/// </summary>
	public static readonly ABVariableInt[] GEM_SALE_EXTRA_GIFT_AMOUNTS = new ABVariableInt[]
	{
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleOne", 15, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleTwo", 50, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleThree", 105, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleFour", 180, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleFive", 375, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleSix", 975, 0, null),
		new ABVariableInt("GemSale.BonusGemAmounts.CurrencyPremiumSaleSeven", 30, 0, null)
	};
	//End Gem sale
	public static readonly ABVariableInt[] PLAYER_RESOURCE_PRICES_LIVES = new ABVariableInt[]
	{
		new ABVariableInt("RestoreLivesGemCost", 35, null, null)
	};
	/// <summary>
	/// Kept as a one-element array, like PLAYER_RESOURCE_PRICES_LIVES above, so it can be indexed
	/// the same way as the three-tier price arrays below; only index 0 exists.
	/// </summary>
	public static readonly ABVariableInt[] PLAYER_RESOURCE_PRICES_LEVEL_BALL = new ABVariableInt[]
	{
		new ABVariableInt("LevelBallGemCost", 35, null, null)
	};
	/// <summary>
	/// Three tiers with names ending in 1, 2 and 3, held at indices 0, 1 and 2. Index 0 is the
	/// cheapest by default (25, 65, 150); the same pattern holds for the other power-up price
	/// arrays.
	/// </summary>
	public static readonly ABVariableInt[] POWER_UP_PRICES_EXPLOSIVE_BARREL = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesExplosiveBarrel1", 25, null, null),
		new ABVariableInt("PowerUpPricesExplosiveBarrel2", 65, null, null),
		new ABVariableInt("PowerUpPricesExplosiveBarrel3", 150, null, null)
	};
	public static readonly ABVariableInt[] POWER_UP_PRICES_FIREBALL = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesFireball1", 95, null, null),
		new ABVariableInt("PowerUpPricesFireball2", 225, null, null),
		new ABVariableInt("PowerUpPricesFireball3", 385, null, null)
	};
	public static readonly ABVariableInt[] POWER_UP_PRICES_LIGHTNING_BALL = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesLightningBall1", 95, null, null),
		new ABVariableInt("PowerUpPricesLightningBall2", 225, null, null),
		new ABVariableInt("PowerUpPricesLightningBall3", 385, null, null)
	};
	public static readonly ABVariableInt[] POWER_UP_PRICES_MAGNET_PADDLE = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesMagnetPaddle1", 65, null, null),
		new ABVariableInt("PowerUpPricesMagnetPaddle2", 150, null, null),
		new ABVariableInt("PowerUpPricesMagnetPaddle3", 250, null, null)
	};
	public static readonly ABVariableInt[] POWER_UP_PRICES_METEOR_STORM = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesMeteorStorm1", 35, null, null),
		new ABVariableInt("PowerUpPricesMeteorStorm2", 100, null, null),
		new ABVariableInt("PowerUpPricesMeteorStorm3", 225, null, null)
	};
	/// <summary>
	/// MagicMissile, MultiBall and SlowField have unlock indices and incentive entries further down
	/// but no price array in this class.
	/// </summary>
	public static readonly ABVariableInt[] POWER_UP_PRICES_LEVEL_BALLS = new ABVariableInt[]
	{
		new ABVariableInt("PowerUpPricesLevelBalls1", 25, null, null),
		new ABVariableInt("PowerUpPricesLevelBalls2", 65, null, null),
		new ABVariableInt("PowerUpPricesLevelBalls3", 150, null, null)
	};

	//begin facebook stuff
	public static readonly ABVariableBool FACEBOOK_LEADERBOARD_AVAILABILITY = new ABVariableBool("LeaderboardAvailability", false);
	public static readonly ABVariableBool FACEBOOK_INVITE_AVAILABILITY = new ABVariableBool("FacebookInviteAvailability", true);
	public static readonly ABVariableInt FACEBOOK_INVITE_LIMIT_PER_DAY = new ABVariableInt("FacebookInviteLimitPerDay", 5, null, null);
	public static readonly ABVariableInt FACEBOOK_REQUEST_LIMIT_PER_DAY = new ABVariableInt("FacebookRequestLimitPerDay", 5, null, null);
	public static readonly ABVariableInt FACEBOOK_INVITE_POPUP_RPI = new ABVariableInt("FacebookInvitePopupRPI", 7, null, null);
	/// <summary>
	/// One of the few float settings given a whole-number default (4); it is read through
	/// get_float, not get_int, because the by-name getters never convert between types.
	/// </summary>
	public static readonly ABVariableFloat FACEBOOK_SOCIAL_SCORE_PRESELECTION = new ABVariableFloat("FacebookSocialScorePreselection", 4, null, null);
	public static readonly ABVariableInt FACEBOOK_INVITE_POPUP_COOLDOWN = new ABVariableInt("FacebookInvitePopupCooldown", 14400, null, null);
	public static readonly ABVariableInt FACEBOOK_LOGIN_PROMPT_POPUP_COOLDOWN = new ABVariableInt("FacebookLoginPromptPopupCooldown", 14400, null, null);
	public static readonly ABVariableInt FACEBOOK_LOGIN_PROMPT_POPUP_RPI = new ABVariableInt("FacebookLoginPromptPopupRPI", 7, null, null);
	//end facebook stuff

	//begin dmange login stuff
	public static readonly ABVariableInt GPG_AUTO_LOGIN_LEVEL = new ABVariableInt("GPGSLoginRPI", 0, null, null);
	public static readonly ABVariableInt GC_AUTO_LOGIN_LEVEL = new ABVariableInt("GCLoginRPI", 0, null, null);
	//end dmanage login stuff


	//begin mobile push notification
	public static readonly ABVariableInt NOTIFICATIONS_MIN_HOURS_BETWEEN = new ABVariableInt("NotificationsMinHoursBetween", 6, null, null);
	public static readonly ABVariableInt NOTIFICATIONS_MAX_PER_DAY = new ABVariableInt("NotificationsMaxPerDay", 2, null, null);
	public static readonly ABVariableBool NOTIFICATIONS_LAPSING_ENABLED = new ABVariableBool("NotificationsLapsingEnabled", true);
	//end mobile push

	//begin Interstitials
	public static readonly ABVariableFloat INTERSTITIAL_EXTERNAL_COOLDOWN_SECONDS = new ABVariableFloat("Interstitials.External.InterstitialCooldown", 60f, null, null);
	public static readonly ABVariableFloat INTERSTITIAL_EXTERNAL_FREQUENCY_CAP_TIME = new ABVariableFloat("Interstitials.External.TimedCapDuration", 1440f, null, null);
	public static readonly ABVariableInt INTERSTITIAL_EXTERNAL_FREQUENCY_CAP_LIMIT = new ABVariableInt("Interstitials.External.TimedCap", 5, null, null);
	public static readonly ABVariableInt INTERSTITIALS_UNLOCK_LEVEL = new ABVariableInt("InterstitialsInterstitialsRPI", 20, null, null);
	public static readonly ABVariableInt INTERSTITIAL_LEVEL_COOLDOWN = new ABVariableInt("InterstitialsLevelInterstitialCooldown", 10, null, null);
	/// <summary>
	/// The Global interstitial group mirrors the External group above in shape and defaults: a
	/// cooldown of 60, a cap window of 1440 and a cap of 5. Changing one group's defaults leaves
	/// the other untouched.
	/// </summary>
	public static readonly ABVariableFloat INTERSTITIAL_GLOBAL_COOLDOWN_SECONDS = new ABVariableFloat("InterstitialsGlobalInterstitialCooldown", 60f, null, null);
	public static readonly ABVariableFloat INTERSTITIAL_GLOBAL_FREQUENCY_CAP_TIME = new ABVariableFloat("InterstitialsGlobalTimedCapDuration", 1440f, null, null);
	public static readonly ABVariableInt INTERSTITIAL_GLOBAL_FREQUENCY_CAP_LIMIT = new ABVariableInt("InterstitialsGlobalTimedCap", 5, null, null);
	public static readonly ABVariableFloat INTERSTITIAL_IDLE_TIMER = new ABVariableFloat("InterstitialsIdleInterstitialTimer", 60f, null, null);
	public static readonly ABVariableBool INTERSTITIAL_CACHING_ENABLED = new ABVariableBool("InterstitialsCachingEnabled", true);
	public static readonly ABVariableBool INTERSTITIAL_AVAILABILITY = new ABVariableBool("InterstitialsAvailability", true);
	/// <summary>
	/// The five placement flags here pair by name with the five placement id strings below: intro,
	/// idle, exit, level attempt and level complete.
	/// </summary>
	public static readonly ABVariableBool INTERSTITIAL_PLACEMENT_AVAILABILITY_GAME_START = new ABVariableBool("InterstitialsDisplayIntroInterstitial", false);
	public static readonly ABVariableBool INTERSTITIAL_PLACEMENT_AVAILABILITY_IDLE = new ABVariableBool("InterstitialsDisplayIdleInterstitial", false);
	public static readonly ABVariableBool INTERSTITIAL_PLACEMENT_AVAILABILITY_ON_QUIT_GAME = new ABVariableBool("InterstitialsDisplayExitInterstitial", false);
	public static readonly ABVariableBool INTERSTITIAL_PLACEMENT_AVAILABILITY_LEVEL_ATTEMPT = new ABVariableBool("InterstitialsDisplayLevelAttemptInterstitial", false);
	public static readonly ABVariableBool INTERSTITIAL_PLACEMENT_AVAILABILITY_LEVEL_COMPLETE = new ABVariableBool("InterstitialsDisplayLevelCompleteInterstitial", false);
	/// <summary>
	/// Each id default is a short plain string; the flag of the same placement decides nothing
	/// here, since both are just independent values.
	/// </summary>
	public static readonly ABVariableString INTERSTITIAL_GAME_START_MOPUB_ID = new ABVariableString("InterstitialsIntroInterstitialMoPubID", "games_intro");
	public static readonly ABVariableString INTERSTITIAL_QUIT_GAME_MOPUB_ID = new ABVariableString("InterstitialsExitInterstitialMoPubID", "games_exit");
	public static readonly ABVariableString INTERSTITIAL_LEVEL_COMPLETE_MOPUB_ID = new ABVariableString("InterstitialsLevelCompleteInterstitialMoPubID", "level_complete");
	public static readonly ABVariableString INTERSTITIAL_LEVEL_ATTEMPT_MOPUB_ID = new ABVariableString("InterstitialsLevelAttemptInterstitialMoPubID", "level_attempt");
	public static readonly ABVariableString INTERSTITIAL_IDLE_MOPUB_ID = new ABVariableString("InterstitialsIdleInterstitialMoPubID", "idle");
	//end Interstitials

	//begin VideoAds
	public static readonly ABVariableBool VIDEO_AD_CACHING_ENABLED = new ABVariableBool("VideoAdCachingEnabled", true);
	/// <summary>
	/// Built with only a name and default, without the trailing optional arguments most int fields
	/// pass as null.
	/// </summary>
	public static readonly ABVariableInt VIDEO_CURRENCY_PREMIUM_REWARD_AMOUNT = new ABVariableInt("VideoAdCurrencyRewardAmount", 5);
	//end VideoAds

	//begin Waterfalls
	public static readonly ABVariableArrayString INTERNAL_INTERSTITIAL_WATERFALL_GAME_START = new ABVariableArrayString("Interstitials.Internal.Waterfall.GameStart", new string[]
	{
		"PopupGemSale",
		"PopupTapjoySale",
		"PopupStarterPack",
		"PopupFacebookLogin",
		"PopupFacebookInviteNative"
	});
	/// <summary>
	/// GameStart lists five popup names, while LevelComplete and Idle list the same first four in
	/// the same order, without PopupFacebookInviteNative.
	/// </summary>
	public static readonly ABVariableArrayString INTERNAL_INTERSTITIAL_WATERFALL_LEVEL_COMPLETE = new ABVariableArrayString("Interstitials.Internal.Waterfall.LevelComplete", new string[]
	{
		"PopupGemSale",
		"PopupTapjoySale",
		"PopupStarterPack",
		"PopupFacebookLogin"
	});
	public static readonly ABVariableArrayString INTERNAL_INTERSTITIAL_WATERFALL_IDLE = new ABVariableArrayString("Interstitials.Internal.Waterfall.Idle", new string[]
	{
		"PopupGemSale",
		"PopupTapjoySale",
		"PopupStarterPack",
		"PopupFacebookLogin"
	});
	//end Waterfalls

	//begin World Map
	public static readonly ABVariableString LEVEL_ORDER = new ABVariableString("LevelOrder", string.Empty);
	//end World map
	//begin Level Balls
	public static readonly ABVariableFloat LEVEL_READY_POPUP_PLAY_DELAY = new ABVariableFloat("LevelStartCooldown", 0f, null, null);
	/// <summary>
	/// The only field that supplies both trailing constructor arguments, 1 and 5, around its
	/// default of 3.
	/// </summary>
	public static readonly ABVariableInt LEVEL_STARTING_BALLS = new ABVariableInt("StartingBallAmount", 3, 1, 5);
	//end Level Balls

	//Begin Roadblocks
	public static readonly ABVariableFloat ROADBLOCK_TIME_TO_WAIT = new ABVariableFloat("RoadblockTimeToWait", 86400f, null, null);
	public static readonly ABVariableInt ROADBLOCK_GEMS_TO_BYPASS = new ABVariableInt("RoadblockGemCost", 27, null, null);
	//End Roadblocks

	public static readonly ABVariableInt BALL_SPEED_TIMER_ASSIST_POINTS = new ABVariableInt("BallSpeedTimerAssistPoints", 14000, null, null);
	public static readonly ABVariableInt BALL_SPEED_TIMER_WEIGHT = new ABVariableInt("BallSpeedTimerWeight", 150, null, null);
	
	/// <summary>
	/// Seven kingdoms, with the kingdom in the second dot segment of each name. The array is
	/// private, so reads go through get_ball_speed_min, which matches by substring.
	/// </summary>
	private static readonly ABVariableFloat[] BALL_SPEED_MIN = new ABVariableFloat[]
	{
		new ABVariableFloat("Ball.Meadow.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Mushroom.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Desert.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Tundra.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Fishing.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Lava.Speed.Min", 6.5f),
		new ABVariableFloat("Ball.Sky.Speed.Min", 6.5f)
	};
	/// <summary>
	/// Same seven kingdoms in the same order as BALL_SPEED_MIN, each defaulting to 19, the same
	/// value get_ball_speed_max falls back to.
	/// </summary>
	private static readonly ABVariableFloat[] BALL_SPEED_MAX = new ABVariableFloat[]
	{
		new ABVariableFloat("Ball.Meadow.Speed.Max", 19f),
		new ABVariableFloat("Ball.Mushroom.Speed.Max", 19f),
		new ABVariableFloat("Ball.Desert.Speed.Max", 19f),
		new ABVariableFloat("Ball.Tundra.Speed.Max", 19f),
		new ABVariableFloat("Ball.Fishing.Speed.Max", 19f),
		new ABVariableFloat("Ball.Lava.Speed.Max", 19f),
		new ABVariableFloat("Ball.Sky.Speed.Max", 19f)
	};
	/// <summary>
	/// Same kingdom order; the default of 110 for each equals the fallback in
	/// get_ball_speed_timer_easy.
	/// </summary>
	private static readonly ABVariableFloat[] BALL_SPEED_TIMER_EASY = new ABVariableFloat[]
	{
		new ABVariableFloat("Ball.Meadow.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Mushroom.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Desert.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Tundra.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Fishing.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Lava.Timer.Easy", 110f),
		new ABVariableFloat("Ball.Sky.Timer.Easy", 110f)
	};
	/// <summary>
	/// Same kingdom order; the default of 75 for each equals the fallback in
	/// get_ball_speed_timer_hard.
	/// </summary>
	private static readonly ABVariableFloat[] BALL_SPEED_TIMER_HARD = new ABVariableFloat[]
	{
		new ABVariableFloat("Ball.Meadow.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Mushroom.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Desert.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Tundra.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Fishing.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Lava.Timer.Hard", 75f),
		new ABVariableFloat("Ball.Sky.Timer.Hard", 75f)
	};

	/// <summary>
	/// Walks BALL_SPEED_MIN in array order and returns the Value of the first variable whose Name
	/// contains kingdom_type as an ordinal, case-sensitive substring. For example, "Lava" matches
	/// "Ball.Lava.Speed.Min", but "lava" matches nothing and yields 6.5. An empty kingdom_type
	/// matches the first entry, Meadow, and a null one makes String.Contains throw
	/// ArgumentNullException.
	/// </summary>
	public static float get_ball_speed_min(string kingdom_type)
	{
		foreach (ABVariableFloat variable in BALL_SPEED_MIN)
		{
			// Any part of the name can match, not only the kingdom segment, so keys such as "Ball"
			// or "Speed" stop at the Meadow entry.
			if (variable.Name.Contains(kingdom_type))
			{
				return variable.Value;
			}
		}
		// The fallback equals every entry's built-in default, so an unknown kingdom gets the same
		// value as an untuned one; keep the two in step if either changes.
		return 6.5f;
	}

	/// <summary>
	/// Same first-substring-match scan as get_ball_speed_min, over BALL_SPEED_MAX, falling back to
	/// 19 when no name contains kingdom_type.
	/// </summary>
	public static float get_ball_speed_max(string kingdom_type)
	{
		foreach (ABVariableFloat variable in BALL_SPEED_MAX)
		{
			if (variable.Name.Contains(kingdom_type))
			{
				return variable.Value;
			}
		}
		return 19f;
	}

	/// <summary>
	/// Same scan over BALL_SPEED_TIMER_EASY; for example, "Sky" returns the value of
	/// "Ball.Sky.Timer.Easy", and an unmatched key returns 110.
	/// </summary>
	public static float get_ball_speed_timer_easy(string kingdom_type)
	{
		foreach (ABVariableFloat variable in BALL_SPEED_TIMER_EASY)
		{
			if (variable.Name.Contains(kingdom_type))
			{
				return variable.Value;
			}
		}
		return 110f;
	}

	/// <summary>
	/// Same scan over BALL_SPEED_TIMER_HARD, falling back to 75 when kingdom_type appears in no
	/// name.
	/// </summary>
	public static float get_ball_speed_timer_hard(string kingdom_type)
	{
		foreach (ABVariableFloat variable in BALL_SPEED_TIMER_HARD)
		{
			if (variable.Name.Contains(kingdom_type))
			{
				return variable.Value;
			}
		}
		return 75f;
	}

	/// <summary>
	/// Two variants per boss, A before B, all passing 3 as the third constructor argument. Because
	/// lookups take the first substring match, A always sits before B of the same boss.
	/// </summary>
	private static readonly ABVariableInt[] OBJECT_VITALITY = new ABVariableInt[]
	{
		new ABVariableInt("BossFights.Vitality.BossMinotaur.VariantA", 15, 3, null),
		new ABVariableInt("BossFights.Vitality.BossMinotaur.VariantB", 20, 3, null),
		new ABVariableInt("BossFights.Vitality.BossSlime.VariantA", 25, 3, null),
		new ABVariableInt("BossFights.Vitality.BossSlime.VariantB", 25, 3, null),
		new ABVariableInt("BossFights.Vitality.BossDragon.VariantA", 25, 3, null),
		new ABVariableInt("BossFights.Vitality.BossDragon.VariantB", 30, 3, null)
	};
	
	/// <summary>
	/// Returns the Value of the first entry whose Name contains type. "BossSlime.VariantB" finds
	/// that exact entry and returns 25. Passing only "BossDragon" stops at VariantA and returns 25,
	/// never reaching VariantB's 30. A key that matches no name returns -1, which none of the
	/// defaults (15 to 30) take.
	/// </summary>
	public static int get_object_vitality(string type)
	{
		foreach (ABVariableInt variable in OBJECT_VITALITY)
		{
			if (variable.Name.Contains(type))
			{
				return variable.Value;
			}
		}
		// -1 is returned only when the loop finds no match; callers can test for it to tell an
		// unknown type from a tuned value.
		return -1;
	}

	/// <summary>
	/// Passes 0f as the third constructor argument, unlike the neighbouring tuning floats, which
	/// leave it null.
	/// </summary>
	public static readonly ABVariableFloat BALL_RESPAWN_SPEED = new ABVariableFloat("BallRespawnSpeed", 1.5f, 0f, null);
	public static readonly ABVariableInt ASSIST_POINTS_MIN_GAIN = new ABVariableInt("AssistPointsMinGain", 250, null, null);
	/// <summary>
	/// The default maximum gain of 6400 is paired with a minimum of 250 just above; the two are
	/// independent entries, so nothing here keeps min below max if either is tuned.
	/// </summary>
	public static readonly ABVariableInt ASSIST_POINTS_MAX_GAIN = new ABVariableInt("AssistPointsMaxGain", 6400, null, null);
	public static readonly ABVariableFloat ASSIST_POINTS_MAX_PERCENT = new ABVariableFloat("AssistPointsMaxPercent", 0.7f, null, null);
	public static readonly ABVariableFloat MAX_DEATH_MULTIPLIER = new ABVariableFloat("MaxDeathMultiplier", 6.25f, null, null);
	public static readonly ABVariableFloat DYNAMIC_EXPONENTIAL_BIAS = new ABVariableFloat("DynamicExponentialBias", 3.2f, null, null);
	public static readonly ABVariableFloat VALUE_RESERVED = new ABVariableFloat("ValueReserved", 1f, null, null);
	public static readonly ABVariableFloat WEIGHT_DECAY = new ABVariableFloat("WeightDecay", 0.01f, null, null);
	public static readonly ABVariableFloat WEIGHT_DECAY_EXPONENT = new ABVariableFloat("WeightDecayExponent", 1.24f, null, null);
	/// <summary>
	/// Holds a negative default, -0.04, while WEIGHT_DECAY holds a positive 0.01; the sign is
	/// stored as given.
	/// </summary>
	public static readonly ABVariableFloat WEIGHT_GROWTH = new ABVariableFloat("WeightGrowth", -0.04f, null, null);

	//Begin Power Up Propogation
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_EXPLOSIVE_BARREL = new ABVariableInt("PowerUpRequiredProgressionIndexExplosiveBarrel", 8, null, null);
	/// <summary>
	/// Defaults run from 4 for SlowField up to 38 for MultiBall, one entry per power-up, nine in
	/// all, matching the nine incentive weights further down.
	/// </summary>
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_FIREBALL = new ABVariableInt("PowerUpRequiredProgressionIndexFireball", 6, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_LEVEL_BALLS = new ABVariableInt("PowerUpRequiredProgressionIndexLevelBalls", 13, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_LIGHTNING_BALL = new ABVariableInt("PowerUpRequiredProgressionIndexLightningBall", 15, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_MAGIC_MISSILE = new ABVariableInt("PowerUpRequiredProgressionIndexMagicMissile", 5, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_MAGNET_PADDLE = new ABVariableInt("PowerUpRequiredProgressionIndexMagnetPaddle", 22, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_METEOR_STORM = new ABVariableInt("PowerUpRequiredProgressionIndexMeteorStorm", 11, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_MULTI_BALL = new ABVariableInt("PowerUpRequiredProgressionIndexMultiBall", 38, null, null);
	public static readonly ABVariableInt POWER_UP_REQUIRED_PROGRESSION_INDEX_SLOW_FIELD = new ABVariableInt("PowerUpRequiredProgressionIndexSlowField", 4, null, null);
	//End Power Up Propogation

	public static readonly ABVariableInt POWER_UP_UNLOCKED_REWARD = new ABVariableInt("PowerUpUnlockedReward", 3, 1, null);

	public static readonly ABVariableInt TAPJOY_BUTTON_POPUP_CURRENCY_PREMIUM = new ABVariableInt("TapJoyShopButton", 1, null, null);
	/// <summary>
	/// Plain int with a default of 1, separate from TAPJOY_REQUIRED_PROGRESSION_INDEX below, which
	/// also defaults to 1.
	/// </summary>
	public static readonly ABVariableInt TAPJOY_METHOD = new ABVariableInt("TapJoyMethod", 1, null, null);
	public static readonly ABVariableInt TAPJOY_REQUIRED_PROGRESSION_INDEX = new ABVariableInt("TapJoyRequiredProgressionIndex", 1, null, null);
	public static readonly ABVariableBool TAPJOY_POPUP_PENDING = new ABVariableBool("TapJoyPendingPopUp", true);
	public static readonly ABVariableBool TAPJOY_TUTORIAL = new ABVariableBool("TapJoyTutorial", false);
	public static readonly ABVariableBool TAPJOY_IMPULSE_BUTTON_AVAILABILITY = new ABVariableBool("TapJoyImpulseButtonAvailability", false);

	//Begin Daily Gift
	public static readonly ABVariableString DAILY_GIFT_FIRST_REWARD = new ABVariableString("DailyGiftFirstReward", "5 CurrencyPremium");
	/// <summary>
	/// Held as a float with the same 86400 default as ROADBLOCK_TIME_TO_WAIT, but the two are
	/// independent entries.
	/// </summary>
	public static readonly ABVariableFloat DAILY_GIFT_COOLDOWN = new ABVariableFloat("DailyGiftCooldown", 86400f, null, null);
	public static readonly ABVariableBool DAILY_GIFT_TUTORIAL = new ABVariableBool("DailyGiftTutorial", false);
	public static readonly ABVariableInt DAILY_GIFT_RPI = new ABVariableInt("DailyGiftRPI", 10, null, null);
	public static readonly ABVariableInt DAILY_GIFT_DOUBLING_DELAY = new ABVariableInt("DailyGiftDoublingDelay", 0, null, null);
	/// <summary>
	/// The ten daily gift weights default to 10000, 3333, 2000, 400, 316, 400, 316, 462, 286 and
	/// 286, summing to 17799. MYSTERY_GIFT_WEIGHTS below reuses the same ten numbers in the same
	/// order under its own names, so tuning one set leaves the other as is.
	/// </summary>
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_GEM_1 = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftGem1", 10000, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_GEM_3 = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftGem3", 3333, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_GEM_5 = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftGem5", 2000, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_EXPLOSIVE_BARREL = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftExplosiveBarrel", 400, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_FIREBALL = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftFireball", 316, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_LEVEL_BALLS = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftLevelBalls", 400, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_LIGHTNING_BALL = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftLightningBall", 316, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_MAGNET_PADDLE = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftMagnetPaddle", 462, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_METEOR_STORM = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftMeteorStorm", 286, null, null);
	public static readonly ABVariableInt DAILY_GIFT_WEIGHT_LIFE_REFILL = new ABVariableInt("DailyGiftSpawnWeightsDailyGiftLifeRefill", 286, null, null);
	//End Daily Gift
	
	//Begin Mystery Gift
	public static readonly List<KeyValuePair<string, ABVariableInt>> MYSTERY_GIFT_WEIGHTS = new List<KeyValuePair<string, ABVariableInt>>
	{
		new KeyValuePair<string, ABVariableInt> ("CurrencyPremium", new ABVariableInt("MysteryGift.SpawnWeights.CurrencyPremium1", 10000, 0)),
		new KeyValuePair<string, ABVariableInt> ("CurrencyPremium", new ABVariableInt("MysteryGift.SpawnWeights.CurrencyPremium3", 3333, 0)),
		new KeyValuePair<string, ABVariableInt> ("CurrencyPremium", new ABVariableInt("MysteryGift.SpawnWeights.CurrencyPremium5", 2000, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpExplosiveBarrel", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpExplosiveBarrel", 400, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpFireball", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpFireball", 316, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpLevelBalls", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpLevelBalls", 400, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpLightningBall", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpLightningBall", 316, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpMagnetPaddle", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpMagnetPaddle", 462, 0)),
		new KeyValuePair<string, ABVariableInt> ("PowerUpMeteorStorm", new ABVariableInt("MysteryGift.SpawnWeights.PowerUpMeteorStorm", 286, 0)),
		new KeyValuePair<string, ABVariableInt> ("Lives", new ABVariableInt("MysteryGift.SpawnWeights.ExtraLife", 286, 0))
	};
	//End Mystery Gift

	//Begin Cross Promo
	public static readonly ABVariableString CROSS_PROMO_WATERFALL = new ABVariableString("CrossPromoWaterfall", "com.example.promotedgame");
	/// <summary>
	/// Int defaulting to 5, alongside two variant ints that default to 0.
	/// </summary>
	public static readonly ABVariableInt CROSS_PROMO_RPI = new ABVariableInt("CrossPromoRPI", 5, null, null);
	public static readonly ABVariableInt CROSS_PROMO_BUTTON_VARIANT = new ABVariableInt("CrossPromoButtonVariant", 0, null, null);
	public static readonly ABVariableInt CROSS_PROMO_POPUP_VARIANT = new ABVariableInt("CrossPromoPopupVariant", 0, null, null);
	//End Cross Promo

	//Begin Incentivized Power Ups
	public static readonly ABVariableString INCENT_POWER_UP_BLACKLIST = new ABVariableString("IncentPowerUpBlacklist", "15, 30");
	public static readonly ABVariableString INCENT_POWER_UP_FIRST_REWARD = new ABVariableString("IncentPowerUpFirstReward", "PowerUpFireball");
	/// <summary>
	/// Min and max cooldowns default to 3 and 6. They are independent entries, so nothing here
	/// stops the min being tuned above the max.
	/// </summary>
	public static readonly ABVariableInt INCENT_POWER_UP_COOLDOWN_MIN = new ABVariableInt("IncentPowerUpCooldownMin", 3, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_COOLDOWN_MAX = new ABVariableInt("IncentPowerUpCooldownMax", 6, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_DAILY_CAP = new ABVariableInt("IncentPowerUpDailyCap", 6, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_RPI = new ABVariableInt("IncentPowerUpRPI", 7, null, null);
	/// <summary>
	/// All nine incentive weights default to 1000, so they start out equal.
	/// </summary>
	public static readonly ABVariableInt INCENT_POWER_UP_EXPLOSIVE_BARREL = new ABVariableInt("IncentPowerUpExplosiveBarrel", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_FIREBALL = new ABVariableInt("IncentPowerUpFireball", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_LEVEL_BALLS = new ABVariableInt("IncentPowerUpLevelBalls", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_LIGHTNING_BALL = new ABVariableInt("IncentPowerUpLightningBall", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_MAGIC_MISSILE = new ABVariableInt("IncentPowerUpMagicMissile", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_MAGNET_PADDLE = new ABVariableInt("IncentPowerUpMagnetPaddle", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_METEOR_STORM = new ABVariableInt("IncentPowerUpMeteorStorm", 1000, null, null);
	/// <summary>
	/// The name is spelled "IncentPowerUpMultiball" with a lower-case b, unlike
	/// "PowerUpRequiredProgressionIndexMultiBall"; by-name lookups must use this exact spelling.
	/// </summary>
	public static readonly ABVariableInt INCENT_POWER_UP_MULTI_BALL = new ABVariableInt("IncentPowerUpMultiball", 1000, null, null);
	public static readonly ABVariableInt INCENT_POWER_UP_SLOW_FIELD = new ABVariableInt("IncentPowerUpSlowField", 1000, null, null);
	//End Incentivized Power Ups

	public static void initialize()
	{
		// After the first call, every call returns here; the first call only sets
		// s_initialize_called.
		if (s_initialize_called)
		{
			return;
		}
		s_initialize_called = true;
	}

	/// <summary>
	/// Passes straight through to ABVariableBase.find and returns the untyped base, so the caller
	/// can test or cast the result itself.
	/// </summary>
	public static ABVariableBase find(string name)
	{
		return ABVariableBase.find(name);
	}

	/// <summary>
	/// Keeps the lookup result only if it is an ABVariableBool. A missing name and a name bound to
	/// another type, such as "MaxLives", both give null from the as cast and take the fallback.
	/// With on_fail_value left null, GetValueOrDefault turns the fallback into false.
	/// </summary>
	public static bool get_bool(string name, bool? on_fail_value = null)
	{
		ABVariableBool variable = ABVariableBase.find(name) as ABVariableBool;
		if (variable == null)
		{
			return on_fail_value.GetValueOrDefault();
		}
		return variable.Value;
	}

	/// <summary>
	/// Same pattern for ints. get_int("MaxLives") returns that variable's Value, 5 by default,
	/// while get_int("StarterPackTutorial") names a bool variable and so returns on_fail_value, or
	/// 0 when that is null.
	/// </summary>
	public static int get_int(string name, int? on_fail_value = null)
	{
		ABVariableInt variable = ABVariableBase.find(name) as ABVariableInt;
		if (variable == null)
		{
			return on_fail_value.GetValueOrDefault();
		}
		return variable.Value;
	}

	/// <summary>
	/// No conversion between types: get_float("MaxLives") takes the fallback instead of returning
	/// 5.0, because an ABVariableInt fails the cast to ABVariableFloat.
	/// </summary>
	public static float get_float(string name, float? on_fail_value = null)
	{
		ABVariableFloat variable = ABVariableBase.find(name) as ABVariableFloat;
		if (variable == null)
		{
			return on_fail_value.GetValueOrDefault();
		}
		return variable.Value;
	}

	/// <summary>
	/// Unlike the other getters, the fallback is returned as passed, so an omitted on_fail_value
	/// yields null rather than an empty string, and callers must be ready for null.
	/// </summary>
	public static string get_string(string name, string on_fail_value = null)
	{
		ABVariableString variable = ABVariableBase.find(name) as ABVariableString;
		if (variable == null)
		{
			return on_fail_value;
		}
		return variable.Value;
	}
}
