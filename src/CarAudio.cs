/*
 * Plays a car's sounds on its AudioSource: the engine loop restarts whenever nothing is playing,
 * leaving a ground-tagged collider plays the jump start clip, touching one plays the landing clip,
 * and any other collision plays the hit clip; unassigned clips are skipped.
 */
using UnityEngine;

public class CarAudio : MonoBehaviour {
  private AudioSource aSource;

  public AudioClip engineLoop;
  public AudioClip hit;
  public AudioClip jumpStart;
  public AudioClip jumpEnd;

  private bool soundEnabled;

  // Use this for initialization
  void Start() {
    aSource = audio;
    soundEnabled = SoundPlayer.Enabled;
  }

  // Update is called once per frame
  void Update() {
    if (!aSource.isPlaying && engineLoop != null) {
      aSource.PlayOneShot(engineLoop);
    }
  }

  void OnCollisionEnter(Collision col) {
    if (col.transform.CompareTag("ground")) {
      if (jumpEnd != null) {
        aSource.PlayOneShot(jumpEnd);
      }
    }
    else {
      if (hit != null) {
        aSource.PlayOneShot(hit);
      }
    }
  }

  void OnCollisionExit(Collision col) {
    if (col.transform.CompareTag("ground")) {
      if (jumpStart != null) {
        aSource.PlayOneShot(jumpStart);
      }
    }
  }
}
