using UnityEngine;
using Xunit;

public class CameraRotatorTests {
  static Scene PitchedCamera() {
    Scene scene = new Scene();
    scene.Begin();
    scene.cameraRotator.transform.eulerAngles = new Vector3(10, 0, 0);
    return scene;
  }

  // The roll in [-180, 180).
  static float Roll(Transform camera) {
    return Mathf.Repeat(camera.eulerAngles.z + 180, 360) - 180;
  }

  [Fact]
  public void ShakeRollsPastAngleBothWaysThenStopsLevelKeepingThePitch() {
    Scene scene = PitchedCamera();
    Transform camera = scene.cameraRotator.transform;
    int vibrations = iPhoneUtils.vibrateCount;

    scene.cameraRotator.Rotate();
    float least = 0;
    float most = 0;
    for (int i = 0; i < 150; i++) {
      scene.Frame();
      least = System.Math.Min(least, Roll(camera));
      most = System.Math.Max(most, Roll(camera));
    }
    Quaternion stopped = camera.rotation;
    scene.Frame();

    Assert.Equal(vibrations + 1, iPhoneUtils.vibrateCount);
    Assert.True(least < -scene.cameraRotator.Angle && most > scene.cameraRotator.Angle);
    Assert.True(Mathf.Abs(Roll(camera)) < 1);
    Assert.Equal(10, camera.eulerAngles.x, 2);
    Assert.Equal(stopped, camera.rotation);
  }

  [Fact]
  public void WithoutRotateItDoesNothing() {
    Scene scene = PitchedCamera();
    Quaternion still = scene.cameraRotator.transform.rotation;
    int vibrations = iPhoneUtils.vibrateCount;
    TestHost.Run(scene, 1);
    Assert.Equal(still, scene.cameraRotator.transform.rotation);
    Assert.Equal(vibrations, iPhoneUtils.vibrateCount);
  }
}
