/*
 * Describes a prefab-backed model: its source file, animation setup, bounds and category. Category
 * changes arrive through the static OnCategoryChangeEvent, and each enabled handler applies only
 * the changes addressed to itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class PrefabDataHandler : MonoBehaviour
{
    public static Action<PrefabDataHandler, Category> OnCategoryChangeEvent;
    [Tooltip("Enter the whole path, starting from the Drive Letter")]
    public string Directory;
    public string ModelName;
    public bool HasAnimation = false;
    [Tooltip("If the model is animated humanoid, with a skeleton, assign the hip transform manually in editor")]
    public Transform Hip;
    public string DefaultAnimation;
    [Space(10.0f)]
    public DateTime LastModifiedTime;
    public long LastModifiedTimeBinary = 0;
    public long FileSize = 0;
    public string Extension;
    public Bounds Bounds;
    public Animation AnimationComponent;
    
    public Category Category = Category.SCANNED;
    public List<string> AnimationList = new List<string>();

    string modelPath;

    private void OnEnable()
    {
        // The handler subscribes only while enabled, so changes broadcast while it is disabled are
        // missed.
        OnCategoryChangeEvent += OnCategoryChange;
    }
    
    private void OnDisable()
    {
        OnCategoryChangeEvent -= OnCategoryChange;
    }
    
    private void OnCategoryChange(PrefabDataHandler handler, Category category)
    {
        // A reference comparison makes each broadcast update only the named handler.
        if (handler == this)
        {
            Category = category;
        }
    }
}
