/// <summary>
/// Game-wide sound switch; sound is on unless it is turned off.
/// </summary>
public class SoundPlayer {
  public static bool Enabled = true;
}
