using System;

/// <summary>
/// Tells when the application comes back from the background, and whether it was away long
/// enough to start a new session. It hears Unity's pause only while live, so the scene holds one.
/// </summary>
public class SessionManager : MonoBehaviourSingleton<SessionManager>
{
    public static event Action<bool> OnApplicationResumeEvent = null;

    private const double SESSION_TIMEOUT_SECONDS = 1800.0;

    private void OnApplicationPause(bool paused)
    {
        if (paused) {
            m_pause_time = DateTime.UtcNow;
            return;
        }

        if (OnApplicationResumeEvent != null) {
            OnApplicationResumeEvent((DateTime.UtcNow - m_pause_time).TotalSeconds > SESSION_TIMEOUT_SECONDS);
        }
    }

    #region MEMBER_DATA
    private DateTime m_pause_time = DateTime.UtcNow;
    #endregion
}
