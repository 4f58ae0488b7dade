/*
 * Animates one property of its own game object through DOTween (anchored or local position,
 * rotation, scale, rect size, colour, canvas-group alpha, or a position along a colour gradient),
 * and lets instances that share a tweenName be played together. Enabled instances register in a
 * static list in OnEnable and leave it in OnDisable; the static name-based calls walk that list in
 * play mode, or the instances found by FindObjectsOfType outside it, and call the matching
 * instance method on each name match. Show and Hide set isShow and isHide, jump to a stored start
 * value unless isRelated, and build one tweener whose completion runs TweenOver. TweenOver fires
 * the one-shot callback and the over event, applies rootTarget's active state, and may chain to
 * another name. SetShow, SetTarget and SetHide kill running tweens and snap straight to a stored
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace milaTor.Widget
{
    /// <summary>
    /// Values come in triples per property: showStart is the pose Show jumps to, showTarget is
    /// where Show ends and where Hide starts, and hide is where Hide ends. Only the triple that
    /// matches tweenType is read, so the others may hold stale data without effect.
    /// </summary>
    public class UITween : MonoBehaviour
    {

        public static bool ShowDebug = true;

        /// <summary>
        /// Registry used by the name-based static calls in play mode. An instance is in it only
        /// between OnEnable and OnDisable, so a component on an inactive object cannot be reached
        /// by name at runtime.
        /// </summary>
        static List<UITween> totalTweenList = new List<UITween>();

        /// <summary>
        /// Chooses which property Show, Hide and the snap methods touch, and so which value triple
        /// and which component (RectTransform, Transform, Graphic, SpriteRenderer or CanvasGroup)
        /// must be present.
        /// </summary>
        public UITweenType tweenType = UITweenType.uiPosition;

        /// <summary>
        /// Group key. Static calls act on every registered instance whose tweenName equals the
        /// given id, and they return at once on an empty id, so an instance with an empty name
        /// cannot be played by name.
        /// </summary>
        public string tweenName = string.Empty;

        /// <summary>
        /// Seconds before the show motion starts, passed to SetDelay and also used for the delayed
        /// message and start event. The jump to the start value in Show is not delayed, so the
        /// object sits at its start pose during the wait.
        /// </summary>
        public float showDelayTime = 0f;
        public float hideDelayTime = 0f;

        //使用动画曲线替代显示动画
        public bool useShowAnmation = false;

        /// <summary>
        /// When true, hideAnimationgCurve replaces hideEase as the easing of the hide tween.
        /// </summary>
        public bool useHideAnmation = false;

        /// <summary>
        /// Durations in seconds of one loop of the show and hide tweens; with several loops the
        /// whole tween lasts duration times loop count.
        /// </summary>
        public float showTime = 0.5f;
        public float hideTime = 0.5f;
        public DG.Tweening.Ease showEase = DG.Tweening.Ease.Linear;
        /// <summary>
        /// Used as the ease of the show tween only when useShowAnmation is true; otherwise showEase
        /// is applied.
        /// </summary>
        public AnimationCurve showAnimationCurve = new AnimationCurve();
        public AnimationCurve hideAnimationgCurve = new AnimationCurve();
        public DG.Tweening.Ease hideEase = DG.Tweening.Ease.Linear;

        /// <summary>
        /// Passed to SetUpdate and to the delayed calls; when true the tweens run on unscaled time
        /// and keep moving while Time.timeScale is 0.
        /// </summary>
        public bool ignoreTimeScale = true;

        /// <summary>
        /// Loop count handed to SetLoops; 1 plays once. DOTween treats -1 as endless, and an
        /// endless tween never completes, so TweenOver and any chain would not run.
        /// </summary>
        public int showLoopTime = 1;
        public DG.Tweening.LoopType showLoopType;

        public int hideLoopTime = 1;
        public DG.Tweening.LoopType hideLoopType;

        /// <summary>
        /// Start calls Show on this instance only; autoPlayThisID instead shows every registered
        /// instance with the same tweenName. Both can be set, which shows this instance twice.
        /// </summary>
        public bool autoPlay;
        public bool autoPlayThisID;

        /// <summary>
        /// True from the moment Show or Hide builds a tweener until TweenOver or a snap method
        /// clears it; GetIsTweening reads it across a name group.
        /// </summary>
        public bool isTweening;
        /// <summary>
        /// Makes target values offsets through SetRelative and stops Show and Hide from jumping to
        /// a start value. Example: with showTargetPosition (0,100,0) the object moves 100 units up
        /// from wherever it stands.
        /// </summary>
        public bool isRelated;
        /// <summary>
        /// When true, position tweens use transform.localPosition instead of
        /// RectTransform.anchoredPosition3D.
        /// </summary>
        public bool isTransfromPosition;
        /// <summary>
        /// When true, colour is read and written on a SpriteRenderer instead of a UI Graphic.
        /// </summary>
        public bool isSprite;
        /// <summary>
        /// Last direction requested; SetActive and TweenOver read these flags to pick rootTarget's
        /// active state and which chained name to play.
        /// </summary>
        public bool isShow;
        public bool isHide;

        /// <summary>
        /// Turns on the chaining in TweenOver; with it off the next-ID fields are ignored.
        /// </summary>
        public bool useTweenOverCall;

        /// <summary>
        /// Name group to play after a show or a hide finishes; an empty string means no chain.
        /// </summary>
        public string ShowOverNextIDToPlayer = string.Empty;
        public string HideOverNextIDToPlayer = string.Empty;

        /// <summary>
        /// Delay in seconds before the chained group plays; exactly 0 calls it straight from
        /// TweenOver without a DelayedCall.
        /// </summary>
        public float ShowOverNextIDToPlayerDelay = 0f;
        public float HideOverNextIDToPlayerDelay = 0f;

        /// <summary>
        /// True plays the chained group with ShowTween, false with HideTween.
        /// </summary>
        public bool showOverIsUseShow = true;
        public bool HideOverIsUseShow = true;

        /// <summary>
        /// Anchored or local position values, depending on isTransfromPosition.
        /// </summary>
        public Vector3 showStartPosition;
        public Vector3 showTargetPosition;
        public Vector3 hidePosition;

        /// <summary>
        /// Local Euler angles in degrees.
        /// </summary>
        public Vector3 showStartAngle;
        public Vector3 showTargetAngle;
        public Vector3 hideAngle;

        public Vector3 showStartScale;
        public Vector3 showTargetScale;
        public Vector3 hideScale;

        /// <summary>
        /// RectTransform sizeDelta values.
        /// </summary>
        public Vector2 showStartSize;
        public Vector2 showTargetSize;
        public Vector2 hideSize;

        public Color showStartColor;
        public Color showTargetColor;
        public Color hideColor;

        /// <summary>
        /// CanvasGroup alpha values, used by CanvasGroupAlpha.
        /// </summary>
        public float startAlpha;
        public float showTargetAlpha;
        public float hideAlpha;

        /// <summary>
        /// Sampled at currentGradient by UpdateCurrentGradientColorValue. A uiColorGradient tween
        /// moves currentGradient between the fractions below; from 0 to 1 it walks the whole
        /// gradient.
        /// </summary>
        [SerializeField]
        public Gradient colorGradient = new Gradient();
        [Range(0f, 1f)]
        public float currentGradient;
        [Range(0f, 1f)]
        public float showStartColorGradient;
        [Range(0f, 1f)]
        public float showTargetColorGradient;
        [Range(0f, 1f)]
        public float hideColorGradient;

        /// <summary>
        /// Active state applied to rootTarget by SetActive once a tween finishes or a snap runs,
        /// chosen by isShow or isHide.
        /// </summary>
        public bool showActive = true;
        public bool hideActive = false;

        /// <summary>
        /// Raised once the show delay has passed, and at once by SetShow.
        /// </summary>
        [SerializeField]
        public UnityEngine.Events.UnityEvent TweenStartEvent = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// Raised from TweenOver when a show or hide tween completes, and at once by SetHide.
        /// </summary>
        [SerializeField]
        public UnityEngine.Events.UnityEvent TweenOverEvent = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// Object switched on and off around the animation. Show and Hide turn it on right away so
        /// the motion is visible; showActive or hideActive is applied afterwards.
        /// </summary>
        public GameObject rootTarget;

        private UITween m_handler;
        public UITween GetTweenHandler()
        {
            return m_handler;
        }

        /// <summary>
        /// One-shot completion callback: TweenOver calls it and then clears it, so only the first
        /// tween to finish after it is set runs it.
        /// </summary>
        public System.Action OverCallBack = null;

        /// <summary>
        /// Component caches filled lazily by the getters below; they stay null while the component
        /// is absent, and the getter then looks it up again on each call.
        /// </summary>
        RectTransform rectTransform;

        UnityEngine.UI.Graphic image;

        CanvasGroup canvasGroup;

        SpriteRenderer spriteRenderer;

        /// <summary>
        /// Applies rootTarget's state from the serialized isShow and isHide before any Start runs.
        /// </summary>
        void Awake()
        {
            isTweening = false;
            SetActive();
        }
        /// <summary>
        /// Runs after OnEnable has registered this instance, so the name-based show here can find
        /// it.
        /// </summary>
        void Start()
        {
            if (this.autoPlay == true)
            {
                this.Show();
            }

            if (autoPlayThisID == true)
            {
                ShowTween(tweenName);
            }
        }
        void OnDisable()
        {
            RemoveTweenFromList(this);
        }
        void OnEnable()
        {
            AddTweenToList(this);
        }

        /// <summary>
        /// Applies showActive or hideActive to rootTarget. If both flags are set the hide block
        /// runs last and wins; if neither is set, rootTarget is left as it is.
        /// </summary>
        void SetActive()
        {
            if (rootTarget != null)
            {
                if (isShow)
                {
                    if (showActive)
                        rootTarget.SetActive(true);
                    else
                        rootTarget.SetActive(false);
                }

                if (isHide)
                {
                    if (hideActive)
                        rootTarget.SetActive(true);
                    else
                        rootTarget.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Lazily caches the RectTransform; returns null on an object without one.
        /// </summary>
        public RectTransform GetRectTrandform()
        {
            if (rectTransform == null)
                rectTransform = GetComponent<RectTransform>();
            return rectTransform;
        }

        /// <summary>
        /// Lazily caches the UI Graphic, which covers Image, Text and other Graphic subclasses.
        /// </summary>
        public UnityEngine.UI.Graphic GetImage()
        {
            if (image == null)
                image = GetComponent<UnityEngine.UI.Graphic>();
            return image;
        }

        /// <summary>
        /// Routes colour to the Graphic or the SpriteRenderer according to isSprite.
        /// </summary>
        public Color uIComponentColor
        {
            get {
                if (isSprite == false)
                    return GetImage().color;
                else
                    return GetSpriteRender().color;
            }
            set {
                if (isSprite == false)
                    GetImage().color = value;
                else
                    GetSpriteRender().color = value;
            }
        }

        /// <summary>
        /// Paints the gradient colour at currentGradient; for example 0.5 gives the colour halfway
        /// along the gradient.
        /// </summary>
        public void UpdateCurrentGradientColorValue()
        {
            uIComponentColor = colorGradient.Evaluate(currentGradient);
        }

        /// <summary>
        /// Lazily caches the CanvasGroup; returns null when none is attached.
        /// </summary>
        public CanvasGroup GetCanvasGroup()
        {
            if (canvasGroup == null)
                canvasGroup = GetComponent<CanvasGroup>();
            return canvasGroup;
        }
        /// <summary>
        /// Adds a CanvasGroup when missing; the cache is filled on the next GetCanvasGroup call.
        /// </summary>
        public void CheckAndAddCanvasGroup()
        {
            if (GetCanvasGroup() == null)
                gameObject.AddComponent<CanvasGroup>();
        }
        /// <summary>
        /// Lazily caches the SpriteRenderer for isSprite colour tweens.
        /// </summary>
        public SpriteRenderer GetSpriteRender()
        {
            if (spriteRenderer == null)
                spriteRenderer = GetComponent<SpriteRenderer>();
            return spriteRenderer;
        }

        /// <summary>
        /// Plays the show animation from the start value to the target value. Running tweens are
        /// not killed first, so calling it during a hide leaves both tweens driving the same
        /// property.
        /// </summary>
        public void Show()
        {
            if (rootTarget != null)
                rootTarget.SetActive(true);

            isShow = true;
            isHide = false;

            // Sends the message to components on this object after the delay; DontRequireReceiver
            // keeps it silent when no component has a method of that name.
            DOVirtual.DelayedCall(showDelayTime, ()=> {
                this.SendMessage("YILIUIShow", SendMessageOptions.DontRequireReceiver);
            }, ignoreTimeScale);

            // The start event is raised once the show delay has passed, not when Show is called.
            DOVirtual.DelayedCall(showDelayTime, () => {
                DoTweenStartEvent();
            }, true);

            // Stays null when no case builds a tween, such as CanvasGroupAlpha without a
            // CanvasGroup; then no ease is set and isTweening keeps its old value.
            Tweener tweener = null;


            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        // Jumping to the start pose makes every show replay from the same place;
                        // with isRelated the tween starts from the current pose instead.
                        if (!isRelated)
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        // The delay is part of the tween itself, and OnComplete fires once after
                        // all loops have finished.
                        tweener = GetRectTrandform().DOAnchorPos3D(showTargetPosition, showTime, false).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                            transform.localPosition = showStartPosition;
                        tweener = transform.DOLocalMove(showTargetPosition, showTime, false).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver); 
                        isTweening = true;
                    }

                    break;
                // RotateMode.Fast takes the shortest way, so a target of 350 degrees from 0 turns
                // back 10 degrees rather than forward 350.
                case UITweenType.uiRotate:
                    if (!isRelated)
                        transform.localEulerAngles = showStartAngle;
                    tweener = transform.DOLocalRotate(showTargetAngle, showTime, RotateMode.Fast).SetLoops(showLoopTime, showLoopType).SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if (!isRelated)
                        transform.localScale = showStartScale;
                    tweener = transform.DOScale(showTargetScale, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                // Needs a RectTransform; tweens sizeDelta, which equals the size only when the
                // anchors meet.
                case UITweenType.uiRectTransfrom:
                    if (!isRelated)
                        GetRectTrandform().sizeDelta = showStartSize;
                    tweener = GetRectTrandform().DOSizeDelta(showTargetSize, showTime, false).SetLoops(showLoopTime, showLoopType).SetDelay(showDelayTime).SetRelative(isRelated).SetUpdate(ignoreTimeScale).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                // Animates the Graphic or SpriteRenderer colour, including its alpha channel.
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        if (!isRelated)
                            GetImage().color = showStartColor;
                        tweener = GetImage().DOColor(showTargetColor, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                            GetSpriteRender().color = showStartColor;
                        tweener = GetSpriteRender().DOColor(showTargetColor, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                // Show does not add a CanvasGroup, so without one nothing animates and TweenOver
                // never runs for this call.
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        if (!isRelated)
                            GetCanvasGroup().alpha = startAlpha;
                        tweener = GetCanvasGroup().DOFade(showTargetAlpha, showTime).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                // DOTween.To drives the plain float currentGradient, and OnUpdate repaints the
                // colour every step. SetId(this) lets the snap methods stop it with
                // DOTween.Kill(this), since the tween has no component as its target for DOKill.
                case UITweenType.uiColorGradient:
                    if (!isRelated)
                    {
                        currentGradient = showStartColorGradient;
                        UpdateCurrentGradientColorValue();
                    }
                    tweener = DOTween.To(()=> { return currentGradient; }, x => currentGradient = x, showTargetColorGradient, showTime).SetId(this).OnUpdate(()=> UpdateCurrentGradientColorValue()).SetDelay(showDelayTime).SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
            }

            // Ease is set last; a curve in useShowAnmation mode maps the tween's time fraction to
            // its progress.
            if (tweener != null)
            {
                if (useShowAnmation)
                    tweener.SetEase(showAnimationCurve);
                else
                    tweener.SetEase(showEase);
            }
        }


        public void PerformOnHideTweens(System.Action callBack = null)
        {
            Hide();
        }

        /// <summary>
        /// Plays the hide animation from the show target to the hide value. rootTarget is turned on
        /// first so the object is visible while it animates out; hideActive is applied in
        /// TweenOver.
        /// </summary>
        public void Hide()
        {
            if (rootTarget != null)
                rootTarget.SetActive(true);

            isShow = false;
            isHide = true;

            // Same delayed message as in Show, under the hide name and delay; Hide raises no start
            // event.
            DOVirtual.DelayedCall(hideDelayTime, () => {
                this.SendMessage("YILIUIHide", SendMessageOptions.DontRequireReceiver);
            }, ignoreTimeScale);

            Tweener tweener = null;

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        // Hide starts from the show target pose, so a hide called halfway through
                        // a show first snaps to the fully shown pose.
                        if (!isRelated)
                            GetRectTrandform().anchoredPosition3D = showTargetPosition;
                        tweener = GetRectTrandform().DOAnchorPos3D(hidePosition, hideTime, false).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                            transform.localPosition = showTargetPosition;
                        tweener = transform.DOLocalMove(hidePosition, hideTime, false).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                // Starts from showTargetAngle and turns by the shortest way to hideAngle.
                case UITweenType.uiRotate:
                    if (!isRelated)
                        transform.localEulerAngles = showTargetAngle;
                    tweener = transform.DOLocalRotate(hideAngle, hideTime, RotateMode.Fast).SetLoops(hideLoopTime, hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if (!isRelated)
                        transform.localScale = showTargetScale;
                    tweener = transform.DOScale(hideScale, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiRectTransfrom:
                    if (!isRelated)
                        GetRectTrandform().sizeDelta = showTargetSize;
                    tweener = GetRectTrandform().DOSizeDelta(hideSize, hideTime, false).SetLoops(hideLoopTime, hideLoopType).SetDelay(hideDelayTime).SetRelative(isRelated).SetUpdate(ignoreTimeScale).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        if (!isRelated)
                            GetImage().color = showTargetColor;
                        tweener = GetImage().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                            GetSpriteRender().color = showTargetColor;
                        tweener = GetSpriteRender().DOColor(hideColor, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                // Skipped entirely when no CanvasGroup is attached, exactly as in Show.
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        if (!isRelated)
                            GetCanvasGroup().alpha = showTargetAlpha;
                        tweener = GetCanvasGroup().DOFade(hideAlpha, hideTime).SetDelay(hideDelayTime).SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    break;
                // Moves currentGradient from the show target fraction to the hide fraction,
                // repainting the colour each step.
                case UITweenType.uiColorGradient:
                    if (!isRelated)
                    {
                        currentGradient = showTargetColorGradient;
                        UpdateCurrentGradientColorValue();
                    }
                    tweener = DOTween.To(() => currentGradient, x => currentGradient = x, hideColorGradient, hideTime).SetId(this).OnUpdate(()=> UpdateCurrentGradientColorValue()).SetLoops(hideLoopTime, hideLoopType).SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
            }

            // A curve replaces the ease only when useHideAnmation is true.
            if (tweener != null)
            {
                if (useHideAnmation)
                    tweener.SetEase(hideAnimationgCurve);
                else
                    tweener.SetEase(hideEase);
            }
        }

        /// <summary>
        /// Snaps to the show start values with no animation. DOKill on a component stops every
        /// tween that targets it, including those built by other UITween components on the same
        /// object, and it does not complete them, so TweenOver and any chain do not run.
        /// </summary>
        public void SetShow()
        {
            isHide = true;
            isShow = false;

            // The start event is raised before the snap.
            DoTweenStartEvent();

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = showStartPosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = showStartPosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = showStartAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = showStartScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = showStartSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = showStartColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = showStartColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = startAlpha;
                        isTweening = false;
                    }
                    break;
                // Writing GradientValue sets currentGradient and repaints the colour in one step.
                case UITweenType.uiColorGradient:
                    DOTween.Kill(this);
                    GradientValue = showStartColorGradient;
                    isTweening = false;
                    break;
            }
            SetActive();
        }

        /// <summary>
        /// Snaps to the show target values with no animation and raises no event; SetActive then
        /// applies showActive, since isShow is set.
        /// </summary>
        public void SetTarget()
        {
            isShow = true;
            isHide = false;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = showTargetPosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = showTargetPosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = showTargetAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = showTargetScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = showTargetSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = showTargetColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = showTargetColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = showTargetAlpha;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    DOTween.Kill(this);
                    GradientValue = showTargetColorGradient;
                    isTweening = false;
                    break;
            }
            SetActive();
        }

        /// <summary>
        /// Snaps to the hide values with no animation; the over event is raised before the snap,
        /// and SetActive then applies hideActive.
        /// </summary>
        public void SetHide()
        {
            isShow = false;
            isHide = true;

            DoTweenOverEvent();

            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        GetRectTrandform().DOKill();
                        GetRectTrandform().anchoredPosition3D = hidePosition;
                    }
                    else
                    {
                        transform.DOKill();
                        transform.localPosition = hidePosition;
                    }
                    isTweening = false;
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill();
                    transform.localEulerAngles = hideAngle;
                    isTweening = false;
                    break;
                case UITweenType.uiScale:
                    transform.DOKill();
                    transform.localScale = hideScale;
                    isTweening = false;
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill();
                    GetRectTrandform().sizeDelta = hideSize;
                    isTweening = false;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill();
                        GetImage().color = hideColor;
                        isTweening = false;
                    }
                    else
                    {
                        GetSpriteRender().DOKill();
                        GetSpriteRender().color = hideColor;
                        isTweening = false;
                    }
                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill();
                        GetCanvasGroup().alpha = hideAlpha;
                        isTweening = false;
                    }
                    break;
                case UITweenType.uiColorGradient:
                    DOTween.Kill(this);
                    GradientValue = hideColorGradient;
                    isTweening = false;
                    break;
            }
            SetActive();
        }

        /// <summary>
        /// Guard checks only this instance's isShow; once it passes, ShowTween runs with
        /// ingorePreState true, so same-name instances that are already shown replay as well.
        /// </summary>
        public void ShowAllThisName()
        {
            if (isShow == false)
            {
                ShowTween(tweenName);
            }
        }

        /// <summary>
        /// Same pattern for hiding: only this instance's isHide gates the call for the whole group.
        /// </summary>
        public void HideAllThisName()
        {
            if (isHide == false)
            {
                HideTween(tweenName);
            }
        }

        /// <summary>
        /// These methods take no arguments, so they can be bound to a UnityEvent such as
        /// TweenOverEvent and act on this instance's name group.
        /// </summary>
        public void ShowUIByName()
        {
            ShowTween(tweenName);
        }

        public void HideUIByName()
        {
            HideTween(tweenName);
        }

        /// <summary>
        /// Snap counterparts of the wrappers above, acting on the whole group without animation.
        /// </summary>
        public void SetUIShowByName()
        {
            SetTweenShow(tweenName);
        }

        public void SetUITargetByName()
        {
            SetTweenTarget(tweenName);
        }

        public void SetUIHideByName()
        {
            SetTweenHide(tweenName);
        }

        /// <summary>
        /// 动画播放完成
        /// </summary>
        public void TweenOver()
        {
            if (OverCallBack != null)
            {
                OverCallBack();
                OverCallBack = null;
            }

            DoTweenOverEvent();

            isTweening = false;
            SetActive();

            // isShow and isHide are checked on their own, so the chain follows whichever direction
            // just ran. A next ID equal to this tweenName repeats forever, for example show then
            // hide then show, when both sides chain back.
            if (useTweenOverCall == true)
            {
                if (isShow == true)
                {
                    if (ShowOverNextIDToPlayer != string.Empty)
                    {
                        // Exact comparison with zero: any other value goes through DelayedCall on
                        // the same time mode as the tweens.
                        if (ShowOverNextIDToPlayerDelay != 0)
                        {
                            DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween, ignoreTimeScale);
                        }
                        else
                        {
                            ShowOverPlayNextTween();
                        }
                    }
                }

                if (isHide == true)
                {
                    if (HideOverNextIDToPlayer != string.Empty)
                    {
                        if (HideOverNextIDToPlayerDelay != 0)
                        {
                            DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween, ignoreTimeScale);
                        }
                        else
                        {
                            HideOverPlayNextTween();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null check because the event field is a plain public reference that can be replaced, for
        /// example by the prefab copy below.
        /// </summary>
        public void DoTweenStartEvent()
        {
            if (TweenStartEvent != null)
                TweenStartEvent.Invoke();
        }

        public void DoTweenOverEvent()
        {
            if (TweenOverEvent != null)
                TweenOverEvent.Invoke();
        }

        /// <summary>
        /// Plays the group named in ShowOverNextIDToPlayer, in the direction chosen by
        /// showOverIsUseShow.
        /// </summary>
        void ShowOverPlayNextTween()
        {
            if (showOverIsUseShow == true)
            {
                ShowTween(ShowOverNextIDToPlayer);
            }
            else
            {
                HideTween(ShowOverNextIDToPlayer);
            }
        }

        /// <summary>
        /// Same as above for the hide side, using HideOverIsUseShow.
        /// </summary>
        void HideOverPlayNextTween()
        {
            if (HideOverIsUseShow == true)
            {
                ShowTween(HideOverNextIDToPlayer);
            }
            else
            {
                HideTween(HideOverNextIDToPlayer);
            }
        }

        #region static

        /// <summary>
        /// The Contains check keeps each instance in the list at most once, even if OnEnable runs
        /// twice.
        /// </summary>
        static void AddTweenToList(UITween item)
        {
            if (totalTweenList.Contains(item) == false)
                totalTweenList.Add(item);
        }

        /// <summary>
        /// Contains is checked first, so removing an instance that is not in the list does nothing.
        /// </summary>
        static void RemoveTweenFromList(UITween item)
        {
            if (totalTweenList.Contains(item) == true)
                totalTweenList.Remove(item);
        }

        /// <summary>
        /// 判断是否正在播放
        /// </summary>
        public static bool GetIsTweening(string tweenId)
        {
            if (tweenId == string.Empty)
                return false;
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId && totalTweenList[i].isTweening == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 切换到指定状态
        /// </summary>
        public static void ToggleToState(string tweenName, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            if (showFlag == true)
            {
                if (withoutTween)
                    SetTweenTarget(tweenName);
                else
                    ShowTween(tweenName, ingorePreState);
            }
            else
            {
                if (withoutTween)
                    SetTweenHide(tweenName);
                else
                    HideTween(tweenName, ingorePreState);
            }
        }

        /// <summary>
        /// Copies the list and forwards it to the params overload.
        /// </summary>
        public static void ToggleToState(List<UITween> list, bool showFlag, bool ingorePreState = true, bool withoutTween = false)
        {
            ToggleToState(showFlag, ingorePreState, withoutTween, list.ToArray());
        }

        /// <summary>
        /// Same choice as the name-based overload, but over an explicit set of instances.
        /// </summary>
        public static void ToggleToState(bool showFlag,bool ingorePreState,bool withoutTween, params UITween[] array)
        {
            if (showFlag == true)
            {
                if (withoutTween)
                    SetTweenTarget(array);
                else
                    ShowTween(ingorePreState, array);
            }
            else
            {
                if (withoutTween)
                    SetTweenHide(array);
                else
                    HideTween(ingorePreState, array);
            }
        }

        /// <summary>
        /// 出现
        /// </summary>
        public static void ShowTween(string tweenId, bool ingorePreState = true)
        {
            if (tweenId == string.Empty)
                return;

            if (!Application.isPlaying)
            {
                UITween[] tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].Show();
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        // With ingorePreState false, instances already marked as shown are
                        // skipped, so they do not jump back to their start pose.
                        if (ingorePreState == true || totalTweenList[i].isShow == false)
                            totalTweenList[i].Show();
                    }
                }
            }
        }

        public static void ShowTween(List<UITween> list, bool ingorePreState = true)
        {
            ShowTween(ingorePreState, list.ToArray());
        }

        /// <summary>
        /// Null entries are skipped; a non-null entry gets Show when ingorePreState is true or it
        /// is not marked as shown.
        /// </summary>
        public static void ShowTween(bool ingorePreState , params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    if (ingorePreState == true || array[i].isShow == false)
                        array[i].Show();
                }
            }
        }

        /// <summary>
        /// 消失
        /// </summary>
        public static void HideTween(string tweenId, bool ingorePreState = true)
        {
            if (tweenId == string.Empty)
                return;

            if (!Application.isPlaying)
            {
                UITween[] tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].Hide();
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        // With ingorePreState false, instances already marked as hidden are left
                        // alone.
                        if (ingorePreState == true || totalTweenList[i].isHide == false)
                            totalTweenList[i].Hide();
                    }
                }
            }
        }

        public static void HideTween(List<UITween> list, bool ingorePreState = true)
        {
            HideTween(ingorePreState, list.ToArray());
        }

        /// <summary>
        /// Null entries are skipped; a non-null entry gets Hide when ingorePreState is true or it
        /// is not marked as hidden.
        /// </summary>
        public static void HideTween(bool ingorePreState, params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    if (ingorePreState == true || array[i].isHide == false)
                        array[i].Hide();
                }
            }
        }

        /// <summary>
        /// 设置任务ID的状态到最开始出现的状态
        /// </summary>
        public static void SetTweenShow(string tweenId)
        {
            if (tweenId == string.Empty)
                return;

            if (!Application.isPlaying)
            {
                UITween[] tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetShow();
                    }
                }
                tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetShow();
                    }
                }
            }
            else
            {
                // A copy, as a snap can turn a root off and so take a tween out of the list.
                UITween[] tweens = totalTweenList.ToArray();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetShow();
                    }
                }
            }
        }
        /// <summary>
        /// Copies the list and snaps each non-null entry to its show start values.
        /// </summary>
        public static void SetTweenShow(List<UITween> list)
        {
            SetTweenShow(list.ToArray());
        }

        public static void SetTweenShow(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetShow();
                }
            }
        }

        /// <summary>
        /// 设置任务ID的状态到目标状态
        /// </summary>
        public static void SetTweenTarget(string tweenId)
        {
            if (tweenId == string.Empty)
                return;

            if (!Application.isPlaying)
            {
                UITween[] tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetTarget();
                    }
                }
                tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetTarget();
                    }
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                    {
                        totalTweenList[i].SetTarget();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the list and snaps each non-null entry to its show target values.
        /// </summary>
        public static void SetTweenTarget(List<UITween> list)
        {
            SetTweenTarget(list.ToArray());
        }

        public static void SetTweenTarget(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetTarget();
                }
            }
        }

        /// <summary>
        /// 设置任务ID的状态到最开始消失的状态
        /// </summary>
        public static void SetTweenHide(string tweenId)
        {
            if (tweenId == string.Empty)
                return;

            if (!Application.isPlaying)
            {
                UITween[] tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetHide();
                    }
                }
                tweens = FindObjectsOfType<UITween>();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetHide();
                    }
                }
            }
            else
            {
                // A copy, as a snap can turn a root off and so take a tween out of the list.
                UITween[] tweens = totalTweenList.ToArray();
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i].tweenName == tweenId)
                    {
                        tweens[i].SetHide();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the list and snaps each non-null entry to its hide values.
        /// </summary>
        public static void SetTweenHide(List<UITween> list)
        {
            SetTweenHide(list.ToArray());
        }

        public static void SetTweenHide(params UITween[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null)
                {
                    array[i].SetHide();
                }
            }
        }

        /// <summary>
        /// 将Prefab数据复制到target上
        /// </summary>
        public static void PaterConfigureFromPrefabTween(UITween target, UITween prefab)
        {
            target.tweenType = prefab.tweenType;
            target.tweenName = prefab.tweenName;

            target.showTime = prefab.showTime;
            target.hideTime = prefab.hideTime;

            target.showDelayTime = prefab.showDelayTime;
            target.hideDelayTime = prefab.hideDelayTime;
            target.showEase = prefab.showEase;

            target.useShowAnmation = prefab.useShowAnmation;
            target.useHideAnmation = prefab.useHideAnmation;
            target.showAnimationCurve = prefab.showAnimationCurve;
            target.hideAnimationgCurve = prefab.hideAnimationgCurve;

            target.hideEase = prefab.hideEase;

            target.ignoreTimeScale = prefab.ignoreTimeScale;

            target.showLoopTime = prefab.showLoopTime;
            target.showLoopType = prefab.showLoopType;
            target.hideLoopTime = prefab.hideLoopTime;
            target.hideLoopType = prefab.hideLoopType;

            target.autoPlay = prefab.autoPlay;
            target.autoPlayThisID = prefab.autoPlayThisID;

            // Runtime flags are copied too, so target starts with the prefab's last direction and
            // tweening state.
            target.isTweening = prefab.isTweening;
            target.isRelated = prefab.isRelated;
            target.isTransfromPosition = prefab.isTransfromPosition;
            target.isSprite = prefab.isSprite;
            target.isShow = prefab.isShow;
            target.isHide = prefab.isHide;

            target.useTweenOverCall = prefab.useTweenOverCall;

            target.ShowOverNextIDToPlayer = prefab.ShowOverNextIDToPlayer;
            target.HideOverNextIDToPlayer = prefab.HideOverNextIDToPlayer;
            target.ShowOverNextIDToPlayerDelay = prefab.ShowOverNextIDToPlayerDelay;
            target.HideOverNextIDToPlayerDelay = prefab.HideOverNextIDToPlayerDelay;
            target.showOverIsUseShow = prefab.showOverIsUseShow;
            target.HideOverIsUseShow = prefab.HideOverIsUseShow;

            target.showStartPosition = prefab.showStartPosition;
            target.showTargetPosition = prefab.showTargetPosition;
            target.hidePosition = prefab.hidePosition;

            target.showStartAngle = prefab.showStartAngle;
            target.showTargetAngle = prefab.showTargetAngle;
            target.hideAngle = prefab.hideAngle;

            target.showStartScale = prefab.showStartScale;
            target.showTargetScale = prefab.showTargetScale;
            target.hideScale = prefab.hideScale;

            target.showStartSize = prefab.showStartSize;
            target.showTargetSize = prefab.showTargetSize;
            target.hideSize = prefab.hideSize;

            target.showStartColor = prefab.showStartColor;
            target.showTargetColor = prefab.showTargetColor;
            target.hideColor = prefab.hideColor;

            target.startAlpha = prefab.startAlpha;
            target.showTargetAlpha = prefab.showTargetAlpha;
            target.hideAlpha = prefab.hideAlpha;

            target.hideActive = prefab.hideActive;
            target.showActive = prefab.showActive;

            // A prefab whose rootTarget is its own game object maps to target's own game object;
            // any other root is shared as is. Example: a prefab with rootTarget equal to itself
            // gives target.rootTarget == target.gameObject.
            if (prefab.rootTarget != null)
                target.rootTarget = prefab.rootTarget != prefab.gameObject ? prefab.rootTarget : target.gameObject;
            else
                target.rootTarget = null;

            // The callback is shared, so whichever instance finishes first runs it, and only its
            // own field is cleared.
            target.OverCallBack = prefab.OverCallBack;

            target.TweenStartEvent = prefab.TweenStartEvent;

            target.TweenOverEvent = prefab.TweenOverEvent;
        }

        /// <summary>
        /// 从默认属性来改变数值
        /// </summary>
        public void UpdateShowStartValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    showStartPosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    showStartAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    showStartScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    showStartSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    // Read only when one of the two colour components exists; which one is read
                    // still follows isSprite.
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        showStartColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    CheckAndAddCanvasGroup();
                    this.startAlpha = this.AlphaValue;
                    break;
                case UITweenType.uiColorGradient:
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    // The gradient start fraction is taken from the current slider value, not from
                    // the rendered colour.
                    this.showStartColorGradient = currentGradient;
                    break;
            }
        }

        /// <summary>
        /// 从默认属性来改变数值
        /// </summary>
        public void UpdateTargetValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    showTargetPosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    showTargetAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    showTargetScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    showTargetSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        showTargetColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    CheckAndAddCanvasGroup();
                    this.showTargetAlpha = this.AlphaValue;
                    break;
                case UITweenType.uiColorGradient:
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    // The show target fraction is taken from the current currentGradient value.
                    this.showTargetColorGradient = currentGradient;
                    break;
            }
        }

        /// <summary>
        /// 从默认属性来改变数值
        /// </summary>
        public void UpdateHideValue()
        {
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    hidePosition = GetPositionValue;
                    break;
                case UITweenType.uiRotate:
                    hideAngle = GetRotationValue;
                    break;
                case UITweenType.uiScale:
                    hideScale = GetScaleValue;
                    break;
                case UITweenType.uiRectTransfrom:
                    hideSize = GetUiRectSizeValue;
                    break;
                case UITweenType.uiColor:
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    break;
                case UITweenType.CanvasGroupAlpha:
                    CheckAndAddCanvasGroup();
                    this.hideAlpha = this.AlphaValue;
                    break;
                case UITweenType.uiColorGradient:
                    if (GetComponent<UnityEngine.UI.Graphic>() != null || GetComponent<SpriteRenderer>() != null)
                        hideColor = GetColorValue;
                    // The hide fraction is taken from the current currentGradient value.
                    this.hideColorGradient = currentGradient;
                    break;
            }
        }

        /// <summary>
        /// Runs the instance capture on each non-null list entry; UpdateTargetValue,
        /// UpdateHideValue and UpdateCurrentGradientColorValue below follow the same pattern.
        /// </summary>
        public static void UpdateShowStartValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateShowStartValue();
            }
        }

        public static void UpdateTargetValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateTargetValue();
            }
        }

        public static void UpdateHideValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateHideValue();
            }
        }

        public static void UpdateCurrentGradientColorValue(List<UITween> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                    list[i].UpdateCurrentGradientColorValue();
            }
        }

        /// <summary>
        /// Despite the name it has a setter; it reads and writes anchoredPosition3D or
        /// localPosition according to isTransfromPosition, matching the position tweens.
        /// </summary>
        public Vector3 GetPositionValue
        {
            get {
                if (isTransfromPosition == false)
                    return GetRectTrandform().anchoredPosition3D;
                return transform.localPosition;
            }
            set {
                if (isTransfromPosition == false)
                    GetRectTrandform().anchoredPosition3D = value;
                else
                    transform.localPosition = value;
            }
        }
        /// <summary>
        /// Needs a RectTransform; reads and writes sizeDelta.
        /// </summary>
        public Vector2 GetUiRectSizeValue
        {
            get {
                return GetRectTrandform().sizeDelta;
            }
            set {
                GetRectTrandform().sizeDelta = value;
            }
        }
        /// <summary>
        /// Unity returns localEulerAngles in 0 to 360, so a captured -30 becomes 330; Fast rotation
        /// still turns the short way to it.
        /// </summary>
        public Vector3 GetRotationValue
        {
            get {
                return transform.localEulerAngles;
            }
            set {
                transform.localEulerAngles = value;
            }
        }
        public Vector3 GetScaleValue
        {
            get {
                return transform.localScale;
            }
            set {
                transform.localScale = value;
            }
        }
        /// <summary>
        /// Same routing as uIComponentColor; it needs the component chosen by isSprite to exist.
        /// </summary>
        public Color GetColorValue
        {
            get {
                if (isSprite == false)
                    return GetImage().color;
                else
                    return GetSpriteRender().color;
            }
            set {
                if (isSprite == false)
                    GetImage().color = value;
                else
                    GetSpriteRender().color = value;
            }
        }
        /// <summary>
        /// Needs a CanvasGroup; the capture methods call CheckAndAddCanvasGroup before reading it.
        /// </summary>
        public float AlphaValue
        {
            get {
                return GetCanvasGroup().alpha;
            }
            set {
                GetCanvasGroup().alpha = value;
            }
        }
        /// <summary>
        /// Write-only: sets currentGradient and immediately repaints the colour.
        /// </summary>
        public float GradientValue
        {
            set { currentGradient = value; UpdateCurrentGradientColorValue(); }
        }
        #endregion

        /// <summary>
        /// Unity stores enum fields as their numbers, so these explicit values fix what saved
        /// components mean; renumbering would change the property of existing ones.
        /// </summary>
        public enum UITweenType
        {
            uiPosition = 0,
            uiScale = 1,
            uiRotate = 2,
            uiRectTransfrom = 3,
            uiColor = 4,
            CanvasGroupAlpha = 5,
            uiColorGradient = 6,
        }
    }
}
