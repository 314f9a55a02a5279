using UnityEngine;

public class TextureOffsetter : MonoBehaviour {
  // Устанавливаем смещение текстуры
  public string materialName;
  public float textureOffset;
  public int direct;

  // Use this for initialization
  void Start() {
  }

  // Update is called once per frame
  void Update() {
    // Offset cycles from 0 to 1 every 2 seconds; direct of -1, 0 or 1 reverses or freezes the
    // scroll.
    textureOffset = Mathf.Repeat(Time.time / 2, 1);
    renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(direct * textureOffset, 0));
  }
}
