/*
 * Fades three TextMeshPro texts (title, description and metadata) in and out by tweening their
 * colour between opaque and transparent white. Start looks up the components and schedules the
 * first fade-in after 2.5 seconds. DisplayText and HideText are public so that other scripts, such
 * as the focus mover, can toggle the texts.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextControl : MonoBehaviour
{
    public GameObject _title;
    public GameObject _description;
    public GameObject _metadata;

    private TextMeshPro tt;
    private TextMeshPro dt;
    private TextMeshPro mt;
    
    private Color _displayedColor = new Color(1,1,1,1);
    private Color _hiddenColor = new Color(1, 1, 1, 0);

    void Start()
    {

        tt = _title.GetComponent<TextMeshPro>();
        dt = _description.GetComponent<TextMeshPro>();
        mt = _metadata.GetComponent<TextMeshPro>();

        Invoke("DisplayText", 2.5f);

    }

    public void DisplayText()
    {
        // The fade-in lasts 0.5 s, and OutBack easing lets the colour overshoot its target
        // slightly before it settles.
        DOTween.To(() => tt.color, x => tt.color = x, _displayedColor, 0.5f).SetEase(Ease.OutBack);
        DOTween.To(() => dt.color, x => dt.color = x, _displayedColor, 0.5f).SetEase(Ease.OutBack);
        DOTween.To(() => mt.color, x => mt.color = x, _displayedColor, 0.5f).SetEase(Ease.OutBack);

    }

    public void HideText()
    {
        // Hiding runs faster than showing, taking 0.3 s.
        DOTween.To(() => tt.color, x => tt.color = x, _hiddenColor, 0.3f).SetEase(Ease.OutBack);
        DOTween.To(() => dt.color, x => dt.color = x, _hiddenColor, 0.3f).SetEase(Ease.OutBack);
        DOTween.To(() => mt.color, x => mt.color = x, _hiddenColor, 0.3f).SetEase(Ease.OutBack);

    }
}
