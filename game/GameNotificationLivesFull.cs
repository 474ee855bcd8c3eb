/*
 * Asks to fire once lives would be full, counted from now, and is schedulable only while lives are
 * below their maximum.
 */
using System;
using UnityEngine;

public class GameNotificationLivesFull : GameNotificationBase
{
    public override NotificationType NotificationType {
        get { return NotificationType.LivesFull; }
    }

    public override bool Schedulable {
        get { return !PlayerResourceManager.Instance.is_amount_maxed(PlayerResourceType.Lives); }
    }

    public override DateTime OriginalFireTime {
        get { return DateTime.Now.AddSeconds(PlayerResourceManager.Instance.SecondsUntilLivesFull); }
    }
}
