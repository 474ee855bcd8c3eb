// Stand-in for the cloud-save server: keeps the posted save states in memory, per user id, and
// answers at once through the events the real service raises. Only a test sets PostError, to
// fail the posts as a network error does.
using System;
using System.Collections.Generic;
using System.Linq;

public static class GCCloudSaveManager
{
    public class SaveState
    {
        public string Id;
        public string Type;
        public int EpochDate;
        public string Data;
    }

    public static event Action OnSaveStatePostSuccessEvent = null;
    public static event Action<string> OnSaveStatePostFailedEvent = null;
    public static event Action OnHeaderInfoLoadSuccessEvent = null;
    public static event Action<string> OnHeaderInfoLoadFailedEvent = null;
    public static event Action<string, int, string> OnSaveStateLoadSuccessEvent = null;
    public static event Action<string> OnSaveStateLoadFailedEvent = null;

    public static string PostError = null;

    // Oldest first.
    private static readonly List<SaveState> s_posted_states = new List<SaveState>();
    private static List<SaveState> s_header = new List<SaveState>();

    public static void post_state(string id, string type, string data)
    {
        if (PostError != null) {
            OnSaveStatePostFailedEvent?.Invoke(PostError);
            return;
        }
        s_posted_states.Add(new SaveState { Id = id, Type = type, EpochDate = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Data = data });
        OnSaveStatePostSuccessEvent?.Invoke();
    }

    public static void load_header(string id, List<string> secondary_ids)
    {
        s_header = states_of(id, secondary_ids);
        OnHeaderInfoLoadSuccessEvent?.Invoke();
    }

    public static List<SaveState> get_available_save_states(string type)
    {
        return s_header.FindAll(x => x.Type == type);
    }

    /// <summary>
    /// Answers with the newest state of that type among the user and its secondary ids.
    /// </summary>
    public static void load_latest_save_state(string id, List<string> secondary_ids, string type)
    {
        SaveState latest = states_of(id, secondary_ids).LastOrDefault(x => x.Type == type);
        if (latest == null) {
            OnSaveStateLoadFailedEvent?.Invoke("no save state of type " + type);
            return;
        }
        OnSaveStateLoadSuccessEvent?.Invoke(latest.Type, latest.EpochDate, latest.Data);
    }

    private static List<SaveState> states_of(string id, List<string> secondary_ids)
    {
        return s_posted_states.FindAll(x => x.Id == id || secondary_ids.Contains(x.Id));
    }
}
