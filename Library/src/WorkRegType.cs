namespace Library
{
    /// <summary>
    /// Whose keys: User, the keys of a build that its update scripts keep; WinUser, the
    /// Windows user's own settings, such as the proxy. Both live in the current user's hive.
    /// </summary>
    public enum WorkRegType
    {
        User,
        WinUser
    }
}
