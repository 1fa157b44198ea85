/*
 * Runs a carousel of 3D car models switched by the left and right buttons. TouchSide arms a
 * switch, Update's Load state calls LoadNext to step the index with wraparound, and LoadCar either
 * reuses a model cached in loadedCars or loads one asynchronously, after which FinishLoadCar
 * places it the same way. In the Change state Update slides the previous and new models along
 * world x until the tweened distance reaches endVal, then hides the previous one and starts the
 * robot cycle if one is registered for the current car. RobotTrigger is a state machine that swaps
 * a car for its robot model and back, and RobotCar wraps the pair of objects. The to delegate
 * fires on each selection, and loadFinished fires once a model is placed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Holoville.HOTween;
using UnityEngine;

public class CarSwitch : MonoBehaviour
{
    /// <summary>
    /// The car is the first child of the parent transform, and the robot is parented under the same
    /// transform with a zeroed local pose. The integer "animId" drives the robot Animator: 1 on
    /// ToRobot, 2 on Run and 3 on ToCar.
    /// </summary>
    public class RobotCar
    {
        public const string RobotState = "transform";

        public const string CarState = "transform_car";

        private const string animID = "animId";

        private static Vector3 Size_normal = Vector3.one * 1f;

        /// <summary>
        /// While running, the robot is scaled uniformly to 0.56 of its normal size, and Size_normal
        /// brings it back to 1.
        /// </summary>
        private static Vector3 Size_run = Vector3.one * 0.56f;

        public Animator robotAnimator;

        private GameObject robot;

        private GameObject car;

        private Transform robotTrans;

        public GameObject Robot
        {
            get
            {
                return this.robot;
            }
        }

        public RobotCar(GameObject robotObj, Transform parent)
        {
            this.robot = robotObj;
            this.robot.SetActive(false);
            this.car = parent.GetChild(0).gameObject;
            this.robotTrans = this.robot.transform;
            this.robotTrans.parent = parent;
            this.robotTrans.localPosition = Vector3.zero;
            this.robotTrans.localRotation = Quaternion.identity;
            // The Animator is taken from the robot's first child, not from the robot object
            // itself.
            this.robotAnimator = this.robotTrans.GetChild(0).GetComponent<Animator>();
        }

        /// <summary>
        /// RobotZoom.instance is set in RobotZoom.Awake, so that component must already exist
        /// before the robot is shown. The camera zooms out over 0.5 s.
        /// </summary>
        public void ToRobot()
        {
            this.car.SetActive(false);
            this.robot.SetActive(true);
            RobotZoom.instance.ZoomOut(0.5f);
            this.robotAnimator.SetInteger("animId", 1);
            AudioManager.Instance.PlayAudio(224, -1f);
        }

        public void Run()
        {
            this.robotAnimator.SetInteger("animId", 2);
        }

        public void ToCar()
        {
            this.robotAnimator.SetInteger("animId", 3);
            AudioManager.Instance.PlayAudio(224, -1f);
            RobotZoom.instance.ZoomIn(0.3f);
        }

        public void ShowCar()
        {
            this.car.SetActive(true);
            this.robot.SetActive(false);
        }

        /// <summary>
        /// Undoes a cycle at any stage: it resets the scale, shows the car, hides the robot and
        /// zooms the camera back in. Clear calls this.
        /// </summary>
        public void Restore()
        {
            this.robotTrans.localScale = Size_normal;
            this.car.SetActive(true);
            this.robot.SetActive(false);
            RobotZoom.instance.ZoomIn(0.3f);
        }

        public void ToNormalSize()
        {
            this.robotTrans.localScale = Size_normal;
        }

        public void ToRunSize()
        {
            this.robotTrans.localScale = Size_run;
        }
    }

    /// <summary>
    /// The cycle runs Car, then ToRobot once carStatusTime has passed, then RobotRun once the
    /// animator passes robotFactor, then CarPeriod1 once robotStatusTime has passed, then
    /// CarPeriod2 once it passes carP1Factor, and back to Car once it passes 0.95. Nothing runs
    /// until Begin supplies a model.
    /// </summary>
    public class RobotTrigger
    {
        public enum CarStatus : int
        {
            Car,
            ToRobot,
            RobotRun,
            CarPeriod1,
            CarPeriod2
        }

        private CarSwitch.RobotTrigger.CarStatus status;

        /// <summary>
        /// The car phase length and the robot run length, in the units of Clock.isDone, which
        /// receives them by reference.
        /// </summary>
        public float carStatusTime = 2f;

        public float robotStatusTime = 5f;

        private CarSwitch.RobotCar model;

        private Clock clock;

        /// <summary>
        /// The robot returns to normal scale once the car animation passes 40% of its normalized
        /// time. That is well before the car model reappears at 95%.
        /// </summary>
        private static float carP1Factor = 0.4f;

        private static float robotFactor = 0.5f;

        public GameObject fx;

        public RobotTrigger()
        {
            this.clock = new Clock();
        }

        public void Update()
        {
            if (this.model == null)
            {
                return;
            }
            this.UpdateState();
        }

        public void Begin(CarSwitch.RobotCar robotCar)
        {
            this.model = robotCar;
        }

        private void UpdateState()
        {
            switch (this.status)
            {
                case CarSwitch.RobotTrigger.CarStatus.Car:
                    {
                        if (this.clock.isDone(ref this.carStatusTime))
                        {
                            this.status = CarSwitch.RobotTrigger.CarStatus.ToRobot;
                            this.model.ToRobot();
                            if (this.fx != null)
                            {
                                // The effect is reparented under the robot before it is shown, so
                                // it plays at the robot's "Fx" point.
                                this.FxWithRobot(this.fx, this.model.Robot);
                                this.fx.SetActive(true);
                            }
                        }
                        break;
                    }
                case CarSwitch.RobotTrigger.CarStatus.ToRobot:
                    {
                        if (this.IsAniming("transform", CarSwitch.RobotTrigger.robotFactor))
                        {
                            if (this.fx != null)
                            {
                                this.fx.SetActive(false);
                            }
                            // Halfway through the transform animation the robot shrinks to run
                            // size and switches to the run animation.
                            this.model.ToRunSize();
                            this.model.Run();
                            this.status = CarSwitch.RobotTrigger.CarStatus.RobotRun;
                        }
                        break;
                    }
                case CarSwitch.RobotTrigger.CarStatus.RobotRun:
                    {
                        if (this.clock.isDone(ref this.robotStatusTime))
                        {
                            this.status = CarSwitch.RobotTrigger.CarStatus.CarPeriod1;
                            this.model.ToCar();
                            if (this.fx != null)
                            {
                                this.fx.SetActive(true);
                            }
                        }
                        break;
                    }
                case CarSwitch.RobotTrigger.CarStatus.CarPeriod1:
                    {
                        if (this.IsAniming("transform_car", CarSwitch.RobotTrigger.carP1Factor))
                        {
                            this.model.ToNormalSize();
                            this.status = CarSwitch.RobotTrigger.CarStatus.CarPeriod2;
                        }
                        break;
                    }
                case CarSwitch.RobotTrigger.CarStatus.CarPeriod2:
                    {
                        if (this.IsAniming("transform_car", 0.95f))
                        {
                            this.model.ShowCar();
                            this.status = CarSwitch.RobotTrigger.CarStatus.Car;
                            if (this.fx != null)
                            {
                                this.fx.SetActive(false);
                            }
                        }
                        break;
                    }
            }
        }

        private void SetRun(object[] pParams)
        {
            this.model.ToRunSize();
        }

        /// <summary>
        /// This only acts when a model is attached. It resets the clock and sets the status to Car,
        /// so the next Begin starts from the car phase, and it hides the effect.
        /// </summary>
        public void Clear()
        {
            if (this.model != null)
            {
                this.clock.Clear();
                this.model.Restore();
                this.model = null;
                this.status = CarSwitch.RobotTrigger.CarStatus.Car;
                if (this.fx != null)
                {
                    this.fx.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reads layer 0's current state and succeeds once its normalized time exceeds p while no
        /// transition is running. For example, p = 0.5 passes after half of the first play.
        /// </summary>
        private bool IsAniming(string name, float p)
        {
            return this.model.robotAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > p && !this.model.robotAnimator.IsInTransition(0);
        }

        /// <summary>
        /// Attaches the effect to the robot's child named "Fx" with zero offset, no rotation and
        /// unit scale, so the effect then follows the robot.
        /// </summary>
        private void FxWithRobot(GameObject fx, GameObject robot)
        {
            Transform transform = fx.transform;
            Transform child = ToolDispose.GetChild(robot.transform, "Fx");
            transform.transform.parent = child;
            transform.transform.localPosition = Vector3.zero;
            transform.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            transform.transform.localScale = Vector3.one;
        }
    }

    public enum Side
    {
        Left,
        Right
    }

    /// <summary>
    /// Finished means idle and accepting input. Load makes the next Update call LoadNext. Loading
    /// lasts while the new car is being fetched, and Change is the slide.
    /// </summary>
    public enum Op
    {
        Finished,
        WeaponFly,
        Load,
        Change,
        Loading
    }

    public float duration = 5f;

    private static CarSwitch mInstance = null;

    /// <summary>
    /// Every model that ShowAt places gets world Euler angles (0, 160, 0).
    /// </summary>
    private static Vector3 initEulers = Vector3.up * 160f;

    private int curID;

    private Transform last;

    private Transform cur;

    /// <summary>
    /// The position of the current car in carIDs, kept in the range 0 to carIDs.Length - 1 by
    /// LoadNext.
    /// </summary>
    private int index;

    private int[] carIDs;

    public CarShow carShow;

    /// <summary>
    /// Tweens from 0 over duration seconds with EaseInCubic. TouchSide sets endVal to the
    /// horizontal distance that the incoming model must travel.
    /// </summary>
    private TweenVar move;

    private CarSwitch.Side side;

    private CarSwitch.Op state;

    /// <summary>
    /// This is -1 for Left and +1 for Right, and it sets which way along world x both models slide.
    /// </summary>
    private int dir;

    /// <summary>
    /// While set, the next model placed goes straight to center without a slide.
    /// </summary>
    private bool isFirst;

    public SwitchBtnLayout btnLayout;

    public LensSet lensControl;

    public Action<int> to;

    public Action begin;

    [HideInInspector]
    public Vector3 center;

    /// <summary>
    /// Only the y values of the side entry points are written here, copied from center.
    /// </summary>
    [HideInInspector]
    public Vector3 sideL;

    [HideInInspector]
    public Vector3 sideR;

    private CarSwitch.RobotTrigger robotTrigger;

    public DelayPageDotNavi navi;

    public Transform naviCenter;

    private bool isNaviCached;

    /// <summary>
    /// Set by OnJinJie so that the replacement model lands at center and the buttons come back once
    /// it is placed.
    /// </summary>
    private bool isDirectReplace;

    /// <summary>
    /// True when the requested car is not owned, in which case the model of the final car in its
    /// evolution chain is loaded instead.
    /// </summary>
    private bool isTopPresent;

    private Dictionary<int, CarSwitch.RobotCar> robots;

    private bool isLoadedFx;

    /// <summary>
    /// Seconds elapsed in the current slide, passed to move.Update. It is reset to 0 when the slide
    /// ends.
    /// </summary>
    private float delta;

    private float lastDistance;

    private float distance;

    /// <summary>
    /// The distance covered in this frame alone, which is applied to both models.
    /// </summary>
    private float t;

    /// <summary>
    /// The backing delegate of loadFinished. The accessors marked Synchronized lock the instance
    /// while combining or removing handlers.
    /// </summary>
    private Action<int> ka;

    public event Action<int> loadFinished
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this.ka = (Action<int>)Delegate.Combine(this.ka, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this.ka = (Action<int>)Delegate.Remove(this.ka, value);
        }
    }

    public static CarSwitch instance
    {
        get
        {
            if (CarSwitch.mInstance == null)
            {
                CarSwitch.mInstance = UnityEngine.Object.FindObjectOfType<CarSwitch>();
            }
            if (CarSwitch.mInstance == null)
            {
                GameObject gameObject = AssetManager.LoadRightNow("UI/CarSwitch", 2).CreateGameObject();
                CarSwitch.mInstance = gameObject.GetComponent<CarSwitch>();
            }
            return CarSwitch.mInstance;
        }
    }

    public Transform curModel
    {
        get
        {
            return this.cur;
        }
    }

    public bool isAsyncLoading
    {
        get;
        private set;
    }

    public Dictionary<int, Transform> loadedCars
    {
        get;
        private set;
    }

    public int curCarID
    {
        get
        {
            return this.curID;
        }
    }

    /// <summary>
    /// Button clicks are routed to Left and Right. lensControl is always replaced with a new
    /// LensSet, whatever was assigned before. carShow stays disabled until Show.
    /// </summary>
    private void Awake()
    {
        this.side = CarSwitch.Side.Left;
        this.state = CarSwitch.Op.Finished;
        this.btnLayout.Load();
        UIEventListener.Get(this.btnLayout.left.gameObject).onClick += delegate(GameObject obj)
        {
            this.Left();
        };
        UIEventListener.Get(this.btnLayout.right.gameObject).onClick += delegate(GameObject obj)
        {
            this.Right();
        };
        if (this.move == null)
        {
            this.move = new TweenVar(0f, 1f, this.duration, EaseType.EaseInCubic);
        }
        if (this.loadedCars == null)
        {
            this.loadedCars = new Dictionary<int, Transform>();
        }
        this.lensControl = new LensSet();
        this.robots = new Dictionary<int, CarSwitch.RobotCar>();
        this.robotTrigger = new CarSwitch.RobotTrigger();
        this.carShow.enabled = false;
        this.isAsyncLoading = false;
    }

    /// <summary>
    /// Must run before Show or ShowCar, because every index lookup reads carIDs. The arrows are
    /// shown only when there is more than one car.
    /// </summary>
    public void SetCars(int[] ids)
    {
        this.carIDs = ids;
        this.btnLayout.isVisible = (ids.Length > 1);
        this.navi.Adjust(ids.Length);
    }

    /// <summary>
    /// Returns [left button position, right button position, center], which DirectSetLayout can
    /// later apply again. The navi is loaded only on the first call, sized to the whole Car table
    /// rather than to carIDs.
    /// </summary>
    public Vector3[] FirstSetLayout(UIWidget left, UIWidget right, float viewY = 0.2f)
    {
        this.btnLayout.SetRelative(left, right);
        this.center = UI3D.instance.GetCenter(this.btnLayout.leftTrans, this.btnLayout.rightTrans, viewY);
        this.sideL.y = this.center.y;
        this.sideR.y = this.center.y;
        Vector3[] array = new Vector3[]
        {
            this.btnLayout.leftTrans.localPosition,
            this.btnLayout.rightTrans.localPosition,
            this.center
        };
        this.UpdateNaviCenter(array);
        if (!this.isNaviCached)
        {
            this.isNaviCached = true;
            int count = CsvTable<Car>.GetTable().Count;
            this.navi.Load(count, 0);
        }
        // The UI3D center is the midpoint of the two buttons' local positions. For example, x -300
        // and x 300 give x 0.
        UI3D.instance.center = Vector3.Lerp(array[0], array[1], 0.5f);
        return array;
    }

    /// <summary>
    /// Only x is replaced, with the midpoint of the two button x values, and y and z keep the
    /// naviCenter's own values.
    /// </summary>
    private void UpdateNaviCenter(Vector3[] poses)
    {
        Vector3 localPosition = this.naviCenter.localPosition;
        localPosition.x = Mathf.Lerp(poses[0].x, poses[1].x, 0.5f);
        this.naviCenter.localPosition = localPosition;
        this.navi.Center(localPosition);
    }

    public void DirectSetLayout(Vector3[] layout)
    {
        this.btnLayout.leftTrans.localPosition = layout[0];
        this.btnLayout.rightTrans.localPosition = layout[1];
        this.center = layout[2];
        // These y values are copied from the new center, so they take this layout's center height.
        this.sideL.y = this.center.y;
        this.sideR.y = this.center.y;
        this.UpdateNaviCenter(layout);
        UI3D.instance.center = Vector3.Lerp(layout[0], layout[1], 0.5f);
    }

    public void ShowCar(int id, bool enablePresent = true)
    {
        // An id that is not in carIDs falls back to the first car.
        int carIndex = this.GetIndex(id);
        if (carIndex < 0)
        {
            carIndex = 0;
        }
        this.Show(carIndex, enablePresent);
    }

    /// <summary>
    /// This works on mInstance directly, so an instance must already exist. Removing the cache
    /// entry makes a later LoadCar of that id load the model again.
    /// </summary>
    public static void HideSomeCar(int idCar)
    {
        Transform transform = null;
        CarSwitch.mInstance.loadedCars.TryGetValue(idCar, out transform);
        if (transform != null)
        {
            transform.gameObject.SetActive(false);
            CarSwitch.mInstance.loadedCars.Remove(idCar);
            UnityEngine.Object.DestroyObject(transform.gameObject);
        }
    }

    private int GetIndex(int id)
    {
        int result = -1;
        for (int i = 0; i < this.carIDs.Length; i++)
        {
            if (id == this.carIDs[i])
            {
                result = i;
                break;
            }
        }
        return result;
    }

    public void Show(int firstCarIndex, bool enablePresent = true)
    {
        // Negative indices do nothing; otherwise carShow is enabled according to enablePresent.
        if (firstCarIndex >= 0)
        {
            this.LoadFirstCar(firstCarIndex);
            this.carShow.enabled = enablePresent;
        }
    }

    /// <summary>
    /// Writes nextID into curID's slot, destroys the old model and loads nextID straight to center.
    /// OnPurchased passes the same id twice, so the car is reloaded and LoadCarAsync checks
    /// ownership again, which can switch it from the top evolution model to the owned one.
    /// </summary>
    public void OnJinJie(int curID, int nextID)
    {
        int index = this.GetIndex(curID);
        this.carIDs[index] = nextID;
        Transform transform;
        this.loadedCars.TryGetValue(curID, out transform);
        this.carShow.car = null;
        if (transform != null)
        {
            GameObject gameObject = transform.gameObject;
            gameObject.SetActive(false);
            UnityEngine.Object.Destroy(gameObject);
        }
        this.loadedCars.Remove(curID);
        this.isDirectReplace = true;
        this.btnLayout.isVisible = false;
        this.LoadCar(nextID);
    }

    public void OnPurchased()
    {
        // While a load is pending, the reload is handed to TimeManager.AddTimeBack with 0.3f
        // rather than being run now.
        if (this.isAsyncLoading)
        {
            TimeManager.AddTimeBack(new TimeBackHandle(this.OnPurchasedWithArg), 0.3f, 0f, 1);
        }
        else
        {
            this.OnJinJie(this.curID, this.curID);
        }
    }

    private void OnPurchasedWithArg(object[] pArgs)
    {
        this.OnJinJie(this.curID, this.curID);
    }

    /// <summary>
    /// Wraps the index around. For example, with 4 cars, index 0 stepping Left gives -1, which
    /// becomes 3, and index 3 stepping Right gives 4, which becomes 0. The old model becomes last
    /// and cur is cleared until the new one is placed.
    /// </summary>
    private void LoadNext()
    {
        this.distance = 0f;
        this.state = CarSwitch.Op.Loading;
        this.last = this.cur;
        this.cur = null;
        this.dir = ((this.side == CarSwitch.Side.Left) ? -1 : 1);
        this.index += this.dir;
        if (this.index >= this.carIDs.Length)
        {
            this.index -= this.carIDs.Length;
        }
        if (this.index < 0)
        {
            this.index += this.carIDs.Length;
        }
        AudioManager.Instance.PlayAudio(204, -1f);
        int carID = this.carIDs[this.index];
        this.LoadCar(carID);
        if (this.to != null)
        {
            this.to(carID);
        }
    }

    /// <summary>
    /// curID is set before loading, so FinishLoadCar, robot lookups and ShowAt all refer to the new
    /// car.
    /// </summary>
    private void LoadCar(int carID)
    {
        this.navi.isVisible = true;
        this.navi.SwitchTo(this.index);
        this.curID = carID;
        // Unity compares destroyed objects equal to null, so a destroyed cached model is loaded
        // again.
        if (!this.loadedCars.ContainsKey(carID) || this.loadedCars[carID] == null)
        {
            this.LoadCarAsync(carID);
        }
        else
        {
            this.cur = this.loadedCars[carID];
            // For Left the model enters at sideR and dir -1 slides it toward center; for Right it
            // enters at sideL and slides the other way.
            Vector3 pos = (this.side != CarSwitch.Side.Left) ? this.sideL : this.sideR;
            if (this.isFirst || this.isDirectReplace)
            {
                if (this.isDirectReplace)
                {
                    this.btnLayout.isVisible = true;
                    this.isDirectReplace = false;
                }
                this.isFirst = false;
                pos = this.center;
            }
            else
            {
                this.state = CarSwitch.Op.Change;
            }
            this.ShowAt(ref pos);
            if (this.robots.ContainsKey(this.curID))
            {
                this.robotTrigger.Begin(this.robots[this.curID]);
            }
            if (this.ka != null)
            {
                this.ka(this.curID);
            }
        }
    }

    private void LoadFirstCar(int seq)
    {
        this.isFirst = true;
        this.state = CarSwitch.Op.Finished;
        this.index = seq;
        int carID = this.carIDs[this.index];
        this.LoadCar(carID);
        if (this.to != null)
        {
            this.to(carID);
        }
    }

    /// <summary>
    /// A missing id throws from the Dictionary indexer. For an unowned car whose chain runs 1, 2, 3
    /// with NextEvolutionID values 2, 3 and 0, the model of car 3 is loaded. The requested id still
    /// travels as the callback argument, so the cache is keyed by it.
    /// </summary>
    private void LoadCarAsync(int id)
    {
        this.isAsyncLoading = true;
        Dictionary<int, Car> table = CsvTable<Car>.GetTable();
        Car car = table[id];
        this.isTopPresent = !Save.GetCarData().IsOwn(id);
        if (this.isTopPresent)
        {
            int nextEvolutionID = car.NextEvolutionID;
            while (nextEvolutionID > 0)
            {
                car = table[nextEvolutionID];
                nextEvolutionID = car.NextEvolutionID;
            }
        }
        int modelID = car.ModelID;
        string assetPath = CsvTable<Model>.GetRow(modelID).AssetPath;
        AssetManager.LoadAsync(this, assetPath, new LoadCallBack(this.FinishLoadCar), -1, new object[]
        {
            id
        });
    }

    private void FinishLoadCar(AssetResOut pAssetResout, params object[] pArgs)
    {
        Transform transform = pAssetResout.CreateGameObject().transform;
        // Convert.ToInt16 throws OverflowException for ids outside the 16-bit signed range.
        int arg = Convert.ToInt16(pArgs[0]);
        if (transform != null)
        {
            // A stale entry (a destroyed model, or an earlier load of the same car) is replaced.
            this.loadedCars[arg] = transform;
            this.cur = transform;
            Vector3 pos;
            if (this.isFirst || this.isDirectReplace)
            {
                if (this.isDirectReplace)
                {
                    this.btnLayout.isVisible = true;
                    this.isDirectReplace = false;
                }
                this.isFirst = false;
                pos = this.center;
            }
            else
            {
                pos = ((this.side != CarSwitch.Side.Left) ? this.sideL : this.sideR);
                this.state = CarSwitch.Op.Change;
            }
            // Extra parts are shown only for owned cars, and only when either the top model was
            // requested or the owned car's isExtraPartVisible flag is set.
            OwnCar ownCar = Save.GetCarData().FindOwn(arg);
            if (ownCar != null)
            {
                if (this.isTopPresent || ownCar.isExtraPartVisible)
                {
                    CarGlobal.ShowExtraPartDirect(this.cur);
                }
            }
            this.isTopPresent = false;
            this.ShowAt(ref pos);
            if (this.ka != null)
            {
                this.ka(arg);
            }
        }
        // This is cleared even when no transform was created, which lets OnPurchased reload
        // directly again.
        this.isAsyncLoading = false;
    }

    /// <summary>
    /// pArgs holds the car id and the parent transform. Dictionary.Add throws when a robot is
    /// already registered for that id. The transformation effect is loaded only on the first robot.
    /// </summary>
    private void FinishLoadRobotModel(AssetResOut pAssetResout, params object[] pArgs)
    {
        int arg = Convert.ToInt16(pArgs[0]);
        Transform parent = pArgs[1] as Transform;
        GameObject gameObject = pAssetResout.CreateGameObject();
        CarSwitch.RobotCar robotCar = new CarSwitch.RobotCar(gameObject, parent);
        CarDispose.ToFlashShader(gameObject.transform);
        this.robots.Add(arg, robotCar);
        if (arg == this.curID)
        {
            this.robotTrigger.Begin(robotCar);
        }
        if (!this.isLoadedFx)
        {
            this.isLoadedFx = true;
            this.LoadRobotFx();
        }
    }

    /// <summary>
    /// Places the model at pos with the fixed rotation, activates it, and hands it to carShow and
    /// lensControl.
    /// </summary>
    private void ShowAt(ref Vector3 pos)
    {
        this.cur.position = pos;
        this.cur.eulerAngles = CarSwitch.initEulers;
        this.cur.gameObject.SetActive(true);
        this.carShow.car = this.cur;
        this.lensControl.Show(this.curID, this.cur);
    }

    public void Right()
    {
        this.TouchSide(CarSwitch.Side.Right);
    }

    public void Left()
    {
        this.TouchSide(CarSwitch.Side.Left);
    }

    public void ToRightOnce()
    {
        this.TouchSide(CarSwitch.Side.Right);
    }

    public void ToLeftOnce()
    {
        this.TouchSide(CarSwitch.Side.Left);
    }

    /// <summary>
    /// The side is recorded even during a switch, which still affects where a pending load is
    /// placed. Only from Finished does it start a switch: it calls begin, restores the car from any
    /// robot cycle and arms Load. For example, an entry x of 5 with center x 0 gives endVal 5.
    /// </summary>
    private void TouchSide(CarSwitch.Side side)
    {
        this.side = side;
        if (this.state == CarSwitch.Op.Finished)
        {
            if (this.begin != null)
            {
                this.begin();
            }
            this.robotTrigger.Clear();
            this.state = CarSwitch.Op.Load;
            Vector3 entry = (side != CarSwitch.Side.Left) ? this.sideL : this.sideR;
            this.move.endVal = Mathf.Abs(entry.x - this.center.x);
        }
    }

    /// <summary>
    /// The robot cycle ticks every frame, whatever the carousel state is.
    /// </summary>
    private void Update()
    {
        if (this.robotTrigger != null)
        {
            this.robotTrigger.Update();
        }
        switch (this.state)
        {
            case CarSwitch.Op.Load:
                this.LoadNext();
                break;
            case CarSwitch.Op.Change:
                {
                    this.lastDistance = this.distance;
                    this.delta += Time.deltaTime;
                    // Each frame moves both models by the growth in the tween value. For example,
                    // a distance going from 2.0 to 2.6 moves each model 0.6 units.
                    this.distance = this.move.Update(this.delta);
                    // The step for the finishing frame is still applied below after the state
                    // changes.
                    if (this.distance >= this.move.endVal)
                    {
                        this.delta = 0f;
                        this.state = CarSwitch.Op.Finished;
                        // After a first show or a direct replace last may be null.
                        if (this.last != null)
                        {
                            this.last.gameObject.SetActive(false);
                        }
                        if (this.robots.ContainsKey(this.curID))
                        {
                            this.robotTrigger.Begin(this.robots[this.curID]);
                        }
                    }
                    this.t = this.distance - this.lastDistance;
                    if (this.last != null)
                    {
                        this.last.Translate(Vector3.right * (float)this.dir * this.t, Space.World);
                    }
                    if (this.cur != null)
                    {
                        this.cur.Translate(Vector3.right * (float)this.dir * this.t, Space.World);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Loaded models stay in loadedCars, so showing them again needs no reload. isFirst makes the
    /// next Show place its car at center.
    /// </summary>
    public void Stop()
    {
        if (this.cur != null)
        {
            this.cur.gameObject.SetActive(false);
        }
        this.robotTrigger.Clear();
        this.btnLayout.isVisible = false;
        this.carShow.car = null;
        this.begin = null;
        this.isFirst = true;
        this.state = CarSwitch.Op.Finished;
        this.carShow.enabled = false;
        this.navi.isVisible = false;
    }

    private void LoadRobotFx()
    {
        string assetPath = CsvTable<Effect>.GetRow(Config.TransFx).AssetPath;
        // The effect asset path comes from the Effect row that Config.TransFx selects.
        AssetManager.LoadAsync(this, assetPath, new LoadCallBack(this.FinishBirthFx), -1, new object[0]);
    }

    private void FinishBirthFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject gameObject = pAssetResout.CreateGameObject();
        // EfffectDestroy is disabled and the object is hidden, so the effect persists and
        // RobotTrigger can toggle it on each cycle.
        gameObject.GetComponent<EfffectDestroy>().enabled = false;
        gameObject.SetActive(false);
        this.robotTrigger.fx = gameObject;
    }

    /// <summary>
    /// Works only with a model already cached for the saved selected car, and returns null
    /// otherwise. The model is moved to the UI3D center between the two transforms, raised by
    /// yAdjust.
    /// </summary>
    public GameObject ShowSelectedCar(Transform relativeL, Transform relativeR, float yAdjust = 0f)
    {
        int selected = Save.GetCarData().selected;
        Transform transform = null;
        this.loadedCars.TryGetValue(selected, out transform);
        GameObject result = null;
        if (transform != null)
        {
            result = transform.gameObject;
            Vector3 position = UI3D.instance.GetCenter(relativeL, relativeR, yAdjust);
            transform.position = position;
            result.SetActive(true);
            Vector3 localPosition = relativeL.localPosition;
            Vector3 localPosition2 = relativeR.localPosition;
            UI3D.instance.center = Vector3.Lerp(localPosition, localPosition2, 0.5f);
        }
        return result;
    }
}
