/*
 * Serializable skin configuration for an EasyCalendar: textures for the icon, arrows and
 * backgrounds, per-element text settings, and editable month and weekday labels.
 * SkinTextures.LoadTextures fills its texture fields through EasyCalendar.LoadTexture2D, passing a
 * fixed asset name together with the skin name, and then hands off to Backgrounds.LoadTextures.
 * ApplyTextures writes whatever those fields hold into the calendar's GUIStyles via
 * EasyCalendar.SetStyleBackGround. The textures that get applied therefore depend on LoadTextures,
 * or serialized values, having set the fields first.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class SkinHolder : ScriptableObject{
	public SkinTextures skinData;
}

[Serializable]
public class SkinTextures
{
	public Texture2D calendarIcon;
	public Texture2D leftArrow;
	public Texture2D leftArrowHover;
	public Texture2D rightArrow;
	public Texture2D rightArrowHover;
	public Backgrounds backgrounds = new Backgrounds();
	
	[Serializable]
	public class Backgrounds
	{
		public Texture2D main;
		public Texture2D emptyBox; 
		public TextSettings iconLabel = new TextSettings();
		public TextSettings day = new TextSettings();
		public TextSettings dayHover = new TextSettings();
		public TextSettings daySelected = new TextSettings();
		public TextSettings today;
		public TextSettings monthYear = new TextSettings();
		public TextSettings weekday;
		
		/// <summary>
		/// Loads only the two plain textures and leaves the TextSettings fields as they are.
		/// </summary>
		public void LoadTextures(string skinName)
		{
			main = EasyCalendar.LoadTexture2D("calendar_background", skinName);
			emptyBox = EasyCalendar.LoadTexture2D("calendar_background_empty_box", skinName);
		}
		
		public void ApplyTextures(EasyCalendar c)
		{
			EasyCalendar.SetStyleBackGround(c.displayTextStyle, iconLabel);
			EasyCalendar.SetStyleBackGround(c.backgroundStyle, main);
			EasyCalendar.SetStyleBackGround(c.monthYearStyle, monthYear);
			EasyCalendar.SetStyleBackGround(c.weekDaysStyle, weekday);
			EasyCalendar.SetStyleBackGround(c.emptyBoxStyle, emptyBox);
			// Calls that pass four values set per-state backgrounds. The day and selected styles
			// share dayHover in their second and third positions, while today keeps its own
			// texture everywhere except the second.
			EasyCalendar.SetStyleBackGround(c.dayButtonStyle, day, dayHover, dayHover, day);
			EasyCalendar.SetStyleBackGround(c.todayButtonStyle, today, dayHover, today, today);
			EasyCalendar.SetStyleBackGround(c.dayButtonSelectedStyle, daySelected, dayHover, dayHover, daySelected);
		}
	}
	
	public void LoadTextures(string skinName)
	{
		calendarIcon = EasyCalendar.LoadTexture2D("calendar_icon", skinName);
		leftArrow = EasyCalendar.LoadTexture2D("calendar_left_arrow", skinName);
		leftArrowHover = EasyCalendar.LoadTexture2D("calendar_left_arrow_hover", skinName);
		rightArrow = EasyCalendar.LoadTexture2D("calendar_right_arrow", skinName);
		rightArrowHover = EasyCalendar.LoadTexture2D("calendar_right_arrow_hover", skinName);
		
		// The nested backgrounds load with the same skin name, so one call covers every Texture2D
		// field of both classes.
		backgrounds.LoadTextures(skinName);
	}
	
	public void ApplyTextures(EasyCalendar c)
	{
		EasyCalendar.SetStyleBackGround(c.iconStyle,calendarIcon);
		EasyCalendar.SetStyleBackGround(c.leftArrowStyle, leftArrow, leftArrowHover, leftArrow, leftArrow);
		EasyCalendar.SetStyleBackGround(c.rightArrowStyle, rightArrow, rightArrowHover, rightArrow, rightArrow);
		
		backgrounds.ApplyTextures(c);
	}
}

[Serializable]
public class Size{
	public float width;
	public float height;
	
	public Size(float w, float h)
	{
		width = w;
		height = h;
	}
}

[Serializable]
public class MonthNames
{
	public string month0 = "January";
	public string month1 = "February";
	public string month2 = "March";
	public string month3 = "April";
	public string month4 = "May";
	public string month5 = "June";
	public string month6 = "July";
	public string month7 = "August";
	public string month8 = "September";
	public string month9 = "October";
	public string month10 = "November";
	public string month11 = "December";
	
	/// <summary>
	/// Reused buffer: Array rewrites all twelve entries from the month fields on each read and
	/// returns this same instance. Edits to the fields show up on the next read, and any changes a
	/// caller makes to the returned array are overwritten. Index 0 is month0.
	/// </summary>
	private string[] array = new string[12]{"","","","","","","","","","","",""};
	
	public string[] Array{
		get{
			array[0] = month0;
			array[1] = month1;
			array[2] = month2;
			array[3] = month3;
			array[4] = month4;
			array[5] = month5;
			array[6] = month6;
			array[7] = month7;
			array[8] = month8;
			array[9] = month9;
			array[10] = month10;
			array[11] = month11;
			return array;
		}
	}
}

[Serializable]
public class Weekdays
{
	public string day0 = "S";
	public string day1 = "M";
	public string day2 = "T";
	public string day3 = "W";
	public string day4 = "T";
	public string day5 = "F";
	public string day6 = "S";
	
	/// <summary>
	/// Same scheme as MonthNames but with seven entries, with day0 at index 0.
	/// </summary>
	private string[] array = new string[7]{"","","","","","",""};
	
	public string[] Array{
		get{
			array[0] = day0;
			array[1] = day1;
			array[2] = day2;
			array[3] = day3;
			array[4] = day4;
			array[5] = day5;
			array[6] = day6;
			return array;
		}
	}
}

[Serializable]
public class TextSettings{
	public Font font;
	public int fontSize;
	public Color textColor;
	public Texture2D background;
	
	/// <summary>
	/// Used by the field initializers in Backgrounds, which start with a null font and background,
	/// size 0 and the default color.
	/// </summary>
	public TextSettings(){}
	public TextSettings(Font f, int fontSize, Color c, Texture2D bg)
	{
		this.font = f;
		this.fontSize=fontSize;
		this.textColor = c;
		this.background = bg;
	}
}
