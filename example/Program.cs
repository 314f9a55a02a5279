// The host's part, which Unity plays in the game: it builds the scene from the project's scripts,
// feeds the input and runs the frames. No game logic lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

if (args.Length < 2) {
  Console.WriteLine("usage: dotnet run --project example -- <vertical> <horizontal> [seconds] [device]");
  return;
}
float vertical = float.Parse(args[0], CultureInfo.InvariantCulture);
float horizontal = float.Parse(args[1], CultureInfo.InvariantCulture);
float seconds = args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : 5;
bool device = args.Length > 3 && args[3] == "device";

Screen.width = 960;
Screen.height = 640;
Scene scene = new Scene();
scene.Begin();
scene.Feed(vertical, horizontal, device);

List<AudioClip> played = scene.car.audio.played;
int heard = 0;
for (int frame = 1; frame <= Mathf.RoundToInt(seconds / Scene.Step); frame++) {
  scene.Frame();
  if (frame % 50 == 0) {
    Transform car = scene.car.transform;
    WheelCollider wheel = scene.dozer.wCols[0];
    string clips = string.Join(", ", played.Skip(heard).Select(clip => clip.name));
    heard = played.Count;
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
        "{0,5:F2}s  car {1} speed {2:F2} heading {3:F1}  |  bulldozer torque {4:F1} brake {5:F0} heading {6:F1} track {7} offset {8:F2}  |  clips: {9}",
        Time.time, car.position, car.InverseTransformDirection(scene.car.rigidbody.velocity).z, car.eulerAngles.y,
        wheel.motorTorque, wheel.brakeTorque, scene.dozer.transform.eulerAngles.y, scene.dozer.to.direct,
        scene.dozer.to.renderer.materials[0].GetTextureOffset("_MainTex").x, clips));
  }
}
GUIText shadow = scene.hud.transform.GetChild(0).guiText;
Console.WriteLine("HUD shadow: \"" + shadow.text + "\" " + shadow.color + ", size " + shadow.fontSize
    + "; Interface.defaultButtonSizeX: " + Interface.defaultButtonSizeX.ToString(CultureInfo.InvariantCulture));

/// <summary>
/// The scene, with the inspector values that the scripts' public fields take.
/// </summary>
public class Scene {
  public const float Step = 0.02f;

  public readonly CarPlayer car;
  public readonly CarAudio carAudio;
  public readonly Bulldozer dozer;
  public readonly CameraRotator cameraRotator;
  public readonly GUIText hud;
  public readonly BuildingPart part;
  // Every object that holds a script, so that it gets the messages.
  readonly List<GameObject> objects = new List<GameObject>();

  public Scene() {
    GameObject body = Add("Car");
    body.AddComponent<Rigidbody>().mass = 1000;
    car = body.AddComponent<CarPlayer>();
    car.topSpeed = 50;
    car.accel = 500;
    car.mobility = 5;
    car.friction = 100;
    car.frontWheels = new[] { Wheel(body, "FrontLeft", -0.8f, 1.3f), Wheel(body, "FrontRight", 0.8f, 1.3f) };
    car.rearWheels = new[] { Wheel(body, "RearLeft", -0.8f, -1.3f), Wheel(body, "RearRight", 0.8f, -1.3f) };
    car.gaz = Interface.GetTexture("gaz");
    car.tormoz = Interface.GetTexture("tormoz");
    car.style = new GUIStyle();
    body.AddComponent<AudioSource>();
    carAudio = body.AddComponent<CarAudio>();
    carAudio.engineLoop = new AudioClip("engine loop", 1.5f);
    carAudio.hit = new AudioClip("hit", 0.5f);
    carAudio.jumpStart = new AudioClip("jump start", 0.3f);
    carAudio.jumpEnd = new AudioClip("jump end", 0.4f);

    GameObject dozerBody = Add("Bulldozer");
    dozerBody.transform.position = new Vector3(10, 0, 0);
    dozerBody.AddComponent<Rigidbody>().mass = 8000;
    dozer = dozerBody.AddComponent<Bulldozer>();
    dozer.maxSpeed = 5;
    dozer.accel = 3000;
    dozer.brake = 500;
    dozer.mobility = 0.5f;
    dozer.wCols = new[] { dozerBody.AddComponent<WheelCollider>(), dozerBody.AddComponent<WheelCollider>() };
    GameObject track = Add("Track");
    track.transform.parent = dozerBody.transform;
    track.AddComponent<Renderer>().materials = new[] { new Material() };
    dozer.to = track.AddComponent<TextureOffsetter>();

    cameraRotator = Add("Main Camera").AddComponent<CameraRotator>();

    GameObject text = Add("HUD");
    hud = text.AddComponent<GUIText>();
    hud.text = "Level 1";
    hud.fontSize = 32;
    text.AddComponent<BackTextMaker>();
    GameObject shadow = new GameObject("HUD shadow");
    shadow.AddComponent<GUIText>();
    shadow.transform.parent = text.transform;

    GameObject partBody = Add("Building part");
    partBody.transform.position = new Vector3(0, 0, 40);
    partBody.AddComponent<Rigidbody>().useGravity = false;
    part = partBody.AddComponent<BuildingPart>();
  }

  GameObject Add(string name) {
    GameObject o = new GameObject(name);
    objects.Add(o);
    return o;
  }

  static Transform Wheel(GameObject body, string name, float x, float z) {
    GameObject wheel = new GameObject(name);
    wheel.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(0.3f, 0.7f, 0.7f) };
    wheel.transform.parent = body.transform;
    wheel.transform.localPosition = new Vector3(x, 0.35f, z);
    return wheel.transform;
  }

  void Send(string message) {
    foreach (GameObject o in objects) {
      o.SendMessage(message);
    }
  }

  public void Begin() {
    Time.time = 0;
    Time.deltaTime = Step;
    Send("Awake");
    Send("Start");
  }

  // The keyboard in the editor; on a phone the tilt and a finger on a pedal.
  public void Feed(float vertical, float horizontal, bool device) {
    Application.isEditor = !device;
    Input.SetAxis("Vertical", device ? 0 : vertical);
    Input.SetAxis("Horizontal", device ? 0 : horizontal);
    Input.acceleration = new Vector3(device ? horizontal : 0, 0, 0);
    Input.touch = null;
    if (device && vertical != 0) {
      FieldInfo pedal = typeof(CarPlayer).GetField(vertical > 0 ? "gazRect" : "tormozRect", BindingFlags.Instance | BindingFlags.NonPublic);
      Input.touch = ((Rect)pedal.GetValue(car)).center;
    }
  }

  public void Frame() {
    Send("FixedUpdate");
    foreach (GameObject o in objects) {
      if (o.rigidbody != null) {
        o.transform.position += o.rigidbody.velocity * Step;
      }
    }
    Send("Update");
    Send("OnGUI");
    Time.time += Step;
  }
}
