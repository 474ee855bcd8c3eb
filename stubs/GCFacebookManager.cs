// Stand-in for the Facebook sign-in service: there is no real sign-in; the host signs a user in
// (or out), and the sign-in raises the same event as the real service.
using System;
using System.Collections.Generic;

public class GCFacebookManager
{
    public class User
    {
        public string Id;
        public List<string> SecondaryIds;
    }

    public static event Action on_login_complete_event = null;

    public static readonly GCFacebookManager Instance = new GCFacebookManager();

    public bool IsInitialized {
        get { return true; }
    }

    public bool IsLoggedIn {
        get { return CurrentUser != null; }
    }

    public User CurrentUser { get; private set; }

    public void login(string id, List<string> secondary_ids)
    {
        CurrentUser = new User { Id = id, SecondaryIds = secondary_ids };
        on_login_complete_event?.Invoke();
    }

    public void logout()
    {
        CurrentUser = null;
    }
}
