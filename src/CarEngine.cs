using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds wheel colliders at Start from frontWheels and rearWheels; subclasses feed boost, steer
/// and handbrake.
/// </summary>
public class CarEngine : MonoBehaviour {
  // Максимальная скорость машины
  public float topSpeed;

  // Текущие ходы
  protected float boost = 0;
  protected float steer = 0;

  // Сила ускорения :о
  public float accel;
  // Подвижность
  public float mobility;

  //Насколько сильно должны трястись колеса
  public float suspensionRange = 0.1f;
  //насколько должны жестко ездить
  public float suspensionDamper = 50f;
  //Реальная сила пружин аморизаторов
  public float suspensionSpringFront = 18500f;
  public float suspensionSpringRear = 9000f;

  private float wheelRadius;

  //Ручник
  protected bool handbrake = false;

  // Центр масс нужен ручному управлению для точки врачения машиной
  public Transform centerOfMass;

  //Запишем колесики сюды. Сначала передние потом заднии
  public Transform[] frontWheels;
  public Transform[] rearWheels;
  protected List<Wheel> wheels;

  private WheelFrictionCurve wfc;
  public int friction;

  //Коэффициент сооротивления воздуха
  private Vector3 dragMultiplier = new Vector3(6f, 10f, 1f);
  // Насколько резко машина будет тормозить при подъезде к препятствию
  private float handbrakeXDragFactor = 0.5f;
  /// <summary>
  /// Overwritten in Start with dragMultiplier.x, so the working value is 6.
  /// </summary>
  private float initialDragMultiplierX = 3f;

  private float EngineForceMax;
  private float engineForceRear;
  //Количество скоростей и Параметры скоростей передач
  public int numberOfGears = 5;
  /// <summary>
  /// Both arrays hold numberOfGears + 1 entries; index 0 is reverse.
  /// </summary>
  private float[] engineForceValues;
  private float[] gearSpeeds;
  //Текущая передача
  protected int currentGear = 0;
  //Текущая сила двигателя
  protected float currentEnginePower;

  // накренилась ли машинка. если да, то время до переварачивания
  protected int maximumTurn = 30;
  protected int minimumTurn = 10;
  private float resetTimer;
  public float TopRearSpeed = 15;
  private float outResetTimer;

  public float resetTime = 5;
  private bool canSteer = false;
  private bool canDrive = false;
  protected Rigidbody rbody;
  protected Transform tform;
  private bool gameIsFinish;
  private Vector3 lastRelativeVelocity;
  protected Vector3 relativeVelocity;

  private int wheelIndex;
  private float handbrakeDirection;

  // Use this for initialization
  public virtual void Awake() {
    // Cached in Awake because SetupWheel in Start already parents new objects to tform.
    rbody = gameObject.rigidbody;
    tform = gameObject.transform;
  }

  public virtual void Start() {
    // The list must exist before SetupWheelColliders fills it.
    wheels = new List<Wheel>();
    SetupWheelColliders();
    SetupCenterOfMass();
    SetupGears();
    initialDragMultiplierX = dragMultiplier.x;
    // Seeds the previous-step speed used by the sudden-stop check in CalculateEnginePower.
    lastRelativeVelocity = rbody.velocity;
  }

  public virtual void Update() {

    relativeVelocity = tform.InverseTransformDirection(rbody.velocity);

    CarIsFlipped();
    UpdateWheelGraphics(relativeVelocity);
    UpdateGear(relativeVelocity);

  }

  public virtual void FixedUpdate() {
    // Расчет скорости по осям X, Y и Z
    relativeVelocity = tform.InverseTransformDirection(rbody.velocity);

    // Grounding is checked first so canDrive and canSteer match this step.
    CalculateState();


    // Must run before UpdateDrag, which reads dragMultiplier.x.
    CheckHandbrake();
    UpdateFriction(relativeVelocity);
    UpdateDrag(relativeVelocity);

    // While no drive wheel touches the ground, engine power keeps its last value.
    if (canDrive) {
      CalculateEnginePower(relativeVelocity);
    }

    ApplyBoost(canDrive, relativeVelocity);
    ApplySteering(canSteer, relativeVelocity);
  }


