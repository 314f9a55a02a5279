using UnityEngine;
using Xunit;

public class BulldozerTests {
  // The scene's bulldozer has maxSpeed 5; the speed is along its nose.
  [Theory]
  [InlineData(1, 1, 0.2f, 1, false, 0)]
  [InlineData(0, 0, 0, 0, true, 0)]
  [InlineData(1, 0, -1, 1, true, -1)]
  [InlineData(1, 0, 5, 0, false, 1)]
  public void TorqueBrakeSteeringAndTrackFollowInputAndTravel(float vertical, float horizontal, float speed,
                                                               float torquePerStep, bool brakes, int direct) {
    Scene scene = new Scene();
    scene.Begin();
    scene.Feed(vertical, horizontal, false);
    Bulldozer dozer = scene.dozer;
    dozer.rigidbody.velocity = dozer.transform.forward * speed;
    scene.Frame();
    scene.Frame();

    foreach (WheelCollider wheel in dozer.wCols) {
      Assert.Equal(torquePerStep * dozer.accel * Scene.Step, wheel.motorTorque, 3);
      Assert.Equal(brakes ? dozer.brake : 0, wheel.brakeTorque);
    }
    Assert.Equal(direct, dozer.to.direct);
    float heading = dozer.transform.eulerAngles.y;
    Assert.Equal(horizontal > 0, heading > 0 && heading < 180);
  }

  [Fact]
  public void TrackTextureScrollsHalfATurnPerSecondInItsDirection() {
    Scene scene = new Scene();
    scene.Begin();
    scene.dozer.to.direct = -1;
    Time.time = 1;
    scene.dozer.to.gameObject.SendMessage("Update");
    Vector2 textureOffset = scene.dozer.to.renderer.materials[0].GetTextureOffset("_MainTex");
    Assert.Equal(-0.5f, textureOffset.x, 5);
    Assert.Equal(0, textureOffset.y);
  }
}
