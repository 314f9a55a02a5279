// Stand-in for the Unity engine: plain rendering, GUI, sound and resources. They store what the
// scripts set, so that it can be read back; nothing is drawn or heard.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
  public class Texture : Object {
  }

  public class Texture2D : Texture {
  }

  public class Material : Object {
    readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

    public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
    public Vector2 GetTextureOffset(string propertyName) { return offsets.GetValueOrDefault(propertyName); }
  }

  public class Renderer : Component {
    // Set by the host, as a mesh would.
    public Bounds bounds;
    public Material[] materials;
  }

  public class GUIText : Behaviour {
    public string text;
    public int fontSize;
    public Color color = new Color(1, 1, 1, 1);
  }

  public class GUIStyle {
  }

  public static class GUI {
    // True while the touch that the host holds lies inside the button.
    public static bool RepeatButton(Rect position, Texture image, GUIStyle style) {
      return Input.touch.HasValue && position.Contains(Input.touch.Value);
    }
  }

  public class AudioClip : Object {
    public AudioClip(string name, float length) {
      this.name = name;
      this.length = length;
    }

    public float length { get; private set; }
  }

  public class AudioSource : Behaviour {
    // Every clip played, in order, for the host to read.
    public readonly List<AudioClip> played = new List<AudioClip>();
    float endTime;

    public bool isPlaying { get { return Time.time < endTime; } }

    public void PlayOneShot(AudioClip clip) {
      played.Add(clip);
      endTime = Time.time + clip.length;
    }
  }

  public static class Resources {
    static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };

    // Reads the folder Resources/<path> beside the program: an image becomes a Texture2D named by
    // its file name, any other file a plain Object.
    public static Object[] LoadAll(string path) {
      string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
      List<Object> assets = new List<Object>();
      if (!Directory.Exists(folder)) {
        return assets.ToArray();
      }
      string[] files = Directory.GetFiles(folder);
      System.Array.Sort(files, System.StringComparer.Ordinal);
      foreach (string file in files) {
        bool image = System.Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
        Object asset = image ? new Texture2D() : new Object();
        asset.name = Path.GetFileNameWithoutExtension(file);
        assets.Add(asset);
      }
      return assets.ToArray();
    }
  }
}