  //Setup the wheel colliders
  private void SetupWheelColliders() {
    // настраиваем wheel friction coefficient
    SetupWheelFrictionCurve();

    // формируем передние колеса
    foreach (Transform w in frontWheels) {
      wheels.Add(SetupWheel(w, true));
    }
    // формируем задние колеса
    foreach (Transform w in rearWheels) {
      wheels.Add(SetupWheel(w, false));
    }
  }

  // Задаем wheelFrictionCurve
  private void SetupWheelFrictionCurve() {
    // extremumValue and asymptoteValue are overwritten by UpdateFriction on every physics step.
    wfc = new WheelFrictionCurve();
    wfc.extremumSlip = 1.0f;
    wfc.extremumValue = 50f;
    wfc.asymptoteSlip = 2f;
    wfc.asymptoteValue = 25.0f;
    wfc.stiffness = 1.0f;
  }

  //Устнавливаем одно из колёс
  private Wheel SetupWheel(Transform wheelTransform, bool isFrontWheel) {
    // Hierarchy: collider object under the car, WheelGraphic under it, TireGraphic under that,
    // then the original wheel mesh. Steering turns the collider object, rolling turns the tire.
    GameObject wcObj = new GameObject(wheelTransform.name + "Collider");
    wcObj.transform.position = wheelTransform.position;
    wcObj.transform.rotation = wheelTransform.rotation;
    wcObj.transform.parent = tform;

    GameObject wheel = new GameObject("WheelGraphic");
    wheel.transform.position = wheelTransform.position;
    wheel.transform.rotation = wcObj.transform.rotation;
    wheel.transform.parent = wcObj.transform;

    GameObject tire = new GameObject("TireGraphic");
    tire.transform.position = wheelTransform.position;
    tire.transform.rotation = wheel.transform.rotation;
    tire.transform.parent = wheel.transform;

    WheelCollider wc = wcObj.AddComponent<WheelCollider>();
    wc.suspensionDistance = suspensionRange;
    JointSpring spring = wc.suspensionSpring;
    if (isFrontWheel) {
      spring.spring = suspensionSpringFront;
    }
    else {
      spring.spring = suspensionSpringRear;
    }
    spring.damper = suspensionDamper;
    wc.suspensionSpring = spring;

    Wheel w = new Wheel();
    w.Collider = wc;
    // forwardFriction is left at its default here and first set by UpdateFriction.
    wc.sidewaysFriction = wfc;
    w.WheelGraphic = wheel.transform;
    w.TireGraphic = tire.transform;

    // Find Radius of collider
    wheelRadius = wheelTransform.renderer.bounds.size.y / 2;
    // Radius is half the mesh's rendered height, so each wheel Transform needs a renderer;
    // wheelRadius keeps only the last wheel's value.
    w.Collider.radius = wheelRadius;

    // Aligns the collider object with the car body so suspension acts along the car's up axis.
    wc.transform.localRotation = Quaternion.identity;

    if (isFrontWheel) {
      w.SteerWheel = true;
      wcObj.name = wheelTransform.name + " Steer Column";
    }
    else {
      w.DriveWheel = true;
    }
    // The mesh now sits under the tire, so rotating the tire spins the visible wheel.
    wheelTransform.parent = tire.transform;

    return w;
  }

  // Задаем центр масс если это нужно
  private void SetupCenterOfMass() {
    if (centerOfMass != null) {
      rbody.centerOfMass = centerOfMass.localPosition;
    }
  }

  private void SetupGears() {
    // Entries 0 and 1 both equal 0.2 * topSpeed and each later one adds the same step: topSpeed 50
    // and 5 gears give 10, 10, 20, 30, 40, 50.
    gearSpeeds = new float[numberOfGears + 1];
    engineForceValues = new float[numberOfGears + 1];

    float gearFactor = 0.2f;
    for (int i = 0; i <= numberOfGears; i++) {
      if (i > 1) {
        gearSpeeds[i] = topSpeed * gearFactor + gearSpeeds[i - 1];  // in m/s
      } else {
        gearSpeeds[i] = topSpeed * gearFactor;
      }

    }

    // topSpeed 50 gives 2500; TopRearSpeed 15 gives about 225.
    EngineForceMax = SpeedToEnginePower(topSpeed);
    engineForceRear = SpeedToEnginePower(TopRearSpeed);
  }

