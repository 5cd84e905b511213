/*
 * Fetches the calendar from the sibling CalendarPrefab, doubles its scale on retina displays, then
 * draws it.
 */
using UnityEngine;

public class CalendarIOS : MonoBehaviour
{
	private EasyCalendar calendar;
	
	private void Start ()
	{
		calendar = this.gameObject.GetComponent<CalendarPrefab>().calendar;

		if (iPadRetina.isiRetina) {
			calendar.scale = 2;
		}

		calendar.Draw();
	}

	private void Update()
	{
	}
}
