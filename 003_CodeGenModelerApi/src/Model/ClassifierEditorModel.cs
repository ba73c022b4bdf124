/*
 * Editor and info shapes for generalizations, interface realizations, stereotypes, enumerations
 * and other classifiers are passed between the API and the model. Editor classes refer to other
 * elements by id strings such as GeneralId, ContractId and BaseTypeId, which
 * EditorPropertyConverter resolves to model elements on update. StereotypeInfo.Create builds a
 * stereotype summary that includes the ids of all its parents.
 */
using CodeGen.Model;
using Yellicode.Core;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    public class InterfaceRealizationEditor : ElementEditor
    {
        /// <summary>
        /// Maps to the model's Contract property through GetElementIfVisible&lt;IInterface&gt;; a
        /// null value sets Contract to null.
        /// </summary>
        public string ContractId { get; set; }
    }

    /// <summary>
    /// Editor information for a generalization.
    /// </summary>
    public class GeneralizationEditor : ElementEditor
    {
        public string GeneralId { get; set; }
        public bool IsSubstitutable { get; set; }
        public ElementType OwnerElementType { get; set; }
    }

    public class StereotypeEditor : ClassEditor
    {
        /// <summary>
        /// Sent back as a JSON array, which ConvertToStereotypeExtensions turns into one stereotype
        /// extension per entry.
        /// </summary>
        public ICollection<ElementType> Extends { get; set; }
        /// <summary>
        /// The element types that this stereotype can extend.
        /// </summary>
        public ICollection<ElementType> ExtendsOptions { get; set; }
        public ICollection<ElementType> ParentExtends { get; set; }
    }

    public class EnumerationEditor : ClassifierEditor
    {
        public string BaseTypeId { get; set; }
        public ICollection<EnumerationLiteralInfo> EnumLiterals { get; set; }
    }

    public class ClassEditor : ClassifierEditor
    {
        public bool IsActive { get; set; }
    }

    public class DataTypeEditor : ClassifierEditor
    {
    }

    public class InterfaceEditor : ClassifierEditor
    {
    }

    public class StereotypeInfo : ElementInfo
    {
        public ICollection<string> BaseStereotypes { get; set; }

        public StereotypeInfo()
        {
        }

        public StereotypeInfo(string elementId, ElementType elementType, string name, ICollection<string> baseStereotypes, string comments = null)
            : base(elementId, elementType, name, comments)
        {
            this.BaseStereotypes = baseStereotypes;
        }

        public static StereotypeInfo Create(IStereotype stereotype)
        {
            // Takes the id of every stereotype that GetAllParents returns, so the client receives
            // inherited stereotypes as plain ids.
            var baseStereotypeIds = stereotype.GetAllParents().Select(p => p.Id).ToList();
            return new StereotypeInfo(stereotype.Id, stereotype.ElementType, stereotype.Name, baseStereotypeIds, stereotype.GetFirstCommentBody());
        }
    }

    public class ProfileApplicationInfo
    {
        public ICollection<ElementInfo> ApplicableProfiles { get; set; }
        /// <summary>
        /// Ids of applied profiles, in the same form ToEditorProperty produces for the
        /// AppliedProfiles property.
        /// </summary>
        public ICollection<string> AppliedProfiles { get; set; }
        public ICollection<string> ParentAppliedProfiles { get; set; }
    }
}
