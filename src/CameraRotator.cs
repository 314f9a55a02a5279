/*
 * Rolls the camera about its local forward axis in a short sway after Rotate, which also vibrates
 * the device: mode 1 rolls negatively until z drops below 360 - Angle, mode 2 rolls back until z
 * passes Angle, mode 3 rolls toward zero, and mode 4 stops further updates.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {
  bool enable = false;
  public float Speed = 0.5f;
  public float Angle = 2f;
  public float Treshold = 1f;
  int mode = 0;

  // Use this for initialization
  void Start() {
  }

  // Update is called once per frame
  void Update() {
    if (!enable) {
      return;
    }


    Vector3 directionRot = Vector3.forward;
    switch (mode) {


      case 1:
        transform.RotateAroundLocal(directionRot, -Speed * Time.deltaTime);
        if (transform.rotation.eulerAngles.z < 360 - Angle) {
          mode = 2;
        }
        break;
      case 2:
        transform.RotateAroundLocal(directionRot, Speed * Time.deltaTime);
        if (transform.rotation.eulerAngles.z < 180) {
          if (transform.rotation.eulerAngles.z > Angle) {
            mode = 3;
          }
        }
        break;
      case 3:
        // Once the roll crosses zero, z wraps to near 360, which ends the return.
        if (transform.rotation.eulerAngles.z > 0) {
          if (transform.rotation.eulerAngles.z < 180) {
            transform.RotateAroundLocal(directionRot, -Speed * Time.deltaTime);
          } 
          else {
            mode = 4;
          }

        } else {
          mode = 4;
        }

        break;
      case 4:
        enable = false;
        break;
    }
  }

  public void Rotate() {
    enable = true;
    mode = 1;
    iPhoneUtils.Vibrate();
  }

}
