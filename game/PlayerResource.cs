using System;
using UnityEngine;

public enum PlayerResourceType
{
    Invalid,
    Lives,
    CurrencyPremium,
    PowerUpExplosiveBarrel,
    PowerUpFireball,
    PowerUpLevelBalls,
    PowerUpLightningBall,
    PowerUpMagnetPaddle,
    PowerUpMeteorStorm,
}

public enum PlayerResourceSource
{
    IAP,
    IAPEntitlement,
    Store,
    AdVideo,
    DailyGift,
    CloudSaveResolution,
    Notifications,
}

[Serializable]
public class PlayerResourceChangeData
{
    public PlayerResourceType PlayerResourceType {
        get { return m_player_resource_type; }
    }

    public int ChangeAmount {
        get { return m_change_amount; }
    }

    #region SERIALIZED_DATA
    [SerializeField] private PlayerResourceType m_player_resource_type = PlayerResourceType.Invalid;
    [SerializeField] private int m_change_amount = 0;
    #endregion
}

/// <summary>
/// One resource's amount and cap, saved as they change. The amount stays between 0 and the cap,
/// and each change of it raises on_resource_changed_event with the new amount, the change and
/// its source.
/// </summary>
public class PlayerResource
{
    public static event Action<PlayerResourceType, int, int, PlayerResourceSource> on_resource_changed_event = null;

    private const string AMOUNT_SAVE_KEY = "PlayerResource::Amount::{0}";
    private const string AMOUNT_MAX_SAVE_KEY = "PlayerResource::AmountMax::{0}";

    /// <summary>
    /// Reads the saved amount and cap. Lives start full; every other resource starts at 0.
    /// </summary>
    public PlayerResource(PlayerResourceType type, int default_amount_max)
    {
        m_type = type;
        AmountMax = SaveSystem.get_int(string.Format(AMOUNT_MAX_SAVE_KEY, type), default_amount_max);
        Amount = SaveSystem.get_int(string.Format(AMOUNT_SAVE_KEY, type), type == PlayerResourceType.Lives ? AmountMax : 0);
    }

    public int Amount { get; private set; }
    public int AmountMax { get; private set; }

    public void set_amount(int amount, PlayerResourceSource source)
    {
        int delta = Math.Min(Math.Max(amount, 0), AmountMax) - Amount;
        if (delta == 0) {
            return;
        }

        Amount += delta;
        SaveSystem.set_int(string.Format(AMOUNT_SAVE_KEY, m_type), Amount);
        if (on_resource_changed_event != null) {
            on_resource_changed_event(m_type, Amount, delta, source);
        }
    }

    public void set_amount_max(int amount_max, PlayerResourceSource source)
    {
        AmountMax = amount_max;
        SaveSystem.set_int(string.Format(AMOUNT_MAX_SAVE_KEY, m_type), amount_max);
        set_amount(Amount, source);
    }

    #region MEMBER_DATA
    private readonly PlayerResourceType m_type;
    #endregion
}
