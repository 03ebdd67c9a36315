/*
 * Signals a locked account and carries how many minutes the lock lasts.
 */
using System;

namespace Solridex.InScribe.ServiceProxy.Exceptions
{
	public class AccountLockedException : Exception
	{
		public int LockedMinutes { get; private set; }

		/// <summary>
		/// The three constructors mirror the standard Exception constructors, each with
		/// LockedMinutes added.
		/// </summary>
		public AccountLockedException(int lockedMinutes) : base()
		{
			// The value is stored exactly as passed, with no range check, so zero or negative
			// values are kept.
			LockedMinutes = lockedMinutes;
		}

		public AccountLockedException(string message, int lockedMinutes) : base(message)
		{
			LockedMinutes = lockedMinutes;
		}

		public AccountLockedException(string message, Exception innerException, int lockedMinutes) : base(message, innerException)
		{
			LockedMinutes = lockedMinutes;
		}
	}
}
