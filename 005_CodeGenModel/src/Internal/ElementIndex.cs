using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model
{
    /// <summary>
    /// Single shared id-to-element lookup across the primitives and every document registered since
    /// the last Clear.
    /// </summary>
    internal class ElementIndex
    {
        public static readonly ElementIndex Instance = new ElementIndex();

        // Each included document has their own simple data object -> element mapping. In addition, there
        // is a base mapping for primitives.
        private readonly DocumentElementIndex _primitivesIndex;
        private readonly IDictionary<IDocument, DocumentElementIndex> _indices = new Dictionary<IDocument, DocumentElementIndex>();

        private ElementIndex()
        {
            Primitives = CodeGen.Model.Primitives.EnumerateAll().ToList();
            _primitivesIndex = new DocumentElementIndex(Primitives);
        }

        public List<IPrimitiveType> Primitives { get; }

        /// <summary>
        /// Drops document indices only; the primitives index survives every Clear.
        /// </summary>
        public void Clear()
        {
            _indices.Clear();
        }

        /// <summary>
        /// Throws if the same document is added twice between Clears.
        /// </summary>
        public void AddDocumentIndex(IDocument document, DocumentElementIndex index)
        {
            _indices.Add(document, index);
        }

        public IEnumerable<IElement> GetAllElements(IDocument document)
        {
            // An unknown document yields an empty list, never null.
            if (!_indices.TryGetValue(document, out DocumentElementIndex index))
                return new List<IElement>();
            return index.GetAll();
        }

        public bool TryGetValue<TElement>(string elementId, out TElement element) where TElement : class, IElement
        {
            // Check primitives first, as these are always there
            if (_primitivesIndex.TryGetValue(elementId, out element))
                return true;

            // Not found? Search through the indices of all loaded documents:
            foreach (KeyValuePair<IDocument, DocumentElementIndex> entry in _indices)
            {
                // Take the first element found
                if (entry.Value.TryGetValue(elementId, out element))
                    return true;
            }

            element = default(TElement);
            return false;
        }

        /// <summary>
        /// Matches on id alone and checks the type afterwards. If the first match has another type,
        /// the result is null, even when a later document holds one of the right type.
        /// </summary>
        public TElement FindElement<TElement>(string id) where TElement : class, IElement
        {
            if (TryGetValue(id, out IElement element) && element is TElement typed)
                return typed;
            return null;
        }
    }
}
