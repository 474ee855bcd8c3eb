/// <summary>
/// Reminder types. When two reminders are due at the same time, the lower value keeps its time.
/// </summary>
public enum NotificationType
{
    Invalid,
    LivesFull,
    PlayerLapsingPrimary,
    PlayerLapsingSecondary,
    PlayerLapsed,
    Sale,
}
