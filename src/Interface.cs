/*
 * Lazily built singleton that sizes default buttons to one eighth of the shorter screen side and,
 * when BannerShow is set, a full-width banner, and caches every texture under Images/Interface/UI
 * by name. Static getters build it on first use; Reinit rebuilds it so a new screen size or
 * BannerShow value takes effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class Interface {

  protected Dictionary<string, Texture2D> textures;
  public static bool BannerShow;

  #region Pattern
  private Interface() {
    float minScreen = Mathf.Min(Screen.width, Screen.height);
    _defaultButtonSizeX = minScreen / 8;
    _defaultButtonSizeY = minScreen / 8;
    if (BannerShow) {
      _bannerSizeX = Screen.width;
      // On a 640x960 screen the shorter side is 640, so the banner is 640 by 100 and buttons are
      // 80 square.
      _bannerSizeY = minScreen * 50 / 320;
    }

    textures = new Dictionary<string, Texture2D>();

    LoadResources();

  }

  private static Interface instance;
  private static Interface Instance {
    get {
      if (instance == null) {
        instance = new Interface();
        return instance;
      } else {
        return instance;
      }
    }
  }
  #endregion

  #region Interface parametrs
  public float _defaultButtonSizeX;
  public static float defaultButtonSizeX { get { return Instance._defaultButtonSizeX; } }

  public float _defaultButtonSizeY;
  public static float defaultButtonSizeY { get { return Instance._defaultButtonSizeY; } }

  public float _bannerSizeX;
  public static float bannerSizeX { get { return Instance._bannerSizeX; } }

  public float _bannerSizeY;
  public static float bannerSizeY { get { return Instance._bannerSizeY; } }
  #endregion

  public static void Reinit(){
    instance = new Interface();
  }

  private void LoadResources() {
    var texturesArray = Resources.LoadAll("Images/Interface/UI");
    foreach (var obj in texturesArray) {
      // A duplicate name throws, and the cast expects each loaded asset to be a Texture2D.
      textures.Add(obj.name, (Texture2D)obj);
    }
  }

  static public Texture2D GetTexture(string name) {
    // An unknown name throws KeyNotFoundException.
    return Instance.textures[name];
  }
}
