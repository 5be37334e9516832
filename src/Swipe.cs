using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Image))]
[RequireComponent(typeof(EventTrigger))]
[RequireComponent(typeof(UnityEngine.UI.Button))]

public class Swipe : MonoBehaviour
{
    public bool readyToUse = false; //сообщает, видят ли скрипты канавки какой-то ввод с точки зрения проведения пальца
    public Vector2 input = Vector2.zero; //эта переменная хранит количество пикселей, на которое ее палец двигался в любом направлении прошлого входа
    public bool pressed = false; //сообщает, нажимается ли кнопка

    RectTransform rTForm;
    EventTrigger eTrigger;

    bool sourceTouch;
    int touchID;
    Touch empt;
    Touch tmpt;
    Rect BGRect; // Создает прямоугольную модель кнопки.

    Vector2 tmpVector2; //используется в виде временного форума, такого как Rect.Contains требует Vector2

    public static Swipe Instance;

    void Initialise()
    {
        Instance = this;
        rTForm = gameObject.GetComponent<RectTransform>();
        eTrigger = gameObject.GetComponent<EventTrigger>();

        EventTrigger.Entry entry0 = new EventTrigger.Entry();
        entry0.eventID = EventTriggerType.PointerDown;
        entry0.callback.AddListener((data) => { OnButtonPress((PointerEventData)data); });
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerUp;
        entry1.callback.AddListener((data) => { OnButtonRelease((PointerEventData)data); });
        eTrigger.triggers.Add(entry0);
        eTrigger.triggers.Add(entry1);

        // World corners come in the order bottom-left, top-left, top-right, bottom-right, and are
        // used directly as screen pixels.
        Vector3[] v = new Vector3[4];
        rTForm.GetWorldCorners(v);
        BGRect.x = v[1].x;
        // The rect uses a top-down Y so it matches the inverted touch and mouse points; e.g. a top
        // edge at 900 on a 1080 screen gives y = 180.
        BGRect.y = InvertY(v[1].y);
        BGRect.width = v[3].x - v[0].x;
        BGRect.height = v[1].y - v[3].y;

        readyToUse = true;
    }

    void Awake()
    {
    }

    void Start()
    {
        Initialise();
    }

    void FixedUpdate()
    {
        CheckSwipeInput();
    }

    /// <summary>
    /// Runs every fixed step, so input holds only the last step's movement, in inches: 160 px at
    /// 320 dpi gives 0.5.
    /// </summary>
    public void CheckSwipeInput()
    {
        input.x = 0; // на каждом кадре проверить, работает ли свайп. Сброс входа
        input.y = 0; // сбросить вход
        if (pressed)
        {
            if (sourceTouch)
            { // когда входная точка является касанием
                if (GetTouchByID(touchID, out tmpt))
                {
                    input.x += tmpt.deltaPosition.x / Screen.dpi;
                    input.y += tmpt.deltaPosition.y / Screen.dpi;
                }
            }
            else
            {
                input.x += Input.GetAxis("Mouse X") / Screen.dpi;
                input.y += Input.GetAxis("Mouse Y") / Screen.dpi;
            }
        }
    }

    /// <summary>
    /// Only a touch that begins inside the area is taken, and its finger is then tracked; the mouse
    /// is checked only when there are no touches.
    /// </summary>
    bool GetInputSource()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    tmpVector2.x = touch.position.x;
                    tmpVector2.y = InvertY(touch.position.y);
                    if (BGRect.Contains(tmpVector2))
                    { //прикосновение будет считаться, только если координаты x и y являются частью области поддона. Можно добавить больше ограничений таким образом !
                        touchID = touch.fingerId;
                        sourceTouch = true;
                        return true;
                    }
                }
            }
        }
        else
        { //если стало ясно, что нажатие не вызвано сенсорным вводом
            sourceTouch = false;
            tmpVector2.x = Input.mousePosition.x;
            tmpVector2.y = InvertY(Input.mousePosition.y);
            if (BGRect.Contains(tmpVector2))
            {
                
                return true;
            }
        }
        return false;
    }

    public bool GetTouchByID(int id, out Touch found)
    {   // пустое касание возвращается, если не найдено совпадение
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == id)
                {
                    found = touch;
                    return true;
                }
            }
            found = empt;
            return false;
        }
        else
        {
            found = empt;
            return false;
        }
    }

    float InvertY(float y)
    {
        return Screen.height - y;
    }

    public void OnButtonPress(PointerEventData data)
    {
        pressed = GetInputSource();
        touchID = data.pointerId;
    }

    /// <summary>
    /// Clearing input here keeps a stale value from being read before the next fixed step.
    /// </summary>
    public void OnButtonRelease(PointerEventData data)
    {
        pressed = false;
        input = Vector2.zero;
    }
}
