/*
 * Holds one saved login and keeps Id, CompanyCode, UserName and ServerId in two linked forms,
 * plain and encrypted. Setting a plain property encrypts the value into its encrypted twin, and
 * setting an encrypted property decrypts it into the plain one, each with a salt derived from that
 * field's own name constant. The serializer writes and reads only the encrypted forms and relies
 * on these setters to fill the plain ones. A failure in either direction produces null instead of
 * an exception, and LastLogin is stored unchanged.
 */
using Solridex.Core;
using System;
using Solridex.Encryption;


namespace  Solridex.InScribe.Subsystems.ConnectionSettings.Entities  
 {
 public class LoginCredentials
 {
  private string _Id;
  private string _CompanyCode;
  private string _UserName;
  private DateTimeOffset? _LastLogin;
  private string _ServerId;

  /// <summary>
  /// Each constant is passed to GetSalt for its own field, so the plain and encrypted forms of a
  /// field stay paired only while the same constant is used in both directions.
  /// </summary>
  private const string CredentialSettings_Id = "Id";
  private const string CredentialSettings_CompanyCode = "CompanyCode";
  private const string CredentialSettings_UserName = "UserName";
  private const string CredentialSettings_ServerId = "ServerId";

  private static readonly byte[] password = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
  private static readonly byte[] iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

  /// <summary>
  /// Any exception during decryption gives null, so for stored text that cannot be decrypted the
  /// plain property is null while the encrypted property keeps the stored text.
  /// </summary>
  private static string DecryptString(string encryptedString, string key)
  {
   try
   {
    return EncryptionFactory.Decrypt(encryptedString, EncryptionFactory.GetSalt(key), password, iv);
   }
   catch { return null; }

  }

  /// <summary>
  /// An encryption failure also gives null, which leaves the encrypted twin null, so that field is
  /// then left out of the XML.
  /// </summary>
  private static string EncryptString(string unencryptedString, string key)
  {
   try
   {
    return EncryptionFactory.Encrypt(unencryptedString, EncryptionFactory.GetSalt(key), password, iv);
   }
   catch { return null; }

  }

  public string Id
  {
   get { return _Id; }
   set
   {
    // This goes through the EncryptedId property, whose setter decrypts the new ciphertext back
    // into _Id.
    if (value != null)
     this.EncryptedId = EncryptString(value, CredentialSettings_Id);
    else
     this.EncryptedId = null;
    // This must come after the EncryptedId assignment: it replaces the decrypted round-trip value
    // written there with exactly the assigned value.
    _Id = value;
   }
  }
  public string CompanyCode
  {
   get { return _CompanyCode; }
   set
   {
    // Unlike Id, this writes the backing field directly, so no decryption round trip takes place.
    if (value != null)
     this._EncryptedCompanyCode = EncryptString(value, CredentialSettings_CompanyCode);
    else
     this._EncryptedCompanyCode = null;
    _CompanyCode = value;
   }
  }
  public string UserName
  {
   get { return _UserName; }
   set
   {
    if (value != null)
     this._EncryptedUserName = EncryptString(value, CredentialSettings_UserName);
    else
     this._EncryptedUserName = null;
    _UserName = value;
   }
  }

  public DateTimeOffset? LastLogin
  {
   get { return _LastLogin; }
   set
   {
    _LastLogin = value;
   }
  }
  public string ServerId
  {
   get { return _ServerId; }
   set
   {
    if (value != null)
     this._EncryptedServerId = EncryptString(value, CredentialSettings_ServerId);
    else
     this._EncryptedServerId = null;
    _ServerId = value;
   }
  }

  /// <summary>
  /// Null parts concatenate as empty strings, so UserName "user1" with CompanyCode null gives
  /// "user1/".
  /// </summary>
  public string UserNameandCompanyCode
  {
   get { return _UserName + "/" + _CompanyCode; }
  }

  private string _EncryptedId;
  private string _EncryptedCompanyCode;
  private string _EncryptedUserName;
  private string _EncryptedServerId;

  public string EncryptedId
  {
   get { return _EncryptedId; }
   set
   {
    // The plain field is set before _EncryptedId, and it is null whenever decryption failed.
    if (value != null)
     this._Id = DecryptString(value, CredentialSettings_Id);
    else
     this._Id = null;
    _EncryptedId = value;
   }
  }
  public string EncryptedCompanyCode
  {
   get { return _EncryptedCompanyCode; }
   set
   {
    if (value != null)
     this._CompanyCode = DecryptString(value, CredentialSettings_CompanyCode);
    else
     this._CompanyCode = null;
    _EncryptedCompanyCode = value;
   }
  }
  public string EncryptedUserName
  {
   get { return _EncryptedUserName; }
   set
   {
    if (value != null)
     this._UserName = DecryptString(value, CredentialSettings_UserName);
    else
     this._UserName = null;
    _EncryptedUserName = value;
   }
  }
  public string EncryptedServerId
  {
   get { return _EncryptedServerId; }
   set
   {
    if (value != null)
     this._ServerId = DecryptString(value, CredentialSettings_ServerId);
    else
     this._ServerId = null;
    _EncryptedServerId = value;
   }
  }
 }
}
