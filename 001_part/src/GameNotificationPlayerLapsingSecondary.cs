using UnityEngine;
using System;

public class GameNotificationPlayerLapsingSecondary : GameNotificationBase
{
    public override NotificationType NotificationType {
        // Reports the Primary type although the class is Secondary; scheduling and tie-breaking
        // use this returned value.
        get { return NotificationType.PlayerLapsingPrimary; }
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
