/*
 * Sets a package's AppliedProfiles through SetPropertyCommand, storing only the profiles not
 * already applied to a parent package.
 */
using CodeGen.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CodeGen.Model.Command
{
    public class SetAppliedProfilesCommand : SetPropertyCommand<IPackage, ICollection<IProfile>>
    {
        private readonly ICollection<IProfile> _profiles;

        public SetAppliedProfilesCommand(IDocument document, IPackage targetElement, ICollection<IProfile> profiles) : base(document, targetElement, nameof(targetElement.AppliedProfiles))
        {
            _profiles = profiles ?? throw new ArgumentNullException(nameof(profiles));
        }

        protected override ICollection<IProfile> GetNewValue()
        {
            // An empty list is stored as null rather than as an empty collection; for example,
            // profiles P and Q, with Q on a parent package, store just P.
            if (_profiles == null || _profiles.Count == 0)
            {
                return null;
            }
            // exclude profiles that any parent package has
            return _profiles.Except(TargetElement.GetProfilesAppliedToParents()).ToList();
        }
    }
}
