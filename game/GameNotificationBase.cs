/*
 * Abstract component for one local notification. Subclasses supply its type, whether it may be
 * scheduled and the time it asks to fire at. The inspector supplies its texts and an optional
 * reward.
 */
using System;
using UnityEngine;

public abstract class GameNotificationBase : MonoBehaviour
{
    public abstract NotificationType NotificationType { get; }
    public abstract DateTime OriginalFireTime { get; }
    public abstract bool Schedulable { get; }

    /// <summary>
    /// Set by GameNotificationManager, which starts it at OriginalFireTime and then shifts it.
    /// Until then it holds default(DateTime).
    /// </summary>
    public DateTime FireTime {
        get;
        set;
    }

    public string AlertActionText {
        get { return m_alert_action_text; }
    }

    public string AlertBodyText {
        get { return m_alert_body_text; }
    }

    public string AlertTitleText {
        get { return m_alert_title_text; }
    }

    public string TickerText {
        get { return m_ticker_text; }
    }

    public PlayerResourceChangeData PlayerResource {
        get { return m_reward; }
    }

    #region SERIALIZED_DATA
    [SerializeField] private string m_alert_action_text = null;
    [SerializeField] private string m_alert_body_text = null;
    [SerializeField] private string m_alert_title_text = null;
    [SerializeField] private string m_ticker_text = null;
    /// <summary>
    /// Granted through the manager when the notification is processed, unless its type is Invalid
    /// or its amount is not positive.
    /// </summary>
    [SerializeField] private PlayerResourceChangeData m_reward = null;
    #endregion
}
