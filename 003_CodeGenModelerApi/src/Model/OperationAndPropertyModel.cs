/*
 * Member-level shapes for operations, parameters and properties. The Info classes carry
 * display-ready strings for lists, such as Type, Visibility and ReturnType as text. The Editor
 * classes carry typed values for editing a single element. Editor DefaultValue fields are
 * ValueSpecificationEditor objects, matching the defaultValue.stringValue nested updates that
 * EditorPropertyConverter reports.
 */
using CodeGen.Model;
using Yellicode.Core;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace CodeGen.Modeler.Api.Model
{
    /// <summary>
    /// An operation definition in the DOM.
    /// </summary>
    public class OperationInfo : MemberInfo
    {
        public string Classifier { get; set; }
        public string InOutParameters { get; set; }
        public string ReturnType { get; set; }
        public string Visibility { get; set; }
    }


    public class OperationEditor : FeatureEditor
    {
        public bool IsAbstract { get; set; }
        public bool IsConstructor { get; set; }
        public bool IsQuery { get; set; }
        public ICollection<ParameterInfo> Parameters { get; set; }
    }

    /// <summary>
    /// A parameter definition in the DOM.
    /// </summary>
    public class ParameterInfo
    {
        public string DefaultValue { get; set; }
        public string Direction { get; set; }
        public string ElementId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public class ParameterEditor : TypedElementEditor
    {
        /// <summary>
        /// ToEditorProperty reports a parameter's default value change with parent "defaultValue"
        /// and name "stringValue", reading the parameter's own DefaultValue.
        /// </summary>
        public ValueSpecificationEditor DefaultValue { get; set; }
        public ParameterDirectionKind Direction { get; set; }
        public bool IsException { get; set; }
        public bool IsStream { get; set; }
    }

    public class PropertyEditor : FeatureEditor
    {
        public AggregationKind Aggregation { get; set; }
        /// <summary>
        /// Same nested defaultValue.stringValue shape as for parameters, read from the property's
        /// DefaultValue.
        /// </summary>
        public ValueSpecificationEditor DefaultValue { get; set; }
        public bool IsAssociationEnd { get; set; }
        public bool IsDerived { get; set; }
        public bool IsDerivedUnion { get; set; }
        public bool IsID { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsTagDefinition { get; set; }
    }

    /// <summary>
    /// A property definition in the DOM.
    /// </summary>
    public class PropertyInfo : MemberInfo
    {
        public string AssociationId { get; set; }
        public bool CanMakeAssociation { get; set; }
        public string Classifier { get; set; }
        public bool IsAssociationEnd { get; set; }
        public string Type { get; set; }
        public string Visibility { get; set; }
    }

    /// <summary>
    /// Sorted by RelationshipInfoComparer: first by ElementType, then by SupplierElementName
    /// ignoring case.
    /// </summary>
    public class RelationshipInfo
    {
        public string ClientElementName { get; set; }
        public string ElementId { get; set; }
        public ElementType ElementType { get; set; }
        public string SupplierElementName { get; set; }
    }
}
