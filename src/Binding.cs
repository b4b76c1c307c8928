/// <summary>
/// A binding kept by BindingHolder.
/// </summary>
internal sealed class Binding
{
}
