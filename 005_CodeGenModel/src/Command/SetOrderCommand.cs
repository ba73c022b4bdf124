/*
 * Moves an ordered element among its siblings so that it sits right after a given sibling, or
 * first when none is given. The siblings are the owned attributes, operations, enumeration
 * literals or parameters of the element's owner. Execute takes a snapshot of that collection and
 * builds one inner command per element whose order must change, renumbering everything from one.
 * It then applies them. Undo puts back each element's recorded original order and Redo applies the
 * new one again. Both reuse the list built by Execute, so Execute must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
	public class SetOrderCommand : CmlCommand<IOrderedElement>
	{
		private readonly IOrderedElement _afterElement;

		private IList<IOrderedElement> _collection;
		private ICollection<InnerCommand> _innerCommands;

		public SetOrderCommand(IDocument document, IOrderedElement targetElement, IOrderedElement afterElement) : base(document, targetElement)
		{
			_afterElement = afterElement; // Can be null
		}

		protected override CmlCommandResult OnExecute()
		{
			// The snapshot is taken before any order is touched, so the membership check and the
			// renumbering see the current state.
			_collection = GetCollection(TargetElement).ToList();
			// A null after-element means "place first"; a non-null one must be a sibling, and
			// otherwise the command throws before anything changes.
			if (_afterElement != null && !_collection.Contains(_afterElement))
			{
				throw new ModelUpdateException($"Cannot set order of element {TargetElement.Id} after that if {_afterElement.Id}. The elements are not part of the same collection.");
			}

			// The set of commands to set the order of the target element and any affected elements.
			_innerCommands = CreateCommands(_collection, TargetElement, _afterElement);

			// Each inner command targets a different element, so the order in which they are
			// applied does not matter.
			foreach (var c in _innerCommands)
			{
				c.Execute();
			}

			// The result reports the target's order after the change.
			return Success(TargetElement.Order);
		}

		/// <summary>
		/// Each inner command writes back the order it read when it was built, so undo fully
		/// restores the orders before Execute.
		/// </summary>
		protected override CmlCommandResult OnUndo()
		{
			foreach (var c in _innerCommands)
			{
				c.Undo();
			}

			return Success(TargetElement.Order);
		}

		protected override CmlCommandResult OnRedo()
		{
			foreach (var c in _innerCommands)
			{
				c.Redo();
			}

			return Success(TargetElement.Order);
		}

		/// <summary>
		/// Renumbers from one, leaving out the target and inserting it again at its new slot.
		/// Example: A(1), B(2), C(3), moving C after A. The loop visits A then B. A keeps 1, and
		/// because it is the after-element, C gets 2. B moves from 2 to 3. Result: A1, C2, B3.
		/// </summary>
		private static ICollection<InnerCommand> CreateCommands(IEnumerable<IOrderedElement> collection, IOrderedElement targetElement, IOrderedElement afterElement)
		{
			var innerCommands = new List<InnerCommand>();

			// The new order, starting with one (regardless of the current order).
			int newOrder = 1;

			// With no after-element the target takes slot 1 and the siblings start at 2.
			if (afterElement == null)
			{
				innerCommands.Add(new InnerCommand(targetElement, newOrder));
				newOrder++;
			}

			// The target is left out here so that it is placed only at its new position; the rest
			// are visited in comparer order.
			foreach (var current in collection
				.Where(e => !Object.ReferenceEquals(e, targetElement))
				.OrderBy(e => e, OrderedElementComparer.Instance))
			{
				// Elements already at the right number get no command, so Undo and Redo touch only
				// the elements that actually move.
				if (current.Order != newOrder)
				{
					innerCommands.Add(new InnerCommand(current, newOrder));
				}

				// Reserve the next slot for the target right after the after-element, then move
				// past it.
				if (Object.ReferenceEquals(current, afterElement))
				{
					newOrder++;
					innerCommands.Add(new InnerCommand(targetElement, newOrder));
				}

				newOrder++;
			}

			return innerCommands;
		}

		/// <summary>
		/// Builds a successful result that reports the target under its owner as an update of the
		/// "Order" property.
		/// </summary>
		protected CmlCommandResult Success(int propertyValue)
		{
			return new SetPropertyCommandResult
			{
				IsSuccess = true,
				OwnerElement = this.TargetElement.Owner,
				OwnedElement = this.TargetElement,
				Action = ActionKind.Update,
				PropertyName = "Order",
				PropertyValue = propertyValue
			};
		}

		/// <summary>
		/// Picks the sibling collection by element kind: properties and operations from a membered
		/// classifier, literals from an enumeration, parameters from an operation. An unsupported
		/// kind or owner type throws ModelUpdateException.
		/// </summary>
		private static IEnumerable<IOrderedElement> GetCollection(IOrderedElement element)
		{
			if (element.IsProperty())
			{
				if (!(element.Owner is IMemberedClassifier membered))
				{
					throw new ModelUpdateException($"Cannot set order of element {element.Id}. Owner type '{element.Owner.ElementType}' is not supported.");
				}
				return membered.OwnedAttributes;
			}
			else if (element.IsOperation())
			{
				if (!(element.Owner is IMemberedClassifier membered))
				{
					throw new ModelUpdateException($"Cannot set order of element {element.Id}. Owner type '{element.Owner.ElementType}' is not supported.");
				}
				return membered.OwnedOperations;
			}
			else if (element.IsEnumerationLiteral())
			{
				if (!(element.Owner is IEnumeration enumeration))
				{
					throw new ModelUpdateException($"Cannot set order of element {element.Id}. Owner type '{element.Owner.ElementType}' is not supported.");
				}
				return enumeration.OwnedLiterals;
			}
			else if (element.IsParameter())
			{
				if (!(element.Owner is IOperation op))
				{
					throw new ModelUpdateException($"Cannot set order of element {element.Id}. Owner type '{element.Owner.ElementType}' is not supported.");
				}
				return op.OwnedParameters;
			}
			else
			{
				throw new ModelUpdateException($"Cannot set order of element {element.Id}. Element type '{element.ElementType}' is not supported.");
			}
		}

		/// <summary>
		/// Keeps one element's original and new order. The original is read in the constructor, and
		/// CreateCommands builds every inner command before any executes, so each original is the
		/// value before the move.
		/// </summary>
		private class InnerCommand
		{
			private readonly IOrderedElement _target;
			private readonly int _newOrder;
			private readonly int _originalOrder;

			public InnerCommand(IOrderedElement target, int newOrder)
			{
				_target = target;
				_newOrder = newOrder;
				_originalOrder = target.Order;
			}

			public void Execute()
			{
				_target.Order = _newOrder;
			}

			public void Undo()
			{
				_target.Order = _originalOrder;
			}

			public void Redo()
			{
				_target.Order = _newOrder;
			}
		}
	}
}
