/*
 * Sobriety counter. Start fixes the reference time once and fills the header, today's date and a
 * "Select" prompt. Each frame, Calc reads the calendar's selected date and shows the days and
 * years elapsed since then. Every value is written to a text mesh and to its matching Bg mesh.
 */
using UnityEngine;
using System;

public class CalcManager : MonoBehaviour {

	public GameObject gameObjectImage;
	public CalendarPrefab calendarPrefab;

	public TextMeshManager textMeshHeader;
	public TextMeshManager textMeshBgHeader;
	public string header = "Sobriety Calculator";

	public TextMeshManager textMesh;
	public TextMeshManager textMeshBg;

	public TextMeshManager textMeshEntry;
	public TextMeshManager textMeshBgEntry;

	public TextMeshManager textMeshResult;
	public TextMeshManager textMeshBgResult;

	public TextMeshManager textYearsResult;
	public TextMeshManager textYearsBgResult;

	public DateTime dateTimeNow;
	public DateTime entryDate;
	public TimeSpan resultDate;
	public string entryDateString;
	public string resultDateString;
	public bool result;

	void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	void OnGUI()
	{


	}

	// Use this for initialization
	void Start () {
		dateTimeNow = DateTime.Now;
		string dateToday = GetDateToday ();

		textMesh.textString = dateToday;
		textMeshBg.textString = dateToday;

		textMeshHeader.textString = header;
		textMeshBgHeader.textString = header;

		entryDateString = "Select";
		textMeshEntry.textString = entryDateString;
		textMeshBgEntry.textString = entryDateString;
	}
	
	// Update is called once per frame
	void Update () {
		Calc ();
	}

	void Calc()
	{
		entryDateString = calendarPrefab.calendar.SelectedDate.ToString ("dd MMM yyyy");
		textMeshEntry.textString = entryDateString;
		textMeshBgEntry.textString = entryDateString;

		// The round trip through the "dd MMM yyyy" format removes the time of day, so entryDate
		// falls at midnight.
		entryDate = DateTime.Parse(entryDateString);
		// dateTimeNow is set only in Start, so results count against the time the scene started.
		resultDate = dateTimeNow.Subtract(entryDate);

		float years = (float)(resultDate.TotalDays / 365.0f);
		string yearOutput;
		// Any value under one year in size shows as "0", so "#.0" never gets the chance to drop a
		// leading zero (0.5 would print ".5"). Example: 730 days gives "2.0".
		if ((int)years == 0) {
			yearOutput = "0";
		} else {
			yearOutput = years.ToString("#.0");
		}
		textYearsResult.textString = yearOutput;
		textYearsBgResult.textString = yearOutput;

		// The cast truncates toward zero, so a span of 10.75 days shows 10.
		int rDate = (int)resultDate.TotalDays;
		textMeshResult.textString = rDate + "";
		textMeshBgResult.textString = rDate + "";
	}

	public string GetDateToday(){
		string dt = DateTime.Now.ToString ("dd MMM yyyy");
		
		Debug.Log ("dateToday: " + dt);
		return dt;
	}
}
