/*
 * Marker attribute without members, usable only on properties and fields.
 */
using System;

namespace DatabaseLibrary.Misc
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ZephirNonSerialisableAttribute : Attribute
    {
    }
}
