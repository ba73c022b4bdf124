using System.Collections.Generic;

namespace CodeGen.Model
{
    /// <summary>
    /// A feature that may be abstract and owns parameters, as operations do.
    /// </summary>
    public interface IBehavioralFeature : IFeature
    {
        bool IsAbstract { get; set; }

        ICollection<IParameter> OwnedParameters { get; set; }
    }
}
