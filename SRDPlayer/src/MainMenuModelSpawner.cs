/*
 * Cycles a showcase of menu models. Awake instantiates every prefab once, hidden, under the spawn
 * point. While the component is enabled, a repeating timer fires every 8 seconds: it shrinks the
 * shown model, hides it and pops in a different random one with a turn, a scale-up, a ring
 * rotation and a bloom pulse. mRandomIndex marks the shown model and mLastIndex the previous pick.
 * Disabling stops the timer and hides all copies.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class MainMenuModelSpawner : MonoBehaviour
{
    /// <summary>
    /// Prefab source per slot. m_SpawnedModels holds the instance at the same index, so both lists
    /// are indexed by mRandomIndex, and each entry's mainMenuModelTransformOffset places its own
    /// instance.
    /// </summary>
    public ModelInfo[] m_AllModels;
    public List<GameObject> m_SpawnedModels = new List<GameObject>();
    public Transform m_SpawnPoint;
    public Transform m_InnerCircle, m_OuterCircle, m_FillCircles;
    public Volume m_BloomVolume;

    int mRandomIndex, mLastIndex;

    /// <summary>
    /// These targets accumulate and are never reset, so each spawn turns the rings further: after
    /// three spawns the fill circles aim at 135 degrees and the inner circle at -67.5.
    /// </summary>
    float mFillCircleTargetYaw,mInnerCircleTargetYaw;

    private void Awake()
    {
        mRandomIndex = -1;

        foreach(var model in m_AllModels)
        {
            GameObject modelObj = Instantiate(model.gameObject, m_SpawnPoint);
            m_SpawnedModels.Add(modelObj);
            modelObj.SetActive(false);
        }
    }

    private void Start()
    {
        foreach (var model in m_SpawnedModels)
        {
            model.transform.position = new Vector3(0, 0, 0);
        }    
    }

    public void OnEnable()
    {
        // Starting at 0 makes the first tick shrink slot 0 and forces the first pick to differ
        // from slot 0 when there is more than one model.
        mRandomIndex = mLastIndex = 0;
         // The first tick runs after 0.1 s, then every 8 s. The string must match the method name,
         // because InvokeRepeating finds the method by name.
         InvokeRepeating("RandomModelSpawnStart", 0.1F, 8.0F);
    }

    void RandomModelSpawnStart()//called every 8 seconds
    {
        if(mRandomIndex == -1)
        {
            SpawnModel();
        }
        //shrink the current model
        m_SpawnedModels[mRandomIndex].transform.DOScale(new Vector3(0.0f, 0.0f, 0.0f), 0.5f)
            .OnComplete(() => RandomModelUpdate());;
    }

    void RandomModelUpdate()
    {
        // Runs only after the 0.5 s shrink completes, so the old model is already at zero scale
        // when it is hidden and the next one is chosen.
        m_SpawnedModels[mRandomIndex].SetActive(false);
        SpawnModel();
    }

    void SpawnModel()
    {
        mRandomIndex = RandomNumberGenerator();
        m_SpawnedModels[mRandomIndex].SetActive(true);
        // Zero scale is set before the move, so the model stays invisible while it jumps to its
        // offset position and the DOScale below reads as a pop-in.
        m_SpawnedModels[mRandomIndex].transform.localScale = Vector3.zero;

        //play the animation
        var anim = m_SpawnedModels[mRandomIndex].GetComponent<Animation>();
        if(!anim)
        {
            // Falls back to the first child for models whose Animation sits one level down;
            // GetChild(0) needs the root to have a child.
            anim = m_SpawnedModels[mRandomIndex].transform.GetChild(0).GetComponent<Animation>();
        }

        //model is spawned in center, at 0 0 0.
        //to deal this, a few things happen
        //we scale it down to hide it initially
        //then set the position to the right place
        //then scale it back to "pop" it out.
        m_SpawnedModels[mRandomIndex].
            transform.localPosition = m_AllModels[mRandomIndex].mainMenuModelTransformOffset.posOffset;
        //set the rotation to have a little offset.
        m_SpawnedModels[mRandomIndex].
            transform.localEulerAngles = new Vector3(0.0f, m_AllModels[mRandomIndex].mainMenuModelTransformOffset.yawOffset, 0.0f);

            //Rotatio a bit inside
        m_SpawnedModels[mRandomIndex].transform.DORotate(
            new Vector3(0.0f,m_AllModels[mRandomIndex].mainMenuModelTransformOffset.yawOffset+180.0f,0.0f), 1.0f)
            .SetEase(Ease.OutExpo);
            
        // The scale-up and the 180-degree turn both run for 1 s with OutExpo, and the clip plays
        // only once the model reaches full size.
        m_SpawnedModels[mRandomIndex].transform.DOScale(m_AllModels[mRandomIndex].mainMenuModelTransformOffset.scale, 1.0f)
            .SetEase(Ease.OutExpo)
            .OnComplete(() => 
            {
                if(anim)
                {
                    anim.Play();
                }
            });


        //make the outer ring rotate
         mFillCircleTargetYaw += 45.0f;
         mInnerCircleTargetYaw -= (45.0f * 0.5f) ;

        m_FillCircles.DOLocalRotate(Vector3.up * mFillCircleTargetYaw, 1.0f)
          .SetEase(Ease.OutExpo);
        m_InnerCircle.DOLocalRotate(Vector3.up * mInnerCircleTargetYaw, 1.0f)
            .SetEase(Ease.OutExpo);

        // Bloom pulse: the local weight tweens from 0.8 to 1 over 1 s and each update copies it
        // into the volume, so the volume drops to 0.8 and eases back to 1.
        float weight = 0.8f;
        DOTween.To(()=> weight , x=> weight = x,1.0f,1.0f)
        .OnUpdate(()=>
        {
            m_BloomVolume.weight = weight;
        });
    }

    int RandomNumberGenerator()
    {
        // Picks a slot in [0, Length). A repeat of the previous pick is redrawn by the recursive
        // call, which writes mRandomIndex itself, so the value returned is the field's final
        // state. With a single model, a repeat is allowed.
        mRandomIndex = UnityEngine.Random.Range(0, m_AllModels.Length);
        if (mLastIndex == mRandomIndex && m_AllModels.Length > 1)//avoid repeating
        {
            RandomNumberGenerator();
        }

        mLastIndex = mRandomIndex;
        return mRandomIndex;
    }

    public void OnDisable()
    {
        // Stops the 8 s timer so no new cycle starts while the menu is hidden.
        CancelInvoke();

        foreach(var model in m_SpawnedModels)
        {
            model.SetActive(false);
        }
    }
 
}
