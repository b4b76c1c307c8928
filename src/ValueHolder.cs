/*
 * Mutable holder for two untyped objects and an integer index.
 */
using System;

sealed class ValueHolder
{
    public object First;
    public object Second;
    public int Index;
}
