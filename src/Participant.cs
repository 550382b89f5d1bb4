/*
 * An empty class marked Serializable, with no members of its own.
 */
using System;

[Serializable]
public class Participant
{
}
