/*
 * Builds the first scene in code the way a loaded scene arrives. A root object is made inactive,
 * each child component is added and its serialized fields are filled from JSON, and only then is
 * the root activated. Because Unity holds back Awake for components under an inactive object,
 * every Awake sees all objects and fields already in place. The reminder components sit under a
 * GameNotificationManager child, and one NotificationMessenger per reminder type sits beside them.
 */
using UnityEngine;

/// <summary>
/// The first scene, built as a loaded scene would be: every object and its serialized fields are
/// in place before the scene becomes active and the Awakes run.
/// </summary>
public static class Scene
{
    public static void load()
    {
        GameObject scene = new GameObject("Scene");
        // Deactivating first holds back every Awake until SetActive(true) at the end.
        scene.SetActive(false);
        add<GameStartup>(scene, "Startup", "{}");
        add<SessionManager>(scene, "SessionManager", "{}");

        GameObject reminders = new GameObject("GameNotificationManager");
        // The reminders are parented under the root so they become active with it.
        reminders.transform.parent = scene.transform;
        // The fields argument is spliced in right after the opening brace, so it must be empty, as
        // here, or end with a comma.
        add<GameNotificationLivesFull>(reminders, "LivesFull", reminder("", "Lives full", "Your lives are full again. Come back and play!", "PowerUpFireball", 1));
        add<GameNotificationPlayerLapsingPrimary>(reminders, "PlayerLapsingPrimary", reminder("\"m_days\":1,", "We miss you", "The next level is waiting for you.", "CurrencyPremium", 5));
        add<GameNotificationPlayerLapsingSecondary>(reminders, "PlayerLapsingSecondary", reminder("\"m_days\":3,", "Come back", "Your power-ups are waiting for you.", "CurrencyPremium", 10));
        add<GameNotificationPlayerLapsed>(reminders, "PlayerLapsed", reminder("\"m_notification_type\":\"PlayerLapsed\",\"m_days\":7,", "A gift for you", "Come back for 20 free gems!", "CurrencyPremium", 20));
        add<GameNotificationSale>(reminders, "Sale", reminder("\"m_fire_time_weekday_hour\":18,\"m_fire_time_weekend_hour\":11,\"m_fire_time_data\":[{\"m_days\":4,\"m_weight\":1,\"m_weekend_weight_multiplier\":1.5},{\"m_days\":5,\"m_weight\":3,\"m_weekend_weight_multiplier\":1.5}],", "Gem sale", "Gems are on sale for a short time!", "PowerUpExplosiveBarrel", 1));
        // The manager is added after all its reminders, and it gets its blackout hours by the same
        // JSON overwrite.
        JsonUtility.FromJsonOverwrite("{\"m_blackout_period_start_hour\":22,\"m_blackout_period_end_hour\":8}", reminders.AddComponent<GameNotificationManager>());

        // The loop walks the enum's int values from LivesFull (1) to Sale (5), which makes five
        // messengers, NotificationMessenger1 to NotificationMessenger5, each told its type as that
        // number.
        for (int type = (int)NotificationType.LivesFull; type <= (int)NotificationType.Sale; ++type) {
            add<NotificationMessenger>(scene, "NotificationMessenger" + type, "{\"m_notification_type\":" + type + "}");
        }
        // Activating the root now runs the Awakes of all its children.
        scene.SetActive(true);
    }

    /// <summary>
    /// A child object holding a T whose serialized fields the JSON sets.
    /// </summary>
    public static T add<T>(GameObject parent, string name, string json) where T : MonoBehaviour
    {
        GameObject game_object = new GameObject(name);
        game_object.transform.parent = parent.transform;
        T component = game_object.AddComponent<T>();
        // FromJsonOverwrite sets only the fields named in the JSON, so "{}" leaves every field at
        // its initializer.
        JsonUtility.FromJsonOverwrite(json, component);
        return component;
    }

    private static string reminder(string fields, string title, string body, string reward_type, int reward_amount)
    {
        // The title fills both the alert title and the ticker, and the action text is always Play.
        // Title and body are pasted in unescaped, so they must not contain quotes.
        return "{" + fields + "\"m_alert_title_text\":\"" + title + "\",\"m_alert_body_text\":\"" + body + "\",\"m_alert_action_text\":\"Play\",\"m_ticker_text\":\"" + title + "\",\"m_reward\":{\"m_player_resource_type\":\"" + reward_type + "\",\"m_change_amount\":" + reward_amount + "}}";
    }
}
