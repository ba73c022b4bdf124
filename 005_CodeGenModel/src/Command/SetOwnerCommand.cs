/*
 * Moves an element to a new owner through the document and remembers the old owner so that Undo
 * can move it back. Two moves are supported. A packageable element can move between packages. A
 * property can move between an association and a membered classifier, in either direction. Any
 * other combination throws NotSupportedException. A false return from the document becomes an
 * unsuccessful result, not an exception.
 */
using System;

namespace CodeGen.Model.Command
{
	public class SetOwnerCommand : CmlCommand<IElement>
	{
		private readonly IElement _newOwner;
		private readonly IElement _originalOwner;

		public SetOwnerCommand(IDocument document, IElement targetElement, IElement newOwner) : base(document, targetElement)
		{
			_newOwner = newOwner;
			// The original owner is read when the command is constructed, not when it executes.
			_originalOwner = targetElement.Owner;
		}

		protected override CmlCommandResult OnExecute()
		{
			return Move(_originalOwner, _newOwner);
		}

		protected override CmlCommandResult OnUndo()
		{
			return Move(_newOwner, _originalOwner);
		}

		protected override CmlCommandResult OnRedo()
		{
			return Move(_originalOwner, _newOwner);
		}

		private CmlCommandResult Move(IElement fromOwner, IElement toOwner)
		{
			// When the source and target owner are the same reference, nothing moves.
			if (fromOwner == toOwner)
				return Success(ActionKind.None);

			// Both owners must be packages for a packaged-element move; otherwise control falls
			// through to the property cases.
			if (TargetElement.IsPackageableElement() && fromOwner.IsPackage() && toOwner.IsPackage())
			{
				if (Document.MovePackagedElement((IPackageableElement)TargetElement, (IPackage)fromOwner, (IPackage)toOwner))
				{
					return Success(toOwner);
				}
				else
				{
					return Error();
				}
			}
			else if (TargetElement.IsProperty())
			{
				// Association ends move between owners in either direction, and the document
				// overload is picked by the argument types.
				if (fromOwner.IsAssociation() && toOwner.IsMemberedClassifier())
				{
					if (Document.MoveAssociationEnd((IProperty)TargetElement, (IAssociation)fromOwner, (IMemberedClassifier)toOwner))
					{
						return Success(toOwner);
					}
					else
					{
						return Error();
					}
				}
				else if (fromOwner.IsMemberedClassifier() && toOwner.IsAssociation())
				{
					if (Document.MoveAssociationEnd((IProperty)TargetElement, (IMemberedClassifier)fromOwner, (IAssociation)toOwner))
					{
						return Success(toOwner);
					}
					else
					{
						return Error();
					}
				}
			}

			// Reached for any element and owner combination not handled above, including
			// properties whose owners do not fit either end-move direction.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reports the new owner as OwnerElement; PropertyValue stays null because the owner itself
		/// is the change.
		/// </summary>
		private CmlCommandResult Success(IElement newOwner)
		{
			return new SetPropertyCommandResult
			{
				IsSuccess = true,
				OwnerElement = newOwner,
				OwnedElement = TargetElement,
				Action = ActionKind.Update,
				PropertyName = nameof(IElement.Owner),
				PropertyValue = null
			};
		}

		/// <summary>
		/// Reports whatever owner the target has after the failed move, with IsSuccess false.
		/// </summary>
		private CmlCommandResult Error()
		{
			return new SetPropertyCommandResult
			{
				IsSuccess = false,
				OwnerElement = TargetElement.Owner,
				OwnedElement = TargetElement,
				Action = ActionKind.Update,
				PropertyName = nameof(IElement.Owner),
				PropertyValue = null
			};
		}
	}
}
