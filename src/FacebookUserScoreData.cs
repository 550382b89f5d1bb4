/*
 * Serializable score data with no fields.
 */
using System;

[Serializable]
public class FacebookUserScoreData
{
}
