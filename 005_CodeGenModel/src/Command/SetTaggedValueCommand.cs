/*
 * Adds, replaces or removes the tagged value for one definition on an element. Execute records the
 * specification present before, or null if there was none, then applies the new one. Undo applies
 * the recorded one again, which removes the tagged value if none existed before. A null or
 * literal-null specification means removal.
 */
using System;
using CodeGen.Model.Extensions;

namespace CodeGen.Model.Command
{
	public class SetTaggedValueCommand : CmlCommand<IElement>
	{
		private readonly IProperty _definition;
		private readonly IValueSpecification _specification;
		private IValueSpecification _originalSpecification;

		public SetTaggedValueCommand(IDocument document, IElement targetElement, IProperty definition, IValueSpecification specification) : base(document, targetElement)
		{
			_definition = definition;
			_specification = specification;
		}

		protected override CmlCommandResult OnExecute()
		{
			// Only the first tagged value matching the definition is considered, here and in
			// SetSpecification.
			var existingTaggedValue = TargetElement.FirstOrDefaultTaggedValue(_definition);
			_originalSpecification = existingTaggedValue?.Specification;

			return SetSpecification(_specification);
		}

		protected override CmlCommandResult OnUndo()
		{
			return SetSpecification(_originalSpecification);
		}

		protected override CmlCommandResult OnRedo()
		{
			return SetSpecification(_specification);
		}

		private CmlCommandResult SetSpecification(IValueSpecification newValue)
		{
			var existingTaggedValue = TargetElement.FirstOrDefaultTaggedValue(_definition);
			// Removal case: if nothing exists there is nothing to remove, but success is still
			// reported.
			if (newValue == null || newValue.IsLiteralNull())
			{
				if (existingTaggedValue != null) Document.RemoveTaggedValue(TargetElement, existingTaggedValue);
				return Success(newValue);
			}

			// With no existing tagged value a new one is created and inserted through the
			// document; otherwise the existing one is changed in place.
			if (existingTaggedValue == null)
			{
				existingTaggedValue = ElementFactory.CreateTaggedValueSpecification(TargetElement, _definition, newValue);
				Document.InsertTaggedValue(TargetElement, existingTaggedValue);
			}
			else
			{
				existingTaggedValue.Specification = newValue;
			}

			return Success(newValue);
		}

		/// <summary>
		/// Unlike the property command result, this one leaves OwnerElement unset and adds the
		/// definition.
		/// </summary>
		protected CmlCommandResult Success(object propertyValue)
		{
			return new SetTaggedValueCommandResult
			{
				IsSuccess = true,
				OwnedElement = this.TargetElement,
				Action = ActionKind.Update,
				PropertyName = nameof(ITaggedValueSpecification.Specification),
				PropertyValue = propertyValue,
				Definition = _definition
			};
		}
	}

	/// <summary>
	/// Adds the tagged value definition to the property result so that listeners can tell which tag
	/// changed.
	/// </summary>
	public class SetTaggedValueCommandResult : SetPropertyCommandResult
	{
		public IProperty Definition { get; set; }
	}
}
