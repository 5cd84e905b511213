/*
 * Subclass of ShareManager that adds msgLabel and overrides no methods.
 */
using UnityEngine;

public class ShareManagerIOS : ShareManager
{
  public UILabel msgLabel;
  
  void Awake()
  {
    
  }
}
