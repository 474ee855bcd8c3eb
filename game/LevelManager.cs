public class LevelManager : MonoBehaviourSingleton<LevelManager>
{
    private const string MAX_LEVEL_COMPLETED_SAVE_KEY = "LevelManager::MaxLevelCompleted";

    /// <summary>
    /// Read from the saved key each time, so a restored cloud save shows at once.
    /// </summary>
    public int CurrentProgressionIndex {
        get { return SaveSystem.get_int(MAX_LEVEL_COMPLETED_SAVE_KEY, 0); }
    }
}
