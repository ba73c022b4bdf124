using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Serializable behavioral feature with an abstract flag and its parameters stored as data
    /// objects.
    /// </summary>
    public interface IBehavioralFeatureData : IFeatureData
    {
        bool IsAbstract { get; set; }
        ICollection<IParameterData> OwnedParameters { get; set; }
    }
}
