/*
 * Schedules the local notifications found under this object and grants their rewards when one is
 * processed. update_notification_fire_times starts each schedulable notification at its requested
 * time, then reshapes the set in repeated passes. A daily cap pushes extras to the next morning, a
 * minimum gap spaces them, and a nightly blackout window moves any that land inside it.
 * process_notification saves the time it ran, which feeds the cap and gap on the next scheduling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameNotificationManager : MonoBehaviourSingleton<GameNotificationManager>
{
    /// <summary>
    /// Holds the moment of the most recently processed notification; absent until
    /// process_notification first runs.
    /// </summary>
    private const string LAST_NOTIFICATION_TIME_SAVE_KEY = "Notifications::LastNotificationTime";

    public static System.Action<GameNotificationBase> on_game_notification_processed_event = null;

    /// <summary>
    /// Runs at most once until the callback queued through GameHelper.wait_to_call clears
    /// m_updated, so repeated requests, such as every NotificationMessenger getter, reuse the times
    /// already set.
    /// </summary>
    public void update_notification_fire_times()
    {
        if (m_updated) {
            return;
        }

        // default(DateTime) has year 1, which the cap treats as no notification yet; hours added
        // to it stay earlier than any real fire time, so the gap checks do nothing.
        DateTime last_notification_time = SaveSystem.get_date(LAST_NOTIFICATION_TIME_SAVE_KEY, default(DateTime));
        List<GameNotificationBase> schedulable_notifications = m_notifications.FindAll(x => x.Schedulable);
        schedulable_notifications.ForEach(x => x.FireTime = x.OriginalFireTime);
        schedulable_notifications.Sort((x,y) => x.FireTime.CompareTo(y.FireTime));

        bool fire_times_changed;
        // Repeats regrouping, capping and spacing until the blackout pass moves nothing, since a
        // blackout shift can crowd a day again.
        do {
            Dictionary<DateTime, List<GameNotificationBase>> notifications_by_day = new Dictionary<DateTime, List<GameNotificationBase>>();
            foreach (GameNotificationBase notification in schedulable_notifications) {
                if (notifications_by_day.ContainsKey(notification.FireTime.Date) == false) {
                    notifications_by_day[notification.FireTime.Date] = new List<GameNotificationBase>();
                }
                
                notifications_by_day[notification.FireTime.Date].Add(notification);
            }

            fire_times_changed = false;
            bool notifications_moved = false;
            List<DateTime> days = null;
            // Days are walked in order, so moves into an existing later day are capped in the same
            // sweep; a move that creates a new day needs another sweep, because that day is not in
            // days.
            do {
                notifications_moved = false;
                days = notifications_by_day.Keys.ToList();
                days.Sort((x,y) => x.CompareTo(y));
                for (int i=0; i<days.Count; i++) {
                    List<GameNotificationBase> notifications = notifications_by_day[days[i]];
                    notifications.Sort((x,y) => x.FireTime.CompareTo(y.FireTime));
                    int count = notifications.Count;
                    if (last_notification_time.Year > 1 && last_notification_time.Date == days[i]) {
                        ++count;
                    }

                    if (count > ABVariables.NOTIFICATIONS_MAX_PER_DAY.Value) {
                        // Moves the latest times past the kept ones to the next day at the
                        // blackout end hour. With a cap of 2, three notifications and the last one
                        // sent that day, count is 4 and kept is 3 + 2 - 4 = 1, so indices 2 and 1
                        // move.
                        for (int j=notifications.Count - 1, kept = notifications.Count + ABVariables.NOTIFICATIONS_MAX_PER_DAY.Value - count; j >= kept; --j) {
                            DateTime next_day = notifications[j].FireTime.AddDays(1.0);
                            DateTime day = next_day.Date;
                            if (notifications_by_day.ContainsKey(day) == false) {
                                notifications_by_day[day] = new List<GameNotificationBase>();
                                notifications_moved = true;
                            }

                            notifications[j].FireTime = new DateTime(next_day.Year, next_day.Month, next_day.Day, m_blackout_period_end_hour, 0, 0, 0, next_day.Kind);
                            notifications_by_day[day].Add(notifications[j]);
                            notifications.RemoveAt(j);
                            notifications_by_day[days[i]] = notifications;
                        }
                    }
                }
            } while (notifications_moved);

            bool contained_conflicting_fire_times;
            List<DateTime> sorted_days = notifications_by_day.Keys.ToList();
            sorted_days.Sort((x,y) => x.CompareTo(y));
            // sorted_days is taken once, so a time pushed past midnight stays in its old day's
            // list until the outer loop regroups.
            do {
                contained_conflicting_fire_times = false;
                foreach (DateTime day in sorted_days) {
                    List<GameNotificationBase> notifications = notifications_by_day[day];
                    notifications.Sort((x,y) => x.FireTime.CompareTo(y.FireTime));

                    if (notifications.Count > 0 && notifications[0].FireTime < last_notification_time.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value)) {
                        notifications[0].FireTime = last_notification_time.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value);
                    }

                    for (int i=1; i<notifications.Count; i++) {
                        GameNotificationBase current = notifications[i];
                        GameNotificationBase previous = notifications[i - 1];

                        // On a tie the lower NotificationType value keeps the slot; the order is
                        // then broken, so the sweep repeats after resorting.
                        if (current.FireTime == previous.FireTime) {
                            if (current.NotificationType < previous.NotificationType) {
                                previous.FireTime = previous.FireTime.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value);
                            } else {
                                current.FireTime = current.FireTime.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value);
                            }
                            contained_conflicting_fire_times = true;
                        } else {
                            if (current.FireTime < last_notification_time.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value)) {
                                current.FireTime = last_notification_time.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value);
                            }

                            // With a 4 hour gap, 10:00 and 12:00 become 10:00 and 14:00.
                            if (current.FireTime <= previous.FireTime.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value)) {
                                current.FireTime = previous.FireTime.AddHours(ABVariables.NOTIFICATIONS_MIN_HOURS_BETWEEN.Value);
                            }
                        }
                    }
                }
            } while (contained_conflicting_fire_times);

            foreach (DateTime day in sorted_days) {
                List<GameNotificationBase> notifications = notifications_by_day[day];
                foreach (GameNotificationBase notification in notifications) {
                    if (is_in_blackout_period(notification.FireTime)) {
                        notification.FireTime = clamp_around_blackout_period(notification.FireTime);
                        fire_times_changed = true;
                    }
                }
            }
        } while (fire_times_changed);

        m_updated = true;
        GameHelper.wait_to_call(this, () => m_updated = false, 0.0f, false);

        if (Debug.isDebugBuild) {
            m_notifications.Sort((x,y) => x.FireTime.CompareTo(y.FireTime));
            string msg = m_notifications.Count + " Notifications Setup";
            foreach (GameNotificationBase notification in m_notifications) {
                msg += "\n" + notification.NotificationType + ",  Schedulable: " + notification.Schedulable  + (notification.Schedulable ? " , FireTime: " + notification.FireTime + " , OriginalFireTime: " + notification.OriginalFireTime : string.Empty);
            }
        }
    }

    /// <summary>
    /// Returns the first child with the given type, or null when none matches; update_fire_times
    /// runs the scheduler first.
    /// </summary>
    public GameNotificationBase get_notification(NotificationType type, bool update_fire_times = false)
    {
        if (update_fire_times) {
            update_notification_fire_times();
        }

        return m_notifications.FirstOrDefault(x => x.NotificationType == type);
    }

    public void process_notification(NotificationType type, Hashtable custom_data)
    {
        GameNotificationBase notification = get_notification(type);

        // add reward to play with notifications
        if (notification.PlayerResource.PlayerResourceType != PlayerResourceType.Invalid && notification.PlayerResource.ChangeAmount > 0) {
            // Keeps the largest pending amount per resource type, not a sum: rewards of 5 and then
            // 3 lives before the coroutine runs grant 5.
            int max = 0;
            if (m_rewards_earned.TryGetValue(notification.PlayerResource.PlayerResourceType, out max)) {
                if (notification.PlayerResource.ChangeAmount > max) {
                    m_rewards_earned[notification.PlayerResource.PlayerResourceType] = notification.PlayerResource.ChangeAmount;
                }
            } else {
                m_rewards_earned[notification.PlayerResource.PlayerResourceType] = notification.PlayerResource.ChangeAmount;
            }
        }

        SaveSystem.set_date(LAST_NOTIFICATION_TIME_SAVE_KEY, DateTime.Now);

        if (on_game_notification_processed_event != null) {
            on_game_notification_processed_event(notification);
        }

        // The first coroutine to run grants and clears every pending reward; later ones find the
        // dictionary empty.
        StartCoroutine(consume_rewards_coroutine());
    }

    /// <summary>
    /// Waits for a fixed update so rewards from notifications processed in the same frame are
    /// gathered first.
    /// </summary>
    private IEnumerator consume_rewards_coroutine()
    {
        yield return new WaitForFixedUpdate();

        foreach (KeyValuePair<PlayerResourceType, int> reward_kvp in m_rewards_earned) {
            PlayerResourceManager.Instance.add_amount(reward_kvp.Key, reward_kvp.Value, PlayerResourceSource.Notifications);
        }

        m_rewards_earned.Clear();
    }

    /// <summary>
    /// Describes a window that crosses midnight: start 22 and end 8 cover 22:00 to 07:59.
    /// </summary>
    private bool is_in_blackout_period(DateTime date)
    {
        return date.Hour >= m_blackout_period_start_hour || date.Hour < m_blackout_period_end_hour;
    }

    /// <summary>
    /// With end 8, 03:00 becomes 08:00 that day, and 23:00 becomes 08:00 the next day because that
    /// day's 08:00 has passed.
    /// </summary>
    private DateTime clamp_around_blackout_period(DateTime date)
    {
        if (is_in_blackout_period(date)) {
            DateTime clamped_date = new DateTime(date.Year, date.Month, date.Day, m_blackout_period_end_hour, 0, 0, 0, date.Kind);
            if (clamped_date < date) {
                clamped_date = clamped_date.AddDays(1.0);
            }
            
            return clamped_date;
        }

        return date;
    }

    private void Awake()
    {
        // Collects only active GameNotificationBase components, the sole notifications this
        // manager schedules or looks up.
        Instance = this;

        m_notifications = new List<GameNotificationBase>(GetComponentsInChildren<GameNotificationBase>());
        NotificationsManager.Instance.NotificationsEnabled = NotificationsManager.Instance.NotificationsEnabled;
    }

    #region SERIALIZED_DATA
    /// <summary>
    /// Hours 0 to 23; the end hour is also where capped and blackout notifications are placed.
    /// </summary>
    [SerializeField] private int m_blackout_period_start_hour = 0;
    [SerializeField] private int m_blackout_period_end_hour = 0;
    #endregion

    #region MEMBER_DATA
    private Dictionary<PlayerResourceType, int> m_rewards_earned = new Dictionary<PlayerResourceType, int>();
    private List<GameNotificationBase> m_notifications = null;
    private bool m_updated = false;
    #endregion
}
