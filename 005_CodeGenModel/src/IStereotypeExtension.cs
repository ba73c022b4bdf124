namespace CodeGen.Model
{
    /// <summary>
    /// Names an element type that a stereotype extends, and whether the extension is required.
    /// </summary>
    public interface IStereotypeExtension
    {
        bool IsRequired { get; set; }
        ElementType MetaClass { get; set; }
    }
}