  protected void CheckHandbrake() {
    if (handbrake) {
      // Handbrake halves sideways drag (6 to 3); after release it grows by half its value per
      // second, taking about 1.4 s to climb back from 3 to 6.
      dragMultiplier.x = initialDragMultiplierX * handbrakeXDragFactor;
    }
    else {
      // ужесточаем или сдавливаем драг
      dragMultiplier.x = Mathf.Clamp(dragMultiplier.x + dragMultiplier.x * Time.deltaTime / 2, initialDragMultiplierX * handbrakeXDragFactor, initialDragMultiplierX);
      // Drift direction is cleared as soon as the handbrake is released.
      handbrakeDirection = 0;
    }
  }

  private void CarIsFlipped() {
    // Make sure the car is actually upside down, just not drifting
    if (tform.localEulerAngles.z > 80 && tform.localEulerAngles.z < 280) {
      resetTimer += Time.deltaTime;
    } else {
      resetTimer = 0;
    }

    if (resetTimer > resetTime) {
      FlipCar();
    }
  }

  private void FlipCar() {
    // LookRotation drops the roll, then pitch is zeroed; lifting one unit keeps the car clear of
    // the ground.
    tform.rotation = Quaternion.LookRotation(tform.forward);
    tform.rotation = Quaternion.Euler(0, tform.eulerAngles.y, tform.eulerAngles.z);
    tform.position += Vector3.up;
    rbody.velocity = Vector3.zero;
    rbody.angularVelocity = Vector3.zero;
    resetTimer = 0;
    // Engine power is zeroed so the righted car does not shoot off.
    currentEnginePower = 0;
  }

  protected void BumpCar() {

  }

  private void UpdateWheelGraphics(Vector3 relativeVelocity) {
    // Starts at -1 so the first wheel gets index 0.
    wheelIndex = -1;

    foreach (Wheel w in wheels) {
      wheelIndex++;
      WheelCollider c = w.Collider;
      WheelHit hit = new WheelHit();

      // Found ground
      if (c.GetGroundHit(out hit)) {
        // Grounded: the graphic sits one radius above the contact point along the collider's up
        // axis.
        w.WheelGraphic.localPosition = Vector3.up * (c.radius + (c.transform.InverseTransformPoint(hit.point).y));
        w.WheelVelo = rbody.GetPointVelocity(hit.point);
        w.GroundSpeed = w.WheelGraphic.InverseTransformDirection(w.WheelVelo);
      }
      else {
        // Airborne: the graphic hangs at full suspension travel and its speed decays per frame,
        // not per second; drive wheels under full throttle gain 1% a frame instead.
        w.WheelGraphic.position = c.transform.position + (-c.transform.up * suspensionRange);

        if (w.SteerWheel) {
          w.WheelVelo *= 0.99f;
        }
        else {
          w.WheelVelo *= (0.99f + boost * 0.02f);
        }

        w.GroundSpeed = w.WheelGraphic.InverseTransformDirection(w.WheelVelo);
      }
      if (w.SteerWheel) {
        Vector3 tempRotation = w.WheelGraphic.parent.localEulerAngles;
        // steer from -1 to 1 turns the column up to maximumTurn (30) degrees.
        tempRotation.y = steer * maximumTurn;
        w.WheelGraphic.parent.localEulerAngles = tempRotation;
        // Spin rate is ground speed over radius in rad/s, converted to degrees for this frame.
        w.TireGraphic.Rotate(Vector3.right * (w.GroundSpeed.z / c.radius) * Time.deltaTime * Mathf.Rad2Deg);
      }
      else if (!handbrake && w.DriveWheel) {

        // Drive wheels stop spinning visibly while the handbrake is held.
        w.TireGraphic.Rotate(Vector3.right * (w.GroundSpeed.z / c.radius) * Time.deltaTime * Mathf.Rad2Deg);
      }
    }
  }

