using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls a legacy UI Text label leftwards when its width exceeds the parent's, then wraps it back
/// in from the right. Text narrower than the parent is centred and never scrolls.
/// </summary>
public class TextAnimation : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// Duration after which we reset the text animation
    /// </summary>
    public float showTime = 5f;

    /// <summary>
    /// This value provides x-axis velocity to the text renderer
    /// </summary>
    public float speed = 5f;

    /// <summary>
    /// Units per second subtracted from anchoredPosition.x in FixedUpdate; at 12 a 240-unit-wide
    /// label takes 20 seconds to scroll fully out.
    /// </summary>
    public float scrollSpeed = 12f;

    /// <summary>
    /// Text Alpha value for visible character
    /// </summary>
    public float visibleCharacterAlpha = 1f;

    /// <summary>
    /// Text Alpha value for non-visible character
    /// </summary>
    public float hiddenCharacterAlpha = 0.5f;

    /// <summary>
    /// Black Horizontal bar on the right side of the in-game UI
    /// </summary>
    [SerializeField] private GameObject maskPointA;

    /// <summary>
    /// Black Horizontal bar on the left side of the in-game UI
    /// </summary>
    [SerializeField] private GameObject maskPointB;

    /// <summary>
    /// Variable to keep track of the current text that is to be displayed on in-game UI
    /// </summary>
    private string currentText;

    /// <summary>
    /// Variable to keep track of the before text that is supposed to be displayed on the in-game UI before the current text
    /// </summary>
    private string befText;

    /// <summary>
    /// Text mesh pro reference
    /// </summary>
    private TMPro.TextMeshProUGUI textMeshPro;

    /// <summary>
    /// Caching IEnumerator methods for better performence 
    /// </summary>
    private IEnumerator perFrameEnumrator;
    /// <summary>
    /// Each cached enumerator is started only while its field is null, so a second Start call
    /// cannot run a duplicate coroutine.
    /// </summary>
    private IEnumerator stepCounterEnumrator;
    private IEnumerator slideAnimationEnumrator;

    /// <summary>
    /// Variable to check if the animation is paused 
    /// </summary>
    private bool isPause = false;

    /// <summary>
    /// Variable to keep track of the original text 
    /// </summary>
    private string originalText;
    public Text text_legacy;
    public LayoutHandler layout_Handler;

    /// <summary>
    /// Needed because the scroll bounds are derived from this label's width and scale and from the
    /// parent's width.
    /// </summary>
    private RectTransform rectTransform;
    /// <summary>
    /// The anchored x captured in Start; every reset, centring and wrap position is measured from
    /// it.
    /// </summary>
    private float initialPosition;
    private RectTransform parentRectTransform;
    private bool animateText = false;
    public bool isTextReset = false;
    public Controls controls;
    #endregion

    Coroutine animCoroutine;
    Coroutine pauseCoroutine;

    /// <summary>
    /// Fetched here as well as in Start because OnEnable runs before Start and calls
    /// ResetTextPlacement, which needs the Text.
    /// </summary>
    private void Awake()
    {
        text_legacy = GetComponent<Text>();
    }

    private void Start()
    {
        // Any valid navigation or grid rearrange stops the slide coroutine. Invalid inputs are
        // subscribed to a handler that does nothing.
        LayoutHandler.OnValidDownNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidLeftNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidRightNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnValidUpNavigationOperationEvent += OnValidInput;
        LayoutHandler.OnInvalidDownNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidLeftNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidRightNavigationOperationEvent += OnInvalidInput;
        LayoutHandler.OnInvalidUpNavigationOperationEvent += OnInvalidInput;
        LayoutDataHandler.OnGridRearrangeEvent += OnValidInput;
        text_legacy = GetComponent<Text>();
        // originalText is captured from the label at Start, so the label keeps its scene text.
        originalText = text_legacy.text;
        text_legacy.text = originalText;
        rectTransform = GetComponent<RectTransform>();
        parentRectTransform = transform.parent.GetComponent<RectTransform>();
        initialPosition = rectTransform.anchoredPosition.x;
        // Forces layout to settle before CheckForAnimation measures preferredWidth against the
        // parent width.
        rectTransform.ForceUpdateRectTransforms();
        animCoroutine = StartCoroutine(CheckForAnimation());
    }

    private void FixedUpdate()
    {
        // Clears the back-button flag on every physics step, so another reader has at most one
        // step to see it.
        if (controls.backButtonClicked)
            controls.backButtonClicked = false;

        if (!animateText)
            return;

        // isTextReset is set only by a wrap, so the pause triggers once per pass, after the
        // wrapped text travels back past x = 0.
        if (rectTransform.anchoredPosition.x < 0f && isTextReset)
        {
            // Stops any pause still waiting so that two pauses cannot overlap and re-enable
            // scrolling early.
            if (pauseCoroutine != null)
            {
                StopCoroutine(pauseCoroutine);
                pauseCoroutine = null;
            }
            pauseCoroutine = StartCoroutine(PauseTextAnimation());
            isTextReset = false;
        }

        rectTransform.anchoredPosition -= new Vector2(scrollSpeed * Time.deltaTime, 0);
        // The left edge has moved past the start by the scaled width. With width 300 and scale
        // 0.5, that is 150 units left of initialPosition.
        if (rectTransform.anchoredPosition.x < (initialPosition - (rectTransform.sizeDelta.x * rectTransform.transform.localScale.x)))
        {
            isTextReset = true;
            // Re-enters from the right edge of the parent, one parent width to the right of the
            // start.
            rectTransform.anchoredPosition = new Vector2(initialPosition + parentRectTransform.sizeDelta.x, rectTransform.anchoredPosition.y);
        }
    }

    private void PlaceTextInCentre()
    {
        text_legacy.alignment = TextAnchor.MiddleCenter;
        rectTransform.pivot = new Vector2(0.5f, 0.5f);
        rectTransform.anchoredPosition = new Vector2(initialPosition + (parentRectTransform.sizeDelta.x / 2f), rectTransform.anchoredPosition.y);
    }

    /// <summary>
    /// Makes the label visible again, then picks centred or scrolling layout. Scrolling starts only
    /// after a 4 second hold at the left edge.
    /// </summary>
    IEnumerator CheckForAnimation()
    {
        var temp = text_legacy.color;
        temp.a = 1f;
        text_legacy.color = temp;


        // Compares the scaled preferred width with the parent. A label exactly as wide as the
        // parent counts as overflowing and scrolls.
        if (text_legacy.preferredWidth * rectTransform.transform.localScale.x < parentRectTransform.sizeDelta.x)
        {
            PlaceTextInCentre();

        }
        else
        {
            text_legacy.alignment = TextAnchor.MiddleLeft;
            rectTransform.pivot = new Vector2(0f, 0.5f);
            rectTransform.anchoredPosition = new Vector2(initialPosition, rectTransform.anchoredPosition.y);
            yield return new WaitForSeconds(4f);
            animateText = true;
        }
    }

    /// <summary>
    /// Hides the label and toggles the ContentSizeFitter so its size is recomputed for new text,
    /// then re-runs the layout check, which restores alpha.
    /// </summary>
    public void ResetTextPlacement()
    {
        try
        {
            animateText = false;
            text_legacy.GetComponent<ContentSizeFitter>().enabled = false;
            var temp = text_legacy.color;
            temp.a = 0f;
            text_legacy.color = temp;
            text_legacy.GetComponent<ContentSizeFitter>().enabled = true;
            rectTransform.ForceUpdateRectTransforms();

            // Stops a pending check so its delayed animateText = true cannot fire against the new
            // layout.
            if (animCoroutine != null)
            {
                StopCoroutine(animCoroutine);
            }
            if (pauseCoroutine != null)
            {
                StopCoroutine(pauseCoroutine);
                pauseCoroutine = null;
            }
            animCoroutine = StartCoroutine(CheckForAnimation());
        }
        catch
        {
        }
    }

    /// <summary>
    /// Holds the wrapped text still for 4 seconds before scrolling resumes.
    /// </summary>
    IEnumerator PauseTextAnimation()
    {
        animateText = false;
        yield return new WaitForSeconds(4f);
        animateText = true;
    }

    #region IsPlaying Loop
    private void StartPerFrameCoroutine()
    {
        if (perFrameEnumrator == null)
        {
            perFrameEnumrator = PerFrameCoroutine();
            StartCoroutine(perFrameEnumrator);
        }
    }

    private void StopPerFrameCoroutine()
    {
        if (perFrameEnumrator != null)
        {
            StopCoroutine(perFrameEnumrator);
            perFrameEnumrator = null;
        }
    }
    #endregion

    #region Text StepCounter
    private void StartStepCounterCoroutine()
    {
        if (stepCounterEnumrator == null)
        {
            stepCounterEnumrator = StepCounterCoroutine();
            StartCoroutine(stepCounterEnumrator);
        }
    }

    private void StopStepCounterCoroutine()
    {
        if (stepCounterEnumrator != null)
        {
            StopCoroutine(stepCounterEnumrator);
            stepCounterEnumrator = null;
        }
    }
    #endregion

    #region Slide Animation
    private void StartSlideAnimationCoroutine(GameObject maskPointA, Text textMeshPro, float speed, float endOffset)
    {
        if (slideAnimationEnumrator == null)
        {
            slideAnimationEnumrator = SlideAnimationProcess(maskPointA, textMeshPro, speed, endOffset);
            StartCoroutine(slideAnimationEnumrator);
        }
    }

    private void StopSlideAnimationCoroutine()
    {
        if (slideAnimationEnumrator != null)
        {
            StopCoroutine(slideAnimationEnumrator);
            slideAnimationEnumrator = null;
        }
    }
    #endregion

    #region Unity Life Cycles
    private void OnEnable()
    {
        StartPerFrameCoroutine();
        StartStepCounterCoroutine();
        ResetTextPlacement();
    }

    private void OnDisable()
    {
        StopPerFrameCoroutine();
        StopStepCounterCoroutine();
        // Index 0 is ignored by OnValidInput; the call only stops the slide coroutine.
        OnValidInput(0); // Reset text
    }
    #endregion

    #region Coroutine Methods
    /// <summary>
    /// Coroutine to keep track of the steps
    /// </summary>
    /// <returns></returns>
    private IEnumerator StepCounterCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Coroutine to process text from frame to frame
    /// </summary>
    /// <returns></returns>
    IEnumerator PerFrameCoroutine()
    {
        var targetSize = Vector3.zero;
        while (true)
        {
            yield return null;
        }
    }

    // Function to be called when a valid input is received
    private void OnValidInput(int index)
    {
        StopSlideAnimationCoroutine();
    }

    // Function to be called when an invalid input is received
    private void OnInvalidInput(int index)
    {
    }

    // Function to be called by respective controllers in order to pause
    public void PauseModelNameAnim()
    {
        isPause = true;
        // These StopCoroutine calls pass the cached enumerators without null checks, so they rely
        // on OnEnable having created them.
        StopCoroutine(stepCounterEnumrator);
        StopCoroutine(perFrameEnumrator);
        if (slideAnimationEnumrator != null) StopCoroutine(slideAnimationEnumrator);
    }

    // Function to be called by respective controllers in order to resume
    public void ResumeModelNameAnim()
    {
        // Restarting a cached enumerator continues it from its last yield instead of restarting it
        // from the top.
        StartCoroutine(stepCounterEnumrator);
        StartCoroutine(perFrameEnumrator);
        // The slide resumes only if a pause happened while it existed; isPause is cleared only on
        // that path.
        if (slideAnimationEnumrator != null && isPause)
        {
            isPause = false;
            StartCoroutine(slideAnimationEnumrator);
        }
    }

    /// <summary>
    /// Animation Slide from Left To Right
    /// </summary>
    /// <param name="maskPointA"></param>
    /// <param name="textMeshPro"></param>
    /// <param name="speed"></param>
    /// <param name="endOffset"></param>
    /// <returns></returns>
    private IEnumerator SlideAnimationProcess(GameObject maskPointA, Text textMeshPro, float speed, float endOffset)
    {
        // Slides left from the start position by twice its distance to maskPointA, then snaps to
        // endOffset and slides back to the start.
        float currentValue = textMeshPro.rectTransform.localPosition.x;
        // With the text at 0 and the mask at 40, the leftward travel is 80, ending at -80.
        float initialPos = 2 * Mathf.Abs(currentValue - maskPointA.transform.localPosition.x);

        float movingPoint = textMeshPro.rectTransform.localPosition.x - initialPos;
        // Duration in seconds; at speed 5 the 80-unit example takes 16 s. A zero speed gives an
        // infinite duration.
        float moveTime = Mathf.Abs(movingPoint - currentValue) / speed;
        bool isInit = false;

        float ratioLeft = 0f;
        float ratioRight = 0f;
        float sumTime = 0f;
        float rightCurrentValue = 0f;
        while (true)
        {
            if (ratioLeft < 1f)
            {
                sumTime += Time.deltaTime;
                ratioLeft = sumTime / moveTime;
                textMeshPro.rectTransform.localPosition = new Vector3(Mathf.Lerp(currentValue, movingPoint, ratioLeft), 0f, 0f);
            }

            // Strictly greater than 1, so a frame landing on ratio 1.0 exactly holds the final
            // position one more frame before the return starts.
            if (ratioLeft > 1f)
            {
                if (!isInit)
                {


                    textMeshPro.rectTransform.localPosition = new Vector3(endOffset, 0f, 0f);
                    rightCurrentValue = textMeshPro.rectTransform.localPosition.x;
                    moveTime = Mathf.Abs(currentValue - rightCurrentValue) / speed;

                    sumTime = 0f;
                    isInit = true;
                }

                sumTime += Time.deltaTime;
                ratioRight = sumTime / moveTime;
                textMeshPro.rectTransform.localPosition = new Vector3(Mathf.Lerp(rightCurrentValue, currentValue, ratioRight), 0f, 0f);
            }

            // Once both legs finish, stopping through OnValidInput also clears the cached
            // enumerator so a new slide can start.
            if (ratioLeft > 1f && ratioRight > 1f)
                OnValidInput(0);

            yield return null;
        }
    }
    #endregion
    void OnDestroy()
    {
    }
}
