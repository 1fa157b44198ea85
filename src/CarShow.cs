/*
 * Spins a car model about its vertical axis, either steadily or by touch drag. In Auto mode Update
 * turns the car by eulerSpeed degrees per second. An EasyTouch drag that starts on an object in
 * the Car layer switches to Manual and turns the car with the finger. Ending the drag returns to
 * Auto when isBothType is set. Handlers are added in OnEnable and removed in OnDisable and
 * OnDestroy.
 */
using UnityEngine;

public class CarShow : MonoBehaviour
{
    public enum ModelState
    {
        Manual,
        Auto,
    }

    private Ray ray;
    private RaycastHit hit;
    private TouchPhase phase;
    [HideInInspector]
    public bool isBothType = true;

    public float eulerSpeed = 5;
    private int carLayer;
    public ModelState type = ModelState.Auto;
    public Transform car;
    private static float factor = 0.8f;
    private float touchDeltaX;
    private float maxX, speed;

    bool isSwipeEnable = true;

    void Start()
    {
        carLayer = LayerMask.NameToLayer("Car");

    }

    private void Update()
    {
        if (null != car)
        {
            switch (type)
            {
                case ModelState.Auto:
                    car.Rotate(Time.deltaTime * eulerSpeed * Vector3.up);
                    break;
                default:
                    break;
            }
        }
    }

    void EasyTouch_On_DragStart(Gesture gesture)
    {
        // A drag that starts over nothing or over another layer leaves swiping off, and the mode
        // is not changed.
        isSwipeEnable = false;
        if (null != gesture.pickObject)
        {
            isSwipeEnable = gesture.pickObject.layer == carLayer;
        }
        if (isSwipeEnable)
        {
            type = ModelState.Manual;
        }
    }

    void EasyTouch_On_DragEnd(Gesture gesture)
    {
        if (ModelState.Manual == type && isBothType)
        {
            type = ModelState.Auto;
        }
        isSwipeEnable = false;
    }

    void EasyTouch_On_Drag(Gesture gesture)
    {
        if (isSwipeEnable)
        {
            touchDeltaX = gesture.deltaPosition.x;
            if (Time.deltaTime <= 0)
            {
                return;
            }
            // deltaTime cancels out below, leaving 0.8 degrees per pixel: a 10 px drag to the
            // right turns the car by -8 degrees about y.
            speed = touchDeltaX / Time.deltaTime * factor;
            if (null != car)
            {
                car.Rotate(0, -speed * Time.deltaTime, 0);
            }
        }
    }

    private void OnEnable()
    {
        // This reduces to isBothType or Manual, so with isBothType false and the default Auto mode
        // no drag handler is added.
        if (isBothType || (!isBothType && ModelState.Manual == type))
        {
            EasyTouch.On_DragStart += EasyTouch_On_DragStart;
            EasyTouch.On_Drag += EasyTouch_On_Drag;
            EasyTouch.On_DragEnd += EasyTouch_On_DragEnd;
        }
    }

    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_DragStart -= EasyTouch_On_DragStart;
        EasyTouch.On_Drag -= EasyTouch_On_Drag;
        EasyTouch.On_DragEnd -= EasyTouch_On_DragEnd;
    }
}
