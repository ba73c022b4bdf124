/*
 * Sends the test document through a file and back. The test builds the document with
 * TestDocumentBuilder, writes it with IDocument.Save, reads it with Serializer.DeSerialize, and
 * rebuilds it. It then compares a one-line text description of every element before and after.
 * Elements walks the profiles and the model through their owned collections. Describe turns each
 * element into its simple property values plus its owner, type, multiplicity, defaults, links,
 * stereotypes, tagged values and comments, so any value the file drops or changes shows up as a
 * line that differs. The second test deletes elements before saving. It checks that they, and the
 * elements they own or that depend on them, are gone after loading. Each test instance works in
 * its own temporary directory, which the constructor creates and Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeGen.Model;
using CodeGen.Model.Serializable;
using CodeGen.Model.Serialization;
using Xunit;

namespace CodeGen.Modeler.Tests.Model
{
    /// <summary>
    /// Saving and loading .ymn files, the way JsonModelStore does it: IDocument.Save, Serializer.DeSerialize, DocumentFactory.Create.
    /// </summary>
    public class DocumentFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps tests from sharing the model file.
        /// </summary>
        readonly string _directory = Path.Combine(Path.GetTempPath(), "documentfile-" + Guid.NewGuid().ToString("N"));

        public DocumentFileTests() => Directory.CreateDirectory(_directory);

        public void Dispose() => Directory.Delete(_directory, true);

        string FileName => Path.Combine(_directory, "model.ymn");

        /// <summary>
        /// The temporary directory is the base directory, so relative reference paths resolve
        /// inside it.
        /// </summary>
        IDocument Load() => DocumentFactory.Create(TestDocumentBuilder.BuildDocument(), _directory, "tests");

        /// <summary>
        /// Writes the document, then reads it back. Each using block closes its file before the
        /// next step, so the reader sees the complete text.
        /// </summary>
        IDocumentData SaveAndRead(IDocument document)
        {
            using (var writer = File.CreateText(FileName))
                document.Save(writer, _directory);
            using (var reader = File.OpenText(FileName))
                return Serializer.DeSerialize(reader);
        }

        [Fact]
        public void SaveAndLoad_KeepsTheDocument()
        {
            var document = Load();
            // Every flag set, so that a flag that the file leaves out shows.
            foreach (var element in Elements(document))
                foreach (var flag in element.GetType().GetProperties().Where(p => p.PropertyType == typeof(bool) && p.CanWrite && p.Name != "IsReference"))
                    flag.SetValue(element, true);
            // The expected description is taken after the flags are set, so it includes them.
            var expected = Describe(document);

            var data = SaveAndRead(document);
            // The reference is saved relative to the directory, in "./" form. On loading it
            // becomes a full path under the directory again.
            Assert.Equal("./csharp profile.ymn", Assert.Single(data.References).Path);
            Assert.Equal(DocumentLocationKind.Local, data.References.Single().Location);
            var loaded = DocumentFactory.Create(data, _directory, "tests");

            Assert.Equal(document.Id, loaded.Id);
            Assert.Equal(document.ModelTypeName, loaded.ModelTypeName);
            Assert.Equal(Path.Combine(_directory, "csharp profile.ymn"), Assert.Single(loaded.References).Path);
            // The two lists are compared as one joined string, so a failure shows where the texts
            // first differ.
            Assert.Equal(string.Join("\n", expected), string.Join("\n", Describe(loaded)));

            // A few of the described values, read through the model's own API.
            Assert.Equal(5, loaded.GetElement<IParameter>("ImplementationClass_OperationWithParameters_parameterWithDefaultInt").GetDefault());
            Assert.Equal("theDefaultValue", loaded.GetElement<IParameter>("ImplementationClass_OperationWithParameters_parameterWithDefaultString").GetDefault());
            Assert.Equal(false, loaded.GetElement<IProperty>("WebApiBase_AllowAnonymous").GetDefault());
            // The "0_to_*" property keeps an unlimited upper bound.
            Assert.True(loaded.GetElement<IProperty>("MultiplicitiesClass_Multiplicity_0_to_*").GetUpperBound().IsInfinity);
            Assert.Equal(5, loaded.GetElement<IProperty>("MultiplicitiesClass_Multiplicity_5").GetLowerBound());
            // The literal's integer value appears in the description taken before saving. Because
            // the loaded description is equal to it, the value also survived the round trip.
            Assert.Contains(expected, e => e.Contains("Id=MyIntEnumeration_3") && e.Contains("value=LiteralInteger:3"));
            Assert.Equal(new[] { "WebApiController" }, loaded.GetElement<IClass>("CustomerController").GetAppliedStereotypes().Select(s => s.Name));
            Assert.Equal(new[] { "WebApi" }, loaded.GetElement<IPackage>("Web API Profile Application").GetAppliedProfiles().Select(p => p.Name));
            var verb = loaded.GetElement<IOperation>("CustomerController_AddCustomer").TaggedValues.Single(t => t.Definition.Name == "Verb");
            // The tagged value's specification is read as a string literal holding the HTTP verb.
            Assert.Equal("POST", ((ILiteralString)verb.Specification).Value);
            Assert.Equal("Order", loaded.GetElement<IAssociation>("Customer-Orders").GetSupplier().Name);
            // Supertypes list the general class before the realized interface.
            Assert.Equal(new[] { "AbstractClass1", "DerivedInterface" }, loaded.GetElement<IClass>("ImplementationClass").GetSuperTypes().Select(c => c.Name));
        }

        [Fact]
        public void SaveAndLoad_LeavesOutDeletedElements()
        {
            var document = Load();
            // Deletes a package, a class, a property, a stereotype and an enumeration literal.
            foreach (var id in new[] { "SubPackage 1", "Order", "ImplementationClass_StringProperty", "WebApiParameter", "MyStringEnumeration_Value2" })
                document.DeleteElement(document.GetElement<IElement>(id));

            var loaded = DocumentFactory.Create(SaveAndRead(document), _directory, "tests");

            // The list also names elements that were never deleted directly. SubPackage 1.1 and
            // SubEnumeration 1 sit under the deleted package. Customer-Orders and its client end
            // point to the deleted Order. WebApiParameter_ParameterBinding belongs to the deleted
            // stereotype.
            foreach (var id in new[] { "SubPackage 1", "SubPackage 1.1", "SubEnumeration 1", "Order", "Customer-Orders", "Customer-Orders_client",
                "ImplementationClass_StringProperty", "WebApiParameter", "WebApiParameter_ParameterBinding", "MyStringEnumeration_Value2" })
                Assert.Null(loaded.GetElement<IElement>(id));
            // SubPackage 2.1 sits under a package that was not deleted, so it stays.
            Assert.NotNull(loaded.GetElement<IElement>("SubPackage 2.1"));
            // The remaining literals keep their order.
            Assert.Equal(new[] { "Value1", "Value3" }, loaded.GetElement<IEnumeration>("MyStringEnumeration").OwnedLiterals.Select(l => l.Name));

            // The application of the deleted stereotype and its tagged value are gone too.
            var parameter = loaded.GetElement<IParameter>("CustomerController_AddCustomer_customerData");
            Assert.Empty(parameter.GetAppliedStereotypes());
            // TaggedValues can be null after loading, so null is treated as empty.
            Assert.Empty(parameter.TaggedValues ?? new List<ITaggedValueSpecification>());
        }

        /// <summary>
        /// The profiles and the model, and all elements that they own.
        /// </summary>
        static IEnumerable<IElement> Elements(IDocument document) => Elements(document.Profiles).Concat(Elements(document.Model));

        /// <summary>
        /// Yields the element itself, then recurses into each owned collection in a fixed order.
        /// Casts that do not apply, and collections that are null, are skipped, and a null element
        /// yields nothing. The order matters because Describe's lines are compared in sequence.
        /// </summary>
        static IEnumerable<IElement> Elements(IElement e)
        {
            if (e == null) return Enumerable.Empty<IElement>();
            var children = new IEnumerable<IElement>[]
            {
                (e as IPackage)?.PackagedElements, (e as IClassifier)?.Generalizations, (e as IBehavioredClassifier)?.InterfaceRealizations,
                (e as IMemberedClassifier)?.OwnedAttributes, (e as IMemberedClassifier)?.OwnedOperations, (e as IOperation)?.OwnedParameters,
                (e as IEnumeration)?.OwnedLiterals, (e as IAssociation)?.OwnedEnds
            };
            return new[] { e }.Concat(children.Where(c => c != null).SelectMany(c => c).SelectMany(Elements));
        }

        /// <summary>
        /// One line per element: its flags, names and other simple values, its owner and what it refers to.
        /// </summary>
        static List<string> Describe(IDocument document) => Elements(document).Select(e =>
        {
            // Properties are sorted by name, so the line does not depend on the order reflection
            // returns them.
            var simple = e.GetType().GetProperties().Where(p => IsSimple(p.PropertyType)).OrderBy(p => p.Name).Select(p => $"{p.Name}={p.GetValue(e)}");
            // The owner is written by id, which keeps the line short and avoids following the
            // owner's own values.
            var line = $"{string.Join(" ", simple)} owner={e.Owner?.Id}";
            if (e is ITypedElement t) line += " type=" + t.Type?.Id;
            if (e is IMultiplicityElement m) line += $" [{Value(m.LowerValue)}..{Value(m.UpperValue)}]";
            if (e is IHasDefaultValue d) line += " default=" + Value(d.DefaultValue);
            if (e is IEnumerationLiteral l) line += " value=" + Value(l.Specification);
            if (e is IEnumeration en) line += " base=" + en.BaseType?.Id;
            if (e is IGeneralization g) line += " general=" + g.General?.Id;
            if (e is IInterfaceRealization r) line += " contract=" + r.Contract?.Id;
            // An association lists the ids of its member ends, so the link between the association
            // and its properties is compared.
            if (e is IAssociation a) line += " ends=" + Join(a.MemberEnds?.Select(x => x.Id));
            if (e is IStereotype s) line += " extends=" + Join(s.Extends?.Select(x => x.MetaClass + ":" + x.IsRequired));
            if (e is IPackage pk) line += " profiles=" + Join(pk.AppliedProfiles?.Select(x => x.Id));
            line += " stereotypes=" + Join(e.AppliedStereotypes?.Select(x => x.Id));
            line += " tags=" + Join(e.TaggedValues?.Select(x => x.Definition.Id + ":" + Value(x.Specification)));
            return line + " comments=" + Join(e.OwnedComments?.Select(x => x.Body));
        }).ToList();

        /// <summary>
        /// Nullable types are unwrapped, so int? and bool? count as simple. Other values, such as
        /// references and collections, are written out by the dedicated clauses in Describe.
        /// </summary>
        static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) || type == typeof(bool) || type == typeof(int) || type.IsEnum;
        }

        /// <summary>
        /// A null collection gives the same empty text as an empty one, so the comparison treats
        /// the two alike.
        /// </summary>
        static string Join(IEnumerable<string> values) => values == null ? "" : string.Join(",", values);

        /// <summary>
        /// The literal kind is prefixed so that different kinds with the same text differ: integer
        /// 3 becomes "LiteralInteger:3", while the string "3" becomes "LiteralString:3". Any other
        /// specification is written only as its ElementType.
        /// </summary>
        static string Value(IValueSpecification value)
        {
            switch (value)
            {
                case null: return "";
                case ILiteralString s: return "LiteralString:" + s.Value;
                case ILiteralInteger i: return "LiteralInteger:" + i.Value;
                case ILiteralBoolean b: return "LiteralBoolean:" + b.Value;
                case ILiteralReal r: return "LiteralReal:" + r.Value;
                case ILiteralUnlimitedNatural u: return "LiteralUnlimitedNatural:" + u.Value;
                default: return value.ElementType.ToString();
            }
        }
    }
}
