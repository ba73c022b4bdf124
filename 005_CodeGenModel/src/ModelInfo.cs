/*
 * Exposes the model format's type label and version as public static strings.
 */
namespace CodeGen.Model
{
    public class ModelInfo
    {
        public static string MODEL_TYPE = "Mileno YML";
        public static string MODEL_TYPE_VERSION = "0.1.0";
    }
}
