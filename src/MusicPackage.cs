/*
 * A serializable, empty music entry; SceneBuilder gives SoundManager an empty array of these.
 */
using System;

[Serializable]
public class MusicPackage
{
}
