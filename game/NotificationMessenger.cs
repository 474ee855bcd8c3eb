using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Adapts a GameNotificationBase to the Notification base by its type. Each getter fetches it
/// through the manager with update_fire_times set, so the schedule is computed before any value is
/// read. Processing is forwarded to the manager.
/// </summary>
public class NotificationMessenger : Notification
{
    public override string Name {
        // Type value 3 gives "Notification03".
        get { return "Notification" + ((int)m_notification_type).ToString("00"); }
    }

    public override DateTime FireTime {
        get { return GameNotification.FireTime; }
    }

    public override string AlertActionText {
        get { return GameNotification.AlertActionText; }
    }

    public override string AlertBodyText {
        get { return GameNotification.AlertBodyText; }
    }

    public override string AlertTitleText {
        get { return GameNotification.AlertTitleText; }
    }

    public override string TickerText {
        get { return GameNotification.TickerText; }
    }

    public override Hashtable CustomData {
        get { return null; }
    }

    public override bool Schedulable {
        get { return GameNotification.Schedulable; }
    }

    public override void process_notification(Hashtable custom_data)
    {
        GameNotificationManager.Instance.process_notification(m_notification_type, custom_data);
    }

    private GameNotificationBase GameNotification {
        get { return GameNotificationManager.Instance.get_notification(m_notification_type, true); }
    }

    #region SERIALIZED_DATA
    [SerializeField] private NotificationType m_notification_type = NotificationType.Invalid;
    #endregion
}
