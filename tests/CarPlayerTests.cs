using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state (time, input, screen).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarPlayerTests {
  static void Run(Scene scene, float seconds) {
    for (int i = 0; i < Mathf.RoundToInt(seconds / Scene.Step); i++) {
      scene.Frame();
    }
  }

  [Fact]
  public void KeyboardThrottleDrivesTheCarForwardAndFaster() {
    Scene scene = new Scene();
    scene.Begin();
    scene.Feed(1, 0, false);

    Run(scene, 1);
    float speedAfterOneSecond = scene.car.rigidbody.velocity.magnitude;
    Run(scene, 3);

    Vector3 alongNose = scene.car.transform.InverseTransformDirection(scene.car.rigidbody.velocity);
    Assert.True(scene.car.transform.position.z > 10);
    Assert.True(alongNose.z > speedAfterOneSecond);
    Assert.True(alongNose.z > 0.99f * scene.car.rigidbody.velocity.magnitude);
  }
}
