namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// Various TreeWalker types used for specifying how we would like to generate the UIA tree.
    /// </summary>
    public enum TreeWalkerType
    {
        Control,
        Content,
        Raw
    }
}
