namespace DordaVik
{
    /// <summary>
    /// User roles as stored in User.Role of the application settings (the numbers the role login
    /// sets and the menu commands check: 23, 34, 44, 99). Numbers grow as rank falls, so
    /// "Role <= cService" means service or higher.
    /// </summary>
    public enum ZEUserRagn
    {
        cFactory = 23,
        cService = 34,
        cAdministrator = 44,
        cUser = 99
    }

    /// <summary>
    /// Values of User.EnableGTInterfaceCheck.
    /// </summary>
    public enum eEnableGTInterfaceCheck
    {
        False = 0,
        True = 1
    }
}
