using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state (time, input, screen).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarPlayerTests {
  const float Step = 0.02f;

  static CarPlayer Car() {
    GameObject body = new GameObject("Car");
    body.AddComponent<Rigidbody>().mass = 1000;
    CarPlayer car = body.AddComponent<CarPlayer>();
    car.topSpeed = 50;
    car.accel = 500;
    car.mobility = 5;
    car.friction = 100;
    car.frontWheels = new[] { Wheel(body, -0.8f, 1.3f), Wheel(body, 0.8f, 1.3f) };
    car.rearWheels = new[] { Wheel(body, -0.8f, -1.3f), Wheel(body, 0.8f, -1.3f) };
    return car;
  }

  static Transform Wheel(GameObject body, float x, float z) {
    GameObject wheel = new GameObject("Wheel");
    wheel.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(0.3f, 0.7f, 0.7f) };
    wheel.transform.parent = body.transform;
    wheel.transform.localPosition = new Vector3(x, 0.35f, z);
    return wheel.transform;
  }

  static void Run(CarPlayer car, float seconds) {
    for (int i = 0; i < Mathf.RoundToInt(seconds / Step); i++) {
      car.gameObject.SendMessage("FixedUpdate");
      car.transform.position += car.rigidbody.velocity * Step;
      car.gameObject.SendMessage("Update");
      Time.time += Step;
    }
  }

  [Fact]
  public void KeyboardThrottleDrivesTheCarForwardAndFaster() {
    Application.isEditor = true;
    Input.SetAxis("Vertical", 1);
    Input.SetAxis("Horizontal", 0);
    Time.deltaTime = Step;
    CarPlayer car = Car();
    car.gameObject.SendMessage("Awake");
    car.gameObject.SendMessage("Start");

    Run(car, 1);
    float speedAfterOneSecond = car.rigidbody.velocity.magnitude;
    Run(car, 3);

    Vector3 alongNose = car.transform.InverseTransformDirection(car.rigidbody.velocity);
    Assert.True(car.transform.position.z > 10);
    Assert.True(alongNose.z > speedAfterOneSecond);
    Assert.True(alongNose.z > 0.99f * car.rigidbody.velocity.magnitude);
  }
}
