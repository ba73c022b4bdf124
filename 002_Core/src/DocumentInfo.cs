/*
 * Bundles an open document with its file name and unsaved-changes flag.
 */
using CodeGen.Model;

namespace CodeGen.Modeler.Services
{
    public class DocumentInfo
    {
        public IDocument Document { get; set; }
        public bool IsDirty { get; set; }
        public string FileName { get; set; }
    }
}
