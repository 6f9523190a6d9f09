/*
 * Steps between models in single view behind a black screen that fades over the scene.
 * GoToNextModel and GoToPreviousModel change m_CurrentModelIndex and start LoadModelFunction. Its
 * tween sequence fades to black, leaves single view, reopens the chosen cell as a single model or
 * a diorama, and fades back. Player input is disabled while this runs and re-enabled when the
 * screen clears. sequence stays non-null until the whole chain finishes, which blocks new steps in
 * the meantime. FadeIn and FadeOut each run one alpha tween, guarded by their own sequence field.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;


public class SingleViewScroll : Singleton<SingleViewScroll>
{
    public int m_CurrentModelIndex;

    public GameObject blackScreen;
    public bool IsSingleViewScrollUsed;
    public Sequence sequence;
    public Sequence fadeOutSequence;
    public Sequence fadeInSequence;


    public void FadeIn(float time)
    {
        // StartCoroutine runs the coroutine up to its first yield at once. So fadeInSequence is
        // already set when this returns, and a second call in the same frame is ignored.
        if(fadeInSequence != null) return;

        StartCoroutine(FadeInCoroutine(time));
    }

    private IEnumerator FadeInCoroutine(float time = 1f)
    {
        CanvasGroup canvasGroup = blackScreen.GetComponent<CanvasGroup>();

        Singleton<Controls>.Instance.DisablePlayerInputs();

        fadeInSequence = DOTween.Sequence()
        .Append(
            DOVirtual.Float(canvasGroup.alpha, 0f, time, value =>
            {
                canvasGroup.alpha = value;
            })
        );
        // Hides the black screen once it is transparent and clears the field so the next FadeIn
        // can start.
        fadeInSequence.OnComplete(()=> {blackScreen.SetActive(false); fadeInSequence.Kill(); fadeInSequence = null;});

        yield return null;
    }



    public void FadeOut(float time)
    {
        if(fadeOutSequence != null) return;

        StartCoroutine(FadeOutCoroutine(time));
    }

    private IEnumerator FadeOutCoroutine(float time = 1f)
    {
        CanvasGroup canvasGroup = blackScreen.GetComponent<CanvasGroup>();

        fadeOutSequence = DOTween.Sequence()
        .Append(
            DOVirtual.Float(canvasGroup.alpha, 1f, time, value =>
            {
                canvasGroup.alpha = value;
            }).OnComplete(()=>
            {
                // This inner callback re-enables input once the screen is fully opaque; the outer
                // OnComplete only clears the guard.
                Singleton<Controls>.Instance.EnablePlayerInputs();
                if (IsSingleViewScrollUsed == false)
                {
                    IsSingleViewScrollUsed = true;
                }
            })
        );

        fadeOutSequence.OnComplete(()=> { fadeOutSequence.Kill(); fadeOutSequence = null;});

        yield return null;
    }
    
    public IEnumerator LoadModelFunction()
    {
        CanvasGroup canvasGroup = blackScreen.GetComponent<CanvasGroup>();
        
        blackScreen.SetActive(true);

        Singleton<Controls>.Instance.DisablePlayerInputs();
        
        // vSync is held on during the transition and switched off again by the last step of the
        // sequence.
        QualitySettings.vSyncCount = 1;

        // Timeline: fade to black from 0 to 0.3 s, then leave single view; at 0.6 s set the
        // current cell and open it; at 1.15 s fade back until 1.45 s, then hide the screen and
        // restore input. The final step sets vSync to 0 about 0.5 s later, near 1.95 s, with that
        // last delay on unscaled time.
        sequence = DOTween.Sequence()
            .Append(DOVirtual.Float(0f, 1f, 0.3f, value => { canvasGroup.alpha = value; }).OnComplete(() => { Singleton<MenuController>.Instance.GoFromSingleToExploreView(0.2f); }))
            .AppendInterval(0.3f)
            .AppendCallback(() =>
            {
                // The index is cast to uint. GoToNextModel and GoToPreviousModel keep it at 0 or
                // above.
                Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint)Singleton<SingleViewScroll>.Instance.m_CurrentModelIndex;
                if (Singleton<LayoutDataHandler>.Instance.CurrentTuple.isDiorama == true)
                {
                    Singleton<MenuController>.Instance.SelectDioramaPrefab();
                }
                else
                {
                    Singleton<MenuController>.Instance.GoFromExploreToSingleView(0.3f);
                }
            })
            .AppendInterval(0.55f)
            .Append(DOVirtual.Float(1f, 0f, 0.3f, value => { canvasGroup.alpha = value; }).OnComplete((() =>
            {
                blackScreen.SetActive(false);
                Singleton<Controls>.Instance.EnablePlayerInputs();
                if (IsSingleViewScrollUsed == false)
                {
                    IsSingleViewScrollUsed = true;
                }
            })))
            .Append(DOVirtual.DelayedCall(0.5f, (() => { QualitySettings.vSyncCount = 0; }),ignoreTimeScale:true));
        
       

        sequence.OnComplete(() =>
        {
            sequence.Kill();
            sequence = null;
        });

        yield return null;
    }

    public void GoToNextModel()
    {
        if (sequence != null) return;

        // With 5 elements the index only increments from 3 or below, so it reaches at most 4.
        if (m_CurrentModelIndex < Singleton<LayoutDataHandler>.Instance.elements.Count - 1)
        {
            StopCoroutine(LoadModelFunction());
            m_CurrentModelIndex++;
            StartCoroutine(LoadModelFunction());
        }
        
    }
    
    public void GoToPreviousModel()
    {
        if (sequence != null) return;
        
        if (m_CurrentModelIndex > 0)
        {
            StopCoroutine(LoadModelFunction());
            m_CurrentModelIndex--;
            StartCoroutine(LoadModelFunction());
        }
    }
}
