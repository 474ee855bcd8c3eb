/*
 * Lapse notification whose type is chosen in the inspector. It is always schedulable and asks to
 * fire m_days from now; because m_days is a double, fractions of a day are allowed.
 */
using System;
using UnityEngine;

public class GameNotificationPlayerLapsed : GameNotificationBase
{
    public override NotificationType NotificationType {
        get { return m_notification_type; }
    }

    public override bool Schedulable {
        get { return true; }
    }

    public override DateTime OriginalFireTime {
        get { return DateTime.Now.AddDays(m_days); }
    }

    #region SERIALIZED_DATA
    [SerializeField] private NotificationType m_notification_type = NotificationType.Invalid;
    [SerializeField] private double m_days = 0.0;
    #endregion
}
