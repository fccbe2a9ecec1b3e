/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;
using elbeRo;

[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