  private void UpdateGear(Vector3 relativeVelocity) {
    // Reverse (gear 0) is chosen only when braking while already rolling backwards.
    if (boost < 0 && relativeVelocity.z < 0) {
      currentGear = 0;
    }
    else {
      int gear = 1;

      // Picks the first gear whose threshold is not below forward speed, capped at numberOfGears:
      // with 10, 10, 20, 30, 40, 50 a speed of 25 gives gear 3.
      while (relativeVelocity.z > gearSpeeds[gear] && gear < gearSpeeds.Length - 1) {
        gear++;
      }

      currentGear = gear;
    }
  }

  private void UpdateDrag(Vector3 relativeVelocity) {
    // Прямая квадратичный drag
    Vector3 relDragSqr = new Vector3(-relativeVelocity.x * Mathf.Abs(relativeVelocity.x),
                                      -relativeVelocity.y * Mathf.Abs(relativeVelocity.y),
                                      -relativeVelocity.z * Mathf.Abs(relativeVelocity.z));
    // Drag on each axis is -v|v| scaled by 6 sideways, 10 vertically and 1 forward.
    Vector3 relDrag = Vector3.Scale(dragMultiplier, relDragSqr);

    // Чтобы машина не уходила в бесконечное пике на крутых поворотах
    if (initialDragMultiplierX > dragMultiplier.x) {
      // Делим колеса на относительную скорость по модулю/скорость?)
      // At rest there is no sideways drag to divide, and zero over zero would give NaN.
      if (relativeVelocity.magnitude > 0) {
        relDrag.x /= (relativeVelocity.magnitude / (topSpeed / (1 + (2 * handbrakeXDragFactor))));
      }
      // This branch runs while sideways drag is below 6, during the handbrake and its recovery;
      // forward drag is multiplied by 1 to 2 depending on how closely motion follows the nose.
      relDrag.z *= (1 + Mathf.Abs(Vector3.Dot(rbody.velocity.normalized, tform.forward)));
      // Добавляем к дрэгу инертность относительного вектора (1, 1, 1) * clamp [0, 1]
      relDrag += relativeVelocity * Mathf.Clamp01(rbody.velocity.magnitude / topSpeed);
    }
    else {
      // Sideways drag grows as speed drops below topSpeed.
      relDrag.x *= (topSpeed / relativeVelocity.magnitude);
    }

    // Когда машина едет прям по плоскости. Ограничиваем по оси х
    if (Mathf.Abs(relativeVelocity.x) < 5f && !handbrake) {
      // Under 5 of lateral slip without handbrake, sideways drag becomes linear: -20 * vx, then
      // -30 * vx after the next line.
      relDrag.x = -relativeVelocity.x * 20;
    }

    relDrag.x *= 1.5f;

    // Converted back to world space and scaled by mass and the step time.
    Vector3 force = tform.TransformDirection(relDrag) * rbody.mass * Time.deltaTime;
    // add force
    rbody.AddForce(force);
  }

  /// <summary>
  /// Grip falls with lateral slip, and with forward speed squared when input opposes travel;
  /// friction / 6 is integer division, so friction 100 floors at 16.
  /// </summary>
  private void UpdateFriction(Vector3 relativeVelocity) {
    float lateralSlip = Mathf.Abs(relativeVelocity.x);
    float opposingSpeedSqr = 0;
    // Mathf.Sign(0) is 1, so zero boost counts as forward.
    if (!HaveTheSameSign(relativeVelocity.z, boost)) {
      opposingSpeedSqr = relativeVelocity.z * relativeVelocity.z;
    }
    //ограничение коэффициента трения
    wfc.extremumValue = Mathf.Clamp(friction - (lateralSlip + opposingSpeedSqr) * 10, friction / 6, friction);
    wfc.asymptoteValue = Mathf.Clamp(friction - (lateralSlip + opposingSpeedSqr) * 20, friction / 6, friction);

    float brakeTorque = 0;
    // проверяем застраховали ли мы по скорости
    if (boost == 0 && Mathf.Abs(relativeVelocity.z) < 10) {
      // Coasting brake: 500 at rest, falling by 50 per unit of speed to zero at 10.
      brakeTorque = 500 - 50 * Mathf.Abs(relativeVelocity.z);   // arbitrary magic formula
    }

    foreach (Wheel w in wheels) {
      w.Collider.sidewaysFriction = wfc;
      w.Collider.forwardFriction = wfc;
      // Brake torque is rewritten every step, so it is zero whenever there is throttle or speed is
      // 10 or more.
      w.Collider.brakeTorque = brakeTorque;
    }
  }

