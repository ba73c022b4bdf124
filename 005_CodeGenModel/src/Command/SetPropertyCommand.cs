/*
 * Sets a named property on an element through DynamicObjectUpdater and keeps the previous value
 * for Undo. Subclasses supply the value through GetNewValue, which Execute and Redo each call
 * again. The one-parameter subclass simply returns a value fixed at construction. Results carry
 * the property name and the value just written.
 */
using System;

namespace CodeGen.Model.Command
{
	public abstract class SetPropertyCommand<TTarget, TProperty> : CmlCommand<TTarget> where TTarget : class, IElement
	{
		private readonly string _propertyName;
		private TProperty _originalValue;

		protected SetPropertyCommand(IDocument document, TTarget targetElement, string propertyName) : base(document, targetElement)
		{
			// The property name is required; a null name throws at construction.
			_propertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
		}

		protected override CmlCommandResult OnExecute()
		{
			var newValue = GetNewValue();
			DynamicObjectUpdater.SetProperty(TargetElement, _propertyName, newValue, out var originalValue);
			// The value that was replaced is captured only here, so Undo is correct only after
			// Execute has run.
			_originalValue = (TProperty)originalValue;

			return Success(newValue);
		}

		protected override CmlCommandResult OnUndo()
		{
			// Undo writes back the captured original and ignores the value it replaces.
			DynamicObjectUpdater.SetProperty(TargetElement, _propertyName, _originalValue, out var _);

			return Success(_originalValue);
		}

		protected override CmlCommandResult OnRedo()
		{
			var newValue = GetNewValue();
			DynamicObjectUpdater.SetProperty(TargetElement, _propertyName, newValue, out var _);

			return Success(newValue);
		}

		protected CmlCommandResult Success(object propertyValue)
		{
			return new SetPropertyCommandResult
			{
				IsSuccess = true,
				OwnerElement = TargetElement.Owner,
				OwnedElement = TargetElement,
				Action = ActionKind.Update,
				PropertyName = _propertyName,
				PropertyValue = propertyValue
			};
		}

		/// <summary>
		/// Called by both Execute and Redo, so an override that computes its value may give a
		/// different value on Redo.
		/// </summary>
		protected abstract TProperty GetNewValue();
	}

	public class SetPropertyCommand<TTarget> : SetPropertyCommand<TTarget, object> where TTarget : class, IElement
	{
		private readonly object _newValue;

		public SetPropertyCommand(IDocument document, TTarget targetElement, string propertyName, object newValue)
			: base(document, targetElement, propertyName)
		{
			_newValue = newValue;
		}

		protected override object GetNewValue()
		{
			return _newValue;
		}
	}

	/// <summary>
	/// Command result that adds the property name and the value that was set.
	/// </summary>
	public class SetPropertyCommandResult : CmlCommandResult
	{
		public string PropertyName { get; set; }
		public object PropertyValue { get; set; }
	}
}
