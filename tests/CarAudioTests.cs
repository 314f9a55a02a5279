using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CarAudioTests {
  static List<AudioClip> Play(Scene scene) {
    scene.Begin();
    scene.Frame();
    scene.Frame();
    Transform ground = new GameObject("Ground") { tag = "ground" }.transform;
    Transform wall = new GameObject("Wall").transform;
    scene.car.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
    scene.car.gameObject.SendMessage("OnCollisionEnter", new Collision(wall));
    scene.car.gameObject.SendMessage("OnCollisionExit", new Collision(ground));
    scene.car.gameObject.SendMessage("OnCollisionExit", new Collision(wall));
    return scene.car.audio.played;
  }

  [Fact]
  public void EngineLoopStartsOnceWhileItPlaysAndEachCollisionPlaysItsClip() {
    Scene scene = new Scene();
    CarAudio sounds = scene.carAudio;
    List<AudioClip> played = Play(scene);
    Assert.Equal(new[] { sounds.engineLoop, sounds.jumpEnd, sounds.hit, sounds.jumpStart }, played);

    TestHost.Run(scene, sounds.engineLoop.length);
    Assert.Equal(sounds.engineLoop, played[played.Count - 1]);
  }

  [Fact]
  public void MissingClipsPlayNothing() {
    Scene scene = new Scene();
    scene.carAudio.engineLoop = null;
    scene.carAudio.hit = null;
    scene.carAudio.jumpStart = null;
    scene.carAudio.jumpEnd = null;
    Assert.Empty(Play(scene));
  }
}
