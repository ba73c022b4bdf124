using System;

namespace CodeGen.Model.Serializable
{    
    /// <summary>
    /// Represents a UML profile.
    /// </summary>
    public interface IProfileData : IPackageData
    {
        /// <summary>
        /// Gets or sets the safe name of the profile, with [spaces] replaced by underscore characters.
        /// </summary>
        string SafeName { get; set; }
    }
}
