using System;

/// <summary>
/// Marks a member that writes loaded table data; the flag tells whether it is required.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
internal sealed class TableLoadAttribute : Attribute
{
    private readonly bool required;

    internal TableLoadAttribute(bool required)
    {
        this.required = required;
    }
}
