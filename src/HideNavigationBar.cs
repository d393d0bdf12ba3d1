/*
 * Calls DisableSystemUI.DisableNavUI on start and again whenever the application regains focus.
 */
using UnityEngine;

public class HideNavigationBar : MonoBehaviour
{
  void Start()
  {
    DisableSystemUI.DisableNavUI();
  }

  void Update()
  {
  }

  void OnApplicationFocus(bool focusStatus)
  {
    if (focusStatus)
    {
      DisableSystemUI.DisableNavUI();
    }
  }
}
