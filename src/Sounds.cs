/// <summary>
/// An enumeration of thirteen sounds, each member name beginning with se_.
/// </summary>
public enum Sounds
{
    se_coin,
    se_completed,
    se_dooropen,
    se_elevator_end,
    se_elevator_move,
    se_elevator_start,
    se_hint,
    se_miss,
    se_monitor_off,
    se_monitor_on,
    se_typewrite,
    se_ui,
    se_noise
}
