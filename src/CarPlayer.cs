/*
 * Feeds player input to CarEngine: in the editor both axes come from Vertical and Horizontal,
 * while on device steering is the accelerometer's x tilt and throttle comes from two on-screen
 * buttons.
 */
using UnityEngine;

public class CarPlayer : CarEngine {

  public Texture2D gaz;
  public Texture2D tormoz;
  public GUIStyle style;

  Rect gazRect;
  Rect tormozRect;
  Rect resetRect;

  // Use this for initialization
  public override void Start() {
    int width = Screen.width;
    int height = Screen.height;

    gazRect = new Rect(width * 0.7f, height * 0.4f, width * 0.3f, height * 0.4f);
    tormozRect = new Rect(width * 0.05f, height * 0.5f, width * 0.2f, height * 0.2f);
    base.Start();
  }

  // Update is called once per frame
  public override void Update() {
    if (Application.isEditor) {
      boost = Input.GetAxis("Vertical");
      steer = Input.GetAxis("Horizontal");
    }
    else {
      steer = Input.acceleration.x;
      if (Mathf.Abs(steer) < 0.1f) {
        steer = 0;
      }
    }
    base.Update();
  }

  void OnGUI() {
    if (!Application.isEditor) {
      // Reset on each GUI pass, so boost is nonzero only while a button is held; with both held,
      // the accelerator, checked last, wins.
      boost = 0;
      if (GUI.RepeatButton(tormozRect, tormoz, style)) {
        boost = -1;
      }
      if (GUI.RepeatButton(gazRect, gaz, style)) {
        boost = 1;
      }
    }
  }


}
