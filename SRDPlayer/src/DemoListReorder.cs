/*
 * Builds and drives a horizontal tile list for editing the models of the current demo set. Tile 0
 * is an "Add" tile and tiles 1..n mirror demoListInfo and tempList, so every lookup between tiles
 * and those lists shifts the index by one. CreateDemoModelInfoList rebuilds the data from
 * DemoPlay's models, then after a 0.2 s Invoke CreateDemoList instantiates the tiles and InitSetup
 * highlights the current one. Navigation, mode toggles and marking all share the DeleteMode,
 * reOrderMode, reOrderStarted, itemIndex and cursorIndex fields. ReorderList moves one tile and
 * keeps the lists aligned, while ReorderFinalList and DeleteSelectedListItems commit changes back
 * through DemoPlay and DemoModeSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using SRDPlayer.MouseSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DemoListReorder : Singleton<DemoListReorder>
{
	[Header("List Prefab")]
	public GameObject ListPrefab;

	public GameObject ListParentObject;

	[Header("Demo list")]
	public List<DemoListItems> demoListInfo;

	public List<GameObject> demoListItems = new List<GameObject>();

	[Header("Delete Mode")]
	public bool DeleteMode;

	[Header("Reorder Mode")]
	public bool reOrderMode;

	public bool reOrderStarted;

	[Header("Scroll Rect")]
	public ReorderMouseScroll _reorderMouseScroll;

	[Header("Delete DialogBox")]
	public GameObject deleteDialogcanvas;

	public GameObject reOrderCanvas;

	/// <summary>
	/// Tile index copied from DemoPlay's m_CurrentModelIndex; InitSetup starts navigation from it
	/// and ClearDemoReorderData resets it to 0.
	/// </summary>
	public int currentHighlightedIndex;

	/// <summary>
	/// Layout tuples in tile order without the Add tile, so tempList[i] belongs to tile i + 1.
	/// </summary>
	public List<LayoutDataTuple> tempList;

	/// <summary>
	/// Tile index of the highlighted tile outside a started reorder; 0 is the Add tile and -1 means
	/// nothing is highlighted yet.
	/// </summary>
	public int itemIndex;

	/// <summary>
	/// During a started reorder this is one past the highlighted tile, e.g. cursor 3 means tile 2
	/// is highlighted.
	/// </summary>
	public int cursorIndex;

	public bool edgeCase;

	public ScriptableObject demoListPrefabContent;

	[SerializeField]
	private ApplyAlwaysOnTopToUI m_AlwaysOnTop;

	[Header("Arrows")]
	public GameObject rightArrow;

	public GameObject leftArrow;

	/// <summary>
	/// When non-empty, these grid indices set the order in which CreateDemoModelInfoList rebuilds
	/// DemoPlay's models; they are cleared there after use.
	/// </summary>
	public List<int> editorderIndexList = new List<int>();

	[SerializeField]
	private ReorderMiniMenuController ReorderMiniMenuController;

	private GameObject demoCreateEditing;

	public bool addButtonFlag;

	public GameObject contextMenuSelectDemoBackCanvas;

	public List<DemoListItems> deletionItem;

	public List<LayoutDataTuple> tempReorder;

	/// <summary>
	/// Holds ReorderFinalList's latest match, and keeps its value from one tile to the next.
	/// </summary>
	private int index;

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}

	private void Update()
	{

	}

	public void NavigateLeft()
	{
		if (this.reOrderMode)
		{
			if (this.reOrderStarted)
			{
				// The cursor stops at 1, which leaves tile 0 highlighted; e.g. cursor 3
				// dehighlights tile 2, highlights tile 1 and becomes 2.
				if (this.cursorIndex > 1)
				{
					// This bound keeps cursorIndex - 1 a valid tile index before dehighlighting
					// it.
					if (this.cursorIndex < this.demoListItems.Count + 1)
					{
						this.demoListItems[this.cursorIndex - 1].GetComponent<DemoListPrefabContent>().DeHighlight();
					}
					this.demoListItems[this.cursorIndex - 2].GetComponent<DemoListPrefabContent>().Highlight();
					this.demoListItems[this.cursorIndex - 2].GetComponentInChildren<Button>().Select();
					this.cursorIndex--;
				}
			}
			else if (this.itemIndex > 0)
			{
				this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
				this.itemIndex--;
				this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
				this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
			}
		}
		else if (this.DeleteMode && this.itemIndex > 1)
		{
			// Requiring itemIndex > 1 keeps delete-mode navigation off the Add tile at index 0.
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
			this.itemIndex--;
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
			this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
		}
	}

	public void NavigateRight()
	{
		if (this.reOrderMode)
		{
			if (this.reOrderStarted)
			{
				// The cursor may reach Count, where the last tile is highlighted; e.g. with 4
				// tiles and cursor 2, tile 2 lights up and the cursor becomes 3.
				if (this.cursorIndex < this.demoListItems.Count)
				{
					if (this.cursorIndex > 0)
					{
						this.demoListItems[this.cursorIndex - 1].GetComponent<DemoListPrefabContent>().DeHighlight();
					}
					this.demoListItems[this.cursorIndex].GetComponent<DemoListPrefabContent>().Highlight();
					this.demoListItems[this.cursorIndex].GetComponentInChildren<Button>().Select();
					this.cursorIndex++;
				}
			}
			else if (this.itemIndex < this.demoListItems.Count - 1)
			{
				// From -1 the first move lands on the Add tile at 0 rather than on tile 1.
				if (this.itemIndex == -1)
				{
					this.itemIndex = 0;
					this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
					this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
					this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
				}
				else if (this.itemIndex >= 0)
				{
					this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
					this.itemIndex++;
					this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
					this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
				}
			}
		}
		else if (this.DeleteMode && this.itemIndex < this.demoListItems.Count - 1)
		{
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
			this.itemIndex++;
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
			this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
		}
	}

	private void InitSetup()
	{
		// Reorder mode starts unstarted, so navigation uses itemIndex, and the cursor is set one
		// past it so that a later drag begins on the same tile.
		this.reOrderMode = true;
		this.itemIndex = this.currentHighlightedIndex;
		this.cursorIndex = this.currentHighlightedIndex + 1;
		this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
		this.demoListItems[this.itemIndex].transform.GetComponentInChildren<Button>().Select();
	}

	public void CreateDemoModelInfoList()
	{
		// AlwaysOnTop stays off while tiles are torn down and rebuilt; CreateDemoList turns it
		// back on once the new tiles exist.
		if (this.m_AlwaysOnTop.enabled)
		{
			this.m_AlwaysOnTop.enabled = false;
		}
		if (DemoPlay.Instance.m_DemoModels.Count > 0)
		{
			foreach (object obj in this.ListParentObject.transform)
			{
				Transform transform = (Transform)obj;
				UnityEngine.Object.Destroy(transform.gameObject);
			}
			this.tempList = new List<LayoutDataTuple>();
			// A non-empty editorderIndexList replaces DemoPlay's models with layout elements in
			// that grid-index order; every element matching an index is added.
			if (this.editorderIndexList.Count > 0)
			{
				DemoPlay.Instance.m_DemoModels.Clear();
				foreach (int gridIndex in this.editorderIndexList)
				{
					foreach (LayoutDataTuple layoutDataTuple in LayoutDataHandler.Instance.elements)
					{
						if (gridIndex == layoutDataTuple.gridIndex)
						{
							DemoPlay.Instance.m_DemoModels.Add(layoutDataTuple);
						}
					}
				}
				this.editorderIndexList.Clear();
			}
			// orderIndexList and tempList are refilled in DemoPlay's model order, which keeps
			// tempList[i] aligned with demoListInfo[i].
			CreateDemo.Instance.orderIndexList.Clear();
			foreach (LayoutDataTuple layoutDataTuple2 in DemoPlay.Instance.m_DemoModels)
			{
				this.tempList.Add(layoutDataTuple2);
				CreateDemo.Instance.orderIndexList.Add(layoutDataTuple2.gridIndex);
			}
			foreach (LayoutDataTuple layoutDataTuple3 in this.tempList)
			{
				DemoListItems demoListItems = new DemoListItems();
				// The name comes from prefabData, then from the external handler's model
				// reference, then from the dummy thumbnail object; when none applies, ModelName is
				// left unset.
				if (layoutDataTuple3.prefabData != null)
				{
					demoListItems.ModelName = layoutDataTuple3.prefabData.ModelName;
				}
				else if (layoutDataTuple3.externalHandler != null && layoutDataTuple3.externalHandler.ModelReference)
				{
					demoListItems.ModelName = layoutDataTuple3.externalHandler.ModelReference.ModelName;
				}
				else if (layoutDataTuple3.m_DummyThumbnailHandler != null)
				{
					demoListItems.ModelName = layoutDataTuple3.m_DummyThumbnailHandler.name;
				}
				// The thumbnail file is found by model name, so models with the same name share
				// one image.
				Texture2D thumbnail2D = Thumbnail2D_Handler.LoadTextureViaPath(Application.persistentDataPath + "/ThumbnailScreenshots/" + demoListItems.ModelName + ".jpg");
				demoListItems.thumbnail2D = thumbnail2D;
				// Entries are appended, so demoListInfo must already be empty;
				// DisableDeleteDialogCanavas and DeleteSelectedListItems call ClearDemoReorderData
				// before coming here.
				this.demoListInfo.Add(demoListItems);
			}
		}
		MenuController.Instance.GetComponent<UiElementHighlighter>().m_LastHighlightedGameObject = null;
		MenuController.Instance.GetComponent<UiElementHighlighter>().m_CurrentHighlightedGameObject = null;
		this.currentHighlightedIndex = DemoPlay.Instance.m_CurrentModelIndex;
		// The delay lets the tiles destroyed above, whose removal Unity defers to the end of the
		// frame, disappear before CreateDemoList adds new children.
		base.Invoke("CreateDemoList", 0.2f);
	}

	public void CreateDemoList()
	{
		List<RectTransform> list = new List<RectTransform>();
		// The Add tile is created first, so it is child 0 and demoListItems[0]; it has no entry in
		// demoListInfo and none in the RectTransform list.
		this.demoCreateEditing = UnityEngine.Object.Instantiate<GameObject>(this.ListPrefab, this.ListParentObject.transform);
		string modelNameText = null;
		int languageToUse = SettingsPanelController.settings.language.languageToUse;
		// The label follows the language setting; any unlisted value falls through to the default
		// label.
		switch (languageToUse)
		{
		case 0:
			modelNameText = "Add";
			break;
		case 1:
			modelNameText = "添加";
			break;
		case 2:
			modelNameText = "Ajouter";
			break;
		case 3:
			modelNameText = "追加";
			break;
		case 4:
			modelNameText = "Add";
			break;
		case 5:
			modelNameText = "Ajouter";
			break;
		default:
			modelNameText = "Add";
			break;
		}
		this.demoCreateEditing.GetComponent<DemoListPrefabContent>().modelNameText.text = (this.demoCreateEditing.name = modelNameText);
		this.demoCreateEditing.transform.GetChild(1).GetComponent<RawImage>().texture = DynamicDemoSetList.Instance.CreateDemoTexture;
		this.demoListItems.Add(this.demoCreateEditing);
		for (int i = 0; i < this.demoListInfo.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.ListPrefab, this.ListParentObject.transform);
			gameObject.GetComponent<DemoListPrefabContent>().thumbnail2DImage.texture = this.demoListInfo[i].thumbnail2D;
			gameObject.GetComponent<DemoListPrefabContent>().modelNameText.text = this.demoListInfo[i].ModelName;
			gameObject.name = this.demoListInfo[i].ModelName;
			this.demoListItems.Add(gameObject);
			list.Add(gameObject.GetComponent<RectTransform>());
		}
		// Only model tiles go to the mini menu, so its array index i matches tile i + 1.
		this.ReorderMiniMenuController.PassRectTransforms(list.ToArray());
		this._reorderMouseScroll.Init();
		if (!this.m_AlwaysOnTop.enabled)
		{
			this.m_AlwaysOnTop.enabled = true;
		}
		if (this.demoListItems.Count > 0)
		{
			foreach (GameObject listItem in this.demoListItems)
			{
				listItem.GetComponent<DemoListPrefabContent>().DeHighlight();
			}
			this.currentHighlightedIndex = DemoPlay.Instance.m_CurrentModelIndex;
			// m_CurrentModelIndex is used directly as a tile index here, with the Add tile
			// counting as 0; the highlighter and the EventSystem are pointed at the tile's child
			// 1.
			GameObject highlightTarget = this.demoListItems[DemoPlay.Instance.m_CurrentModelIndex].transform.GetChild(1).gameObject;
			this.demoListItems[DemoPlay.Instance.m_CurrentModelIndex].transform.GetComponentInChildren<Button>().Select();
			MenuController.Instance.GetComponent<UiElementHighlighter>().m_LastHighlightedGameObject = highlightTarget;
			MenuController.Instance.GetComponent<UiElementHighlighter>().m_CurrentHighlightedGameObject = highlightTarget;
			EventSystem.current.SetSelectedGameObject(highlightTarget);
			this.currentHighlightedIndex = DemoPlay.Instance.m_CurrentModelIndex;
		}
		this.InitSetup();
	}

	public void DeleteSelectedListItems()
	{
		this.deletionItem = new List<DemoListItems>();
		if (this.DeleteMode)
		{
			for (int i = 0; i < this.demoListItems.Count; i++)
			{
				// Tile i maps to demoListInfo[i - 1] because tile 0 is the Add tile.
				if (this.demoListItems[i].GetComponent<DemoListPrefabContent>().canDelete)
				{
					this.deletionItem.Add(this.demoListInfo[i - 1]);
				}
			}
			using (List<DemoListItems>.Enumerator enumerator = this.deletionItem.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DemoListItems item = enumerator.Current;
					// The tile index is recomputed after each removal, so positions stay correct:
					// with A, B and C on tiles 1-3 and A and C marked, A removes tile 1, then C is
					// found at info 1 and removes tile 2.
					int tileIndex = this.demoListInfo.IndexOf(item) + 1;
					UnityEngine.Object.Destroy(this.demoListItems[tileIndex]);
					GameObject modelToDelete = this.demoListItems[tileIndex];
					this.demoListItems.RemoveAt(tileIndex);
					// The current set is located by name here so it can be dropped from the saved
					// sets if this deletion empties the list.
					int demoSetIndex = DemoModeSerializer.Instance.demoSets.Sets.FindIndex((DemoSet x) => x.demoListName == DemoPlay.Instance.m_CurrentDemoSet.demoListName);
					// The tempList entry sits at the same position as the item in demoListInfo.
					int index = tileIndex - 1;
					this.tempList.RemoveAt(index);
					this.demoListInfo.RemoveAt(index);
					// Deleting the last model removes the whole set, matching the current set's
					// name first and then demoNameUpdatedBeforePreview. It writes the remaining
					// sets to the serializer file as JSON and leaves playback for the demo mode
					// menu.
					if (this.tempList.Count == 0)
					{
						if (demoSetIndex != -1)
						{
							DemoModeSerializer.Instance.demoSets.Sets.RemoveAt(demoSetIndex);
						}
						else
						{
							demoSetIndex = DemoModeSerializer.Instance.demoSets.Sets.FindIndex((DemoSet x) => x.demoListName == DemoModeSerializer.Instance.demoNameUpdatedBeforePreview);
							if (demoSetIndex != -1)
							{
								DemoModeSerializer.Instance.demoSets.Sets.RemoveAt(demoSetIndex);
							}
						}
						File.WriteAllText(DemoModeSerializer.demoSerializerFilePath, JsonUtility.ToJson(DemoModeSerializer.Instance.demoSets));
						DemoPlay.Instance.StopAllCoroutineDemoPlay();
						DemoPlay.Instance.ClearDataDemoPlay();
						DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO, null);
						LightFadingController.Instance.FadeInExploreViewLights();
						MenuController.Instance.GoToExploreMenu();
						MenuController.Instance.GoToDemoMode();
						DynamicDemoSetList.Instance.EditButtonPress = false;
						DynamicDemoSetList.Instance.selectedHighlightedIndex = 0;
					}
				}
			}
		}
		// On every path the dialog is hidden, tile data is cleared and the deletion toast is
		// shown.
		this.deleteDialogcanvas.SetActive(false);
		this.ClearDemoReorderData();
		DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.DELETEDONE, null);
		// While a current set exists, the list is rebuilt from Sets[selectedHighlightedIndex - 1],
		// so a selectedHighlightedIndex of 1 refers to Sets[0].
		if (DemoPlay.Instance.m_CurrentDemoSet != null)
		{
			DemoPlay.Instance.UpdateCurrentDemoSet();
			MenuController.Instance.GoToExploreMenu();
			CreateDemo.Instance.DestroyDemoSet();
			DemoPlay.Instance.m_DemoModels.Clear();
			DemoListReorder.Instance.ClearDemoReorderData();
			DemoModeSerializer.Instance.RefillDemoData(DynamicDemoSetList.Instance.selectedHighlightedIndex - 1);
			DemoPlay.Instance.m_CurrentDemoSet = DemoModeSerializer.Instance.demoSets.Sets[DynamicDemoSetList.Instance.selectedHighlightedIndex - 1];
			foreach (SelectedModelsForDemo selectedModelsForDemo in DemoPlay.Instance.m_CurrentDemoSet.selectedModels)
			{
				DemoPlay.Instance.m_DemoModels.Add(selectedModelsForDemo.selectedModel);
			}
			MenuController.Instance.m_DemoReorderList.Activate(false);
			DemoListReorder.Instance.CreateDemoModelInfoList();
		}
	}

	public void SelectModelForDeletion()
	{
		// Acts on itemIndex, the tile reached last by navigation or by MarkItemForReorder.
		this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().OnListItemSelectedToDelete();
	}

	public void SelectModelForReorder()
	{
		this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().OnReorderListObjectSelected();
	}

	public void ToggleReorderMode()
	{
		// Reorder and delete modes exclude each other: toggling either one forces the other off.
		this.reOrderMode = !this.reOrderMode;
		this.DeleteMode = false;
	}

	public void ToggleDeleteMode()
	{
		this.DeleteMode = !this.DeleteMode;
		this.reOrderMode = false;
	}

	public void InDeleteMode()
	{
		// Delete mode is refused while a reorder is started.
		if (!this.DeleteMode && !this.reOrderStarted)
		{
			this.DeleteMode = true;
			this.reOrderMode = false;
		}
	}

	public void InReorderMode()
	{
		// A started reorder, or any tile other than the Add tile, enters reorder mode for
		// itemIndex with cursorIndex one past it. In delete mode this happens only when no tile is
		// marked; otherwise the call does nothing.
		if (this.reOrderStarted)
		{
			if (this.DeleteMode)
			{
				bool anyMarkedForDeletion = false;
				foreach (GameObject gameObject in this.demoListItems)
				{
					if (gameObject.GetComponent<DemoListPrefabContent>().canDelete)
					{
						anyMarkedForDeletion = true;
					}
				}
				if (!anyMarkedForDeletion)
				{
					this.reOrderMode = true;
					this.DeleteMode = false;
					this.SelectModelForReorder();
					this.cursorIndex = this.itemIndex + 1;
				}
			}
			else
			{
				this.reOrderMode = true;
				this.SelectModelForReorder();
				this.cursorIndex = this.itemIndex + 1;
			}
		}
		else if (this.itemIndex != 0)
		{
			if (this.DeleteMode)
			{
				bool anyMarkedForDeletion = false;
				foreach (GameObject listItem in this.demoListItems)
				{
					if (listItem.GetComponent<DemoListPrefabContent>().canDelete)
					{
						anyMarkedForDeletion = true;
					}
				}
				if (!anyMarkedForDeletion)
				{
					this.reOrderMode = true;
					this.DeleteMode = false;
					this.SelectModelForReorder();
					this.cursorIndex = this.itemIndex + 1;
				}
			}
			else
			{
				this.reOrderMode = true;
				this.SelectModelForReorder();
				this.cursorIndex = this.itemIndex + 1;
			}
		}
		else
		{
			// itemIndex 0 with no reorder started means the Add tile was chosen, so demo creation
			// starts instead.
			CreateDemo.Instance.DemoCreation();
		}
	}

	/// <summary>
	/// Keeps the sibling order, demoListItems, demoListInfo and tempList in step, then rebuilds
	/// orderIndexList in list order by matching names to models.
	/// </summary>
	public void ReorderList(int curIndex, int targetIndex)
	{
		// Both arguments are tile indices and must be at least 1, because the lists without the
		// Add tile use index - 1; e.g. moving tile 3 to 1 moves demoListInfo[2] to
		// demoListInfo[0]. Sibling order matches tile order because the Add tile is child 0.
		this.demoListItems[curIndex].transform.SetSiblingIndex(targetIndex);
		GameObject value = this.demoListItems[curIndex];
		this.demoListItems.RemoveAt(curIndex);
		this.demoListItems.Insert(targetIndex, value);
		DemoListItems info = this.demoListInfo[curIndex - 1];
		this.demoListInfo.RemoveAt(curIndex - 1);
		this.demoListInfo.Insert(targetIndex - 1, info);
		LayoutDataTuple tuple = this.tempList[curIndex - 1];
		this.tempList.RemoveAt(curIndex - 1);
		this.tempList.Insert(targetIndex - 1, tuple);
		// orderIndexList is rebuilt by matching tile names against DemoPlay's models, prefab
		// models by prefabData.ModelName and the others by their GameObject name; when several
		// models share a name, each match is added.
		CreateDemo.Instance.orderIndexList.Clear();
		foreach (GameObject gameObject in this.demoListItems)
		{
			gameObject.GetComponent<DemoListPrefabContent>().UpdateItemIndex();
			foreach (LayoutDataTuple layoutDataTuple in DemoPlay.Instance.m_DemoModels)
			{
				if (layoutDataTuple.isPrefab)
				{
					if (layoutDataTuple.prefabData.ModelName == gameObject.name)
					{
						CreateDemo.Instance.orderIndexList.Add(layoutDataTuple.gridIndex);
					}
				}
				else if (layoutDataTuple.gameObject.name == gameObject.name)
				{
					CreateDemo.Instance.orderIndexList.Add(layoutDataTuple.gridIndex);
				}
			}
		}
		this._reorderMouseScroll.Init();
	}

	public int GetDeleteModelsCount()
	{
		// Returns 0 outside delete mode, even if tiles still carry marks.
		int markedCount = 0;
		if (this.DeleteMode)
		{
			for (int i = 0; i < this.demoListItems.Count; i++)
			{
				if (this.demoListItems[i].GetComponent<DemoListPrefabContent>().canDelete)
				{
					markedCount++;
				}
			}
		}
		return markedCount;
	}

	public void EnableDeleteDialogCanavas()
	{
		// The dialog opens, and the reorder menu is deactivated, only when at least one tile is
		// marked.
		for (int i = 0; i < this.demoListItems.Count; i++)
		{
			if (this.demoListItems[i].GetComponent<DemoListPrefabContent>().canDelete)
			{
				this.deleteDialogcanvas.SetActive(true);
				this.reOrderCanvas.GetComponent<Menu>().DeActivate();
				break;
			}
		}
	}

	public void DisableDeleteDialogCanavas()
	{
		// Cancelling rebuilds the list from DemoPlay's models, which discards all marks.
		this.deleteDialogcanvas.SetActive(false);
		this.ClearDemoReorderData();
		this.CreateDemoModelInfoList();
	}

	public void EnableRedorder()
	{
		MenuController.Instance.m_DemoReorderList.Activate(false);
	}

	public void ReorderFinalList()
	{
		this.tempReorder = new List<LayoutDataTuple>();
		// Removing entry 0 takes the Add tile out of the list only, so demoListItems[i] now lines
		// up with tempList positions; the Add tile's GameObject is not destroyed.
		this.demoListItems.RemoveAt(0);
		foreach (GameObject gameObject in this.demoListItems)
		{
			string tileName = gameObject.name;
			// Each tile is matched to a tempList entry by name, with the same precedence as
			// CreateDemoModelInfoList: prefab name, then external model reference, then dummy
			// thumbnail name; the first match wins.
			for (int i = 0; i < this.tempList.Count; i++)
			{
				if (this.tempList[i].prefabData)
				{
					if (this.tempList[i].prefabData.ModelName == tileName)
					{
						this.index = i;
						break;
					}
				}
				else if (this.tempList[i].externalHandler != null && this.tempList[i].externalHandler.ModelReference)
				{
					if (this.tempList[i].externalHandler.ModelReference.ModelName == tileName)
					{
						this.index = i;
						break;
					}
				}
				else if (this.tempList[i].m_DummyThumbnailHandler && this.tempList[i].m_DummyThumbnailHandler.name == tileName)
				{
					this.index = i;
					break;
				}
			}
			this.tempReorder.Add(this.tempList[this.index]);
		}
		// tempList now holds the tuples in on-screen order.
		this.tempList.Clear();
		this.tempList = new List<LayoutDataTuple>();
		foreach (LayoutDataTuple item in this.tempReorder)
		{
			this.tempList.Add(item);
		}
		this.tempReorder.Clear();
		DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.REORDERDONE, null);
		DemoPlay.Instance.UpdateCurrentDemoSet();
		this.GoToDemosettings();
		DemoPlay.Instance.m_DemoModels.Clear();
	}

	public void GoToDemosettings()
	{
		MenuController.Instance.m_DemoMode.DeActivate();
		// OpenDemoSettings runs 0.2 s after the demo mode menu is deactivated.
		base.Invoke("OpenDemoSettings", 0.2f);
	}

	public void OpenDemoSettings()
	{
		DemoSettings.Instance.DemoSettingsMenu();
	}

	public void ClearDemoReorderData()
	{
		// Only references are cleared: the tile GameObjects are destroyed later by
		// CreateDemoModelInfoList, and tempList is kept.
		this.demoListInfo.Clear();
		this.demoListItems.Clear();
		this.tempReorder.Clear();
		this.deletionItem.Clear();
		this.DeleteMode = false;
		this.reOrderMode = false;
		this.reOrderStarted = false;
		this.currentHighlightedIndex = 0;
	}

	public void DisableDeleteCanvas()
	{
		this.deleteDialogcanvas.SetActive(false);
	}

	public void MarkItemForReorder(int _itemIndex)
	{
		// Marking goes through the singleton's InReorderMode, so marking index 0 with no reorder
		// started begins demo creation.
		if (Singleton<DemoListReorder>.Instance == null)
		{
			return;
		}
		this.itemIndex = _itemIndex;
		Singleton<DemoListReorder>.Instance.InReorderMode();
	}

	public void SetCursorIndex(int _cursorIndex)
	{
		// Cursor updates are accepted only during a started reorder.
		if (this.reOrderMode && this.reOrderStarted)
		{
			this.cursorIndex = _cursorIndex;
		}
	}

	public void PerformReorder()
	{
	}

	public void DeHighlightAllElements()
	{
		for (int i = 0; i < this.demoListItems.Count; i++)
		{
			this.demoListItems[i].GetComponent<DemoListPrefabContent>().DeHighlight();
		}
	}

	public void DeselectAllItems()
	{
		if (this.reOrderStarted)
		{
			using (List<GameObject>.Enumerator enumerator = this.demoListItems.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject gameObject = enumerator.Current;
					gameObject.GetComponent<DemoListPrefabContent>().canDelete = false;
					gameObject.GetComponent<DemoListPrefabContent>().selectedFadeImage.enabled = false;
					gameObject.GetComponent<DemoListPrefabContent>().deleteIconImage.enabled = false;
					gameObject.GetComponent<DemoListPrefabContent>().DeHighlight();
				}
			}
			this.reOrderStarted = false;
			// Ending a started reorder moves the highlight to tile cursorIndex - 1, or to 0 when
			// the cursor is 0; e.g. cursor 3 leaves tile 2 highlighted.
			this.itemIndex = this.cursorIndex == 0 ? this.cursorIndex : this.cursorIndex - 1;
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
			this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
		}
		else
		{
			using (List<GameObject>.Enumerator enumerator = this.demoListItems.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					GameObject listItem = enumerator.Current;
					listItem.GetComponent<DemoListPrefabContent>().canDelete = false;
					listItem.GetComponent<DemoListPrefabContent>().selectedFadeImage.enabled = false;
					listItem.GetComponent<DemoListPrefabContent>().deleteIconImage.enabled = false;
					listItem.GetComponent<DemoListPrefabContent>().DeHighlight();
				}
			}
			// Without a started reorder, this cancels delete mode and restores the highlight at
			// itemIndex.
			this.DeleteMode = false;
			this.demoListItems[this.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
			this.demoListItems[this.itemIndex].GetComponentInChildren<Button>().Select();
		}
	}

	public void OnClickGoToDemoCreate()
	{
		this.InReorderMode();
	}
}
