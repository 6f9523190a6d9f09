/*
 * Coordinates the animation system through static Action events. ModelAnimationDataHandler raises
 * them as clips play, pause, stop, repeat and change; this singleton listens to several of them
 * and drives Data in response to UI calls. Loading is a two-signal handshake: a model load event
 * and StartAnimationSystemSignal may arrive in either order, and whichever comes second calls
 * LoadAnimation, which applies saved or default playback settings to Data. The seek bar and adjust
 * panels are kept mutually exclusive. Opening the seek bar sets repeat aside in temp and pauses;
 * closing it restores repeat. Listeners are attached in OnEnable and detached in OnDisable.
 */
using System;
using UnityEngine;
public class ModelAnimationController : Singleton<ModelAnimationController>
{
	public static Action StartAnimationSystemSignal = null;
	public static Action<AnimationClip, string, int> OnAnimationClipDataAddedEvent;

	public static Action<AnimationClip, string, int, float> OnPlayEvent;
	public static Action<AnimationClip, string, int> OnPauseEvent;
	/// <summary>
	/// Polled events carry the start, end and current points as normalized fractions, followed by
	/// the same three in seconds.
	/// </summary>
	public static Action<AnimationClip, string, int, float, float, float, float, float, float> OnPlayPolledEvent;
	public static Action<AnimationClip, string, int, float, float, float, float, float, float> OnPausePolledEvent;

	public static Action<AnimationClip, string, int> OnStoppedEvent;

	public static Action<AnimationClip, string, int> OnRepeatEvent;

	public static Action<AnimationClip, string, int, float, float, float> OnSpeedChangeEvent;

	public static Action<AnimationClip, string, int, bool> OnSetRepeatEvent, OnToggleRepeatEvent;

	public static Action<AnimationClip, string, int, float, float, float, float> OnStartPointChangeEvent;
	public static Action<AnimationClip, string, int, float, float, float, float> OnEndPointChangeEvent;
	public static Action<AnimationClip, string, int, float, float, float, float, float, float> OnCurrentPointChangeEvent;
	public static Action<bool> OnSeekBarToggleEvent;
	/// <summary>
	/// ModelAnimationDataHandler.OnDisable sets this to null when that handler is disabled.
	/// LoadAnimation checks for null; the other methods assume it is set.
	/// </summary>
	public ModelAnimationDataHandler Data;
	
	private bool seekBarToggleState = false, adjustBarToggleState = false;
	private Action PausePlayAction;
	private LayoutDataTuple loadedTuple;
	private bool isAnimationLoadCalled;
	/// <summary>
	/// Holds the Repeat value set aside while the seek bar is open. OnSeekBarToggle,
	/// DisableSeekBarPanel and ApplyToDefault read it back.
	/// </summary>
	private bool temp;

	#region MonoBehaviour methods
	private void OnEnable()
	{
		RegisterListeners();
	}

	private void OnDisable()
	{
		DeregisterListeners();
	}
	#endregion

	#region MonoBehaviour overridden methods
	/// <summary>
	/// Runs when the grid scene loads and clears both halves of the handshake, so a tuple or signal
	/// from the previous scene does not start a later load.
	/// </summary>
	public void ClearAnimeLoadData()
	{
		loadedTuple = null;
		isAnimationLoadCalled = false;
	}

	#endregion

	#region Event methods
	private void RegisterListeners()
	{
		LayoutDataHandler.OnModelLoadEvent += ModelLoaded;
		StartAnimationSystemSignal += AnimationLoaded;
		OnStoppedEvent += OnAnimationStopped;
		OnSeekBarToggleEvent += OnSeekBarToggle;
		OnPlayPolledEvent += OnPlayPolled;
		OnPausePolledEvent += OnPausePolled;
		SwitchScene.OnGridSceneLoaded += ClearAnimeLoadData;
	}

	private void DeregisterListeners()
	{
		LayoutDataHandler.OnModelLoadEvent -= ModelLoaded;
		StartAnimationSystemSignal -= AnimationLoaded;
		OnStoppedEvent -= OnAnimationStopped;
		OnSeekBarToggleEvent -= OnSeekBarToggle;
		OnPlayPolledEvent -= OnPlayPolled;
		OnPausePolledEvent -= OnPausePolled;
		SwitchScene.OnGridSceneLoaded -= ClearAnimeLoadData;
	}

