using System.Collections.Generic;

namespace CodeGen.Model
{
	/// <summary>
	/// A classifier that records the interfaces it realizes.
	/// </summary>
	public interface IBehavioredClassifier : IClassifier
    {    
        ICollection<IInterfaceRealization> InterfaceRealizations { get; set; }
    }
}
