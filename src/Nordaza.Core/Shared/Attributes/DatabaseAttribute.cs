/*
 * Tags a class with a feature name, repeatable per class and not inherited by subclasses, read
 * back through Feature.
 */
using System;

namespace Nordaza.Core.Shared.Attributes;

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
public sealed class DatabaseAttribute : Attribute
{
    string _feature;
    public DatabaseAttribute(string feature)
    {
        _feature = feature;
    }

    public string Feature { get { return _feature; } }
}
