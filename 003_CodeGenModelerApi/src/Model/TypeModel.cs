/*
 * Shapes for type lists, element creation requests and API results, plus the abstract editor bases
 * for typed elements and features. TypedElementEditor refers to its type by TypeId, which
 * EditorPropertyConverter maps to and from the model's Type property.
 */
using CodeGen.Model;
using Yellicode.Core;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    public class TypeInfo : ElementInfo
    {
        public string PackageName { get; set; }
    }

    public class CreateElementCommand
    {
        public string ElementName { get; set; }
        public ElementType ElementType { get; set; }
        public ModelKind ModelKind { get; set; }
        public string OwnerId { get; set; }
        public VisibilityKind? Visibility { get; set; }
    }

    public abstract class TypedElementEditor : ElementEditor
    {
        public bool IsOrdered { get; set; }
        public bool IsUnique { get; set; }
        public string Multiplicity { get; set; }
        public string TypeId { get; set; }
    }

    public abstract class FeatureEditor : TypedElementEditor
    {
        public bool IsLeaf { get; set; }
        public bool IsStatic { get; set; }
        public VisibilityKind? Visibility { get; set; }
    }

    /// <summary>
    /// Base result of API calls; FileCommandResult extends it with document state.
    /// </summary>
    public class ApiResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
    }
}
