/*
 * Owns the clip list and playback state for one legacy Animation component and reports every
 * change through ModelAnimationController's static events. Each clip has an AnimationDataTuple
 * whose StartingPoint and EndPoint are normalized fractions of the clip, and the playback methods
 * act on tuples[CurrentIndex]. Pausing sets the clip state's speed to 0 rather than stopping the
 * component, and IsPlaying is derived from that speed. Each frame, Update enforces the end point,
 * either wrapping to the start point when Repeat is set or parking at the end. It then raises a
 * play-polled or pause-polled event with the current positions in fractions and seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Equality and hash use only ClipName, so two tuples with the same name compare equal regardless
/// of their clip or points.
/// </summary>
[Serializable]
public class AnimationDataTuple
{
    public AnimationClip Clip;
    public string ClipName;
    public float StartingPoint;
    /// <summary>
    /// Points are normalized: 0 is the start of the clip and 1 its end, as the seconds conversions
    /// below show.
    /// </summary>
    public float EndPoint = 0.99999f;

    public override bool Equals(object obj) => (obj as AnimationDataTuple).ClipName.Equals(ClipName);

    public override int GetHashCode() => HashCode.Combine(ClipName);
}

public class ModelAnimationDataHandler : Singleton<ModelAnimationDataHandler>
{
	[SerializeField]
	public Animation AnimationComponent;
	[Space(10f)]
	private List<AnimationDataTuple> tuples = new List<AnimationDataTuple>();
	public int TuplesCount => tuples.Count;
	/// <summary>
	/// Returns 0 both when the list is empty and when it holds one clip.
	/// </summary>
	public int MaxIndex => Mathf.Max(0, (tuples.Count - 1));
	/// <summary>
	/// Throws from the list indexer when tuples is empty or CurrentIndex is out of range; many
	/// members below go through it.
	/// </summary>
	public string CurrentClipName => tuples[CurrentIndex].ClipName;
	public List<AnimationDataTuple> Clips => tuples;
	public int CurrentIndex;

	public float Speed = 1f;
	public bool Repeat = true;
	public bool isPrefab;
	/// <summary>
	/// A clip paused by Pause or Stop has speed 0, so it reports not playing even while the
	/// Animation component still has it active.
	/// </summary>
	public bool IsPlaying => AnimationComponent[CurrentClipName].speed != 0;
	public bool isAnimationPlaying => AnimationComponent.isPlaying;

	private bool crossedStartPoint, crossedEndPoint, isSpeedZero;

	#region Getter properties
	private AnimationClip CurrentClip => AnimationComponent.GetClip(CurrentClipName);
	private AnimationDataTuple CurrentTuple => tuples[CurrentIndex];
	private AnimationState CurrentState => AnimationComponent[CurrentClipName];

	/// <summary>
	/// For non-prefab clips the state's speed is multiplied by the clip frame rate, and its length
	/// is divided by it. Example: frameRate 30 and Speed 0.5 give a state speed of 15, and a state
	/// length of 120 gives 4 seconds. Prefab clips use Speed and length unchanged.
	/// </summary>
	private float CurrentClipSpeed => isPrefab ? Speed : CurrentClip.frameRate * Speed;
	private float CurrentClipLength => isPrefab ? CurrentState.length : CurrentState.length / CurrentClip.frameRate;

	#endregion
	
	#region Monobehaviour methods
	/// <summary>
	/// Detaches itself from the controller only if the controller still points here, leaving
	/// another handler's link alone.
	/// </summary>
	private void OnDisable()
	{
		if(Singleton<ModelAnimationController>.Instance && Singleton<ModelAnimationController>.Instance.Data == this)
		{
			Singleton<ModelAnimationController>.Instance.Data = null;
		}
	}

	#endregion

	#region public methods
	/// <summary>
	/// Each clip is added under its own name, starts at frame-rate speed with Loop wrap, and gets a
	/// full-range tuple. It is then announced with its new index, which is Count - 1 after the
	/// append.
	/// </summary>
	public void AddAnimationClips(List<AnimationClip> clips)
	{
		clips.ForEach(clip => 
						{
							AnimationComponent.AddClip(clip, clip.name);
							AnimationComponent[clip.name].speed = clip.frameRate;
							AnimationComponent[clip.name].wrapMode = WrapMode.Loop;
							
							tuples.Add(new AnimationDataTuple{Clip = clip, ClipName = clip.name, StartingPoint = 0, EndPoint = 0.99999f});

							ModelAnimationController.OnAnimationClipDataAddedEvent?.Invoke(clip, clip.name, tuples.Count - 1);
						});
	}

	/// <summary>
	/// The string overloads expect clips already on the Animation component. They mark them legacy
	/// and set Loop wrap but leave the state's speed alone; Play sets it later.
	/// </summary>
	public void AddAnimationClips(List<string> clips)
	{
		clips.ForEach(clip =>
						{
							AnimationComponent.GetClip(clip).legacy = true;
							AnimationComponent[clip].wrapMode = WrapMode.Loop;
							
							tuples.Add(new AnimationDataTuple{Clip = AnimationComponent.GetClip(clip), ClipName = clip, StartingPoint = 0, EndPoint = 0.99999f});

							ModelAnimationController.OnAnimationClipDataAddedEvent?.Invoke(AnimationComponent.GetClip(clip), clip, tuples.Count - 1);
						});
	}

	public void AddAnimationClip(AnimationClip clip)
	{
		AnimationComponent.AddClip(clip, clip.name);
		AnimationComponent[clip.name].speed = clip.frameRate;
		AnimationComponent[clip.name].wrapMode = WrapMode.Loop;
		
		tuples.Add(new AnimationDataTuple{Clip = clip, ClipName = clip.name, StartingPoint = 0, EndPoint = 0.99999f});

		ModelAnimationController.OnAnimationClipDataAddedEvent?.Invoke(clip, clip.name, tuples.Count - 1);
	}

	public void AddAnimationClip(string clip)
	{
		AnimationComponent.GetClip(clip).legacy = true;
		AnimationComponent[clip].wrapMode = WrapMode.Loop;
		
		tuples.Add(new AnimationDataTuple{Clip = AnimationComponent.GetClip(clip), ClipName = clip, StartingPoint = 0, EndPoint = 0.99999f});

		ModelAnimationController.OnAnimationClipDataAddedEvent?.Invoke(AnimationComponent.GetClip(clip), clip, tuples.Count - 1);
	}

	/// <summary>
	/// Linear search returning the first match, with index -1 when absent. This overload compares
	/// clip references; the string overload compares ClipName.
	/// </summary>
	public bool CheckIfExists(AnimationClip clip, out int index)
	{
		for(int i=0; i < tuples.Count; i++)
		{
			if(tuples[i].Clip == clip)
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	public bool CheckIfExists(string clip, out int index)
	{
		for(int i=0; i < tuples.Count; i++)
		{
			if(tuples[i].ClipName == clip)
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	public void Play()
	{
		Play(CurrentIndex);
	}

	public void PlayDefault()
	{
		Play(0);
	}

	public void Play(int index)
	{
		// CurrentIndex must be set first because CurrentClipName and CurrentClipSpeed read it. An
		// index outside the list throws from the list indexer.
		CurrentIndex = index;
		AnimationComponent.GetClip(CurrentClipName);
		AnimationComponent[CurrentClipName].speed = CurrentClipSpeed;
		AnimationComponent.Play(CurrentClipName);

		ModelAnimationController.OnPlayEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, Speed);
	}

	public void Play(string clip)
	{
		// CheckIfExists writes straight into CurrentIndex, so on a miss CurrentIndex is left at -1
		// when the exception is thrown.
		if(!CheckIfExists(clip, out CurrentIndex))
			throw new UnityException("Animation clip by the name: "+ clip +" doesn't exist. Please check the data supplied.");

		AnimationComponent[clip].speed = isPrefab ? Speed : AnimationComponent.GetClip(clip).frameRate * Speed;
		AnimationComponent.Play(CurrentClipName);

		ModelAnimationController.OnPlayEvent?.Invoke(AnimationComponent.GetClip(clip), clip, CurrentIndex, Speed);
	}
	
	public void PlayAgain()
	{
		// Rewinds to this clip's start point before playing, so a clip parked at its end point
		// starts over.
		AnimationComponent[CurrentClipName].normalizedTime = CurrentTuple.StartingPoint;
		Play();
	}

	public void Pause()
	{
		// Speed 0 freezes the clip where it is; Play later restores the speed from
		// CurrentClipSpeed.
		AnimationComponent[CurrentClipName].speed = 0;

		ModelAnimationController.OnPauseEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex);
	}

	public void PlaySmooth()
	{
		PlaySmooth(CurrentIndex);
	}

	public void PlaySmoothDefault()
	{
		PlaySmooth(0);
	}

	public void PlaySmooth(int index)
	{
		CurrentIndex = index;
		AnimationComponent.Play(CurrentClipName);

		// Tweens the state's speed from its present value to the target over one second, and
		// raises OnPlayEvent only when the tween completes. The getter and setter read
		// CurrentClipName on every step, so changing CurrentIndex mid-tween moves the tween onto
		// the new clip.
		DOTween.To(() => AnimationComponent[CurrentClipName].speed, 
					x => AnimationComponent[CurrentClipName].speed = x, 
					CurrentClipSpeed, 
					1.0f)
			.OnComplete(()=>
			{
				ModelAnimationController.OnPlayEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, Speed);
			});
	}

	public void PlaySmooth(string clip)
	{
		if(!CheckIfExists(clip, out CurrentIndex))
			throw new UnityException("Animation clip by the name: "+ clip +" doesn't exist. Please recheck and ensure the validity of data supplied.");

		AnimationComponent.Play(CurrentClipName);

		// This overload captures the clip name, so its tween keeps acting on that clip.
		DOTween.To(() => AnimationComponent[clip].speed, 
					x => AnimationComponent[clip].speed = x, 
					isPrefab ? Speed : AnimationComponent.GetClip(clip).frameRate * Speed, 
					1.0f)
			.OnComplete(()=>
			{
				ModelAnimationController.OnPlayEvent?.Invoke(AnimationComponent.GetClip(clip), clip, CurrentIndex, Speed);
			});
	}

	public void PauseSmooth()
	{
		// Raises OnPauseEvent only after the one-second ramp to 0 completes.
		DOTween.To(() => AnimationComponent[CurrentClipName].speed, 
					x => AnimationComponent[CurrentClipName].speed = x, 
					0, 
					1.0f)
			.OnComplete(()=>
			{
				ModelAnimationController.OnPauseEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex);
			});
	}

	public void Stop()
	{
		// Parks the playhead at the end point with speed 0 but raises no event, unlike the stop
		// path in Update.
		AnimationComponent[CurrentClipName].normalizedTime = CurrentTuple.EndPoint;
		AnimationComponent[CurrentClipName].speed = 0;
	}

	public void SetSpeed(float value)
	{
		float oldSpeed = Speed;
		Speed = value;
		// A paused clip keeps speed 0, and the new Speed takes effect on its next Play. The event
		// carries the old speed, the new speed and the value from Speed.LoopNext.
		if(IsPlaying) AnimationComponent[CurrentClipName].speed = CurrentClipSpeed;

		ModelAnimationController.OnSpeedChangeEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, oldSpeed, Speed, Speed.LoopNext(0.5f, 2f, 0.5f));
	}

	public void ToggleSpeed()
	{
		SetSpeed(Speed.Loop(0.5f, 2f, 0.5f));
	}

	public void SetRepeat(bool value)
	{
		Repeat = value;

		ModelAnimationController.OnSetRepeatEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, Repeat);
	}

	public void ToggleRepeat()
	{
		// SetRepeat already raises OnSetRepeatEvent, so a toggle raises that first and then
		// OnToggleRepeatEvent.
		SetRepeat(!Repeat);

		ModelAnimationController.OnToggleRepeatEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, Repeat);
	}

	public float SetStartPoint(float value, bool changeAnimTime=false)
	{
		// Neither point setter clamps the value or checks it against the other point. The event
		// fires before changeAnimTime moves the playhead.
		AnimationDataTuple _tuple = tuples[CurrentIndex];
		_tuple.StartingPoint = value;

		ModelAnimationController.OnStartPointChangeEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, _tuple.StartingPoint, _tuple.EndPoint, GetStartPointTimeSeconds(), GetEndPointTimeSeconds());


		if(changeAnimTime) AnimationComponent[CurrentClipName].normalizedTime = value;
		return _tuple.StartingPoint;
	}

	public float SetEndPoint(float value)
	{
		AnimationDataTuple _tuple = tuples[CurrentIndex];
		_tuple.EndPoint = value;

		ModelAnimationController.OnEndPointChangeEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, _tuple.StartingPoint, _tuple.EndPoint, GetStartPointTimeSeconds(), GetEndPointTimeSeconds());

		return _tuple.EndPoint;
	}

	public float SetCurrentPoint(float value)
	{
		// Clamps the value into the current tuple's range before writing it to the state. Example:
		// with start 0.2 and end 0.8, a value of 0.95 is stored and returned as 0.8.
		float clampedValue = AnimationComponent[CurrentClipName].normalizedTime = Mathf.Clamp(value, CurrentTuple.StartingPoint, CurrentTuple.EndPoint);

		ModelAnimationController.OnCurrentPointChangeEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, CurrentTuple.StartingPoint, CurrentTuple.EndPoint, clampedValue, GetStartPointTimeSeconds(), GetEndPointTimeSeconds(), GetCurrentPointTimeSeconds());

		return clampedValue;
	}

	public float GetStartPoint()
	{
		return CurrentTuple.StartingPoint;
	}

	public float GetEndPoint()
	{
		return CurrentTuple.EndPoint;
	}

	public float GetCurrentPoint()
	{
		return CurrentState.normalizedTime;
	}

	public float GetStartPointTimeSeconds()
	{
		// Mathf.Lerp clamps its fraction to 0..1, so each point maps to a time within the clip.
		// Example: a length of 4 s and a start of 0.25 give 1 s.
		return Mathf.Lerp(0, CurrentClipLength, GetStartPoint());
	}

	public float GetEndPointTimeSeconds()
	{
		return Mathf.Lerp(0, CurrentClipLength, GetEndPoint());
	}

	public float GetCurrentPointTimeSeconds()
	{
		return Mathf.Lerp(0, CurrentClipLength, GetCurrentPoint());
	}

	#endregion

	private void Update()
	{
		if(tuples.Count > 0) // nothing need to check when there is no clip
		{
			// Uses a strict >, so a playhead exactly at EndPoint is not treated as past it.
			if(AnimationComponent[CurrentClipName].normalizedTime > CurrentTuple.EndPoint)
			{
				if(Repeat)
				{
					AnimationComponent[CurrentClipName].normalizedTime = CurrentTuple.StartingPoint;
					// Speed is restored too, so while Repeat is set, a paused clip whose end point
					// is moved below the playhead resumes from its start point on the next frame.
					AnimationComponent[CurrentClipName].speed = CurrentClipSpeed;

					ModelAnimationController.OnRepeatEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex);
				}
				else
				{
					// Without repeat, the playhead is clamped back to EndPoint and frozen.
					// OnStoppedEvent fires once, since on the next frame the playhead no longer
					// exceeds EndPoint.
					AnimationComponent[CurrentClipName].normalizedTime = CurrentTuple.EndPoint;
					AnimationComponent[CurrentClipName].speed = 0;
					
					ModelAnimationController.OnStoppedEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex);
				}
			}

			// Both comparisons are strict. At exactly the start point neither poll fires. When the
			// playhead is parked exactly at the end point above the start point, crossedEndPoint
			// is false and speed is 0, so pause polling fires every frame.
			crossedStartPoint = GetCurrentPoint() > GetStartPoint();
			crossedEndPoint = GetCurrentPoint() > GetEndPoint();
			isSpeedZero = AnimationComponent[CurrentClipName].speed == 0;
			
			//! Play polling
			if(crossedStartPoint && !crossedEndPoint && !isSpeedZero)
			{
				ModelAnimationController.OnPlayPolledEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, GetStartPoint(), GetEndPoint(), GetCurrentPoint(), GetStartPointTimeSeconds(), GetEndPointTimeSeconds(), GetCurrentPointTimeSeconds());
			}
			//! Pause polling
			else if(crossedStartPoint && !crossedEndPoint && isSpeedZero)
			{
				ModelAnimationController.OnPausePolledEvent?.Invoke(CurrentClip, CurrentClipName, CurrentIndex, GetStartPoint(), GetEndPoint(), GetCurrentPoint(), GetStartPointTimeSeconds(), GetEndPointTimeSeconds(), GetCurrentPointTimeSeconds());
			}
		}
	}


}
