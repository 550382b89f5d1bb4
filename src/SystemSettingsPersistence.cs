/// <summary>
/// Holds the sound and music switches. Each property setter acts only when the value actually
/// changes: it stores the value, writes it through Persistence.SetData under the property's name,
/// and saves right away. Turning music off also stops the background music. Turning it back on does
/// not restart the music. The constructor sets the fields directly, so it triggers no save.
/// </summary>
public class SystemSettingsPersistence
{
    #region Game Settings

    private bool isEnableSound;
    private bool isEnableMusic;

    #endregion

    #region Constructors

    public SystemSettingsPersistence(bool isEnableSound, bool isEnableMusic)
    {
        this.isEnableSound = isEnableSound;
        this.isEnableMusic = isEnableMusic;
    }

    #endregion

    #region Properties

    public bool IsEnableSound
    {
        get
        {
            return isEnableSound;
        }

        set
        {
            // Skipping equal values avoids a write and a save when the value is assigned without
            // changing.
            if (this.isEnableSound != value)
            {
                this.isEnableSound = value;

                Persistence.SetData(this, "IsEnableSound", value);
                Persistence.Save();
            }
        }
    }

    public bool IsEnableMusic
    {
        get
        {
            return isEnableMusic;
        }

        set
        {
            if (this.isEnableMusic != value)
            {
                this.isEnableMusic = value;

                Persistence.SetData(this, "IsEnableMusic", value);
                Persistence.Save();

                // Only the switch to off acts on playback.
                if (this.isEnableMusic == false)
                {
                    GameManager.Sound.StopBGM();
                }
            }
        }
    }

    #endregion
}
