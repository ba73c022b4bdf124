/*
 * Serializable form of a tagged value that holds its definition as an id string instead of a
 * property reference. The parameterless constructor lets NonElementDataConverter create an empty
 * instance before filling it.
 */
using Newtonsoft.Json;

namespace CodeGen.Model.Serializable
{
    public class TaggedValueSpecificationData : ITaggedValueSpecificationData
    {
        public string Definition { get; set; }
        public IValueSpecificationData Specification { get; set; }

        public TaggedValueSpecificationData() { }

        public TaggedValueSpecificationData(string definitionId, IValueSpecificationData specification)
        {
            Definition = definitionId;
            Specification = specification;
        }
    }
}
