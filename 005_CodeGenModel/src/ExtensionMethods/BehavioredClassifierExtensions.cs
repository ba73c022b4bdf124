/*
 * Tests whether a classifier realizes a contract by scanning its visible interface realizations
 * for that exact Contract reference; a null realization collection gives false.
 */
namespace CodeGen.Model
{
    public static class BehavioredClassifierExtensions
    {
        public static bool RealizesInterface(this IBehavioredClassifier classifier, IClassifier contract)
        {
            if (classifier.InterfaceRealizations == null)
                return false;

            foreach (IInterfaceRealization realization in classifier.InterfaceRealizations.WhereIsVisible())
            {
                if (realization.Contract == contract)
                    return true;
            }
            return false;
        }

    }
}
