using System;
using System.Collections.Generic;

/// <summary>
/// The player's resources. Lives are capped by ABVariables.PLAYER_RESOURCE_LIVES_MAX until a cap
/// is set; the other resources have no cap.
/// </summary>
public class PlayerResourceManager : MonoBehaviourSingleton<PlayerResourceManager>
{
    /// <summary>
    /// Each missing life takes an hour divided by the tuned regen rate.
    /// </summary>
    public float SecondsUntilLivesFull {
        get { return (get_amount_max(PlayerResourceType.Lives) - get_amount(PlayerResourceType.Lives)) * 3600f / ABVariables.PLAYER_RESOURCE_LIVES_REGEN_RATE.Value; }
    }

    public int get_amount(PlayerResourceType type)
    {
        return m_resources[type].Amount;
    }

    public void set_amount(PlayerResourceType type, int amount, PlayerResourceSource source)
    {
        m_resources[type].set_amount(amount, source);
    }

    public void add_amount(PlayerResourceType type, int amount, PlayerResourceSource source)
    {
        set_amount(type, get_amount(type) + amount, source);
    }

    public int get_amount_max(PlayerResourceType type)
    {
        return m_resources[type].AmountMax;
    }

    public void set_amount_max(PlayerResourceType type, int amount_max, PlayerResourceSource source)
    {
        m_resources[type].set_amount_max(amount_max, source);
    }

    public bool is_amount_maxed(PlayerResourceType type)
    {
        return get_amount(type) >= get_amount_max(type);
    }

    /// <summary>
    /// Reads every amount and cap anew from the saved values.
    /// </summary>
    public void load()
    {
        foreach (PlayerResourceType type in Enum.GetValues(typeof(PlayerResourceType))) {
            if (type != PlayerResourceType.Invalid) {
                m_resources[type] = new PlayerResource(type, type == PlayerResourceType.Lives ? ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value : int.MaxValue);
            }
        }
    }

    private void Awake()
    {
        load();
    }

    #region MEMBER_DATA
    private Dictionary<PlayerResourceType, PlayerResource> m_resources = new Dictionary<PlayerResourceType, PlayerResource>();
    #endregion
}
