namespace DordaVik
{
    /// <summary>
    /// User roles as stored in User.Role of the application settings. Numbers grow as rank falls,
    /// so "Role <= cService" means service or higher.
    /// </summary>
    public enum ZEUserRagn
    {
        cFactory = 1,
        cService = 12,
        cAdministrator = 23,
        cPowerUser = 34,
        cCalUser = 44,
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
