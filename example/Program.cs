/*
 * Drives the game's scripts from a console. Main hooks a printing handler onto each game event the
 * console shows, then reads standard input line by line, splits each line into words and hands
 * them to run. run switches on the first word and calls into the game's managers, then prints what
 * came back. The frame command steps the engine through EngineHost.RunFrame as many times as it is
 * asked. A malformed command prints an error line, and the loop goes on to the next line.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part, and the user's, for the game's scripts: one command a line on standard
/// input, and a line printed for what came of it and for each event the game raises.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Handlers are attached before any command is read, so events raised during the first
        // start are printed too.
        BoACloudSaveManager.on_load_complete_event += changed => Console.WriteLine("cloud load complete: " + (changed ? "changed" : "no change") + ", progress " + LevelManager.Instance.CurrentProgressionIndex);
        CrossPromo.on_cross_promo_decline_event += package => Console.WriteLine("cross-promo declined: " + package);
        CrossPromo.on_cross_promo_download_event += package => Console.WriteLine("cross-promo download: " + package);
        CrossPromo.on_cross_promo_installed_event += package => Console.WriteLine("cross-promo installed: " + package);
        GameNotificationManager.on_game_notification_processed_event += notification => Console.WriteLine("notification processed: " + notification.NotificationType);
        // The delta prints with its sign, so a change of 3 shows as +3 and one of -2 as -2.
        PlayerResource.on_resource_changed_event += (type, amount, delta, source) => Console.WriteLine("resource changed: " + type + " " + amount + " (" + delta.ToString("+0;-0") + ", " + source + ")");

        string line;
        // ReadLine returns null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null) {
            // RemoveEmptyEntries drops runs of spaces, so a blank or all-space line gives no words
            // and is skipped below.
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try {
                if (words.Length > 0) {
                    run(words);
                }
            } catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is IndexOutOfRangeException) {
                // Only parse errors, bad enum names and a missing word (an index past the end of
                // words) are caught here; any other exception leaves Main.
                Console.WriteLine("error: " + line + ": " + exception.Message);
            }
        }
    }

    private static void run(string[] words)
    {
        switch (words[0]) {
        case "ab":
            // initialize runs before find, so the lookup does not depend on start having run
            // GameStartup's Awake, which also calls it.
            ABVariables.initialize();
            ABVariableBase variable = ABVariables.find(words[1]);
            // Everything after the key becomes the value, rejoined with single spaces, and a typed
            // \n becomes a real newline. For example "ab K a\nb" gives a two-line value, which
            // ABVariableArrayString splits into two entries.
            string value = string.Join(" ", words.Skip(2)).Replace("\\n", "\n");
            // set_remote_value is false for text the variable can't parse. The printout goes
            // through ToString and so shows the clamped Value: an int variable with max 5 given 9
            // prints 5.
            Console.WriteLine(variable == null ? "unknown A/B key: " + words[1] : !variable.set_remote_value(value) ? "unreadable value for " + words[1] : words[1] + " = " + variable);
            break;
        case "install":
            MarketUtilities.InstalledPackages.Add(words[1]);
            Console.WriteLine("installed " + words[1]);
            break;
        case "start":
            // The scene's Awakes, including GameStartup's service setup, run when Scene.load
            // activates it.
            Scene.load();
            Console.WriteLine("started");
            break;
        case "set":
            // This writes straight to the save. LevelManager reads its key on every call, so a
            // progress value set here shows at once.
            SaveSystem.set_int(words[1], int.Parse(words[2]));
            Console.WriteLine(words[1] + " = " + words[2]);
            break;
        case "grant":
            // Enum names must match a member name, or Enum.Parse throws. The amount goes through
            // add_amount, so it is clamped to 0..cap and prints only if it changed: granting lives
            // when they are full prints nothing.
            PlayerResourceManager.Instance.add_amount(Enum.Parse<PlayerResourceType>(words[1]), int.Parse(words[2]), Enum.Parse<PlayerResourceSource>(words[3]));
            break;
        case "resources":
            // Skip(1) leaves out Invalid, the first value, for which load makes no resource.
            foreach (PlayerResourceType type in Enum.GetValues<PlayerResourceType>().Skip(1)) {
                int max = PlayerResourceManager.Instance.get_amount_max(type);
                // load gives uncapped resources int.MaxValue, so they print without a cap, while
                // Lives prints as amount/cap.
                Console.WriteLine(type + " " + PlayerResourceManager.Instance.get_amount(type) + (max == int.MaxValue ? "" : "/" + max));
            }
            Console.WriteLine("progress " + LevelManager.Instance.CurrentProgressionIndex);
            break;
        case "frame":
            // With no count, one frame runs; a count of 0 or less runs none.
            for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; --i) {
                EngineHost.RunFrame();
            }
            break;
        case "login":
            Console.WriteLine("login " + words[1]);
            GCFacebookManager.Instance.login(words[1], words.Skip(2).ToList());
            break;
        case "post":
            BoACloudSaveManager.post();
            Console.WriteLine("last posted for: " + BoACloudSaveManager.LastPostedFacebookId);
            break;
        case "wipe":
            // Deleting the prefs alone would leave the loaded resources in memory. load rebuilds
            // them from the now-empty save, which puts lives back at their cap and every other
            // resource at 0.
            PlayerPrefs.DeleteAll();
            PlayerResourceManager.Instance.load();
            Console.WriteLine("the device's saved data is gone");
            break;
        case "notifications":
            // The user's choice comes in a later frame than the commands before it.
            EngineHost.RunFrame();
            // Any word other than "on" counts as off.
            NotificationsManager.Instance.NotificationsEnabled = words[1] == "on";
            Console.WriteLine(NotificationsManager.Instance.Scheduled.Count + " notifications scheduled");
            // The list prints in order of fire time, not in the order the notifications were
            // scheduled.
            foreach (NotificationsManager.ScheduledNotification notification in NotificationsManager.Instance.Scheduled.OrderBy(x => x.FireTime)) {
                Console.WriteLine(notification.Name + " " + notification.FireTime.ToString("yyyy-MM-dd HH:mm ddd") + " \"" + notification.Title + "\" \"" + notification.Body + "\"");
            }
            break;
        case "open":
            Console.WriteLine(NotificationsManager.Instance.open(words[1]) ? "opened " + words[1] : "no notification " + words[1] + " is scheduled");
            break;
        case "pause":
        case "resume":
            // Both commands map onto one call, true for pause and false for resume; the printed
            // word just appends "d".
            EngineHost.SendApplicationPause(words[0] == "pause");
            Console.WriteLine(words[0] + "d");
            break;
        case "promo":
            // Without an argument the current package is only printed.
            if (words.Length > 1) {
                CrossPromo.debug_set_package_name(words[1]);
            }
            Console.WriteLine("package " + CrossPromo.PackageName + ", game " + CrossPromo.GameName + ", platform " + CrossPromo.PlatformName);
            Console.WriteLine("button " + CrossPromo.ButtonURL + " " + describe(CrossPromo.ButtonTexture));
            Console.WriteLine("popup " + CrossPromo.PopupURL + " " + describe(CrossPromo.PopupTexture));
            Console.WriteLine("market file " + CrossPromo.MarketFilename + ", market URL \"" + CrossPromo.MarketURL + "\"");
            break;
        case "download":
            CrossPromo.download();
            break;
        case "decline":
            CrossPromo.decline();
            break;
        case "buy":
        case "restore":
            // This rebuilds the offer text that ProductManager expects: the product id on the
            // first line, then the remaining words as one action line. For example "buy pack Lives
            // 3" gives "pack\nLives 3".
            string offer = words[1] + "\n" + string.Join(" ", words.Skip(2));
            // purchase unlocks every action once the store is paid. restore unlocks again only the
            // entitlements of an offer the store reports as owned.
            bool done = words[0] == "buy" ? ProductManager.Instance.purchase(offer) : ProductManager.Instance.restore(offer);
            Console.WriteLine(words[0] + " " + words[1] + ": " + (done ? "unlocked" : "nothing unlocked"));
            break;
        default:
            Console.WriteLine("unknown command: " + words[0]);
            break;
        }
    }

    private static string describe(Texture texture)
    {
        return texture == null ? "(no texture)" : "(texture " + texture.width + "x" + texture.height + ")";
    }
}
