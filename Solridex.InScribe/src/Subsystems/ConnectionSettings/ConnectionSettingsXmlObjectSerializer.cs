/*
 * Writes and reads a connection-settings object graph as XML in one namespace, with an explicit
 * SerializeAsync/DeserializeAsync pair for each of four entity types. Writing follows one split:
 * the caller opens an element, and the called SerializeAsync declares the namespace prefix if it
 * is not yet in scope, writes only the members that have values, and closes that element.
 * ConnectionSettings passes its Credentials and Servers dictionaries to two nested serializers,
 * which call back into this instance for each entry; doubles and date offsets go to two helper
 * serializers built in the constructor. Each DeserializeAsync consumes one whole element,
 * including its end tag, fills a new object from the children it recognizes and skips everything
 * else.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Solridex.InScribe.XmlSerializers;


namespace Solridex.InScribe.Subsystems.ConnectionSettings
{
 /// <summary>
 /// One instance serves all four entity types through explicit interface implementations, so a
 /// caller, like the code below, has to cast to the wanted IXmlSerializer&lt;T&gt; to reach a
 /// method.
 /// </summary>
 public class ConnectionSettingsXmlObjectSerializer : IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings>, IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>, IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>, IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings>
 {
  /// <summary>
  /// Every element is written and matched in this namespace, and the readers skip elements from
  /// other namespaces, so changing this value makes files written earlier read back as objects with
  /// every property unset.
  /// </summary>
  public const string NAMESPACE_ConnectionSettings = "http://solridex.com/InScribe/6/ConnectionSettings";

  /// <summary>
  /// The nested dictionary serializers get this instance so they can reach the explicit Credential
  /// and Server implementations for each dictionary value.
  /// </summary>
  public ConnectionSettingsXmlObjectSerializer() {
   this.externalSerializer0 = new DoubleCurrentCultureXmlSerializer();
   this.externalSerializer1 = new DateTimeOffsetParseXmlObjectSerializer();
   this.internalSerializer2 = new __InternalSerializer2(this);
   this.internalSerializer3 = new __InternalSerializer3(this);
  }

  /// <summary>
  /// Used for the four LoginWindowSettings values Left, Top, Height and Width.
  /// </summary>
  private IXmlSerializer<System.Double?> externalSerializer0;

  /// <summary>
  /// Used for LoginCredentials.LastLogin and Server.LastConnection.
  /// </summary>
  private IXmlSerializer<System.DateTimeOffset?> externalSerializer1;

  /// <summary>
  /// Maps the Credentials dictionary to a sequence of Credential elements and back.
  /// </summary>
  private IXmlSerializer<System.Collections.Generic.Dictionary<System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>> internalSerializer2;

  /// <summary>
  /// Maps the Servers dictionary to a sequence of Server elements and back.
  /// </summary>
  private IXmlSerializer<System.Collections.Generic.Dictionary<System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>> internalSerializer3;

  /// <summary>
  /// Precondition: the caller has already written the start tag for the settings element, which
  /// this method closes after writing the children.
  /// </summary>
  async Task IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings>.SerializeAsync(global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings element, XmlWriter xmlWriter) {
   // The declaration must come before any child, because an attribute can only follow a start tag;
   // nested calls find the prefix already in scope and skip it, so the whole document carries it
   // once.
   if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);

   // A null flag writes no element, and reading leaves a missing element's property null, so a
   // null value survives a round trip.
   if (element.DownloadDictationsOnLogin.HasValue)
    xmlWriter.WriteElementString("DownloadDictationsOnLogin", NAMESPACE_ConnectionSettings, element.DownloadDictationsOnLogin.Value.ToString());

   if (element.HideAvailableUpgrades.HasValue)
    xmlWriter.WriteElementString("HideAvailableUpgrades", NAMESPACE_ConnectionSettings, element.HideAvailableUpgrades.Value.ToString());

   if (element.IsTrainingMode.HasValue)
    xmlWriter.WriteElementString("IsTrainingMode", NAMESPACE_ConnectionSettings, element.IsTrainingMode.Value.ToString());

   if (element.LocalizedLanguage != null)
    xmlWriter.WriteElementString("LocalizedLanguage", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.LocalizedLanguage));

   if (element.WorkstationName != null)
    xmlWriter.WriteElementString("WorkstationName", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.WorkstationName));

   // The start tag is opened here and closed by internalSerializer2 after it has written the
   // entries; the Servers branch below follows the same split.
   if (element.Credentials != null) {
    xmlWriter.WriteStartElement("Credentials", NAMESPACE_ConnectionSettings);
    await internalSerializer2.SerializeAsync(element.Credentials, xmlWriter);
    }

   if (element.Servers != null) {
    xmlWriter.WriteStartElement("Servers", NAMESPACE_ConnectionSettings);
    await internalSerializer3.SerializeAsync(element.Servers, xmlWriter);
    }

   if (element.InstallationTrackingIdentifier != null)
    xmlWriter.WriteElementString("InstallationTrackingIdentifier", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.InstallationTrackingIdentifier));

   if (element.LoginWindowSettings != null)
    {
    xmlWriter.WriteStartElement("LoginWindowSettings", NAMESPACE_ConnectionSettings);

    // The cast is needed because the LoginWindowSettings implementation is explicit; it writes the
    // children and closes the LoginWindowSettings element opened above.
    await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings>)this).SerializeAsync(element.LoginWindowSettings, xmlWriter);
    }
   // Closes the element the caller opened, after all children have been written.
   xmlWriter.WriteEndElement();
   }

  /// <summary>
  /// Expects the reader on the settings start element, or on whitespace before it, since
  /// IsStartElement moves to content first, and leaves the reader just after the matching end tag.
  /// </summary>
  async Task<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings> IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings>.DeserializeAsync(XmlReader xmlReader) {
   var data = new global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.ConnectionSettings();
   if (!xmlReader.IsStartElement())
    throw new System.InvalidOperationException();

   // This has to be captured before Read moves off the start tag; for a self-closing settings
   // element, Read steps past it and an object with every property null is returned.
   var isEmptyElement = xmlReader.IsEmptyElement;
   if (!xmlReader.Read() || isEmptyElement)
    return data;

   // The only return inside the loop is at an EndElement, which works because each case below
   // consumes its whole child element and leaves the reader on the next sibling or on the parent's
   // end tag.
   while (true)
    switch (xmlReader.NodeType) {
     case global::System.Xml.XmlNodeType.Element:
      // Elements in another namespace, or with an unrecognized local name, are skipped together
      // with their subtree, so unknown content does not stop the read.
      if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
       switch (xmlReader.LocalName) {
        case "DownloadDictationsOnLogin":
         // A repeated element simply overwrites the earlier value, so the last occurrence wins.
         data.DownloadDictationsOnLogin = xmlReader.ReadElementContentAsNullableBoolean();
         break;

        case "HideAvailableUpgrades":
         data.HideAvailableUpgrades = xmlReader.ReadElementContentAsNullableBoolean();
         break;

        case "IsTrainingMode":
         data.IsTrainingMode = xmlReader.ReadElementContentAsNullableBoolean();
         break;

        case "LocalizedLanguage":
         data.LocalizedLanguage = xmlReader.ReadElementContentAsString();
         break;

        case "WorkstationName":
         data.WorkstationName = xmlReader.ReadElementContentAsString();
         break;

        case "Credentials":
         // The nested serializer consumes the whole Credentials element, including its end tag,
         // and returns an empty dictionary for a self-closing one.
         data.Credentials = await internalSerializer2.DeserializeAsync(xmlReader);
         break;

        case "Servers":
         data.Servers = await internalSerializer3.DeserializeAsync(xmlReader);
         break;

        case "InstallationTrackingIdentifier":
         data.InstallationTrackingIdentifier = xmlReader.ReadElementContentAsString();
         break;

        case "LoginWindowSettings":
        data.LoginWindowSettings = await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings>)this).DeserializeAsync(xmlReader);
        break;
        default: await xmlReader.SkipAsync(); break;
       }
      else
       await xmlReader.SkipAsync();
      break;

     // ReadEndElement consumes this element's closing tag so that the caller's own loop continues
     // with the next sibling.
     case global::System.Xml.XmlNodeType.EndElement:
     xmlReader.ReadEndElement();
     return data;
     // Text, whitespace and comments between children fall through to here and are skipped.
     default:
      await xmlReader.SkipAsync();
      break;
    }
   }

  /// <summary>
  /// Only the encrypted forms are written, under the plain names Id, CompanyCode, UserName and
  /// ServerId, so the plain values never reach the XML.
  /// </summary>
  async Task IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>.SerializeAsync(global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials element, XmlWriter xmlWriter) {
   if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);

   if (element.EncryptedId != null)
    xmlWriter.WriteElementString("Id", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.EncryptedId));

   if (element.EncryptedCompanyCode != null)
    xmlWriter.WriteElementString("CompanyCode", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.EncryptedCompanyCode));

   if (element.EncryptedUserName != null)
    xmlWriter.WriteElementString("UserName", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.EncryptedUserName));

   // The LastLogin start tag is left open here for externalSerializer1 to fill and close, the same
   // split every SerializeAsync in this file uses.
   if (element.LastLogin.HasValue) {
    xmlWriter.WriteStartElement("LastLogin", NAMESPACE_ConnectionSettings);
    await externalSerializer1.SerializeAsync(element.LastLogin, xmlWriter);
    }

   if (element.EncryptedServerId != null)
    xmlWriter.WriteElementString("ServerId", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.EncryptedServerId));
   xmlWriter.WriteEndElement();
   }

  /// <summary>
  /// Assigning each Encrypted property also decrypts it into the plain property, so Id,
  /// CompanyCode, UserName and ServerId are filled as a side effect; a value that fails to decrypt
  /// leaves its plain property null.
  /// </summary>
  async Task<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials> IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>.DeserializeAsync(XmlReader xmlReader) {
   var data = new global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials();
   if (!xmlReader.IsStartElement())
    throw new System.InvalidOperationException();

   var isEmptyElement = xmlReader.IsEmptyElement;
   if (!xmlReader.Read() || isEmptyElement)
    return data;

   while (true)
    switch (xmlReader.NodeType) {
     case global::System.Xml.XmlNodeType.Element:
      if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
       switch (xmlReader.LocalName) {
        case "Id":
         // The element named Id holds ciphertext, so it goes to EncryptedId, not to Id.
         data.EncryptedId = xmlReader.ReadElementContentAsString();
         break;

        case "CompanyCode":
         data.EncryptedCompanyCode = xmlReader.ReadElementContentAsString();
         break;

        case "UserName":
         data.EncryptedUserName = xmlReader.ReadElementContentAsString();
         break;

        case "LastLogin":
         data.LastLogin = await externalSerializer1.DeserializeAsync(xmlReader);
         break;

        case "ServerId":
         data.EncryptedServerId = xmlReader.ReadElementContentAsString();
         break;
        default: await xmlReader.SkipAsync(); break;
       }
      else
       await xmlReader.SkipAsync();
      break;

     case global::System.Xml.XmlNodeType.EndElement:
     xmlReader.ReadEndElement();
     return data;
     default:
      await xmlReader.SkipAsync();
      break;
    }
   }

  /// <summary>
  /// Precondition: the caller has opened the Server element; this method writes its children and
  /// closes it.
  /// </summary>
  async Task IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>.SerializeAsync(global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server element, XmlWriter xmlWriter) {
   if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);

   if (element.Id != null)
    xmlWriter.WriteElementString("Id", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id));

   if (element.Name != null)
    xmlWriter.WriteElementString("Name", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Name));

   // Address is written as its Uri.ToString text and is read back with ReadElementContentAsUri.
   if (null != element.Address)
    xmlWriter.WriteElementString("Address", NAMESPACE_ConnectionSettings, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Address.ToString()));

   if (element.LastConnection.HasValue) {
    xmlWriter.WriteStartElement("LastConnection", NAMESPACE_ConnectionSettings);
    await externalSerializer1.SerializeAsync(element.LastConnection, xmlWriter);
    }

   // SortPriority is written with Int32.ToString and read back with
   // ReadElementContentAsNullableInt32.
   if (element.SortPriority.HasValue)
    xmlWriter.WriteElementString("SortPriority", NAMESPACE_ConnectionSettings, element.SortPriority.Value.ToString());
   xmlWriter.WriteEndElement();
   }

  /// <summary>
  /// Same read loop as the other entity types; with a self-closing Server element, every property
  /// stays null, Id included.
  /// </summary>
  async Task<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server> IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>.DeserializeAsync(XmlReader xmlReader) {
   var data = new global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server();
   if (!xmlReader.IsStartElement())
    throw new System.InvalidOperationException();

   var isEmptyElement = xmlReader.IsEmptyElement;
   if (!xmlReader.Read() || isEmptyElement)
    return data;

   while (true)
    switch (xmlReader.NodeType) {
     case global::System.Xml.XmlNodeType.Element:
      if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
       switch (xmlReader.LocalName) {
        case "Id":
         data.Id = xmlReader.ReadElementContentAsString();
         break;

        case "Name":
         data.Name = xmlReader.ReadElementContentAsString();
         break;

        case "Address":
         data.Address = xmlReader.ReadElementContentAsUri();
         break;

        case "LastConnection":
         data.LastConnection = await externalSerializer1.DeserializeAsync(xmlReader);
         break;

        case "SortPriority":
         data.SortPriority = xmlReader.ReadElementContentAsNullableInt32();
         break;
        default: await xmlReader.SkipAsync(); break;
       }
      else
       await xmlReader.SkipAsync();
      break;

     case global::System.Xml.XmlNodeType.EndElement:
     xmlReader.ReadEndElement();
     return data;
     default:
      await xmlReader.SkipAsync();
      break;
    }
   }

  /// <summary>
  /// The window values other than IsMaximized all go through externalSerializer0, and each is
  /// written only when it has a value.
  /// </summary>
  async Task IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings>.SerializeAsync(global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings element, XmlWriter xmlWriter) {
   if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
    xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);

   if (element.IsMaximized.HasValue)
    xmlWriter.WriteElementString("IsMaximized", NAMESPACE_ConnectionSettings, element.IsMaximized.Value.ToString());

   // Each coordinate's start tag is opened here and left for externalSerializer0 to fill and
   // close.
   if (element.Left.HasValue) {
    xmlWriter.WriteStartElement("Left", NAMESPACE_ConnectionSettings);
    await externalSerializer0.SerializeAsync(element.Left, xmlWriter);
    }

   if (element.Top.HasValue) {
    xmlWriter.WriteStartElement("Top", NAMESPACE_ConnectionSettings);
    await externalSerializer0.SerializeAsync(element.Top, xmlWriter);
    }

   if (element.Height.HasValue) {
    xmlWriter.WriteStartElement("Height", NAMESPACE_ConnectionSettings);
    await externalSerializer0.SerializeAsync(element.Height, xmlWriter);
    }

   if (element.Width.HasValue) {
    xmlWriter.WriteStartElement("Width", NAMESPACE_ConnectionSettings);
    await externalSerializer0.SerializeAsync(element.Width, xmlWriter);
    }
   xmlWriter.WriteEndElement();
   }

  /// <summary>
  /// Mirrors the writer above: the four doubles come back through externalSerializer0, and a
  /// missing element leaves its value null.
  /// </summary>
  async Task<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings> IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings>.DeserializeAsync(XmlReader xmlReader) {
   var data = new global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginWindowSettings();
   if (!xmlReader.IsStartElement())
    throw new System.InvalidOperationException();

   var isEmptyElement = xmlReader.IsEmptyElement;
   if (!xmlReader.Read() || isEmptyElement)
    return data;

   while (true)
    switch (xmlReader.NodeType) {
     case global::System.Xml.XmlNodeType.Element:
      if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
       switch (xmlReader.LocalName) {
        case "IsMaximized":
         data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
         break;

        case "Left":
         data.Left = await externalSerializer0.DeserializeAsync(xmlReader);
         break;

        case "Top":
         data.Top = await externalSerializer0.DeserializeAsync(xmlReader);
         break;

        case "Height":
         data.Height = await externalSerializer0.DeserializeAsync(xmlReader);
         break;

        case "Width":
         data.Width = await externalSerializer0.DeserializeAsync(xmlReader);
         break;
        default: await xmlReader.SkipAsync(); break;
       }
      else
       await xmlReader.SkipAsync();
      break;

     case global::System.Xml.XmlNodeType.EndElement:
     xmlReader.ReadEndElement();
     return data;
     default:
      await xmlReader.SkipAsync();
      break;
    }
   }

  /// <summary>
  /// Dictionary keys are not written; only the values are, and on reading the keys are rebuilt from
  /// each value's Id.
  /// </summary>
  private class __InternalSerializer2 : IXmlSerializer<System.Collections.Generic.Dictionary<System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>> {
   private ConnectionSettingsXmlObjectSerializer parent;

   public __InternalSerializer2(ConnectionSettingsXmlObjectSerializer parent) {
    this.parent = parent;
   }

   /// <summary>
   /// The caller has opened the Credentials element; each non-null value becomes a Credential
   /// element written by the parent, and the Credentials element is closed at the end.
   /// </summary>
   async Task IXmlSerializer<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>>.SerializeAsync(System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials> element, XmlWriter xmlWriter) {
    if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
     xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
    foreach (var kv in element) {
     var value = kv.Value;
    // Entries with a null value write nothing, so they are missing from the dictionary after a
    // round trip.
    if (value != null)
     {
     xmlWriter.WriteStartElement("Credential", NAMESPACE_ConnectionSettings);

     await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>)this.parent).SerializeAsync(value, xmlWriter);
     }
    }
    // This also runs for an empty dictionary, which produces an empty Credentials element that
    // reads back as an empty dictionary, not null.
    xmlWriter.WriteEndElement();
    }

   async Task<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>> IXmlSerializer<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>>.DeserializeAsync(XmlReader xmlReader) {
    var data = new System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>();
    if (!xmlReader.IsStartElement())
     throw new System.InvalidOperationException();

    var isEmptyElement = xmlReader.IsEmptyElement;
    if (!xmlReader.Read() || isEmptyElement)
     return data;

    while (true)
     switch (xmlReader.NodeType) {
      case global::System.Xml.XmlNodeType.Element:
       if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
        switch (xmlReader.LocalName) {
         case "Credential":
          var value = await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.LoginCredentials>)this.parent).DeserializeAsync(xmlReader);
          // The key is the decrypted Id, so an entry stored under a different key comes back under
          // its Id, and later elements with the same Id replace earlier ones: entries "a" and "b"
          // that both hold Id "x" are written as two elements and read back as one entry, "x".
          data[value.Id] = value;
          break;
         default: await xmlReader.SkipAsync(); break;
        }
       else
        await xmlReader.SkipAsync();
       break;

      case global::System.Xml.XmlNodeType.EndElement:
      xmlReader.ReadEndElement();
      return data;
      default:
       await xmlReader.SkipAsync();
       break;
     }
    }
   }

  /// <summary>
  /// Same scheme as the Credentials serializer, applied to Server values inside the Servers
  /// element.
  /// </summary>
  private class __InternalSerializer3 : IXmlSerializer<System.Collections.Generic.Dictionary<System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>> {
   private ConnectionSettingsXmlObjectSerializer parent;

   public __InternalSerializer3(ConnectionSettingsXmlObjectSerializer parent) {
    this.parent = parent;
   }

   async Task IXmlSerializer<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>>.SerializeAsync(System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server> element, XmlWriter xmlWriter) {
    if (xmlWriter.LookupPrefix(NAMESPACE_ConnectionSettings) == null)
     xmlWriter.WriteAttributeString("xmlns", "ConnectionSettings", null, NAMESPACE_ConnectionSettings);
    foreach (var kv in element) {
     var value = kv.Value;
    if (value != null)
     {
     // Each non-null value becomes a Server element, which the parent's Server implementation
     // fills and closes.
     xmlWriter.WriteStartElement("Server", NAMESPACE_ConnectionSettings);

     await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>)this.parent).SerializeAsync(value, xmlWriter);
     }
    }
    // Closes the Servers element even when nothing was written inside it.
    xmlWriter.WriteEndElement();
    }

   async Task<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>> IXmlSerializer<System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>>.DeserializeAsync(XmlReader xmlReader) {
    var data = new System.Collections.Generic.Dictionary<global::System.String, global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>();
    if (!xmlReader.IsStartElement())
     throw new System.InvalidOperationException();

    var isEmptyElement = xmlReader.IsEmptyElement;
    if (!xmlReader.Read() || isEmptyElement)
     return data;

    while (true)
     switch (xmlReader.NodeType) {
      case global::System.Xml.XmlNodeType.Element:
       if (xmlReader.NamespaceURI == NAMESPACE_ConnectionSettings)
        switch (xmlReader.LocalName) {
         case "Server":
          var value = await ((IXmlSerializer<global::Solridex.InScribe.Subsystems.ConnectionSettings.Entities.Server>)this.parent).DeserializeAsync(xmlReader);
          // Keyed by the Id read from the element, so for repeated Ids the last Server element
          // wins.
          data[value.Id] = value;
          break;
         default: await xmlReader.SkipAsync(); break;
        }
       else
        await xmlReader.SkipAsync();
       break;

      case global::System.Xml.XmlNodeType.EndElement:
      xmlReader.ReadEndElement();
      return data;
      default:
       await xmlReader.SkipAsync();
       break;
     }
    }
   }
  } // class
 } // ns
