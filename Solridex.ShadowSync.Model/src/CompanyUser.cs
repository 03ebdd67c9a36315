/*
 * A company user with a user name, a structured name, a numeric user id and the number of days
 * left on the password.
 */
namespace Solridex.ShadowSync.Model
{
    public class CompanyUser
    {
        public string? UserName { get; set; }
        public NameConstruct? Name { get; set; }
        public int? UserId { get; set; }
        public int? PasswordDaysLeft { get; set; }

        /// <summary>
        /// These three members are marked Obsolete without the error flag, so any use compiles with
        /// only a warning. The same fields live on CompanyUserContactInfo.
        /// </summary>
        [Obsolete("Use CompanyUserContactInfo.Email")]
        public string? Email { get; set; }

        [Obsolete("Use CompanyUserContactInfo.Phone1")]
        public string? Phone1 { get; set; }

        [Obsolete("Use CompanyUserContactInfo.Phone2")]
        public string? Phone2 { get; set; }
    }
}
