/*
 * Fades a dialog's CanvasGroup in or out over 0.5 s with DOTween, each time first asking the
 * Controls singleton to impose an input block; fading in restarts from alpha 0, and Awake falls
 * back to the object's own CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;

public class DialogBoxFader : MonoBehaviour
{
	[Header("Canvas group")]
	public CanvasGroup _canvasGroup;

	private void Awake()
	{
		if (!_canvasGroup)
		{
			_canvasGroup = gameObject.GetComponent<CanvasGroup>();
		}
	}

	public void FadeOut()
	{
		Singleton<Controls>.Instance.ImposeDialogBoxFaderDelayInputBlock();
		_canvasGroup.DOFade(0, 0.5f);
	}

	public void FadeIn()
	{
		Singleton<Controls>.Instance.ImposeDialogBoxFaderDelayInputBlock();
		SetAlphaToZero();
		_canvasGroup.DOFade(1, 0.5f);

	}
	
	private void SetAlphaToOne()
	{
		_canvasGroup.alpha = 1f;
	}
	
	private void SetAlphaToZero()
	{
		_canvasGroup.alpha = 0f;
	}
}