  private void CalculateEnginePower(Vector3 relativeVelocity) {
    // Gear 0 caps power at 0; for gears 1 to 5 the cap rises in fifths of EngineForceMax.
    float gearPower = EngineForceMax * currentGear / numberOfGears;
    // Lower gears ramp faster: with 5 gears, gear 0 gives 2.5, cut to 2, and gear 1 and above give
    // 1.
    int power = (int)Mathf.Clamp(numberOfGears / (currentGear + 2f), 1, 3);
    // try to increase engine force , reduce when not neccesary
    if (handbrake) {
      // Power only builds under the handbrake in gears 0 and 1.
      if (currentGear < 2 && boost != 0) {    // we can only drift while at lower gears.
        currentEnginePower = Mathf.Clamp(currentEnginePower + Time.deltaTime * accel * power, -engineForceRear, gearPower);
      }
      else {
        // Without throttle, power bleeds off at 500 per second.
        currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime * 500, 0, gearPower);
      }
    }
    else if (boost > 0) {     // tapping the accelerator
      // In gear 0 the throttle leaves power unchanged.
      if (currentGear > 0) {   // not in reverse
        currentEnginePower = Mathf.Clamp(currentEnginePower + Time.deltaTime * accel * power, -engineForceRear, gearPower);
      }
    }
    else if (boost == 0) {
      // Tried to de-celerate.
      currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime * 500, 0, gearPower);
    }
    else if (boost < 0) {   // tapping the brake
      if (relativeVelocity.z > 0) {  // car is still driving forward
        // Braking while still going forward decays power in proportion to itself.
        currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime * currentEnginePower, 0, gearPower);
      }
      else {
        // car is going the wrong way
        currentEnginePower = Mathf.Clamp(currentEnginePower - Time.deltaTime * accel, -engineForceRear, 0);// engine force in the opposite direction
      }
    }

    // If the previous step's forward speed was over 1 and has more than halved since, as with 10
    // dropping to 4, power is cut.
    if (Mathf.Abs(lastRelativeVelocity.z) > 1 && Mathf.Abs(lastRelativeVelocity.z * 0.5f) > Mathf.Abs(relativeVelocity.z)) {    // sudden break
      currentEnginePower = 0;
    }
    // Only updated while a drive wheel is grounded.
    lastRelativeVelocity = relativeVelocity;
  }

  private void CalculateState() {
    // Both reset every step so a wheel that leaves the ground stops granting drive or steering.
    canDrive = false;
    canSteer = false;
    foreach (Wheel w in wheels) {
      if (w.Collider.isGrounded) {
        if (w.SteerWheel) {
          canSteer = true;
        }

        if (w.DriveWheel) {
          canDrive = true;
        }
      }
    }
  }

  private void ApplyBoost(bool canDrive, Vector3 relativeVelocity) {
    float force = 0f;

    // применяем boost к вращающемуся валу
    if (canDrive) {
      // drive
      if (boost != 0 && !HaveTheSameSign(boost, relativeVelocity.z)) {
        //если мы сдаем назад
        force = boost * rbody.mass * 300;
      }
      else if (boost == 0) {
        // Coasting pulls gently against travel; at exactly zero speed Sign gives 1, so the pull is
        // backward.
        force = -Mathf.Sign(relativeVelocity.z) * rbody.mass;// (автоматическое притырмаживание)
      }
      else {
        //если мы на газу
        force = currentEnginePower * rbody.mass;
      }

      if (currentGear < 2) {
        // In gears 0 and 1 force is scaled by the gear threshold over speed + 1: threshold 10
        // gives x10 at rest and x1 at 9.
        force *= gearSpeeds[currentGear] / (Mathf.Abs(relativeVelocity.z) + 1);
      }
    }

    if (handbrake) {
      // The handbrake pull is added even with no wheel grounded.
      force += -Mathf.Sign(relativeVelocity.z) * rbody.mass;// (автоматическое притырмаживание)
    }

    // Pushes along the first wheel's steering column, so the push follows the steering angle;
    // wheels must not be empty.
    rbody.AddForce(wheels[0].WheelGraphic.parent.forward * Time.deltaTime * force);
  }

  private void ApplySteering(bool canSteer, Vector3 relativeVelocity) {
    // Only turn steer wheels
    if (canSteer) {
      if (steer != 0) {

        // r is 3 / cos(maximumTurn * steer): 3 when straight, about 3.46 at full lock; the yaw rate
        // is capped at 1 + mobility / 5 rad/s.
        float r = 3 / Mathf.Sin((90 - (steer * maximumTurn)) * Mathf.Deg2Rad);
        float yawRate = Mathf.Clamp((relativeVelocity.z / r), -1 - mobility / 5, 1 + mobility / 5);
        tform.RotateAround(tform.position + (tform.right * r * steer), tform.up, yawRate * Mathf.Rad2Deg * Time.deltaTime * steer);
      }

      // Снижаем угловую скорость
      rbody.angularVelocity = new Vector3(rbody.angularVelocity.x, Mathf.Clamp(rbody.angularVelocity.y - rbody.angularVelocity.y / 20, -5, 5), rbody.angularVelocity.z);

      if (handbrake) {
        // Машина начинает дрифтовать
        handbrakeDirection = (Mathf.Clamp(rbody.angularVelocity.y * 5, -1, 1) * Mathf.Sign(relativeVelocity.z));
        // Drift turns about the midpoint of the first two front wheels, so at least two are
        // required; the turn rate peaks at topSpeed / 2 and vanishes at topSpeed. Their world
        // positions are taken, as Start has parented each wheel mesh under its tire.
        tform.RotateAround((frontWheels[0].position + frontWheels[1].position) * 0.5f,
                           tform.up,
                           rbody.velocity.magnitude * Mathf.Clamp01(1 - (rbody.velocity.magnitude / topSpeed)) * handbrakeDirection * Time.deltaTime * 5);
      }
    }
  }

  /// <summary>
  /// One row of the speed-to-power table.
  /// </summary>
  private struct STEP {
    public float Speed;
    public float EnginePower;

    public STEP(float speed, float enginePower) {
      Speed = speed;
      EnginePower = enginePower;
    }
  }

  private float SpeedToEnginePower(float Speed) {
    List<STEP> VALUES = new List<STEP>();
    // Each row holds speed = sqrt(power): sqrt(100) = 10, sqrt(15000) is about 122.47.
    VALUES.Add(new STEP(2.236f, 5)); //5
    VALUES.Add(new STEP(3.162f, 10)); // 10
    VALUES.Add(new STEP(4.472f, 20)); // 20
    VALUES.Add(new STEP(5.916f, 35)); // 35
    VALUES.Add(new STEP(7.071f, 50)); // 50
    VALUES.Add(new STEP(10f, 100)); // 100
    VALUES.Add(new STEP(12.247f, 150)); // 150
    VALUES.Add(new STEP(14.142f, 200)); // 200

    VALUES.Add(new STEP(18.708f, 350)); // 350
    VALUES.Add(new STEP(22.36f, 500)); // 500
    VALUES.Add(new STEP(27.386f, 750)); // 750
    VALUES.Add(new STEP(31.622f, 1000)); // 1000
    VALUES.Add(new STEP(38.7f, 1500)); // 1500
    VALUES.Add(new STEP(44.72f, 2000)); // 2000

    VALUES.Add(new STEP(50f, 2500)); // 2500
    VALUES.Add(new STEP(59.16f, 3500)); // 3500
    VALUES.Add(new STEP(67.082f, 4500)); // 4500
    VALUES.Add(new STEP(77.46f, 6000)); // 6000
    VALUES.Add(new STEP(86.6f, 7500)); // 7500
    VALUES.Add(new STEP(94.86f, 9000)); // 9000
    VALUES.Add(new STEP(109.54f, 12000)); // 12000
    VALUES.Add(new STEP(122.47f, 15000)); // 15000


    // Осуществляем поиск по выборке
    int i = 1;
    // Stops at Count - 2 so i + 1 stays valid; speeds past either end reuse the first or last
    // three rows.
    while (i < VALUES.Count - 2 && VALUES[i].Speed < Speed) {
      i++;
    }

    // Fits speed as a parabola in power through three rows, then solves it for power at the
    // requested speed.
    float[] parabola = GetParabolaMultipliers(VALUES[i - 1].EnginePower, VALUES[i - 1].Speed,
                                              VALUES[i].EnginePower, VALUES[i].Speed,
                                              VALUES[i + 1].EnginePower, VALUES[i + 1].Speed);

    float c = parabola[2] - Speed;
    float D = Mathf.Sqrt((parabola[1] * parabola[1]) - 4 * parabola[0] * c);
    // Takes the root on the near side of the vertex; speed 50 lands exactly on the row for 2500.
    float r2 = (D - parabola[1]) / (2 * parabola[0]);

    return Mathf.RoundToInt(r2);
  }

  /// <summary>
  /// Returns a, b, c of y = a x^2 + b x + c through the three points; the x values must all differ.
  /// </summary>
  protected float[] GetParabolaMultipliers(float x1, float y1, float x2, float y2, float x3, float y3) {
    float[] result = new float[3];
    result[0] = (y3 - ((x3 * (y2 - y1) + x2 * y1) - x1 * y2)
        / (x2 - x1)) / (x3 * (x3 - x1 - x2) + x1 * x2);
    result[1] = (y2 - y1) / (x2 - x1) - result[0] * (x1 + x2);
    result[2] = ((x2 * y1) - x1 * y2) / (x2 - x1) + result[0] * x1 * x2;

    return result;
  }

  /// <summary>
  /// Mathf.Sign returns 1 for zero, so zero counts as positive.
  /// </summary>
  bool HaveTheSameSign(float first, float second) {
    return Mathf.Sign(first) == Mathf.Sign(second);
  }

  private float EvaluateSpeedToTurn(float speed) {
    if (speed > topSpeed / 2f) {
      return minimumTurn;
    }
    else {
      float ratio = (1 - speed / (topSpeed / 2f));
      return minimumTurn + ratio * (maximumTurn - minimumTurn);
    }
  }

  private float EvaluateNormPower(float normPower) {
    if (normPower < 1) {
      return 10 - normPower * 9;
    }
    else {
      return 1.9f - normPower * .9f;
    }
  }

  private float GetGearState() {
    Vector3 localVel = tform.InverseTransformDirection(rbody.velocity);
    float vGear = 0;
    float baseGear = 0;

    if (currentGear != 0) {
      vGear = gearSpeeds[currentGear - 1];
    }

    baseGear = vGear;

    return ((localVel.z - baseGear) / gearSpeeds[currentGear - (int)baseGear] * (1f - currentGear * 0.1f)) + currentGear * 0.1f;
  }

  /// <summary>
  /// Per-wheel state; WheelVelo and GroundSpeed carry over between frames while the wheel is
  /// airborne.
  /// </summary>
  public class Wheel {
    public WheelCollider Collider;         // Ссылка на компонент коллайдре
    public Transform WheelGraphic;   // Ссылка на колёса
    public Transform TireGraphic;    // Ссылка на шины

    public bool DriveWheel;        // является ле колесо ведущим?
    public bool SteerWheel;        // крутится ли колесо?
    public Vector3 LastEmitPosition = Vector3.zero;
    public float LastEmitTime = Time.time;
    public Vector3 WheelVelo = Vector3.zero;
    public Vector3 GroundSpeed = Vector3.zero;
  }
}
