/*
 * A draggable item that must be dropped on the box matching its colour type. Pressing it asks the
 * scene to hint that box and shows the child particle, holding moves it to the pointer, and
 * releasing glides it back to where init found it. A trigger hit by a collider whose name matches
 * the type reports the item to ClassificationScene.Checking and deactivates it, so its release
 * runs no glide back. reset, called by the scene on each load, restores position, scale and
 * visibility.
 */
using UnityEngine;
using System.Collections;
using AlmeVik;

public class PickableItem : AbstractClickableEntity, IAnimate {
    public Classification_Type type;
    public ClassificationScene scene;

    private bool _isDone;
    public bool isDone { get { return _isDone; } }

    /// <summary>
    /// PingPong range for the hint pulse: scale swings between 1 and 1.3, with each half taking 0.3
    /// seconds.
    /// </summary>
    private static float scale = 0.3f;
    private bool _isAnimating;
    public bool isAnimating { get { return _isAnimating; } }

    Transform tf;
    /// <summary>
    /// Start position captured in init; both reset and goBack return the item here.
    /// </summary>
    Vector3 originalPos;
    Collider2D col;
    /// <summary>
    /// The first child object, used as the press effect; init assumes at least one child exists.
    /// </summary>
    GameObject particle;

    public void reset()
    {
        _isDone = false;
        _isAnimating = false;
        tf.position = originalPos;
        tf.localScale = Vector3.one;
        gameObject.SetActive(true);
        particle.SetActive(false);
    }

    protected override void init()
    {
        tf = GetComponent<Transform>();
        originalPos = tf.position;

        // When no scene is set in the inspector, the nearest ClassificationScene up the hierarchy
        // is used.
        if(scene == null)
            scene = GetComponentInParent<ClassificationScene>();

        col = GetComponent<Collider2D>();
        particle = transform.GetChild(0).gameObject;
    }

    override public void onPress()
    {
        scene.Hint(type);
        particle.SetActive(true);
    }
    override public void onHold(Vector3 where)
    {
        tf.position = where;
    }
    override public void onRelease()
    {
        // A correctly dropped item is already inactive here, and coroutines cannot start on an
        // inactive object, so only missed or wrong drops glide back.
        if(gameObject.activeInHierarchy)
            StartCoroutine(goBack());
    }
    override public void onExecute()
    {

    }


    public void StartAnimate()
    {
        tf.localScale = Vector3.one;
        _isAnimating = true;
        StartCoroutine(Animated());
    }

    public void StopAnimate()
    {
        _isAnimating = false;
        tf.localScale = Vector3.one;

    }

    IEnumerator Animated()
    {
        while (_isAnimating)
        {
            tf.localScale = new Vector3(1+Mathf.PingPong(Time.time, scale), 1 + Mathf.PingPong(Time.time, scale), 1);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator goBack()
    {
        // Touch and this collider are both off during the glide, so the item cannot be grabbed or
        // trigger a box again while moving.
        TouchHandle.instance.activeMouse(false);
        col.enabled = false;
        if(_isDone == false)
            scene.RemoveHint();
        while (true)
        {
            if (Vector3.Distance(tf.position, originalPos) < 0.05f)
            {
                tf.position = originalPos;
                break;
            }
            // Each frame covers 5 * deltaTime of the remaining gap, about 8.3% at 60 fps, so the
            // item eases in and then snaps once it is within 0.05.
            tf.position = Vector3.Lerp(tf.position, originalPos, 5 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        col.enabled = true;
        particle.GetComponent<ParticleSystem>().Clear();
        particle.SetActive(false);
        // A new hint is chosen only for unsorted items; sorted ones were already handled by
        // Checking.
        if (_isDone == false)
            scene.HintNewItem();
        TouchHandle.instance.activeMouse(true);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The box is matched by a collider name equal to the enum name; any other trigger,
        // including colliders that are not boxes, plays the wrong sound.
        switch(type)
        {
            case Classification_Type.BLUE:
                if(col.name == "BLUE")
                {
                    // Checking runs before the item hides and first removes it from the list, so
                    // the next hint or the win check never picks it.
                    scene.Checking(this);
                    _isDone = true;
                    SoundController.instance.PlayPickTrueSfx();
                    this.gameObject.SetActive(false);
                }
                else
                {
                    SoundController.instance.PlayPickFalseSfx();
                }
                break;
            case Classification_Type.RED:
                if(col.name == "RED")
                {
                    scene.Checking(this);
                    _isDone = true;
                    SoundController.instance.PlayPickTrueSfx();
                    this.gameObject.SetActive(false);
                }
                else
                {
                    SoundController.instance.PlayPickFalseSfx();
                }
                break;
            case Classification_Type.CYAN:
                if (col.name == "CYAN")
                {
                    scene.Checking(this);
                    _isDone = true;
                    SoundController.instance.PlayPickTrueSfx();
                    this.gameObject.SetActive(false);
                }
                else
                {
                    SoundController.instance.PlayPickFalseSfx();
                }
                break;
            case Classification_Type.PURPLE:
                if (col.name == "PURPLE")
                {
                    scene.Checking(this);
                    _isDone = true;
                    SoundController.instance.PlayPickTrueSfx();
                    this.gameObject.SetActive(false);
                }
                else
                {
                    SoundController.instance.PlayPickFalseSfx();
                }
                break;
        }
    }
}
