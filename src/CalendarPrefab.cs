using UnityEngine;

/// <summary>
/// Holds the calendar and shows it.
/// </summary>
public class CalendarPrefab : MonoBehaviour
{
	public EasyCalendar calendar = new EasyCalendar();

	void OnGUI()
	{
		calendar.OnGUI();
	}
}
