// Stand-in for the device's local notifications: while they are enabled, the device holds every
// live schedulable Notification (name, fire time, title, body); the host opens a delivered one
// by its name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class Notification : MonoBehaviour
{
    public abstract string Name { get; }
    public abstract DateTime FireTime { get; }
    public abstract string AlertActionText { get; }
    public abstract string AlertBodyText { get; }
    public abstract string AlertTitleText { get; }
    public abstract string TickerText { get; }
    public abstract Hashtable CustomData { get; }
    public abstract bool Schedulable { get; }

    public abstract void process_notification(Hashtable custom_data);
}

public class NotificationsManager
{
    public class ScheduledNotification
    {
        public string Name;
        public DateTime FireTime;
        public string Title;
        public string Body;
    }

    public static readonly NotificationsManager Instance = new NotificationsManager();

    private bool m_notifications_enabled = false;

    public List<ScheduledNotification> Scheduled { get; } = new List<ScheduledNotification>();

    /// <summary>
    /// Setting it schedules every live schedulable notification anew; disabled, none is scheduled.
    /// </summary>
    public bool NotificationsEnabled {
        get { return m_notifications_enabled; }
        set {
            m_notifications_enabled = value;
            Scheduled.Clear();
            if (value) {
                foreach (Notification notification in UnityEngine.Object.FindObjectsOfType<Notification>().Where(x => x.Schedulable)) {
                    Scheduled.Add(new ScheduledNotification { Name = notification.Name, FireTime = notification.FireTime, Title = notification.AlertTitleText, Body = notification.AlertBodyText });
                }
            }
        }
    }

    /// <summary>
    /// The user opens a delivered notification; false when none of that name is scheduled.
    /// </summary>
    public bool open(string name)
    {
        Notification notification = UnityEngine.Object.FindObjectsOfType<Notification>().FirstOrDefault(x => x.Name == name);
        if (Scheduled.RemoveAll(x => x.Name == name) == 0 || notification == null) {
            return false;
        }
        notification.process_notification(notification.CustomData);
        return true;
    }
}
