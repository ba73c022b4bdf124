using System;
using System.Reflection;
using CodeGen.Model.Serializable;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CodeGen.Model.Serialization
{
    /// <summary>
    /// A <see cref="JsonConverter"/> capable of deserializing <see cref="IElementData"/>.
    /// </summary>
    internal class ElementDataConverter : JsonConverter
    {
        private readonly TypeInfo _elementDataTypeInfo;

        public override bool CanWrite => false;

        public override bool CanRead => true;

        public ElementDataConverter()
        {            
            _elementDataTypeInfo = typeof(IElementData).GetTypeInfo();
        }

        /// <summary>
        /// Reads the whole object first so the elementType discriminator can choose the concrete
        /// IElementData class before any other property is bound.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Load the JSON object 
            JObject jo = JObject.Load(reader);

            // Peek at the element type
            JToken elementTypeToken = jo["elementType"];
            // The key is camelCase because the Serializer's contract resolver writes property
            // names that way.
            if (elementTypeToken == null)
            {
                throw new DocumentLoadException($"Element type is missing at JSON token '{reader.Path}'.");
            }

            string elementTypeString = elementTypeToken.Value<string>();
            // Parsing ignores case; an unrecognised value makes Enum.Parse throw ArgumentException
            // rather than DocumentLoadException.
            var elementType = (ElementType)Enum.Parse(typeof(ElementType), elementTypeString, true);
            IElementData elementData = ElementDataFactory.Create(elementType);

            // Populate elementData to fill it with the deserialized data
            serializer.Populate(jo.CreateReader(), elementData);
            return elementData;
        }

        public override bool CanConvert(Type objectType)
        {
            TypeInfo objectTypeInfo = objectType.GetTypeInfo();
            return _elementDataTypeInfo.IsAssignableFrom(objectTypeInfo);
        }

        /// <summary>
        /// Serialization method - not supported.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter"/> to write to.</param><param name="value">The value.</param><param name="serializer">The calling serializer.</param>
        /// <exception cref="InvalidOperationException">The ElementDataConverter is intended for deserialization only.</exception>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new InvalidOperationException(
                $"The {nameof(ElementDataConverter)} is intended for deserialization only.");
        }
    }
}
