// Stand-in for the Unity engine: what the host and its device give the scripts. The scripts only
// read these; the host (the example, the tests) sets them through the plain setters.
using System.Collections.Generic;

namespace UnityEngine {
  public static class Time {
    public static float time { get; set; }
    public static float deltaTime { get; set; }
  }

  public static class Input {
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

    // The accelerometer.
    public static Vector3 acceleration { get; set; }
    // The finger held on the screen, in GUI space, or null.
    public static Vector2? touch { get; set; }
  }

  public static class Screen {
    public static int width { get; set; }
    public static int height { get; set; }
  }

  public static class Application {
    public static bool isEditor { get; set; }
  }

  public static class iPhoneUtils {
    public static int vibrateCount { get; private set; }

    public static void Vibrate() { vibrateCount++; }
  }
}
