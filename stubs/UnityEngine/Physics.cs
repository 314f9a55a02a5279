// Stand-in for the Unity engine: plain physics. Bodies store what the scripts set, and the host
// moves each body by velocity * step; nothing else moves it (no gravity, no collisions). The
// ground is the plane y = 0.
namespace UnityEngine {
  public class Rigidbody : Component {
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public float mass = 1;
    public Vector3 centerOfMass;
    public bool useGravity = true;

    public void AddForce(Vector3 force) {
      velocity += force / mass * Time.deltaTime;
    }

    public Vector3 GetPointVelocity(Vector3 worldPoint) {
      return velocity + Vector3.Cross(angularVelocity, worldPoint - transform.TransformPoint(centerOfMass));
    }
  }

  public struct JointSpring {
    public float spring;
    public float damper;
  }

  public struct WheelFrictionCurve {
    public float extremumSlip;
    public float extremumValue;
    public float asymptoteSlip;
    public float asymptoteValue;
    public float stiffness;
  }

  public struct WheelHit {
    public Vector3 point;
  }

  public class WheelCollider : Component {
    public float radius;
    public float suspensionDistance;
    public JointSpring suspensionSpring;
    public WheelFrictionCurve forwardFriction;
    public WheelFrictionCurve sidewaysFriction;
    public float motorTorque;
    public float brakeTorque;

    public bool isGrounded { get { return transform.position.y - radius - suspensionDistance <= 0; } }

    public bool GetGroundHit(out WheelHit hit) {
      hit = new WheelHit();
      if (!isGrounded) {
        return false;
      }
      hit.point = new Vector3(transform.position.x, 0, transform.position.z);
      return true;
    }
  }

  // Built by the host for the collision messages.
  public class Collision {
    public Collision(Transform other) {
      transform = other;
    }

    public Transform transform { get; private set; }
  }
}
