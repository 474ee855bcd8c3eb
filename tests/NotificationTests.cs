/*
 * Tests reminder scheduling and the reward for opened reminders. Some tests load the whole scene
 * and inspect NotificationsManager's scheduled list. Others use schedule to build a
 * GameNotificationManager by hand, so night hours, the daily limit and the spacing can be checked
 * on chosen dates. In those, each reminder's type is its index plus one, and its days value is the
 * offset from now to the wanted time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class NotificationTests
{
    /// <summary>
    /// This save key is written by one test before scheduling and read by another after reminders
    /// are opened.
    /// </summary>
    private const string LAST_NOTIFICATION_TIME_SAVE_KEY = "Notifications::LastNotificationTime";

    // A day far enough ahead that no reminder of now interferes, at midnight.
    private static readonly DateTime DAY = DateTime.Now.Date.AddDays(5);

    public NotificationTests()
    {
        Host.reset();
    }

    [Fact]
    public void the_device_schedules_each_reminder_within_the_limits()
    {
        Scene.load();
        // Lives are lowered before notifications are enabled, so the scheduling checked below sees
        // a count below the maximum.
        PlayerResourceManager.Instance.add_amount(PlayerResourceType.Lives, -2, PlayerResourceSource.Store);
        NotificationsManager.Instance.NotificationsEnabled = true;
        // Sorted by fire time so the loop below can compare neighbours. The names are sorted
        // separately for their own comparison.
        List<NotificationsManager.ScheduledNotification> scheduled = NotificationsManager.Instance.Scheduled.OrderBy(x => x.FireTime).ToList();

        Assert.Equal(new[] { "Notification01", "Notification02", "Notification03", "Notification04" }, scheduled.Select(x => x.Name).OrderBy(x => x));
        Assert.Equal("We miss you", scheduled.Single(x => x.Name == "Notification02").Title);
        // Fire hours must fall between 8 and 21 inclusive, outside night hours.
        Assert.All(scheduled, x => Assert.InRange(x.FireTime.Hour, 8, 21));
        // Grouping by calendar date checks that no day holds more than two reminders.
        Assert.All(scheduled.GroupBy(x => x.FireTime.Date), x => Assert.True(x.Count() <= 2));
        for (int i = 1; i < scheduled.Count; ++i) {
            // Consecutive reminders must be at least six hours apart.
            Assert.True(scheduled[i].FireTime >= scheduled[i - 1].FireTime.AddHours(6));
        }

        // A sale ending a year ahead, in invariant format, plus level 20 completed, should make
        // Notification05 appear after a frame and re-enabling.
        Host.ab("GemSale.GemSaleEndDateUTC", DateTime.UtcNow.AddYears(1).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        SaveSystem.set_int("LevelManager::MaxLevelCompleted", 20);
        EngineHost.RunFrame();
        NotificationsManager.Instance.NotificationsEnabled = true;
        Assert.Contains(NotificationsManager.Instance.Scheduled, x => x.Name == "Notification05");
    }

    [Fact]
    public void opened_reminders_grant_the_largest_reward_on_the_next_step()
    {
        Scene.load();
        NotificationsManager.Instance.NotificationsEnabled = true;

        // open returns true only the first time for each name; the second open of Notification03
        // returns false.
        Assert.True(NotificationsManager.Instance.open("Notification02"));
        Assert.True(NotificationsManager.Instance.open("Notification03"));
        Assert.False(NotificationsManager.Instance.open("Notification03"));
        // No currency is granted until the next frame. Then a single reward of 10 is expected, not
        // the sum for both reminders.
        Assert.Equal(0, PlayerResourceManager.Instance.get_amount(PlayerResourceType.CurrencyPremium));
        EngineHost.RunFrame();

        Assert.Equal(10, PlayerResourceManager.Instance.get_amount(PlayerResourceType.CurrencyPremium));
        Assert.InRange(SaveSystem.get_date(LAST_NOTIFICATION_TIME_SAVE_KEY, default(DateTime)), DateTime.Now.AddMinutes(-1), DateTime.Now);
    }

    [Fact]
    public void each_lapsing_reminder_answers_to_its_own_type()
    {
        Scene.load();

        Assert.IsType<GameNotificationPlayerLapsingPrimary>(GameNotificationManager.Instance.get_notification(NotificationType.PlayerLapsingPrimary));
        Assert.IsType<GameNotificationPlayerLapsingSecondary>(GameNotificationManager.Instance.get_notification(NotificationType.PlayerLapsingSecondary));
    }

    [Fact]
    public void the_same_day_of_two_months_has_a_limit_each()
    {
        // Day 5 of next month and of the month after, so both dates share the same day number. Day
        // 5 exists in every month.
        DateTime first_month = new DateTime(DAY.Year, DAY.Month, 5).AddMonths(1);
        DateTime second_month = first_month.AddMonths(1);

        // Noon in the first month, then 10 and 17 in the second month, seven hours apart. The
        // third reminder stays in the second month only if the first month's reminder does not
        // count toward that day.
        List<GameNotificationBase> reminders = schedule(first_month.AddHours(12), second_month.AddHours(10), second_month.AddHours(17));

        Assert.Equal(second_month, reminders[2].FireTime.Date);
    }

    [Fact]
    public void a_reminder_opened_that_day_leaves_room_for_one_less()
    {
        // A reminder opened at 8 on DAY uses one of the two slots. The reminder at 14 fits, but
        // the one at 20 moves to 8 the next morning.
        SaveSystem.set_date(LAST_NOTIFICATION_TIME_SAVE_KEY, DAY.AddHours(8));

        List<GameNotificationBase> reminders = schedule(DAY.AddHours(14), DAY.AddHours(20));

        Assert.Equal(DAY, reminders[0].FireTime.Date);
        Assert.Equal(DAY.AddDays(1).AddHours(8), reminders[1].FireTime);
    }

    [Fact]
    public void night_hours_move_a_reminder_to_the_next_morning()
    {
        // 23 lies in the night window 22–8, so it moves to 8 the next day. 3 a.m. lies in the same
        // window and moves to 8 that same morning.
        List<GameNotificationBase> reminders = schedule(DAY.AddHours(23), DAY.AddDays(3).AddHours(3));

        Assert.Equal(DAY.AddDays(1).AddHours(8), reminders[0].FireTime);
        Assert.Equal(DAY.AddDays(3).AddHours(8), reminders[1].FireTime);
    }

    [Fact]
    public void of_two_reminders_due_together_the_lower_type_keeps_its_time()
    {
        // Both reminders fall into the night and would move to 8 the next day. Type 1 keeps 8, and
        // type 2 is pushed six hours later to 14.
        List<GameNotificationBase> reminders = schedule(DAY.AddHours(23), DAY.AddDays(1).AddHours(2));

        Assert.Equal(DAY.AddDays(1).AddHours(8), reminders[0].FireTime);
        Assert.Equal(DAY.AddDays(1).AddHours(14), reminders[1].FireTime);
    }

    [Fact]
    public void the_sale_fires_at_the_weekend_or_weekday_hour()
    {
        // This gives the Saturday of next week, 7 to 13 days ahead. For example, on a Wednesday
        // (3): (6 − 3 + 7) % 7 = 3, plus 7 = 10. Two days after that Saturday is a Monday, which
        // uses the weekday hour.
        int days_to_saturday = ((int)DayOfWeek.Saturday - (int)DateTime.Now.DayOfWeek + 7) % 7 + 7;

        Assert.Equal(DateTime.Now.Date.AddDays(days_to_saturday).AddHours(11), sale(days_to_saturday).OriginalFireTime);
        Assert.Equal(DateTime.Now.Date.AddDays(days_to_saturday + 2).AddHours(18), sale(days_to_saturday + 2).OriginalFireTime);
    }

    private static GameNotificationSale sale(int days)
    {
        // The JSON overwrites the component's serialized fields with one fire-time entry of the
        // given days and weight 1.
        return Scene.add<GameNotificationSale>(new GameObject("Scene"), "Sale", "{\"m_fire_time_weekday_hour\":18,\"m_fire_time_weekend_hour\":11,\"m_fire_time_data\":[{\"m_days\":" + days + ",\"m_weight\":1,\"m_weekend_weight_multiplier\":1}]}");
    }

    /// <summary>
    /// Reminders due at those times, the later ones of higher type, placed by a manager with night
    /// hours 22 to 8 and the tuned limits (2 a day, 6 hours apart).
    /// </summary>
    private static List<GameNotificationBase> schedule(params DateTime[] times)
    {
        GameObject manager_object = new GameObject("GameNotificationManager");
        // Unity does not run Awake on an inactive GameObject, so the manager does not start before
        // its JSON fields are set.
        manager_object.SetActive(false);
        List<GameNotificationBase> reminders = new List<GameNotificationBase>();
        for (int i = 0; i < times.Length; ++i) {
            // The "R" format round-trips the double, so the days offset from now lands on the
            // requested time.
            string days = (times[i] - DateTime.Now).TotalDays.ToString("R", CultureInfo.InvariantCulture);
            // The type is i + 1, so later arguments get higher types, and type decides which
            // reminder keeps its time.
            reminders.Add(Scene.add<GameNotificationPlayerLapsed>(manager_object, "Reminder", "{\"m_notification_type\":" + (i + 1) + ",\"m_days\":" + days + "}"));
        }

        GameNotificationManager manager = manager_object.AddComponent<GameNotificationManager>();
        JsonUtility.FromJsonOverwrite("{\"m_blackout_period_start_hour\":22,\"m_blackout_period_end_hour\":8}", manager);
        manager_object.SetActive(true);
        // Called after activation, this computes the fire times that the tests read back.
        manager.update_notification_fire_times();
        return reminders;
    }
}
