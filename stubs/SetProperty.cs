// Stand-in for the SetProperty editor script: the attribute naming the property behind a serialized
// field, which only the Unity editor reads.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SetPropertyAttribute : Attribute
{
    public readonly string name;

    public SetPropertyAttribute(string name)
    {
        this.name = name;
    }
}
