/*
 * Fills the editor shared by classes and data types. It first copies flags and visibility from the
 * element, then builds operation and attribute rows, then relationship rows for generalizations
 * and associations. Each row records whether the member is declared on the element itself or on
 * another classifier, whose name it then carries. Relationship rows added by subclasses and by
 * this method all go through AddRelationships and are sorted together at the end.
 */
using CodeGen.Modeler.Api.Cml;
using CodeGen.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Modeler.Api.Model
{
    // Creates a ClassifierEditor based on the CodeGen.Model.
    public abstract class ClassifierEditorBuilder<TElement, TEditor> : NamedElementEditorBuilder<TElement, TEditor> where TElement : class, IMemberedClassifier where TEditor : ClassifierEditor, new()
    {
        protected ClassifierEditorBuilder(IModel model, TElement element) : base(model, element)
        {
        }

        protected override void Init(TElement element, TEditor editor)
        {            
            base.Init(element, editor);
            editor.IsAbstract = element.IsAbstract;
            editor.IsFinalSpecialization = element.IsFinalSpecialization;
            editor.IsLeaf = element.IsLeaf;
            editor.Visibility = element.Visibility;

            // Operations come from the element and the classifiers it inherits from.
            // OwnedFirstComparer is given this element and wraps an order-then-name comparer.
            var operations = element.GetAllVisibleOperations()
                                    .OrderBy(op => op, new OwnedFirstComparer<IOperation>(element, new OrderedElementComparer<IOperation>(NamedElementComparer.Instance)))
                                    .Select(op => CreateOperationInfo(element, op))
                                    .ToList();
            // With no operations, Operations is left untouched rather than set to an empty list.
            // Attributes below follow the same rule.
            if (operations.Count > 0)
                editor.Operations = operations;

            // Get the relevant properties.
            var attributes = element.GetAllVisibleAttributes()
                                    .OrderBy(att => att, new OwnedFirstComparer<IProperty>(element, new OrderedElementComparer<IProperty>(NamedElementComparer.Instance)))
                                    .Select(att => CreatePropertyInfo(element, att))
                                    .ToList();
            if (attributes?.Count > 0)
                editor.Attributes = attributes;

            // A null Generalizations collection yields null here, which AddRelationships treats as
            // nothing to add.
            var generalizations = element.Generalizations?.WhereIsVisible()
                                                          .OrderBy(generalization => generalization.General, NamedElementComparer.Instance)
                                                          .Select(generalization => CreateGeneralizationInfo(generalization, element))
                                                          .ToList();
            AddRelationships(editor, generalizations);

            // Associations
            var associations = Model.VisibleAssociations()
                                    .WhereAnyVisibleEndHasType(element)
                                    .Select(association => CreateAssociationInfo(association, element))
                                    .ToList();
            // Association rows come from every visible association in the model where some visible
            // end is typed by this element.
            AddRelationships(editor, associations);


            // Relationships is still null if no source contributed a row. Otherwise rows added by
            // a subclass before base.Init are sorted together with the ones added here.
            if (editor.Relationships != null)
            {
                editor.Relationships = editor.Relationships
                    .OrderBy(r => r, RelationshipInfoComparer.Instance)
                    .ToList();
            }
        }

        /// <summary>
        /// Null or empty input is a no-op, so the editor's list is created only when there is
        /// something to add. Existing entries are kept, and new ones are appended after them.
        /// </summary>
        protected void AddRelationships(TEditor editor, ICollection<RelationshipInfo> relationships)
        {
            if (relationships == null || relationships.Count == 0)
            {
                return;
            }
            if (editor.Relationships == null)
            {
                editor.Relationships = new List<RelationshipInfo>();
            }

            foreach (var item in relationships)
            {
                editor.Relationships.Add(item);
            }
        }

        private OperationInfo CreateOperationInfo(IElement parentElement, IOperation operation)
        {
            // Ownership is a reference comparison with the element being edited. For example, an
            // operation declared on a base class Shape, shown in the editor for Circle, gets
            // IsOwned false and Classifier "Shape".
            var isOwned = (operation.Owner == parentElement);
            var operationInfo = new OperationInfo
            {
                ElementId = operation.Id,
                ElementType = operation.ElementType,
                Name = operation.Name,
                Classifier = isOwned ? DisplayValueConstants.EMPTY : operation.Owner.As<INamedElement>().Name,
                IsOwned = isOwned,
                Visibility = operation.Visibility.DisplayValue(),
                InOutParameters = operation.GetInOutParametersDisplayValue() ?? DisplayValueConstants.EMPTY
            };

            // return type
            var returnParameter = operation.GetReturnParameter();
            // There is no EMPTY fallback here, unlike the attribute Type, so ReturnType holds
            // whatever the helper returns for the return parameter.
            operationInfo.ReturnType = GetTypeNameWithMultiplicity(returnParameter);
            return operationInfo;
        }

        private PropertyInfo CreatePropertyInfo(IElement parentElement, IProperty property)
        {
            var isOwned = (property.Owner == parentElement);

            var propertyInfo = new PropertyInfo
            {
                ElementId = property.Id,
                ElementType = property.ElementType,
                Name = property.Name,
                Classifier = isOwned ? DisplayValueConstants.EMPTY : property.Owner.As<INamedElement>().Name,
                IsOwned = isOwned,
                Visibility = property.Visibility.DisplayValue(),
                Type = GetTypeNameWithMultiplicity(property) ?? DisplayValueConstants.EMPTY
            };

            // Association fields are only filled for models of kind Model. Other kinds leave both
            // IsAssociationEnd and CanMakeAssociation unset.
            if (Model.ModelKind == CodeGen.Model.ModelKind.Model)
            {
                // Association ends
                var association = property.Association;
                // A property that is already an end links to its association. Otherwise it records
                // whether it could become one.
                if (association != null)
                {
                    propertyInfo.IsAssociationEnd = true;
                    propertyInfo.AssociationId = association.Id;
                }
                else
                {
                    propertyInfo.CanMakeAssociation = property.CanBeAssociationEnd();
                }
            }
            return propertyInfo;
        }

        private static RelationshipInfo CreateGeneralizationInfo(IGeneralization generalization, IClassifier classifier)
        {
            return new RelationshipInfo()
            {
                ElementId = generalization.Id,
                ElementType = generalization.ElementType,
                SupplierElementName = generalization.General?.Name,
                ClientElementName = classifier.Name
            };
        }

        /// <summary>
        /// Builds a relationship row from this classifier's side. ElementId is the end typed by the
        /// classifier, while the client and supplier names always describe the association's two
        /// ends.
        /// </summary>
        private static RelationshipInfo CreateAssociationInfo(IAssociation association, IClassifier classifier)
        {
            // Display the info from the point of view of the current classifier.
            var supplierEnd = association.GetSupplierEnd();
            var clientEnd = association.GetClientEnd();

            // Determine the property of the current classifier
            IProperty currentProperty;
            // Types are compared by reference. In a self-association both ends match, and the
            // supplier end is chosen. If the supplier end does not match, the client end is used.
            if (supplierEnd.Type == classifier)
            {
                currentProperty = supplierEnd;
            }
            else
            {
                currentProperty = clientEnd;
            }
            return new RelationshipInfo
            {
                ElementId = currentProperty.Id,
                ElementType = ElementType.Association,
                ClientElementName = GetAssociationEndDisplayName(clientEnd),
                SupplierElementName = GetAssociationEndDisplayName(supplierEnd)
            };
        }

        /// <summary>
        /// Appends the end's name in parentheses after the type-and-multiplicity text. A null end
        /// or an unnamed end yields just that text.
        /// </summary>
        private static string GetAssociationEndDisplayName(IProperty end)
        {
            string result = GetTypeNameWithMultiplicity(end);
            if (end != null && end.Name != null)
                result = result + " (" + end.Name + ")";
            return result;
        }
    }
}
