using System;
using UnityEngine;

/// <summary>
/// A calendar drawn with the immediate GUI: an icon button that opens and closes it beside the
/// selected date, and, while open, the month with arrows to step through it, the weekdays and a
/// six-by-seven grid of the month's days. Draw must be called before it shows.
/// </summary>
[Serializable]
public class EasyCalendar
{
	public string skinName = "Default";
	public float left = 10;
	public float top = 10;
	public Size size = new Size(350, 360);
	public float scale = 1;
	public MonthNames monthNames = new MonthNames();
	public Weekdays weekdays = new Weekdays();
	public SkinTextures skinTextures = new SkinTextures();

	public GUIStyle iconStyle = new GUIStyle();
	public GUIStyle displayTextStyle = new GUIStyle();
	public GUIStyle backgroundStyle = new GUIStyle();
	public GUIStyle monthYearStyle = new GUIStyle();
	public GUIStyle leftArrowStyle = new GUIStyle();
	public GUIStyle rightArrowStyle = new GUIStyle();
	public GUIStyle weekDaysStyle = new GUIStyle();
	public GUIStyle emptyBoxStyle = new GUIStyle();
	public GUIStyle dayButtonStyle = new GUIStyle();
	public GUIStyle todayButtonStyle = new GUIStyle();
	public GUIStyle dayButtonSelectedStyle = new GUIStyle();

	public DateTime SelectedDate = DateTime.Today;

	private DateTime shownMonth;
	private bool drawn;
	private bool open;
	private float cellWidth;
	private float cellHeight;

	/// <summary>
	/// The texture skin/name from the Resources; null where there is none.
	/// </summary>
	public static Texture2D LoadTexture2D(string name, string skin)
	{
		return Resources.Load(skin + "/" + name) as Texture2D;
	}

	public static void SetStyleBackGround(GUIStyle style, Texture2D background)
	{
		style.normal.background = background;
	}

	public static void SetStyleBackGround(GUIStyle style, Texture2D normal, Texture2D hover, Texture2D active, Texture2D onNormal)
	{
		style.normal.background = normal;
		style.hover.background = hover;
		style.active.background = active;
		style.onNormal.background = onNormal;
	}

	/// <summary>
	/// A null TextSettings changes nothing.
	/// </summary>
	public static void SetStyleBackGround(GUIStyle style, TextSettings normal)
	{
		SetStyleBackGround(style, normal, null, null, null);
	}

	/// <summary>
	/// The font and size come from the normal settings; each null settings leaves its state as it is.
	/// </summary>
	public static void SetStyleBackGround(GUIStyle style, TextSettings normal, TextSettings hover, TextSettings active, TextSettings onNormal)
	{
		if (normal != null)
		{
			style.font = normal.font;
			style.fontSize = normal.fontSize;
		}
		SetState(style.normal, normal);
		SetState(style.hover, hover);
		SetState(style.active, active);
		SetState(style.onNormal, onNormal);
	}

	private static void SetState(GUIStyleState state, TextSettings settings)
	{
		if (settings != null)
		{
			state.background = settings.background;
			state.textColor = settings.textColor;
		}
	}

	public bool IsOpen()
	{
		return open;
	}

	public void Open()
	{
		open = true;
	}

	public void Close()
	{
		open = false;
	}

	/// <summary>
	/// Loads and applies the skin and lays the calendar out at scale; from then on it shows, at the
	/// month of SelectedDate.
	/// </summary>
	public void Draw()
	{
		skinTextures.LoadTextures(skinName);
		skinTextures.ApplyTextures(this);
		cellWidth = size.width * scale / 7;
		cellHeight = size.height * scale / 9;
		shownMonth = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);
		drawn = true;
	}

	/// <summary>
	/// Called from the OnGUI of the component that holds the calendar.
	/// </summary>
	public void OnGUI()
	{
		if (!drawn)
			return;
		if (GUI.Button(Cell(0, 0, 1), "", iconStyle))
			open = !open;
		GUI.Label(Cell(1, 0, 6), SelectedDate.ToString("dd MMM yyyy"), displayTextStyle);
		if (!open)
			return;

		GUI.Label(new Rect(left, top + cellHeight, cellWidth * 7, cellHeight * 8), "", backgroundStyle);
		if (GUI.Button(Cell(0, 1, 1), "<", leftArrowStyle))
			shownMonth = shownMonth.AddMonths(-1);
		GUI.Label(Cell(1, 1, 5), monthNames.Array[shownMonth.Month - 1] + " " + shownMonth.Year, monthYearStyle);
		if (GUI.Button(Cell(6, 1, 1), ">", rightArrowStyle))
			shownMonth = shownMonth.AddMonths(1);
		for (int i = 0; i < 7; ++i)
			GUI.Label(Cell(i, 2, 1), weekdays.Array[i], weekDaysStyle);

		// Days before the first and after the last of the month are empty boxes.
		int first = (int)shownMonth.DayOfWeek;
		int days = DateTime.DaysInMonth(shownMonth.Year, shownMonth.Month);
		for (int i = 0; i < 42; ++i)
		{
			int day = i - first + 1;
			Rect cell = Cell(i % 7, 3 + i / 7, 1);
			if (day < 1 || day > days)
			{
				GUI.Label(cell, "", emptyBoxStyle);
				continue;
			}
			DateTime date = shownMonth.AddDays(day - 1);
			GUIStyle style = date == SelectedDate.Date ? dayButtonSelectedStyle : date == DateTime.Today ? todayButtonStyle : dayButtonStyle;
			if (GUI.Button(cell, day.ToString(), style))
				SelectedDate = date;
		}
	}

	private Rect Cell(int column, int row, int columns)
	{
		return new Rect(left + column * cellWidth, top + row * cellHeight, columns * cellWidth, cellHeight);
	}
}
