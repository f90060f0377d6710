using System;

/// <summary>
/// Attribute with no members; it only marks methods, and the constructor ignores its type.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
