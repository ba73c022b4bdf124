/*
 * Deserializes three kinds of non-element data: tagged values, stereotype extensions and document
 * references. It picks the concrete class from the requested interface type, creates it empty and
 * has the serializer fill it from the JSON object. Serializer registers it. Because CanWrite is
 * false, Json.NET writes these types without it.
 */
using System;
using System.Reflection;
using CodeGen.Model.Serializable;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CodeGen.Model.Serialization
{
    /// <summary>
    /// A <see cref="JsonConverter"/> capable of deserializing non-element data.
    /// </summary>
    internal class NonElementDataConverter : JsonConverter
    {
        private readonly TypeInfo _taggedValueSpecificationDataTypeInfo;
        private readonly TypeInfo _stereotypeExtensionDataTypeInfo;
        private readonly TypeInfo _documentReferenceDataTypeInfo;

        public override bool CanWrite => false;

        public override bool CanRead => true;

        public NonElementDataConverter()
        {            
            _taggedValueSpecificationDataTypeInfo = typeof(ITaggedValueSpecificationData).GetTypeInfo();
            _stereotypeExtensionDataTypeInfo = typeof(IStereotypeExtensionData).GetTypeInfo();
            _documentReferenceDataTypeInfo = typeof(IDocumentReferenceData).GetTypeInfo();
        }

        /// <summary>
        /// Reads one JSON object into a new concrete instance; existingValue is not reused, so each
        /// call returns a new object.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object result;

            TypeInfo objectTypeInfo = objectType.GetTypeInfo();
            // The checks run in this order, so a type that implements more than one of the
            // interfaces gets the first match. The type is resolved before anything is read, so an
            // unsupported type throws without consuming the reader.
            if (_taggedValueSpecificationDataTypeInfo.IsAssignableFrom(objectTypeInfo))
            {
                result = new TaggedValueSpecificationData();
            }
            else if (_stereotypeExtensionDataTypeInfo.IsAssignableFrom(objectTypeInfo))
            {
                result = new StereotypeExtensionData();
            }
            else if (_documentReferenceDataTypeInfo.IsAssignableFrom(objectTypeInfo))
            {
                result = new DocumentReferenceData();
            }
            else
            {
                throw new NotSupportedException($"Type '{objectType}' is not supported.");
            }

            // Load the JSON object 
            var jo = JObject.Load(reader);
            // Populate the data to fill it with the deserialized data
            serializer.Populate(jo.CreateReader(), result);
            // The members were filled from the JObject copy, because the original reader has
            // already moved past the object.
            return result;
        }

        /// <summary>
        /// Also matches concrete classes such as TaggedValueSpecificationData, because
        /// IsAssignableFrom accepts implementing types.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            TypeInfo objectTypeInfo = objectType.GetTypeInfo();
            return  _taggedValueSpecificationDataTypeInfo.IsAssignableFrom(objectTypeInfo) ||
                    _stereotypeExtensionDataTypeInfo.IsAssignableFrom(objectTypeInfo) ||
                    _documentReferenceDataTypeInfo.IsAssignableFrom(objectTypeInfo);
        }

        /// <summary>
        /// Serialization method - not supported.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter"/> to write to.</param><param name="value">The value.</param><param name="serializer">The calling serializer.</param>
        /// <exception cref="InvalidOperationException">The converter is intended for deserialization only.</exception>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Json.NET never calls this while CanWrite is false; only a direct caller gets this
            // exception.
            throw new InvalidOperationException(
                "The TaggedValueSpecificationDataConverter is intended for deserialization only.");
        }
    }
}
