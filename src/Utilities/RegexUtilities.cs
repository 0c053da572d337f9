using System.Text.RegularExpressions;

namespace LentiAPP.Utilities
{
    public static class RegexUtilities
    {
        /// <summary>
        /// True for one '@' with a local part before it and a dotted domain after it, no spaces.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
