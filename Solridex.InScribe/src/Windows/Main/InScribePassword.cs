using System;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The password-age rule: a password is good for MaxAgeInDays days from when it was set.
    /// The password itself is never stored here, only when it was set.
    /// </summary>
    public sealed class InScribePassword
    {
        public const int MaxAgeInDays = 180;

        private InScribePassword(DateTime setOn) => SetOn = setOn;

        /// <summary>When the password was set.</summary>
        public DateTime SetOn { get; }

        /// <summary>A password set now.</summary>
        public static InScribePassword EncryptNew(string password) => new InScribePassword(DateTime.Now);

        /// <summary>Days left before the password must change, as of <paramref name="now"/>; negative once overdue.</summary>
        public static int CalculateLeftover(InScribePassword password, DateTime now) =>
            MaxAgeInDays - (int)(now - password.SetOn).TotalDays;
    }
}
