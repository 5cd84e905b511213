/*
 * Collects the children of grid as items, selects the first, and steps the selection with Next and
 * Prev. Each step scrolls the draggable panel found above the grid to the selected item's place in
 * the list. Select only logs its argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestScript : MonoBehaviour
{
  public UIGrid grid;

  private UIDraggablePanel panel;
  private GameObject selected;
  private List<GameObject> objects = new List<GameObject>();
  
  void Start()
  {
    panel = NGUITools.FindInParents<UIDraggablePanel>(grid.gameObject);
    for (int i = 0; i < grid.transform.childCount; ++i)
    {
      objects.Add(grid.transform.GetChild(i).gameObject);
    }

    //
    // FIRST SELECTED
    //
    if (objects.Count > 0)
    {
      selected = objects[0];
    }
  }
  
  void Select(GameObject itemSelected)
  {
    Debug.Log(itemSelected);
  }
  
  /// <summary>
  /// Returns 0 when nothing is selected. FindIndex gives -1 when item is not in the list, which
  /// makes Next move to the first item and Prev do nothing.
  /// </summary>
  private int GetItemIndex(GameObject item)
  {
    int i = 0;
    if (selected != null)
    {
      i = objects.FindIndex(obj => obj == item);
    }
    return i;
  }

  private void Next()
  {
    int i = GetItemIndex( selected );
    
    if (i + 1 < objects.Count)
    {
      selected = objects[++i];
      
      Debug.Log ("NEXT: " + selected + " = " + i);

      // The drag amount is normalized: the first item is at 0 and the last at 1.
      float x = (float)i / (objects.Count - 1);
      panel.SetDragAmount(x, 0f, false);
    }
  }

  private void Prev()
  {
    int i = GetItemIndex( selected );
    if (i - 1 >= 0)
    {
      selected = objects[--i];
      Debug.Log ("PREV: " + selected + " = " + i);

      int c = objects.Count;
      // With five items, stepping back to index 1 gives 1 / 4 = 0.25.
      float x = (float)i / (c - 1);
      
      Debug.Log (x);
      
      panel.SetDragAmount(x, 0f, false);
    }
  }
}
