/*
 * Concrete element classes for a UML-style model, one class per kind of element: properties,
 * parameters, operations, packages, profiles, models, classifiers, literal values and interface
 * realizations. Each class passes its owner to the Element base in its constructor. Each one also
 * reports its kind through an ElementType override, so code that holds only the base type can
 * branch on that value. Plain state sits in settable auto-properties that whoever builds the model
 * fills in. Derived values and queries are forwarded to static extension classes, with the
 * instance passed as the argument. Property and InterfaceRealization override IsVisible to add
 * checks on top of the base visibility rule.
 */
using System;
using System.Diagnostics;

namespace CodeGen.Model
{
    /// <summary>
    /// Typed member element with a multiplicity and an optional link to an association. The
    /// DebuggerDisplay attribute only changes how the debugger labels an instance, here with its
    /// Name, and has no effect at run time.
    /// </summary>
    [DebuggerDisplay("Property {Name}")]
    internal class Property
        : Element, IProperty
    {
        /// <summary>
        /// Starts as AggregationKind.None, so a property whose builder never sets it reads as None
        /// rather than as the enum's zero value.
        /// </summary>
        public AggregationKind Aggregation { get; set; } = AggregationKind.None;

        /// <summary>
        /// The owner goes straight to the Element base and nothing else runs. Every flag below
        /// therefore starts false, Order starts at 0, and every reference starts null until
        /// assigned.
        /// </summary>
        public Property(IElement owner) : base(owner)
        {

        }

        /// <summary>
        /// Fixed discriminator for this class. Code that switches on ElementType relies on each
        /// class returning its own distinct value, so a new element class needs its own override.
        /// </summary>
        public override ElementType ElementType => ElementType.Property;

        /// <summary>
        /// Nothing is cached here: every read calls the GetAssociation extension again, so repeated
        /// reads in a loop repeat that work.
        /// </summary>
        public IAssociation Association => this.GetAssociation();

        public IValueSpecification DefaultValue { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsDerived { get; set; }

        public bool IsDerivedUnion { get; set; }

        public bool IsID { get; set; }

        public bool IsLeaf { get; set; }

        public bool IsNavigable { get; set; }

        public bool IsOrdered { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsStatic { get; set; }

        public bool IsUnique { get; set; }

        /// <summary>
        /// Nullable and recomputed through GetLower on every read. GetLowerBound below returns a
        /// plain int from MultiplicityElementExtensions, so it is the member to use where a number
        /// is needed without handling null.
        /// </summary>
        public int? Lower => this.GetLower();

        /// <summary>
        /// Stored value specification for the lower multiplicity. It is kept as a separate member
        /// from the computed Lower and is not touched by this class.
        /// </summary>
        public IValueSpecification LowerValue { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Plain int that defaults to 0, so elements whose builder never assigns it all share the
        /// same Order value.
        /// </summary>
        public int Order { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// Nullable and recomputed through GetUpper on every read. GetUpperBound below returns a
        /// non-nullable UnlimitedNatural instead.
        /// </summary>
        public UnlimitedNatural? Upper => this.GetUpper();

        public IValueSpecification UpperValue { get; set; }

        /// <summary>
        /// Nullable, so an unset visibility (null) stays distinguishable from every explicit
        /// VisibilityKind value.
        /// </summary>
        public VisibilityKind? Visibility { get; set; }

        /// <summary>
        /// These one-line methods each forward to a static helper with this instance as the
        /// argument, so their logic lives in the helper. The multiplicity helpers are shared with
        /// Parameter, so changing them changes both classes.
        /// </summary>
        public object GetDefault() => PropertyExtensions.GetDefault(this);

        public int GetLowerBound() => MultiplicityElementExtensions.GetLowerBound(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public UnlimitedNatural GetUpperBound() => MultiplicityElementExtensions.GetUpperBound(this);

        public bool IsMultivalued() => MultiplicityElementExtensions.IsMultivalued(this);

        public bool IsOptional() => MultiplicityElementExtensions.IsOptional(this);

        public bool IsOptionalAndSinglevalued() => MultiplicityElementExtensions.IsOptionalAndSinglevalued(this);

        public bool IsRequiredAndSinglevalued() => MultiplicityElementExtensions.IsRequiredAndSinglevalued(this);

        /// <summary>
        /// Adds association-specific rules on top of the base check, and each step can end the
        /// evaluation early.
        /// </summary>
        public override bool IsVisible(bool checkOwners = true)
        {
            // The base rule runs first with the caller's checkOwners flag. If it fails, the
            // association is never looked up.
            if (!base.IsVisible(checkOwners)) return false;

            // Called with true here, unlike the parameterless call behind the Association property
            // above.
            var association = this.GetAssociation(true);
            // A property outside any association needs only the base check, and its type is never
            // consulted. For example, a plain attribute whose type is hidden still returns true.
            if (association == null) return true;
            // For an association end, the property's own type must be visible too. Otherwise the
            // end is hidden even when the association itself would pass.
            if (!this.HasVisibleType()) return false;

            // The association is asked with true regardless of the caller's flag. A call to
            // IsVisible(false) on an association end still evaluates association.IsVisible(true).
            return association.IsVisible(true);
        }
    }

    /// <summary>
    /// Container element holding packaged elements and applied profiles. It answers type and
    /// nested-package queries through PackageExtensions.
    /// </summary>
    [DebuggerDisplay("Package {Name}")]
    internal class Package
        : Element, IPackage
    {
        public Package(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Package;

        /// <summary>
        /// This collection, like PackagedElements, has no initializer and stays null until the
        /// builder assigns one.
        /// </summary>
        public System.Collections.Generic.ICollection<IProfile> AppliedProfiles { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsNamespaceRoot { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Explicit interface implementation, because C# forbids a member named the same as its
        /// enclosing type. The value is therefore reachable only through an IPackageableElement
        /// reference, not as package.Package.
        /// </summary>
        IPackage IPackageableElement.Package => this.GetPackage();

        public System.Collections.Generic.ICollection<IPackageableElement> PackagedElements { get; set; }

        public VisibilityKind? Visibility { get; set; }

        /// <summary>
        /// Every query from here on forwards to PackageExtensions or PackageableElementExtensions
        /// with this instance. Profile and Model forward the same calls, so all three kinds answer
        /// these queries through the same helpers.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IClass> GetAllClasses() => PackageExtensions.GetAllClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetAllDataTypes() => PackageExtensions.GetAllDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetAllEnumerations() => PackageExtensions.GetAllEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetAllInterfaces() => PackageExtensions.GetAllInterfaces(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllTypes() => PackageExtensions.GetAllTypes(this);

        public System.Collections.Generic.IEnumerable<IClass> GetClasses() => PackageExtensions.GetClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetDataTypes() => PackageExtensions.GetDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetEnumerations() => PackageExtensions.GetEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetInterfaces() => PackageExtensions.GetInterfaces(this);

        /// <summary>
        /// The separator comes from the caller, and none of these naming methods supplies a
        /// default.
        /// </summary>
        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestedPackages() => PackageExtensions.GetNestedPackages(this);

        /// <summary>
        /// Passes true as a fixed argument, as the other classes in this file do. A caller of this
        /// member cannot choose false and must call the helper directly for that.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetTypes() => PackageExtensions.GetTypes(this);

        /// <summary>
        /// Nullable; null marks "no sorting chosen", which differs from every PackageSortingKind
        /// value.
        /// </summary>
        public PackageSortingKind? Sorting { get; set; }
    }

    /// <summary>
    /// Has the same members and query forwarding as Package, plus a stored SafeName. Unlike
    /// Package, it exposes Package as an ordinary public property.
    /// </summary>
    [DebuggerDisplay("Profile {Name}")]
    internal class Profile
        : Element, IProfile
    {
        public Profile(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Profile;

        public System.Collections.Generic.ICollection<IProfile> AppliedProfiles { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsNamespaceRoot { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Public here because the class name is not Package, so no member-name clash applies. Like
        /// the other computed members, it is recomputed through GetPackage on each read.
        /// </summary>
        public IPackage Package => this.GetPackage();

        public System.Collections.Generic.ICollection<IPackageableElement> PackagedElements { get; set; }

        /// <summary>
        /// Stored, not computed, and Profile is the only class in this file that has it. It stays
        /// null until assigned.
        /// </summary>
        public string SafeName { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IClass> GetAllClasses() => PackageExtensions.GetAllClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetAllDataTypes() => PackageExtensions.GetAllDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetAllEnumerations() => PackageExtensions.GetAllEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetAllInterfaces() => PackageExtensions.GetAllInterfaces(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllTypes() => PackageExtensions.GetAllTypes(this);

        public System.Collections.Generic.IEnumerable<IClass> GetClasses() => PackageExtensions.GetClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetDataTypes() => PackageExtensions.GetDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetEnumerations() => PackageExtensions.GetEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetInterfaces() => PackageExtensions.GetInterfaces(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestedPackages() => PackageExtensions.GetNestedPackages(this);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetTypes() => PackageExtensions.GetTypes(this);

        public PackageSortingKind? Sorting { get; set; }
    }

    /// <summary>
    /// Classifier element with stored generalizations, attributes and operations. Its hierarchy and
    /// member queries are delegated to ClassifierExtensions and MemberedClassifierExtensions. It
    /// has the same members as PrimitiveType and Interface; only its ElementType differs.
    /// </summary>
    [DebuggerDisplay("DataType {Name}")]
    internal class DataType
        : Element, IDataType
    {
        public DataType(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.DataType;

        /// <summary>
        /// Stays null until assigned. The parent and specialization queries below are computed by
        /// ClassifierExtensions from this instance.
        /// </summary>
        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// OwnedAttributes and OwnedOperations are stored collections that start null.
        /// GetAllAttributes and GetAllOperations are separate, computed members from
        /// MemberedClassifierExtensions.
        /// </summary>
        public System.Collections.Generic.ICollection<IProperty> OwnedAttributes { get; set; }

        public System.Collections.Generic.ICollection<IOperation> OwnedOperations { get; set; }

        /// <summary>
        /// Recomputed through GetPackage each time it is read, not stored.
        /// </summary>
        public IPackage Package => this.GetPackage();

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IProperty> GetAllAttributes() => MemberedClassifierExtensions.GetAllAttributes(this);

        public System.Collections.Generic.IEnumerable<IOperation> GetAllOperations() => MemberedClassifierExtensions.GetAllOperations(this);

        /// <summary>
        /// The parent, specialization and supertype queries all forward to ClassifierExtensions, so
        /// how they differ is decided there, not in this class.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        /// <summary>
        /// Same fixed true argument as on every other class here.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);
    }

    /// <summary>
    /// Member for member the same as DataType, but it reports ElementType.PrimitiveType. Code that
    /// treats primitives differently therefore has to branch on ElementType or on the runtime type,
    /// since no member distinguishes them otherwise.
    /// </summary>
    [DebuggerDisplay("PrimitiveType {Name}")]
    internal class PrimitiveType
        : Element, IPrimitiveType
    {
        public PrimitiveType(IElement owner) : base(owner)
        {
        }

        /// <summary>
        /// This ElementType value is the only behavioural difference from DataType in this class.
        /// </summary>
        public override ElementType ElementType => ElementType.PrimitiveType;

        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.ICollection<IProperty> OwnedAttributes { get; set; }

        public System.Collections.Generic.ICollection<IOperation> OwnedOperations { get; set; }

        public IPackage Package => this.GetPackage();

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IProperty> GetAllAttributes() => MemberedClassifierExtensions.GetAllAttributes(this);

        public System.Collections.Generic.IEnumerable<IOperation> GetAllOperations() => MemberedClassifierExtensions.GetAllOperations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);
    }

    /// <summary>
    /// Typed element with a multiplicity and a direction, used in operation parameter lists. Its
    /// multiplicity queries go through the same helpers as Property.
    /// </summary>
    [DebuggerDisplay("Parameter {Name}")]
    internal class Parameter
        : Element, IParameter
    {
        /// <summary>
        /// Starts as ParameterDirectionKind.In, so a parameter whose builder never sets Direction
        /// reads as In.
        /// </summary>
        public ParameterDirectionKind Direction { get; set; } = ParameterDirectionKind.In;

        public Parameter(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Parameter;

        public IValueSpecification DefaultValue { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsException { get; set; }

        public bool IsOrdered { get; set; }

        public bool IsStream { get; set; }

        public bool IsUnique { get; set; }

        /// <summary>
        /// Computed on every read through GetLower, like Upper below; LowerValue and UpperValue are
        /// the stored counterparts on this class.
        /// </summary>
        public int? Lower => this.GetLower();

        public IValueSpecification LowerValue { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Defaults to 0 like Property.Order, so unassigned parameters all report the same Order.
        /// </summary>
        public int Order { get; set; }

        public IType Type { get; set; }

        public UnlimitedNatural? Upper => this.GetUpper();

        public IValueSpecification UpperValue { get; set; }

        public VisibilityKind? Visibility { get; set; }

        /// <summary>
        /// Forwards to ParameterExtensions, whereas Property uses PropertyExtensions, so
        /// default-value logic for the two kinds can change independently. The multiplicity and
        /// type-name helpers that follow are shared with Property.
        /// </summary>
        public object GetDefault() => ParameterExtensions.GetDefault(this);

        public int GetLowerBound() => MultiplicityElementExtensions.GetLowerBound(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public UnlimitedNatural GetUpperBound() => MultiplicityElementExtensions.GetUpperBound(this);

        public bool IsMultivalued() => MultiplicityElementExtensions.IsMultivalued(this);

        public bool IsOptional() => MultiplicityElementExtensions.IsOptional(this);

        public bool IsOptionalAndSinglevalued() => MultiplicityElementExtensions.IsOptionalAndSinglevalued(this);

        public bool IsRequiredAndSinglevalued() => MultiplicityElementExtensions.IsRequiredAndSinglevalued(this);
    }

    /// <summary>
    /// Behavioural element holding flags and an owned parameter list. Its parameter, return-type
    /// and multiplicity queries all forward to OperationExtensions.
    /// </summary>
    [DebuggerDisplay("Operation {Name}")]
    internal class Operation
        : Element, IOperation
    {
        public Operation(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Operation;

        public bool IsAbstract { get; set; }

        public bool IsConstructor { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsLeaf { get; set; }

        public bool IsQuery { get; set; }

        public bool IsStatic { get; set; }

        /// <summary>
        /// Lower and Upper are computed through GetLower and GetUpper, as on Property, but
        /// Operation stores no LowerValue or UpperValue of its own.
        /// </summary>
        public int? Lower => this.GetLower();

        public string Name { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Stays null until assigned. The input, output and return parameter queries below are
        /// derived by OperationExtensions rather than stored.
        /// </summary>
        public System.Collections.Generic.ICollection<IParameter> OwnedParameters { get; set; }

        public UnlimitedNatural? Upper => this.GetUpper();

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IParameter> GetInputParameters() => OperationExtensions.GetInputParameters(this);

        /// <summary>
        /// Bound and multiplicity queries go through OperationExtensions, not the
        /// MultiplicityElementExtensions used by Property and Parameter. Unlike those two classes,
        /// Operation has no IsRequiredAndSinglevalued member.
        /// </summary>
        public int GetLowerBound() => OperationExtensions.GetLowerBound(this);

        public System.Collections.Generic.IEnumerable<IParameter> GetOutputParameters() => OperationExtensions.GetOutputParameters(this);

        public IParameter GetReturnParameter() => OperationExtensions.GetReturnParameter(this);

        /// <summary>
        /// Return type and return parameter are both derived on each call by OperationExtensions,
        /// and this class holds no field for them.
        /// </summary>
        public IType GetReturnType() => OperationExtensions.GetReturnType(this);

        public UnlimitedNatural GetUpperBound() => OperationExtensions.GetUpperBound(this);

        public bool IsMultivalued() => OperationExtensions.IsMultivalued(this);

        public bool IsOptional() => OperationExtensions.IsOptional(this);

        public bool IsOptionalAndSinglevalued() => OperationExtensions.IsOptionalAndSinglevalued(this);
    }

    /// <summary>
    /// Has the same members as Package and the same forwarding to PackageExtensions, plus ModelKind
    /// and IsReference. Like Profile, it exposes Package publicly.
    /// </summary>
    [DebuggerDisplay("Model {Name}")]
    internal class Model
        : Element, IModel
    {
        public Model(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Model;

        public System.Collections.Generic.ICollection<IProfile> AppliedProfiles { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsNamespaceRoot { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Computed through GetPackage on each read, and public because the class name differs from
        /// the member name.
        /// </summary>
        public IPackage Package => this.GetPackage();

        public System.Collections.Generic.ICollection<IPackageableElement> PackagedElements { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IClass> GetAllClasses() => PackageExtensions.GetAllClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetAllDataTypes() => PackageExtensions.GetAllDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetAllEnumerations() => PackageExtensions.GetAllEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetAllInterfaces() => PackageExtensions.GetAllInterfaces(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllTypes() => PackageExtensions.GetAllTypes(this);

        public System.Collections.Generic.IEnumerable<IClass> GetClasses() => PackageExtensions.GetClasses(this);

        public System.Collections.Generic.IEnumerable<IDataType> GetDataTypes() => PackageExtensions.GetDataTypes(this);

        public System.Collections.Generic.IEnumerable<IEnumeration> GetEnumerations() => PackageExtensions.GetEnumerations(this);

        public System.Collections.Generic.IEnumerable<IInterface> GetInterfaces() => PackageExtensions.GetInterfaces(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestedPackages() => PackageExtensions.GetNestedPackages(this);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetTypes() => PackageExtensions.GetTypes(this);

        /// <summary>
        /// Nullable, so null means no sorting was chosen, as on Package and Profile.
        /// </summary>
        public PackageSortingKind? Sorting { get; set; }

        public ModelKind ModelKind { get; set; }

        /// <summary>
        /// Starts false until the builder sets it.
        /// </summary>
        public bool IsReference { get; set; }
    }

    /// <summary>
    /// Value element for the UnlimitedNatural type. As with the other literal classes, the typed
    /// Value is stored, and its string and object forms come from ValueSpecificationExtensions. The
    /// debugger label shows the Value.
    /// </summary>
    [DebuggerDisplay("LiteralUnlimitedNatural {Value}")]
    internal class LiteralUnlimitedNatural
        : Element, ILiteralUnlimitedNatural
    {
        public LiteralUnlimitedNatural(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralUnlimitedNatural;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// Typed storage. GetStringValue and GetValue below turn it into a string or an object
        /// through ValueSpecificationExtensions.
        /// </summary>
        public UnlimitedNatural Value { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// String value element; its debugger label shows the Value.
    /// </summary>
    [DebuggerDisplay("LiteralString {Value}")]
    internal class LiteralString
        : Element, ILiteralString
    {
        public LiteralString(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralString;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// A reference type with no initializer, so it stays null until set.
        /// </summary>
        public string Value { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// Floating-point value element whose label shows the Value.
    /// </summary>
    [DebuggerDisplay("LiteralReal {Value}")]
    internal class LiteralReal
        : Element, ILiteralReal
    {
        public LiteralReal(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralReal;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// A double that defaults to 0 until set.
        /// </summary>
        public double Value { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// Has no Value property, so its debugger label uses Name instead. GetValue and GetStringValue
    /// still forward to the shared helpers like the other literals.
    /// </summary>
    [DebuggerDisplay("LiteralNull {Name}")]
    internal class LiteralNull
        : Element, ILiteralNull
    {
        public LiteralNull(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralNull;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// Integer value element whose label shows the Value.
    /// </summary>
    [DebuggerDisplay("LiteralInteger {Value}")]
    internal class LiteralInteger
        : Element, ILiteralInteger
    {
        public LiteralInteger(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralInteger;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// An int that defaults to 0 until set.
        /// </summary>
        public int Value { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// Boolean value element whose label shows the Value.
    /// </summary>
    [DebuggerDisplay("LiteralBoolean {Value}")]
    internal class LiteralBoolean
        : Element, ILiteralBoolean
    {
        public LiteralBoolean(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.LiteralBoolean;

        public bool IsDeprecated { get; set; }

        public string Name { get; set; }

        public IType Type { get; set; }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool Value { get; set; }

        public VisibilityKind? Visibility { get; set; }

        public string GetStringValue() => ValueSpecificationExtensions.GetStringValue(this);

        public string GetTypeName() => TypedElementExtensions.GetTypeName(this);

        public object GetValue() => ValueSpecificationExtensions.GetValue(this);
    }

    /// <summary>
    /// Links an element to the interface it realizes. Having no Name, it is labelled in the
    /// debugger by the Id it inherits from Element.
    /// </summary>
    [DebuggerDisplay("InterfaceRealization {Id}")]
    internal class InterfaceRealization
        : Element, IInterfaceRealization
    {
        public InterfaceRealization(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.InterfaceRealization;

        /// <summary>
        /// Stays null until assigned. A null contract makes IsVisible return false.
        /// </summary>
        public IInterface Contract { get; set; }

        /// <summary>
        /// Returns true only when the base check passes, Contract is set, and Contract reports
        /// itself visible.
        /// </summary>
        public override bool IsVisible(bool checkOwners = true)
        {
            // The && order matters. When Contract is null, evaluation stops before
            // Contract.IsVisible is reached, so no NullReferenceException occurs. The contract is
            // checked with true regardless of the caller's flag, so IsVisible(false) still
            // evaluates Contract.IsVisible(true).
            return base.IsVisible(checkOwners) && this.Contract != null && this.Contract.IsVisible(true);
        }
    }

    /// <summary>
    /// Interface classifier with the same members as DataType and PrimitiveType. Only its
    /// ElementType differs, and InterfaceRealization.Contract points to instances of this interface
    /// type.
    /// </summary>
    [DebuggerDisplay("Interface {Name}")]
    internal class Interface
        : Element, IInterface
    {
        public Interface(IElement owner) : base(owner)
        {
        }

        public override ElementType ElementType => ElementType.Interface;

        /// <summary>
        /// Stays null until assigned. The parent and specialization queries below read the
        /// hierarchy through ClassifierExtensions.
        /// </summary>
        public System.Collections.Generic.ICollection<IGeneralization> Generalizations { get; set; }

        public bool IsAbstract { get; set; }

        public bool IsDeprecated { get; set; }

        public bool IsFinalSpecialization { get; set; }

        public bool IsInferred { get; set; }

        public bool IsLeaf { get; set; }

        public string Name { get; set; }

        public System.Collections.Generic.ICollection<IProperty> OwnedAttributes { get; set; }

        public System.Collections.Generic.ICollection<IOperation> OwnedOperations { get; set; }

        /// <summary>
        /// Recomputed through GetPackage on every read, as on the other classifiers.
        /// </summary>
        public IPackage Package => this.GetPackage();

        public VisibilityKind? Visibility { get; set; }

        public System.Collections.Generic.IEnumerable<IProperty> GetAllAttributes() => MemberedClassifierExtensions.GetAllAttributes(this);

        public System.Collections.Generic.IEnumerable<IOperation> GetAllOperations() => MemberedClassifierExtensions.GetAllOperations(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllParents() => ClassifierExtensions.GetAllParents(this);

        public System.Collections.Generic.IEnumerable<IClassifier> GetAllSpecializations() => ClassifierExtensions.GetAllSpecializations(this);

        public IGeneralization GetFirstGeneralization() => ClassifierExtensions.GetFirstGeneralization(this);

        public IClassifier GetFirstParent() => ClassifierExtensions.GetFirstParent(this);

        public string GetNamespaceName(string separator) => PackageableElementExtensions.GetNamespaceName(this, separator);

        public System.Collections.Generic.IEnumerable<IPackage> GetNestingPackages() => PackageableElementExtensions.GetNestingPackages(this, true);

        public System.Collections.Generic.IEnumerable<IClassifier> GetParents() => ClassifierExtensions.GetParents(this);

        public string GetQualifiedName(string separator) => PackageableElementExtensions.GetQualifiedName(this, separator);

        public System.Collections.Generic.IEnumerable<IClassifier> GetSpecializations() => ClassifierExtensions.GetSpecializations(this);

        /// <summary>
        /// Kept alongside GetParents and GetAllParents. All three forward to ClassifierExtensions,
        /// so how they differ is decided there.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IClassifier> GetSuperTypes() => ClassifierExtensions.GetSuperTypes(this);
    }
}
