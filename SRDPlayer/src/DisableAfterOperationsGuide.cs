using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Localization = UnityEngine.Localization;

/// <summary>
/// Like DisableAfter with a 5 s default, but stays visible while the operations guide toggle is on.
/// </summary>
public class DisableAfterOperationsGuide : MonoBehaviour
{
    [SerializeField]
    private float mLifePassed;
    private bool mFading;
    [Header("Canvas group")]
    public CanvasGroup _canvasGroup;

    public float m_LifeTime = 5;

    void Awake()
    {
        // Fetch CanvasGroup if not set
        if(!_canvasGroup) _canvasGroup = gameObject.GetComponent<CanvasGroup>();  
    }
    void OnEnable()
    {
        _canvasGroup.DOKill();
        ResetAlpha();

        mLifePassed = 0;
        mFading = false;
    }

    void Update()
    {
        if (mLifePassed >= m_LifeTime)
        {
            FadeOut();
        }
        else
        {
            mLifePassed += Time.deltaTime;
        }
        // While the guide toggle is on, alpha is reset to 1 every frame, which undoes any fade
        // already started.
        if (Singleton<OperationsGuideManager>.Instance.opGuideTogglestate == true)
        {
            EnableGameObject();
        }
    }

    private void FadeOut()
    {
        // No fade starts while the guide is toggled on, so the guide stays on screen past its
        // lifetime. Once started, the fade is not started again.
        if (Singleton<OperationsGuideManager>.Instance.opGuideTogglestate == false && !mFading)
        {
            mFading = true;
            _canvasGroup.DOFade(0, 0.5f)
                .OnComplete(DisableGameObject);
        }
    }

    private void DisableGameObject()
    {
        gameObject.SetActive(false);
    }

    private void EnableGameObject()
    {
        ResetAlpha();
        gameObject.SetActive(true);
    }

    private void ResetAlpha()
    {
        _canvasGroup.alpha = 1;
    }
}
