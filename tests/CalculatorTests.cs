/*
 * Checks the sobriety calculator scene: the date and day texts, the calendar that is drawn with
 * GUI.Label and GUI.Button, the calendar toggle, the layout scale per platform and screen, and the
 * Calculator preference. Device.Tap names a button by its drawn text, which GUI.Button wraps in
 * brackets, so "[1]" is day 1 and "[]" is the button with empty text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CalculatorTests
{
	static string Text(string name) { return Device.Get<TextMesh>(name).text; }
	static EasyCalendar Calendar() { return Device.Get<CalendarPrefab>("Calendar").calendar; }

	[Fact]
	public void CalculatorShowsTheDaysAndYearsSinceThePickedDate()
	{
		Device.Install();
		Device.Start();
		Assert.Equal("Sobriety Calculator", Text("Header"));
		Assert.Equal(DateTime.Now.ToString("dd MMM yyyy"), Text("TodayBg"));
		// This is the first day of the current month: on the 20th, AddDays(1 - 20) steps back 19
		// days.
		DateTime first = DateTime.Today.AddDays(1 - DateTime.Today.Day);
		Device.Tap("[]");
		Device.Tap("[1]");
		Assert.Equal(first.ToString("dd MMM yyyy"), Text("Entry"));
		Assert.Equal("" + (DateTime.Today - first).Days, Text("DaysBg"));
		Assert.Equal("0", Text("Years"));

		for (int i = 0; i < 13; ++i)
			Device.Tap("[<]");
		Device.Tap("[1]");
		DateTime earlier = first.AddMonths(-13);
		Assert.Equal("" + (DateTime.Today - earlier).Days, Text("Days"));
		// The years are total days / 365 formatted "#.0", so 400 days shows "1.1".
		Assert.Equal(((DateTime.Now - earlier).TotalDays / 365).ToString("#.0"), Text("YearsBg"));
	}

	[Fact]
	public void CalendarStepsThroughMonthsAndSelectsATappedDay()
	{
		Device.Install();
		Device.Start();
		Device.Tap("[]");
		Device.Tap("[>]");
		DateTime next = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(1);
		Assert.Contains(Host.drawn, d => d.text == Calendar().monthNames.Array[next.Month - 1] + " " + next.Year);
		// This finds the weekday label in the same column as the "[1]" button, which must be the
		// weekday of the 1st, and it is drawn at y 90.
		Rect weekday = Host.drawn.First(d => d.text == Calendar().weekdays.Array[(int)next.DayOfWeek] && d.place.x == Host.drawn.First(e => e.text == "[1]").place.x).place;
		Assert.Equal(90, weekday.y);
		// Only drawn buttons whose text is "[" followed by a digit are counted, which leaves out
		// "[<]", "[>]" and "[]".
		Assert.Equal(DateTime.DaysInMonth(next.Year, next.Month), Host.drawn.Count(d => d.text?.StartsWith("[") == true && char.IsDigit(d.text[1])));
		Device.Tap("[15]");
		Assert.Equal(next.AddDays(14), Calendar().SelectedDate);
		Device.Tap("[<]");
		Device.Tap("[<]");
		DateTime before = next.AddMonths(-2);
		Assert.Contains(Host.drawn, d => d.text == Calendar().monthNames.Array[before.Month - 1] + " " + before.Year);
	}

	[Fact]
	public void CalendarButtonOpensAndCloses()
	{
		Device.Install();
		Device.Start();
		GameObject button = Device.Get("CalendarButton");
		button.Send("Toggle");
		Assert.True(Calendar().IsOpen());
		button.Send("Toggle");
		Assert.False(Calendar().IsOpen());
		// With blockIfOpen set, two toggles from closed leave the calendar open, because the
		// second toggle does not close it.
		button.GetComponent<CalendarOpen>().blockIfOpen = true;
		button.Send("Toggle");
		button.Send("Toggle");
		Assert.True(Calendar().IsOpen());
	}

	[Fact]
	public void RetinaIPadLaysTheCalendarOutAtScaleTwo()
	{
		// A Retina iPad size on iPhonePlayer gives scale 2, while a smaller iPad, or Android at
		// the same size, gives 1.
		var cases = new[] {
			(RuntimePlatform.IPhonePlayer, 1536, 2048, 2),
			(RuntimePlatform.IPhonePlayer, 768, 1024, 1),
			(RuntimePlatform.Android, 1536, 2048, 1),
		};
		foreach ((RuntimePlatform platform, int width, int height, int scale) in cases)
		{
			Device.Install(platform, width, height);
			Device.Start();
			Host.Frame();
			Assert.Equal(scale, Calendar().scale);
			Assert.Contains((new Rect(10, 10, 50 * scale, 40 * scale), "[]"), Host.drawn);
		}
	}

	[Fact]
	public void CalculatorSettingIsKeptAndFlippedByTheCheckbox()
	{
		Device.Install();
		Device.Start();
		// A fresh install reads 2 for Calculator, which shows as checked, and one click stores 1.
		Assert.Equal(2, PlayerPrefs.GetInt("Calculator"));
		Assert.True(Device.Get<UICheckbox>("Checkbox").isChecked);
		Device.Get("Checkbox").Send("OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Calculator"));

		Host.Launch(Host.root);
		Device.Start();
		Assert.False(Device.Get("Calculator").activeInHierarchy);
		Assert.False(Device.Get<UICheckbox>("Checkbox").isChecked);
	}

	[Fact]
	public void TitleLabelShowsItsText()
	{
		Device.Install();
		Device.Start();
		Assert.Equal("Days since", Device.Get<UILabel>("Title").text);
	}
}
