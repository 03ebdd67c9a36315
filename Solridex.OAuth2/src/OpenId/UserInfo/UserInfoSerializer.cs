/*
 * Converts user profiles and their nested addresses to and from JSON objects, with one class
 * implementing the serializer interface for both types. The profile writer hands the address to
 * the address writer through a cast to IJsonSerializer<AddressInfo>, and the profile reader does
 * the same when it meets an address member. Both writers omit null properties, and both readers
 * match snake_case member names, skip every other member and turn JSON null into a null object.
 */
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using System;
using System.Threading.Tasks;

namespace Solridex.OAuth2.OpenId.UserInfo
{
    /// <summary>
    /// Both interface implementations are explicit, so code outside the class, and the class
    /// itself, reach each method only through a cast to the matching interface.
    /// </summary>
    public class UserInfoSerializer : IJsonSerializer<AddressInfo>, IJsonSerializer<UserInfo>
    {
        public UserInfoSerializer()
        {
        }

        /// <summary>
        /// Writes an address as an object holding only its non-null parts; an address with just
        /// Country set comes out with the single member country.
        /// </summary>
        async Task IJsonSerializer<AddressInfo>.SerializeAsync(AddressInfo element, IJsonWriter jsonWriter)
        {
            if (element is null)
            {
                jsonWriter.WriteNull();
                return;
            }

            jsonWriter.WriteStartObject();

            // Each address part follows the same shape: skip if null, otherwise write the name and
            // then the string value.
            if (element.Formatted is { } formattedAddress)
            {
                jsonWriter.WritePropertyName("formatted");
                await StringSerializer.Instance.SerializeAsync(formattedAddress, jsonWriter);
            }

            if (element.StreetAddress is { } streetAddress)
            {
                jsonWriter.WritePropertyName("street_address");
                await StringSerializer.Instance.SerializeAsync(streetAddress, jsonWriter);
            }

            if (element.Locality is { } locality)
            {
                jsonWriter.WritePropertyName("locality");
                await StringSerializer.Instance.SerializeAsync(locality, jsonWriter);
            }

            if (element.Region is { } region)
            {
                jsonWriter.WritePropertyName("region");
                await StringSerializer.Instance.SerializeAsync(region, jsonWriter);
            }

            if (element.PostalCode is { } postalCode)
            {
                jsonWriter.WritePropertyName("postal_code");
                await StringSerializer.Instance.SerializeAsync(postalCode, jsonWriter);
            }

            if (element.Country is { } country)
            {
                jsonWriter.WritePropertyName("country");
                await StringSerializer.Instance.SerializeAsync(country, jsonWriter);
            }

            // An address with every part null still writes an empty object rather than JSON null;
            // only a null AddressInfo writes null.
            jsonWriter.WriteEndObject();

            await Task.CompletedTask;
        }

        /// <summary>
        /// Reads the six address members into a new AddressInfo; parts whose members are absent
        /// stay null.
        /// </summary>
        async Task<AddressInfo> IJsonSerializer<AddressInfo>.DeserializeAsync(IJsonReader jsonReader)
        {
            // A JSON null address gives back null, so UserInfo.Address stays null rather than
            // holding an empty address.
            if (jsonReader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var data = new AddressInfo();

            // Every branch consumes the current member's value: known names through
            // StringSerializer, unknown ones through SkipAsync.
            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
            {
                switch (propertyName)
                {
                    case "formatted":
                        data.Formatted = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "street_address":
                        data.StreetAddress = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "locality":
                        data.Locality = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "region":
                        data.Region = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "postal_code":
                        data.PostalCode = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "country":
                        data.Country = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    // Unknown address members are dropped and do not survive a write back.
                    default:
                        await jsonReader.SkipAsync();
                        break;
                }
            });

            return data;
        }

