using System.Collections.Generic;

/// <summary>
/// Tracks nested drawing scopes per thread. Each scope must be disposed in reverse order of
/// creation on the same thread.
/// </summary>
internal sealed class RenderScope : System.IDisposable
{
    /// <summary>
    /// Per-thread nesting stack of scopes.
    /// </summary>
    [System.ThreadStatic]
    private static Stack<RenderScope> scopeStack;

    /// <summary>
    /// Per-thread innermost scope.
    /// </summary>
    [System.ThreadStatic]
    private static RenderScope current;

    /// <summary>
    ///  Initializes a new instance of the <see cref="RenderScope" /> class.
    /// </summary>
    public RenderScope(AttributeValue graphics)
    {
        GetStack().Push(this);
        // The newest scope becomes the current one.
        current = this;
        context = graphics;
    }

    /// <summary>
    /// Nesting stack.
    /// </summary>
    private static Stack<RenderScope> GetStack()
    {
        if (scopeStack == null)
        {
            scopeStack = new Stack<RenderScope>();
        }

        return scopeStack;
    }

    /// <summary>
    /// Gets the context of this scope.
    /// </summary>
    public AttributeValue GetContext()
    {
        return context;
    }

    private AttributeValue context;

    /// <summary>
    /// Gets the innermost scope.
    /// </summary>
    public static RenderScope GetCurrent()
    {
        return current;
    }

    /// <summary>
    /// Leaves the scope and restores the enclosing one.
    /// </summary>
    public void Dispose()
    {
        // Restores the enclosing scope, or null when this was the outermost. Disposing twice, or
        // out of order, pops the wrong scope or throws on an empty stack.
        current = null;
        GetStack().Pop();
        if (GetStack().Count != 0)
        {
            current = GetStack().Peek();
        }
    }
}
