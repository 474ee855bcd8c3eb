public static class Statistics
{
    private const string TOTAL_ATTEMPTS_SAVE_KEY = "Statistics::TotalAttempts";

    public static int TotalAttempts {
        get { return SaveSystem.get_int(TOTAL_ATTEMPTS_SAVE_KEY, 0); }
    }
}