        /// <summary>
        /// Writes the profile members in the order below, which differs from the property order in
        /// UserInfo: for example address, preferred_username, picture and website come after
        /// phone_number_verified. Null properties are left out.
        /// </summary>
        async Task IJsonSerializer<UserInfo>.SerializeAsync(UserInfo element, IJsonWriter jsonWriter)
        {
            // A null profile writes JSON null, which the reader below turns back into null.
            if (element is null)
            {
                jsonWriter.WriteNull();
                return;
            }

            jsonWriter.WriteStartObject();

            // A profile with only Sub and Email set produces an object with exactly two members,
            // sub then email.
            if (element.Sub is { } id)
            {
                jsonWriter.WritePropertyName("sub");
                await StringSerializer.Instance.SerializeAsync(id, jsonWriter);
            }

            if (element.Name is { } name)
            {
                jsonWriter.WritePropertyName("name");
                await StringSerializer.Instance.SerializeAsync(name, jsonWriter);
            }

            if (element.Nickname is { } nickname)
            {
                jsonWriter.WritePropertyName("nickname");
                await StringSerializer.Instance.SerializeAsync(nickname, jsonWriter);
            }

            if (element.GivenName is { } givenName)
            {
                jsonWriter.WritePropertyName("given_name");
                await StringSerializer.Instance.SerializeAsync(givenName, jsonWriter);
            }

            if (element.MiddleName is { } middleName)
            {
                jsonWriter.WritePropertyName("middle_name");
                await StringSerializer.Instance.SerializeAsync(middleName, jsonWriter);
            }

            if (element.FamilyName is { } familyName)
            {
                jsonWriter.WritePropertyName("family_name");
                await StringSerializer.Instance.SerializeAsync(familyName, jsonWriter);
            }

            // URI claims go through AbsoluteUriSerializer on both the write and read paths.
            if (element.Profile is { } profile)
            {
                jsonWriter.WritePropertyName("profile");
                await AbsoluteUriSerializer.Instance.SerializeAsync(profile, jsonWriter);
            }

            if (element.Zoneinfo is { } zoneInfo)
            {
                jsonWriter.WritePropertyName("zoneinfo");
                await StringSerializer.Instance.SerializeAsync(zoneInfo, jsonWriter);
            }

            if (element.Locale is { } locale)
            {
                jsonWriter.WritePropertyName("locale");
                await StringSerializer.Instance.SerializeAsync(locale, jsonWriter);
            }

            // CreatedAt and UpdatedAt are passed through as strings, so no date parsing or
            // formatting happens here.
            if (element.CreatedAt is { } createdAt)
            {
                jsonWriter.WritePropertyName("created_at");
                await StringSerializer.Instance.SerializeAsync(createdAt, jsonWriter);
            }

            if (element.UpdatedAt is { } updatedAt)
            {
                jsonWriter.WritePropertyName("updated_at");
                await StringSerializer.Instance.SerializeAsync(updatedAt, jsonWriter);
            }

            if (element.Email is { } email)
            {
                jsonWriter.WritePropertyName("email");
                await StringSerializer.Instance.SerializeAsync(email, jsonWriter);
            }

            // The pattern unwraps the bool?, so a null flag writes nothing while false still
            // writes the member; the unwrapped bool is converted back to bool? for
            // NullableBooleanSerializer.
            if (element.EmailVerified is { } emailVerified)
            {
                jsonWriter.WritePropertyName("email_verified");
                await NullableBooleanSerializer.Instance.SerializeAsync(emailVerified, jsonWriter);
            }

            // phone_number is kept as a plain string; no format check happens here.
            if (element.PhoneNumber is { } phoneNumber)
            {
                jsonWriter.WritePropertyName("phone_number");
                await StringSerializer.Instance.SerializeAsync(phoneNumber, jsonWriter);
            }

            if (element.PhoneNumberVerified is { } phoneNumberVerified)
            {
                jsonWriter.WritePropertyName("phone_number_verified");
                await NullableBooleanSerializer.Instance.SerializeAsync(phoneNumberVerified, jsonWriter);
            }

            // The nested address is written inside this object by the AddressInfo implementation
            // on the same instance; the cast is needed because that method is only reachable
            // through its interface.
            if (element.Address is { } address)
            {
                jsonWriter.WritePropertyName("address");
                await (this as IJsonSerializer<AddressInfo>).SerializeAsync(address, jsonWriter);
            }

            // The member name preferred_username differs in shape from PreferredUserName, so a
            // rename must keep this write and the matching read case aligned.
            if (element.PreferredUserName is { } preferredUserName)
            {
                jsonWriter.WritePropertyName("preferred_username");
                await StringSerializer.Instance.SerializeAsync(preferredUserName, jsonWriter);
            }

            if (element.Picture is { } picture)
            {
                jsonWriter.WritePropertyName("picture");
                await AbsoluteUriSerializer.Instance.SerializeAsync(picture, jsonWriter);
            }

            if (element.Website is { } website)
            {
                jsonWriter.WritePropertyName("website");
                await AbsoluteUriSerializer.Instance.SerializeAsync(website, jsonWriter);
            }

            if (element.Gender is { } gender)
            {
                jsonWriter.WritePropertyName("gender");
                await StringSerializer.Instance.SerializeAsync(gender, jsonWriter);
            }

            if (element.Birthdate is { } birthday)
            {
                jsonWriter.WritePropertyName("birthdate");
                await StringSerializer.Instance.SerializeAsync(birthday, jsonWriter);
            }

            // user_id is written last and read into UserId; it is a separate member from sub.
            if (element.UserId is { } userId)
            {
                jsonWriter.WritePropertyName("user_id");
                await StringSerializer.Instance.SerializeAsync(userId, jsonWriter);
            }

            // Closes the profile object; the nested address writer above has already closed its
            // own object.
            jsonWriter.WriteEndObject();

            await Task.CompletedTask;
        }

