/*
 * Drives a wheeled vehicle: Update samples the Vertical and Horizontal axes into boost and steer,
 * and FixedUpdate turns them into a yaw of the body and motor and brake torque on every collider
 * in wCols. Steering flips when reversing, and the +0.1 in its sign counts a standstill as
 * forward. The forward part of the local velocity also sets the direction of the linked
 * TextureOffsetter.
 */
using UnityEngine;

public class Bulldozer : MonoBehaviour {
  public float maxSpeed;
  public float accel;
  public float brake;
  public float mobility;
  public TextureOffsetter to;
  public WheelCollider[] wCols;
  public Transform Gyra;

  private float boost;
  private float steer;
  private Transform tform;
  private Rigidbody rbody;

  private int width;
  private int height;
  public Texture2D gaz;
  public Texture2D tormoz;
  public Texture2D left;
  public Texture2D right;

  // Use this for initialization
  void Start() {
    width = Screen.width;
    height = Screen.height;
    tform = transform;
    rbody = rigidbody;
  }

  // Update is called once per frame
  void Update() {
    boost = Input.GetAxis("Vertical");
    steer = Input.GetAxis("Horizontal");
  }

  void FixedUpdate() {

    // расчет скорости по горизонтали
    Vector3 relativeVelo = tform.InverseTransformDirection(rbody.velocity);


    // Forward speeds within 0.3 of zero count as stopped, so the offsetter gets 0 rather than a
    // sign.
    if (Mathf.Abs(relativeVelo.z) > 0.3f) {
      to.direct = (int)Mathf.Sign(relativeVelo.z);
    }
    else {
      to.direct = 0;
    }

    // Управление поворотом
    tform.RotateAround(tform.up, mobility * steer * Mathf.Sign(relativeVelo.z + 0.1f) * Time.deltaTime);


    //  Задаем параметры каждому из колес
    for (int i = 0; i < wCols.Length; i++) {

      //  Если скорость не достигла максимальной, плавно увеличиваем  
      if (relativeVelo.sqrMagnitude < maxSpeed * maxSpeed) {
        // The cap compares the squared length of all three local axes with maxSpeed squared, and
        // the torque scales with the step's deltaTime.
        wCols[i].motorTorque = accel * boost * Time.deltaTime;
      }
      else {
        wCols[i].motorTorque = 0;
      }

      //  Тормозим, если двигаемся в обратную сторону
      if ((!HaveTheSameSign(relativeVelo.z, boost) && Mathf.Abs(relativeVelo.z) > 0.1f) || boost == 0) {
        // Brakes when the input opposes the motion, e.g. z = -2 with boost = 1, and also with no
        // input at all; Mathf.Sign(0) is 1, so that case needs its own test.
        wCols[i].brakeTorque = brake;
      }
      else {
        wCols[i].brakeTorque = 0;
      }
    }
  }

  void OnGUI() {
  }

  bool HaveTheSameSign(float first, float second) {
    return Mathf.Sign(first) == Mathf.Sign(second);
  }
}
