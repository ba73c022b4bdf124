using System.Collections;
using System.Collections.Generic;

namespace CodeGen.Model.Serializable
{
    /// <summary>
    /// Represents a ClassifierData that can own properties and operations. 
    /// </summary>
    public interface IMemberedClassifierData : IClassifierData
    {
        /// <summary>
        /// The collection of properties that are owned by this MemberedClassifier.
        /// </summary>
        ICollection<IPropertyData> OwnedAttributes { get; set; }
        
        /// <summary>
        /// The collection of operations that are owned by this MemberedClassifier.
        /// </summary>
        ICollection<IOperationData> OwnedOperations { get; set; }
    }
}
