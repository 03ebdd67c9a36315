/*
 * Turns key sets and single keys to and from JSON objects through one class that implements the
 * serializer interface for both types. A key set is written as an object whose keys member is an
 * array, and each array element goes back through the single-key methods via a collection
 * serializer built in the constructor. Single keys map their standard members to properties and
 * carry any other member as a string in KeyTypeParameters, so such members are written back after
 * the known ones. Null objects become JSON null and JSON null becomes null.
 */
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.Core.Json.Serializers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solridex.OAuth2.Jwk
{
    public class JwkDataSerializer : IJsonSerializer<JwkDataList>, IJsonSerializer<JwkData>
    {
        /// <summary>
        /// Serializes the keys array; each element is handed to this class's own JwkData methods.
        /// </summary>
        private readonly IJsonSerializer<IReadOnlyCollection<JwkData>> listSerializer0;

        /// <summary>
        /// Reads and writes key_ops string arrays.
        /// </summary>
        private readonly IJsonSerializer<IReadOnlyCollection<string>> listSerializer1;

        /// <summary>
        /// Reads and writes x5c certificate chain arrays; it is built the same way as the key_ops
        /// serializer but kept as a separate instance.
        /// </summary>
        private readonly IJsonSerializer<IReadOnlyCollection<string>> listSerializer2;

        public JwkDataSerializer()
        {
            // The cast picks which of the two implemented serializer interfaces is wrapped, since
            // this alone matches both and the element type could not be inferred.
            listSerializer0 = ReadOnlyCollectionSerializer.Create((IJsonSerializer<JwkData>)this);
            listSerializer1 = ReadOnlyCollectionSerializer.Create(StringSerializer.Instance);
            listSerializer2 = ReadOnlyCollectionSerializer.Create(StringSerializer.Instance);
        }

        /// <summary>
        /// Writes an object with at most one member, keys; a null list leaves the object empty,
        /// while an empty list is still passed to the list serializer.
        /// </summary>
        async Task IJsonSerializer<JwkDataList>.SerializeAsync(JwkDataList element, IJsonWriter jsonWriter)
        {
            if (element is null)
            {
                jsonWriter.WriteNull();
                return;
            }

            jsonWriter.WriteStartObject();

            if (element.Keys is { } keyDataList)
            {
                jsonWriter.WritePropertyName("keys");
                await listSerializer0.SerializeAsync(keyDataList, jsonWriter);
            }

            jsonWriter.WriteEndObject();

            await Task.CompletedTask;
        }

        /// <summary>
        /// Builds an empty JwkDataList first and fills Keys only if a keys member appears, so an
        /// object without one yields a result whose Keys is null; other members are skipped.
        /// </summary>
        async Task<JwkDataList> IJsonSerializer<JwkDataList>.DeserializeAsync(IJsonReader jsonReader)
        {
            if (jsonReader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var data = new JwkDataList();

            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
            {
                if (propertyName == "keys")
                {
                    var keys = await listSerializer0.DeserializeAsync(jsonReader);
                    // The collection from the list serializer is copied into a List because Keys
                    // is declared as List.
                    data.Keys = keys.ToList();
                }
                else
                {
                    await jsonReader.SkipAsync();
                }
            });

            return data;
        }

        /// <summary>
        /// Writes the known members in a fixed order, kty, kid, use, alg, key_ops, x5t, x5t#S256,
        /// x5c, and omits each one that is null instead of writing a JSON null.
        /// </summary>
        async Task IJsonSerializer<JwkData>.SerializeAsync(JwkData element, IJsonWriter jsonWriter)
        {
            if (element is null)
            {
                jsonWriter.WriteNull();
                return;
            }

            jsonWriter.WriteStartObject();

            if (element.KeyType is { } keyType)
            {
                jsonWriter.WritePropertyName("kty");
                await StringSerializer.Instance.SerializeAsync(keyType, jsonWriter);
            }

            if (element.KeyId is { } keyId)
            {
                jsonWriter.WritePropertyName("kid");
                await StringSerializer.Instance.SerializeAsync(keyId, jsonWriter);
            }

            if (element.Use is { } use)
            {
                jsonWriter.WritePropertyName("use");
                await StringSerializer.Instance.SerializeAsync(use, jsonWriter);
            }

            if (element.Algorithm is { } algorithm)
            {
                jsonWriter.WritePropertyName("alg");
                await StringSerializer.Instance.SerializeAsync(algorithm, jsonWriter);
            }

            // Matches any read-only collection of strings, and the same holds for the
            // certificate chain.
            if (element.KeyOperations is IReadOnlyCollection<string> keyOperations)
            {
                jsonWriter.WritePropertyName("key_ops");
                await listSerializer1.SerializeAsync(keyOperations, jsonWriter);
            }

            if (element.CertificateThumbprintSHA1 is { } certificateThumbprintSHA1)
            {
                jsonWriter.WritePropertyName("x5t");
                await StringSerializer.Instance.SerializeAsync(certificateThumbprintSHA1, jsonWriter);
            }

            if (element.CertificateThumbprintSHA256 is { } certificateThumbprintSHA256)
            {
                jsonWriter.WritePropertyName("x5t#S256");
                await StringSerializer.Instance.SerializeAsync(certificateThumbprintSHA256, jsonWriter);
            }

            if (element.CertificateChain is IReadOnlyCollection<string> certificateChain)
            {
                jsonWriter.WritePropertyName("x5c");
                await listSerializer2.SerializeAsync(certificateChain, jsonWriter);
            }

            // Extra members are written last, each as a string property named by its dictionary
            // key; for example an entry custom mapped to value1 becomes the member custom with the
            // string value value1.
            if (element.KeyTypeParameters is { } keyTypeParameters)
            {
                foreach (var pair in keyTypeParameters)
                {
                    await jsonWriter.WritePropertyAsync(pair.Key, pair.Value, StringSerializer.Instance);
                }
            }

            jsonWriter.WriteEndObject();
        }

        /// <summary>
        /// Known member names fill the matching properties; any other name is read as a string and
        /// added to KeyTypeParameters under that name, which keeps key-specific parameters
        /// available for the write path.
        /// </summary>
        async Task<JwkData> IJsonSerializer<JwkData>.DeserializeAsync(IJsonReader jsonReader)
        {
            if (jsonReader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var data = new JwkData();

            await jsonReader.DeserializePropertiesAsync(async (propertyName, _) =>
            {
                switch (propertyName)
                {
                    case "kty":
                        data.KeyType = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "kid":
                        data.KeyId = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "use":
                        data.Use = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "alg":
                        data.Algorithm = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "key_ops":
                        var list0 = await listSerializer1.DeserializeAsync(jsonReader);
                        // Copied into a List before it is stored on the key.
                        data.KeyOperations = list0.ToList();
                        break;

                    case "x5t":
                        data.CertificateThumbprintSHA1 = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "x5t#S256":
                        data.CertificateThumbprintSHA256 = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        break;

                    case "x5c":
                        var list1 = await listSerializer2.DeserializeAsync(jsonReader);
                        data.CertificateChain = list1.ToList();
                        break;

                    default:
                        var value = await StringSerializer.Instance.DeserializeAsync(jsonReader);
                        // Dictionary.Add throws if the same name is added twice, so a key object
                        // with a repeated unknown member fails to deserialize.
                        data.KeyTypeParameters.Add(propertyName, value);
                        break;
                }
            });

            return data;
        }
    }
}
