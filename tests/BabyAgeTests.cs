/*
 * The tests drive BabyAge through the host's LoadScene. They fill the input fields as a user
 * would, call the click handlers directly and then check the panels, the texts and what
 * PlayerPrefs holds. Most tests begin with LoadEmptyScene so that no stored baby carries over. A
 * second LoadScene without clearing stands in for a relaunch that reads what was saved. Birth
 * dates are mostly taken relative to today, so the expected ages hold on any run date.
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// PlayerPrefs is shared by every test.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class BabyAgeTests {
	static BabyAge LoadEmptyScene (){
		// This must run before LoadScene, because the launch test shows that a freshly loaded
		// scene already reflects whatever is stored.
		PlayerPrefs.DeleteAll ();
		return Program.LoadScene ();
	}

	/// <summary>
	/// The values are written without padding, so 20 March 2024 becomes "20", "3" and "2024", which
	/// is what the Edit test expects back.
	/// </summary>
	static void Fill (BabyAge baby, DateTime born){
		baby.babyNameInputField.text = "Ada";
		baby.dayInputField.text = born.Day.ToString ();
		baby.monthInputField.text = born.Month.ToString ();
		baby.yearInputField.text = born.Year.ToString ();
	}

	static void Save (BabyAge baby, DateTime born){
		Fill (baby, born);
		baby.SetBornDate ();
	}

	[Fact]
	public void LaunchShowsSavedBabyAtOnceAndHidesSplash (){
		var first = LoadEmptyScene ();
		Assert.False (first.panelOverlay.activeSelf);
		// One call switches to girl, as the gender test shows, so the relaunch can expect icon 1
		// and not icon 0.
		first.SetGender ();
		Save (first, DateTime.Today.AddYears (-1));

		// No DeleteAll here: this load must see what the first scene saved.
		var second = Program.LoadScene ();
		Assert.True (second.panelOverlay.activeSelf);
		Assert.True (second.panelSplash.activeSelf);
		Assert.Equal ("Ada", second.nameText.text);
		Assert.Equal (first.ageText.text, second.ageText.text);
		Assert.Equal (first.daysText.text, second.daysText.text);
		Assert.True (second.genderIcon [1].activeSelf);
		Assert.False (second.genderIcon [0].activeSelf);
		var clock = Stopwatch.StartNew ();
		// The splash is still shown right after loading, so the test polls every 50 ms for up to
		// 20 seconds rather than sleeping for a fixed time.
		while (second.panelSplash.activeSelf && clock.Elapsed.TotalSeconds < 20) {
			Thread.Sleep (50);
		}
		Assert.False (second.panelSplash.activeSelf);
	}

	[Fact]
	public void SaveShowsAgeAndDaysCountingTheBirthDay (){
		var baby = LoadEmptyScene ();
		var born = DateTime.Today.AddYears (-2);
		Save (baby, born);
		Assert.True (baby.panelOverlay.activeSelf);
		Assert.Equal ("Ada", baby.nameText.text);
		// The birth day itself counts, so exactly two years back reads 0 months and 1 days, not 0
		// days.
		Assert.Equal ("2 years, 0 months and 1 days", baby.ageText.text);
		// A birth yesterday gives 1 + 1 = 2 days.
		Assert.Equal (((DateTime.Today - born).Days + 1) + " days", baby.daysText.text);
		Assert.True (baby.genderIcon [0].activeSelf);
		Assert.Equal ("Boy", PlayerPrefs.GetString ("gender"));
	}

	[Fact]
	public void SaveWithAnEmptyFieldStoresNothing (){
		var baby = LoadEmptyScene ();
		Fill (baby, DateTime.Today);
		baby.monthInputField.text = "";
		baby.SetBornDate ();
		Assert.False (PlayerPrefs.HasKey ("day"));
		Assert.False (baby.panelOverlay.activeSelf);
	}

	[Fact]
	public void SaveCountsDaysOfABirthEarlierThisMonth (){
		var baby = LoadEmptyScene ();
		// Day 2 or, on the 1st, day 1 keeps the birth inside the current month; on the 15th, day 2
		// gives 13 + 1 = 14 days.
		var born = new DateTime (DateTime.Today.Year, DateTime.Today.Month, Math.Min (2, DateTime.Today.Day));
		Save (baby, born);
		Assert.Equal (((DateTime.Today - born).Days + 1) + " days", baby.daysText.text);
	}

	[Fact]
	public void GenderSwitchesToGirlAndBack (){
		var baby = LoadEmptyScene ();
		baby.SetGender ();
		Assert.True (baby.genderButton [1].activeSelf && baby.genderIcon [1].activeSelf);
		Assert.False (baby.genderButton [0].activeSelf || baby.genderIcon [0].activeSelf);
		Save (baby, DateTime.Today);
		Assert.Equal ("Girl", PlayerPrefs.GetString ("gender"));
		baby.SetGender ();
		Assert.True (baby.genderButton [0].activeSelf && baby.genderIcon [0].activeSelf);
		Assert.False (baby.genderButton [1].activeSelf || baby.genderIcon [1].activeSelf);
	}

	[Fact]
	public void EditFillsTheFieldsWithTheSavedValues (){
		var baby = LoadEmptyScene ();
		Save (baby, new DateTime (2024, 3, 20));
		var age = baby.ageText.text;
		// Emptying the fields proves that Edit, not leftover input, refills them.
		baby.babyNameInputField.text = baby.dayInputField.text = baby.monthInputField.text = baby.yearInputField.text = "";
		baby.Edit ();
		Assert.False (baby.panelOverlay.activeSelf);
		Assert.Equal (new [] { "Ada", "20", "3", "2024" }, new [] { baby.babyNameInputField.text, baby.dayInputField.text, baby.monthInputField.text, baby.yearInputField.text });
		baby.SetBornDate ();
		Assert.True (baby.panelOverlay.activeSelf);
		Assert.Equal (age, baby.ageText.text);

		// A bad edit stores nothing: the saved baby still shows at the next launch.
		baby.dayInputField.text = "x";
		Assert.Throws<FormatException> (baby.SetBornDate);
		baby.dayInputField.text = "20";
		// "13" parses as a number, so this failure comes from the date being out of range rather
		// than from parsing.
		baby.monthInputField.text = "13";
		Assert.Throws<ArgumentOutOfRangeException> (baby.SetBornDate);
		// A fresh load still shows the earlier age, so neither failed save replaced what was
		// stored.
		Assert.Equal (age, Program.LoadScene ().ageText.text);
	}
}