	/// <summary>
	/// Caches the tuple first. If StartAnimationSystemSignal has already arrived, it loads now and
	/// resets the handshake; otherwise the tuple waits for AnimationLoaded.
	/// </summary>
	private void ModelLoaded(LayoutDataTuple _tuple)
	{
		CacheLayoutDataTuple(_tuple);

		if(isAnimationLoadCalled)
		{
			// LoadAnimation reads loadedTuple through ApplySaveData, so it must run before
			// loadedTuple is cleared.
			LoadAnimation();
			isAnimationLoadCalled = false;
			loadedTuple = null;
		}
	}

	private void CacheLayoutDataTuple(LayoutDataTuple _tuple)
	{
		loadedTuple = _tuple;
	}

	private string GetModelName(LayoutDataTuple _tuple)
	{
		if(!_tuple.isPrefab)
			return _tuple.externalHandler.ModelReference.FilePath;

		return _tuple.gameObject.name;
	}

	/// <summary>
	/// Mirror of ModelLoaded: records the signal, and loads only if a model tuple is already
	/// cached.
	/// </summary>
	private void AnimationLoaded()
	{
		isAnimationLoadCalled = true;

		if(loadedTuple != null)
		{
			LoadAnimation();
			isAnimationLoadCalled = false;
			loadedTuple = null;
		}
	}

	/// <summary>
	/// With no Data it returns without touching state, though its callers still reset the handshake
	/// afterwards. With no clips it drops the tuple; otherwise saved settings are applied.
	/// </summary>
	private void LoadAnimation()
	{
		if(Data == null)
			return;

		if(Data.TuplesCount == 0)
		{
			loadedTuple = null;
			return;
		}
		else
		{
			ApplySaveData();
		}

	}

	private void StartPlayingAnimation()
	{
		if(Data.TuplesCount > 0)
		{
			Data.Play();
		}
	}

	/// <summary>
	/// These handlers keep PausePlayAction pointing at the opposite action: Pause while playing,
	/// Play while paused, and PlayAgain after a stop.
	/// </summary>
	private void OnPlay(AnimationClip clip, string clipName, int clipIndex, float speed)
	{
		PausePlayAction = Data.Pause;

		// Closing an open seek bar raises OnSeekBarToggleEvent(false), which plays again and
		// restores the saved repeat.
		if(seekBarToggleState)
		{
			ToggleSeekBar();
		}
	}

	private void OnPause(AnimationClip clip, string clipName, int clipIndex)
	{
		PausePlayAction = Data.Play;
	}

	private void OnAnimationStopped(AnimationClip clip, string clipName, int clipIndex)
	{
		PausePlayAction = Data.PlayAgain;
	}

	private void OnPlayPolled(AnimationClip clip, string clipName, int clipIndex, float startPoint, float endPoint, float currentPoint, float startTime, float endTime, float currentTime)
	{
		PausePlayAction = Data.Pause;
	}

	private void OnPausePolled(AnimationClip clip, string clipName, int clipIndex, float startPoint, float endPoint, float currentPoint, float startTime, float endTime, float currentTime)
	{
		PausePlayAction = Data.Play;
	}

	/// <summary>
	/// On opening, Repeat is saved into temp and turned off, so Update parks the clip at the end
	/// point instead of wrapping. The clip is then paused and its current point is set to itself,
	/// which clamps it into the start–end range and raises OnCurrentPointChangeEvent with fresh
	/// values. On closing, play resumes and the saved repeat is restored.
	/// </summary>
	private void OnSeekBarToggle(bool value)
	{
		if(value)
		{
			temp = Data.Repeat;
			Data.SetRepeat(false);
			Data.Pause();
			Data.SetCurrentPoint(Data.GetCurrentPoint());
		}
		else{
			Data.Play();
			Data.SetRepeat(temp);
		}
	}
	#endregion

