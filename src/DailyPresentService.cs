/*
 * A serializable class with no members or behaviour.
 */
using System;

[Serializable]
public class DailyPresentService
{
}
