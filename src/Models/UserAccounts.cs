namespace LentiAPP.Models
{
    /// <summary>
    /// The login form's data; the password field binds to Password.
    /// </summary>
    public class UserAccounts
    {
        public string Password { get; set; }
    }
}
