/*
 * Opens and closes calendarObject's calendar. Start must run first, because it fetches the
 * calendar.
 */
using UnityEngine;

public class CalendarOpen : MonoBehaviour
{
	public GameObject calendarObject;
	private EasyCalendar calendar;
	public bool blockIfOpen;

	public void Toggle()
	{
		// With blockIfOpen set, Toggle only ever opens.
		if (calendar.IsOpen () && !blockIfOpen) {
			Close();
		} else {
			Open();
		}
	}
	
	public void Start()
	{
		calendar = calendarObject.GetComponent<CalendarPrefab>().calendar;
	}

	public void Open()
	{
		calendar.Open();
	}

	void Close()
	{
		calendar.Close();
	}
}
