/*
 * Holds the package.json fields needed to resolve references; Newtonsoft.Json fills each property
 * from the JSON key its attribute names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CodeGen.Modeler.Npm
{
    internal class PackageJson : IPackageJson
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("main")]
        public string Main { get; set; }

        /// <summary>
        /// A file without a "dependencies" key keeps this empty dictionary.
        /// </summary>
        [JsonProperty("dependencies")]
        public IDictionary<string, string> Dependencies { get; set; } = new Dictionary<string, string>();
    }
}
