/*
 * Shows its object for m_LifeTime seconds, then fades the CanvasGroup to zero over half a second
 * and deactivates the object. Each enable restarts this cycle, so with the default of 3 the object
 * is gone about 3.5 seconds after appearing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Localization = UnityEngine.Localization;

public class DisableAfter : MonoBehaviour
{
    [SerializeField]
    private float mLifePassed;
    private bool mFading;
    [Header("Canvas group")]
    public CanvasGroup _canvasGroup;

    public float m_LifeTime = 3;

    void Awake()
    {
        // Fetch CanvasGroup if not set
        if(!_canvasGroup) _canvasGroup = gameObject.GetComponent<CanvasGroup>();  
    }
    void OnEnable()
    {
        // Killing any tween still running on the group keeps an earlier fade from lowering the
        // alpha that is reset next.
        _canvasGroup.DOKill();
        ResetAlpha();

        mLifePassed = 0;
        mFading = false;
    }

    void Update()
    {
        // Past the lifetime, the fade is started once; when it completes it disables the object.
        if (mLifePassed >= m_LifeTime)
        {
            if (!mFading)
            {
                mFading = true;
                FadeOut();
            }
            return;
        }

        mLifePassed += Time.deltaTime;
    }

    private void FadeOut()
    {
        _canvasGroup.DOFade(0, 0.5f)
            .OnComplete(DisableGameObject);
    }

    private void DisableGameObject()
    {
        gameObject.SetActive(false);
    }

    private void ResetAlpha()
    {
        _canvasGroup.alpha = 1;
    }
}