	#region UI event methods
	public void TogglePlayPause()
	{
		// if the animation is paused (after completing once) and we press play again, we want to start from the beginning. Thus if the current point has crossed end point while playing, we will set normalized time explicitly.
		if(Singleton<ModelAnimationDataHandler>.Instance.AnimationComponent[Singleton<ModelAnimationDataHandler>.Instance.CurrentClipName].normalizedTime >= Singleton<ModelAnimationDataHandler>.Instance.GetEndPoint())
		{
			// Example: with start 0.1 and end 0.9 and the playhead held at 0.9 after a stop,
			// pressing play moves it back to 0.1 first.
			Singleton<ModelAnimationDataHandler>.Instance.AnimationComponent[Singleton<ModelAnimationDataHandler>.Instance.CurrentClipName].normalizedTime = Singleton<ModelAnimationDataHandler>.Instance.GetStartPoint();
		}

		// IsPlaying means the clip state's speed is non-zero, so a paused or stopped clip counts
		// as not playing.
		if(Data.IsPlaying)
		{
			Data.Pause();
		}
		else
		{
			Data.Play();
		}
	}

	/// <summary>
	/// Closes the adjust panel first so at most one panel is open, then flips the state and
	/// broadcasts it. OnSeekBarToggle does the pausing and restoring in response.
	/// </summary>
	public void ToggleSeekBar()
	{
		DisableAdjustSeekBarPanel();

		seekBarToggleState = !seekBarToggleState;
		OnSeekBarToggleEvent?.Invoke(seekBarToggleState);
	}

	public void ToggleRepeat()
	{
		Data.ToggleRepeat();
	}

	public void ToggleSpeed()
	{
		Data.ToggleSpeed();
	}

	public void OnAdjustSeekBarToggle()
	{
		// Same exclusivity in reverse: the seek bar is closed first, restoring repeat if it was
		// open.
		DisableSeekBarPanel();

		adjustBarToggleState = !adjustBarToggleState;
		Singleton<AnimationControlPanel>.Instance.ToggleAdjustSeekBarPanel(adjustBarToggleState);
	}

	public void ApplyToDefault()
	{
		// With the seek bar open, the user's repeat is the one set aside in temp.
		bool repeat = Data.Repeat;
		if(seekBarToggleState) Data.Repeat = temp;
		Singleton<AnimationSaveSystem>.Instance.SaveAnimationData(Data, Singleton<LayoutDataHandler>.Instance.CurrentTuple);
		// Puts the live value back, so the seek bar's disabled repeat stays in effect after
		// saving. The field is written directly, so no repeat event fires.
		Data.Repeat = repeat;

		Singleton<AnimationControlPanel>.Instance.appliedToDefault_toastMessage.SetActive(true);
	}

	public void DisableAdjustSeekBarPanel()
	{
		Singleton<AnimationControlPanel>.Instance.DisableAdjustSeekBarPanel();
		adjustBarToggleState = false;
	}

	public void DisableSeekBarPanel()
	{
		Singleton<AnimationControlPanel>.Instance.DisableSeekBarPanel();
		// Restores repeat from temp without raising OnSeekBarToggleEvent, so unlike closing
		// through ToggleSeekBar it does not resume playback.
		if(seekBarToggleState) Data.SetRepeat(temp);
		seekBarToggleState = false;
	}
	#endregion

	#region Other methods
	public void ApplySaveData()
	{
		// Looks up saved settings for the cached tuple, so loadedTuple must still be set when this
		// runs.
		ModelAnimation _saveData = Singleton<AnimationSaveSystem>.Instance.GetAnimationSaveData(loadedTuple, Data);
		if(_saveData == null)
		{
			// if not saved data, start playing from start
			Data.SetRepeat(true);
			Data.SetSpeed(1);
			// Start 0 without moving the playhead, and end 1, cover the whole clip.
			Data.SetStartPoint(0, false);
			Data.SetEndPoint(1);
			StartPlayingAnimation();

			return;
		}

		Data.SetRepeat(_saveData.isRepeat);
		Data.SetSpeed(_saveData.speed);
		// Passing true also moves the playhead to the saved start point.
		Data.SetStartPoint(_saveData.startTime, true);
		Data.SetEndPoint(_saveData.endTime);

		if(_saveData.isPlaying) Data.Play();
		else
		{
			// Play starts the clip in the Animation component, then Pause sets its speed to 0,
			// leaving it held at the start point.
			Data.Play();
			Data.Pause();
		}
	}
	#endregion
}
