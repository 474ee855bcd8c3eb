// Stand-in for the device's list of installed apps: the host adds package names to it.
using System.Collections.Generic;

public static class MarketUtilities
{
    public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

    public static bool is_application_installed(string package_name)
    {
        return InstalledPackages.Contains(package_name);
    }
}
