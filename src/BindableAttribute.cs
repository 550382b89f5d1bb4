/*
 * Empty marker attribute with no data or behaviour of its own.
 */
using System;

using UnityEngine;

public class BindableAttribute : Attribute
{
}
