/*
 * Holds the claims of an OpenID user profile: strings, URIs for profile, picture and website,
 * nullable flags for email and phone verification, and a nested address. UserInfoSerializer maps
 * each property to a snake_case JSON member.
 */
using System;

namespace Solridex.OAuth2.OpenId.UserInfo
{
    public class UserInfo
    {
        public UserInfo() { }

        public string Sub { get; set; }
        public string Name { get; set; }
        public string Nickname { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string PreferredUserName { get; set; }
        public Uri Profile { get; set; }
        public Uri Picture { get; set; }
        public Uri Website { get; set; }
        public string Gender { get; set; }
        public string Birthdate { get; set; }
        public string Zoneinfo { get; set; }
        public string Locale { get; set; }
        public string CreatedAt { get; set; }
        public string UpdatedAt { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Null means the claim was absent; UserInfoSerializer writes email_verified only when this
        /// has a value.
        /// </summary>
        public bool? EmailVerified { get; set; }
        public AddressInfo Address { get; set; }
        public string PhoneNumber { get; set; }
        public bool? PhoneNumberVerified { get; set; }
        public string UserId { get; set; }
    }
}
