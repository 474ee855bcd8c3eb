/*
 * Always schedulable secondary lapsing notification that asks to fire m_days days from now, a
 * count that may be fractional.
 */
using UnityEngine;
using System;

public class GameNotificationPlayerLapsingSecondary : GameNotificationBase
{
    public override NotificationType NotificationType {
        get { return NotificationType.PlayerLapsingSecondary; }
    }

    public override bool Schedulable {
        get { return true; }
    }

    public override DateTime OriginalFireTime {
        get { return DateTime.Now.AddDays(m_days); }
    }

    #region SERIALIZED_DATA
    [SerializeField] private double m_days = 0.0;
    #endregion
}
