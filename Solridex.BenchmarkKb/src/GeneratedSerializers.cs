using Solridex.Core;

namespace Solridex.BenchmarkKb
{
    /// <summary>
    /// The legacy lookup request body; the string fields are wrapped so that a null value can be
    /// sent as a nil element.
    /// </summary>
    public class AssociateSearchParameters
    {
		/// <summary>
        /// Gets or Sets FirstRecord
        /// </summary>
        public int FirstRecord { get; set; }

		/// <summary>
        /// Gets or Sets NumberOfRecords
        /// </summary>
        public int NumberOfRecords { get; set; }

		/// <summary>
        /// Gets or Sets LastName
        /// </summary>
        public BenchmarkKbString LastName { get; set; }

		/// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        public BenchmarkKbString FirstName { get; set; }

		/// <summary>
        /// Gets or Sets Specialty
        /// </summary>
        public BenchmarkKbString Specialty { get; set; }

		/// <summary>
        /// Gets or Sets City
        /// </summary>
        public BenchmarkKbString City { get; set; }

		/// <summary>
        /// Gets or Sets State
        /// </summary>
        public BenchmarkKbString State { get; set; }

		/// <summary>
        /// Gets or Sets Zip
        /// </summary>
        public BenchmarkKbString Zip { get; set; }

		/// <summary>
        /// Gets or Sets SortBy
        /// </summary>
        public string SortBy { get; set; }

		/// <summary>
        /// Gets or Sets Direction
        /// </summary>
        public string Direction { get; set; }
    }


    /// <summary>
    /// A wrapper that lets a null value be written as a nil element rather than left out.
    /// </summary>
    public class BenchmarkKbString
    {
        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        public string Value { get; set; }
    }

	
    /// <summary>
    /// The legacy sign-in body; the passwords stay SecureString and are turned into text by the XML
    /// serializer.
    /// </summary>
    public class LoginParameters
    {
		/// <summary>
        /// Gets or Sets Username
        /// </summary>
        public string Username { get; set; }

		/// <summary>
        /// Gets or Sets Password
        /// </summary>
        public System.Security.SecureString Password { get; set; }

		/// <summary>
        /// Gets or Sets IntegratorID
        /// </summary>
        public string IntegratorID { get; set; }

		/// <summary>
        /// Gets or Sets IntegratorPassword
        /// </summary>
        public System.Security.SecureString IntegratorPassword { get; set; }
    }


    /// <summary>
    /// TotalEntries is the server's match count; only Entries is returned to callers.
    /// </summary>
    public class PhysicianEntries
    {
		/// <summary>
        /// Gets or Sets TotalEntries
        /// </summary>
        public int TotalEntries { get; set; }

		/// <summary>
        /// Gets or Sets Entries
        /// </summary>
        public List<PhysicianEntry> Entries { get; set; }
    }


    /// <summary>
    /// A single directory result as both interfaces return it.
    /// </summary>
    public class PhysicianEntry
    {
		/// <summary>
        /// Gets or Sets Id
        /// </summary>
        public int Id { get; set; }

		/// <summary>
        /// Gets or Sets FirstName
        /// </summary>
        public string FirstName { get; set; }

		/// <summary>
        /// Gets or Sets LastName
        /// </summary>
        public string LastName { get; set; }

		/// <summary>
        /// Gets or Sets Company
        /// </summary>
        public string Company { get; set; }

		/// <summary>
        /// Gets or Sets Address
        /// </summary>
        public string Address { get; set; }

		/// <summary>
        /// Gets or Sets City
        /// </summary>
        public string City { get; set; }

		/// <summary>
        /// Gets or Sets State
        /// </summary>
        public string State { get; set; }

		/// <summary>
        /// Gets or Sets ZipCode
        /// </summary>
        public string ZipCode { get; set; }

		/// <summary>
        /// Gets or Sets PhoneNumber
        /// </summary>
        public string PhoneNumber { get; set; }

		/// <summary>
        /// Gets or Sets FaxNumber
        /// </summary>
        public string FaxNumber { get; set; }

		/// <summary>
        /// Gets or Sets SpecialtyCode
        /// </summary>
        public string SpecialtyCode { get; set; }

		/// <summary>
        /// Gets or Sets Specialty
        /// </summary>
        public string Specialty { get; set; }

		/// <summary>
        /// Gets or Sets Credentials
        /// </summary>
        public string Credentials { get; set; }
    }
	
}
