/*
 * Reads and writes model documents as JSON through Json.NET. One settings object, built once in
 * the static constructor, is shared by every call. Writing a document first converts it to its
 * data form with ModelToDataConverter. Reading returns that data form, and the registered
 * converters choose concrete classes for interface-typed members.
 */
using System.IO;
using CodeGen.Model.Serializable;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CodeGen.Model.Serialization
{
    public class Serializer
    {
        private static readonly JsonSerializerSettings _serializerSettings;

        static Serializer()
        {
            // Null and default values are left out, so a false flag or a zero number is not
            // written at all.
            _serializerSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                Formatting = Formatting.Indented
            };
            // Enum values are written as camel-cased names, so ElementType.PrimitiveType becomes
            // primitiveType.
            _serializerSettings.Converters.Add(new StringEnumConverter(true));
            _serializerSettings.Converters.Add(new ElementDataConverter());
            _serializerSettings.Converters.Add(new NonElementDataConverter());
            _serializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();
        }

        public static void Serialize(TextWriter textWriter, IDocument document, string baseDirectory)
        {
            // Convert the model document to its serialized data equivalent
            var converter = new ModelToDataConverter();
            IDocumentData documentData = converter.Convert(document, baseDirectory);
            Serialize(textWriter, documentData);
        }

        public static void Serialize(TextWriter textWriter, IDocumentData documentData)
        {
            JsonSerializer jsonSerializer = JsonSerializer.Create(_serializerSettings);
            jsonSerializer.Serialize(textWriter, documentData);
        }

        public static IDocumentData DeSerialize(TextReader textReader)
        {
            IDocumentData result;
            // Disposing the JsonTextReader also closes textReader, because CloseInput is left at
            // its default.
            using (var jsonTextReader = new JsonTextReader(textReader))
            {
                JsonSerializer jsonSerializer = JsonSerializer.Create(_serializerSettings);
                result = jsonSerializer.Deserialize<DocumentData>(jsonTextReader);
            }

            return result;
        }
    }
}
