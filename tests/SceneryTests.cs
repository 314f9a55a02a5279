/*
 * Tests drive a Scene through Begin and Frame, then check the shadow copy of the HUD text and when
 * a building part's gravity turns on. They also cover Interface's static sizing and texture
 * lookup, where sizes change only when Reinit is called.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BackTextMakerTests {
  [Fact]
  public void ShadowCopiesTextAndSizeInBlack() {
    Scene scene = new Scene();
    scene.Begin();
    GUIText shadow = scene.hud.transform.GetChild(0).guiText;
    Assert.Equal(scene.hud.text, shadow.text);
    Assert.Equal(scene.hud.fontSize, shadow.fontSize);
    Assert.Equal(Color.black, shadow.color);
  }
}

public class BuildingPartTests {
  [Theory]
  [InlineData(0.05f, false)]
  [InlineData(1, true)]
  public void GravityTurnsOnAfterAHitAndStaysOn(float speed, bool falls) {
    Scene scene = new Scene();
    scene.Begin();
    Rigidbody part = scene.part.rigidbody;
    part.velocity = new Vector3(speed, 0, 0);
    // One frame at the given speed counts as the hit; the speed of 1 turns gravity on and 0.05
    // leaves it off.
    scene.Frame();
    // Gravity must stay on after the part stops.
    part.velocity = Vector3.zero;
    scene.Frame();
    Assert.Equal(falls, part.useGravity);
  }
}

public class InterfaceTests {
  [Fact]
  public void SizesFollowTheScreenAndTheBannerOnlyAfterReinit() {
    Screen.width = 960;
    Screen.height = 640;
    Interface.BannerShow = false;
    Interface.Reinit();
    Assert.Equal(80, Interface.defaultButtonSizeX);
    Assert.Equal(80, Interface.defaultButtonSizeY);

    Interface.BannerShow = true;
    // The banner size is still 0 until Reinit runs.
    Assert.Equal(0, Interface.bannerSizeX);
    Interface.Reinit();
    Interface.BannerShow = false;
    // The 960 set by Reinit stays even though the banner is hidden again.
    Assert.Equal(960, Interface.bannerSizeX);
    Assert.Equal(100, Interface.bannerSizeY);
  }

  [Fact]
  public void TexturesAreFoundByName() {
    Assert.Equal("gaz", Interface.GetTexture("gaz").name);
    // A name with no texture throws instead of returning null.
    Assert.Throws<KeyNotFoundException>(() => Interface.GetTexture("brake"));
  }
}
