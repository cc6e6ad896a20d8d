/*
 * Tags enums, properties or fields, at most once each, and is not inherited.
 */
using System;

[AttributeUsage( AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
public sealed class TweakableAttribute : Attribute
{
}