        /// <summary>
        /// Fills a new UserInfo from whichever of the named members appear, leaving the rest null;
        /// each known member has one case here, so adding a property needs a matching case and a
        /// matching write in SerializeAsync.
        /// </summary>
        async Task<UserInfo> IJsonSerializer<UserInfo>.DeserializeAsync(IJsonReader jsonReader)
        {
            // A JSON null profile yields null instead of an empty UserInfo.
            if (jsonReader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var data = new UserInfo();

            // The second callback argument is ignored; only the member name drives the switch.
            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
            {
                switch (propertyName)
                {
                    case "sub":
                        data.Sub = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "name":
                        data.Name = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "nickname":
                        data.Nickname = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "given_name":
                        data.GivenName = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "middle_name":
                        data.MiddleName = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "family_name":
                        data.FamilyName = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "profile":
                        data.Profile = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "zoneinfo":
                        data.Zoneinfo = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "locale":
                        data.Locale = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "created_at":
                        data.CreatedAt = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "updated_at":
                        data.UpdatedAt = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "email":
                        data.Email = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    // Read with the same nullable serializer used for writing, so the value lands
                    // in the bool? property without conversion.
                    case "email_verified":
                        data.EmailVerified = await NullableBooleanSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "phone_number":
                        data.PhoneNumber = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "phone_number_verified":
                        data.PhoneNumberVerified = await NullableBooleanSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    // The nested object is consumed by the address reader, so its members such as
                    // country are not seen by this switch.
                    case "address":
                        data.Address = await (this as IJsonSerializer<AddressInfo>).DeserializeAsync(jsonReader);
                        break;

                    case "preferred_username":
                        data.PreferredUserName = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "picture":
                        data.Picture = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "website":
                        data.Website = await AbsoluteUriSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "gender":
                        data.Gender = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "birthdate":
                        data.Birthdate = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "user_id":
                        data.UserId = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    // Claims outside this list are dropped, so a profile read and written again
                    // keeps only the members named above.
                    default:
                        await jsonReader.SkipAsync();
                        break;
                }
            });

            return data;
        }
    }
}
