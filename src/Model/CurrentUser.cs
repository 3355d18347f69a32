namespace WELTADOR.Valrovel.Apps.Droid.Model
{
    /// <summary>
    /// Singleton containing the current user with auth tokens.
    /// </summary>
    public static class CurrentUser
    {
        public static string IdToken { get; set; }
        public static string Subscription { get; set; }
    }
}
