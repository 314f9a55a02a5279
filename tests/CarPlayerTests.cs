using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state (time, input, screen).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestHost {
  public static void Run(Scene scene, float seconds) {
    for (int i = 0; i < Mathf.RoundToInt(seconds / Scene.Step); i++) {
      scene.Frame();
    }
  }

  // Reads a field that the scripts keep to themselves.
  public static T Field<T>(object script, string name) {
    return (T)typeof(CarEngine).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);
  }
}

public class CarPlayerTests {
  static Scene Drive(float vertical, float horizontal, bool device, float seconds) {
    Screen.width = 960;
    Screen.height = 640;
    Scene scene = new Scene();
    scene.Begin();
    scene.Feed(vertical, horizontal, device);
    TestHost.Run(scene, seconds);
    return scene;
  }

  static float SpeedAlongNose(CarPlayer car) {
    return car.transform.InverseTransformDirection(car.rigidbody.velocity).z;
  }

  [Fact]
  public void KeyboardThrottleDrivesForwardAndSettlesNearTopSpeedInTopGear() {
    Scene scene = Drive(1, 0, false, 1);
    float speedAfterOneSecond = scene.car.rigidbody.velocity.magnitude;
    TestHost.Run(scene, 3);
    Assert.True(scene.car.transform.position.z > 10);
    Assert.True(SpeedAlongNose(scene.car) > speedAfterOneSecond);
    Assert.True(SpeedAlongNose(scene.car) > 0.99f * scene.car.rigidbody.velocity.magnitude);

    TestHost.Run(scene, 8);
    Assert.Equal(50, SpeedAlongNose(scene.car), 0);
    Assert.Equal(5, TestHost.Field<int>(scene.car, "currentGear"));
  }

  [Theory]
  [InlineData(false, 1, true)]
  [InlineData(true, 0.5f, true)]
  [InlineData(true, 0.05f, false)]
  public void SteersRightByKeyOrByTiltPastTheDeadZone(bool device, float horizontal, bool turns) {
    Scene scene = Drive(1, horizontal, device, 1);
    float heading = scene.car.transform.eulerAngles.y;
    Assert.True(SpeedAlongNose(scene.car) > 1);
    Assert.Equal(turns, heading > 10 && heading < 180);
    Assert.Equal(turns, heading != 0);
  }

  [Theory]
  [InlineData(false)]
  [InlineData(true)]
  public void ReverseKeyOrBrakePedalEngagesGearZeroAndBacksUp(bool device) {
    Scene scene = Drive(-1, 0, device, 2);
    Assert.Equal(0, TestHost.Field<int>(scene.car, "currentGear"));
    Assert.True(SpeedAlongNose(scene.car) < -1);
  }

  [Fact]
  public void LiftedOffTheGroundItNeitherDrivesNorSteers() {
    Scene scene = Drive(0, 0, false, 0);
    scene.car.transform.position = new Vector3(0, 1, 0);
    scene.Feed(1, 1, false);
    TestHost.Run(scene, 1);
    Assert.Equal(Vector3.zero, scene.car.rigidbody.velocity);
    Assert.Equal(0, scene.car.transform.eulerAngles.y);
  }

  static Scene HoldHandbrake(float heading, float speed) {
    Scene scene = Drive(0, 0, false, 0);
    typeof(CarEngine).GetField("handbrake", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene.car, true);
    scene.car.transform.eulerAngles = new Vector3(0, heading, 0);
    scene.car.rigidbody.velocity = scene.car.transform.forward * speed;
    return scene;
  }

  [Theory]
  [InlineData(0, 0)]
  [InlineData(90, 20)]
  public void HandbrakeDragStaysAlongTheNoseAtRestOrFacingAnyWay(float heading, float speed) {
    Scene scene = HoldHandbrake(heading, speed);
    TestHost.Run(scene, 1);
    Assert.Equal(0, scene.car.transform.InverseTransformDirection(scene.car.rigidbody.velocity).x, 3);
  }

  [Fact]
  public void HandbrakeDriftTurnsAboutTheFrontWheelsMidpoint() {
    Scene scene = HoldHandbrake(0, 10);
    scene.car.rigidbody.angularVelocity = Vector3.up;
    Transform[] front = scene.car.frontWheels;
    Vector3 midpoint = (front[0].position + front[1].position) * 0.5f;
    scene.car.FixedUpdate();
    Assert.True(scene.car.transform.eulerAngles.y > 0.5f);
    Assert.Equal(0, (midpoint - (front[0].position + front[1].position) * 0.5f).magnitude, 4);
  }

  [Fact]
  public void StartBuildsOneSprungColliderPerWheelSizedByItsRenderer() {
    Scene scene = Drive(0, 0, false, 0);
    List<CarEngine.Wheel> wheels = TestHost.Field<List<CarEngine.Wheel>>(scene.car, "wheels");
    Assert.Equal(4, wheels.Count);
    for (int i = 0; i < wheels.Count; i++) {
      bool front = i < 2;
      Transform wheel = front ? scene.car.frontWheels[i] : scene.car.rearWheels[i - 2];
      WheelCollider collider = wheels[i].Collider;
      Assert.Equal(front ? wheel.name + " Steer Column" : wheel.name + "Collider", collider.name);
      Assert.Equal(0.35f, collider.radius, 5);
      Assert.Equal(front ? 18500 : 9000, collider.suspensionSpring.spring);
    }
  }

  [Fact]
  public void UpsideDownPastResetTimeIsSetUprightLiftedAndStopped() {
    Scene scene = Drive(0, 0, false, 0);
    Transform car = scene.car.transform;
    car.eulerAngles = new Vector3(0, 0, 180);
    scene.car.rigidbody.velocity = new Vector3(0, 0, 3);
    Vector3 before = car.position;
    while (car.eulerAngles.z == 180 && Time.time < 10) {
      before = car.position;
      scene.Frame();
    }
    Assert.True(Time.time > scene.car.resetTime);
    Assert.Equal(Vector3.zero, car.eulerAngles);
    Assert.Equal(before.y + 1, car.position.y, 5);
    Assert.Equal(Vector3.zero, scene.car.rigidbody.velocity);
  }
}
