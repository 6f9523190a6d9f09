/*
 * Serializable containers for saved demo sets. DemoModeContent holds a list of DemoSet. Each
 * DemoSet stores its playback options and an ordered list of SelectedModelsForDemo entries, and
 * each entry pairs a model name and path with its LayoutDataTuple.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DemoModeContent
{
    public List<DemoSet> Sets;

}

[Serializable]
public class DemoSet
{
    /// <summary>
    /// Stores the list reference it is given, so later changes the caller makes to that list show
    /// up in this set.
    /// </summary>
    public DemoSet(string _demoListName, string _bgmSelectedDropdownName,string _transitionName, string _intervalDropdownName, bool _isLoop, bool _isShuffle,bool _isAutoSlideShow,bool _isKeepCameraPosition,bool _isPasswordLock, List<SelectedModelsForDemo> _selectedModels , int _bgmIndex)
    {
        demoListName = _demoListName;
        bgmSelectedName = _bgmSelectedDropdownName;
        transitionName = _transitionName;
        intervalDropdownName = _intervalDropdownName;
        isLoop = _isLoop;
        isShuffle = _isShuffle;
        isAutoSlideShow = _isAutoSlideShow;
        isKeepCameraPosition = _isKeepCameraPosition;
        isPasswordLock = _isPasswordLock;
        selectedModels = _selectedModels;
        bgmIndex = _bgmIndex;
    }
    /// <summary>
    /// The strings stay null and the flags false, but selectedModels starts as an empty list.
    /// </summary>
    public DemoSet()
    {
        selectedModels= new List<SelectedModelsForDemo>();
    }

    public string demoListName;
    public string bgmSelectedName;
    public string transitionName;
    public string intervalDropdownName;

    public bool isLoop;
    public bool isShuffle;
    public bool isAutoSlideShow;
    public bool isKeepCameraPosition;
    public bool isPasswordLock;
    public int bgmIndex;

    [SerializeField]
    public List<SelectedModelsForDemo> selectedModels;

}

[Serializable]
public class SelectedModelsForDemo
{
    public string modelname;
    public string modelPath;
    public LayoutDataTuple selectedModel;

    public SelectedModelsForDemo( string _modelname , string _modelPath , LayoutDataTuple currentTuple)
    {
        modelname = _modelname;
        modelPath = _modelPath;
        selectedModel = currentTuple;
    }
    
}
