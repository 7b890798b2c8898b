/*
 * Stores a baby's name, gender and birth date from input fields in PlayerPrefs, then shows the
 * baby's age as years, months and days and as a total day count. Start sets the storage keys,
 * hides the splash after two seconds and loads any saved record. GetBornDate reads the stored
 * values, CountDays derives the age from them, and GetGender prints the results and shows the
 * overlay, so CountDays must run first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BabyAge : MonoBehaviour{

	[Header ("Inputs")]
	public InputField dayInputField;
	public InputField monthInputField;
	public InputField yearInputField;
	public InputField babyNameInputField;
	public int day;
	public int month;
	public int year;
	public int days;
	public string savedDayKey;
	public string savedMonthKey;
	public string savedYearKey;
	public string genderKey;
	public string babyNameKey;
	public string gender;
	public string babyName;
	public int savedDay;
	public int savedMonth;
	public int savedYear;

	[Header("Panels")]
	public GameObject panelOverlay;
	public GameObject panelSplash;

	[Header ("Texts")]
	public Text nameText;
	public Text ageText;
	public Text daysText;

	[Header ("Gender")]
	public GameObject[] genderButton;
	public GameObject[] genderIcon;

	[Header ("Count")]
	public int daysBornYear;
	public int daysCurrentYear;
	public int daysOtherYear;

	/// <summary>
	/// The keys must be set before GetBornDate reads PlayerPrefs with them. Gender starts as Boy,
	/// so SetBornDate's gender check passes even if SetGender is never pressed.
	/// </summary>
	void Start(){
		gender = "Boy";

		savedDayKey = "day";
		savedMonthKey = "month";
		savedYearKey = "year";
		genderKey = "gender";
		babyNameKey = "babyName";

		StartCoroutine (Splash ());
		GetBornDate ();
	}

	IEnumerator Splash(){
		yield return new WaitForSeconds (2.0f);
		panelSplash.SetActive (false);
	}

	public void Quit(){
		Application.Quit ();
	}

	public void SetBornDate(){
		// Convert.ToInt32 throws on text that isn't a whole number, so nothing is stored in that
		// case either.
		if (dayInputField.text != string.Empty && monthInputField.text != string.Empty && yearInputField.text != string.Empty && gender != string.Empty && babyNameInputField.text != string.Empty) {
			day =  System.Convert.ToInt32 (dayInputField.text);
			month = System.Convert.ToInt32 (monthInputField.text);
			year = System.Convert.ToInt32(yearInputField.text);
			// Throws on a date that does not exist, before anything stored is touched.
			new DateTime (year, month, day);
			// DeleteAll clears every PlayerPrefs key of the app, not only the five written below.
			PlayerPrefs.DeleteAll ();
			babyName = babyNameInputField.text;

			PlayerPrefs.SetInt (savedDayKey, day);
			PlayerPrefs.SetInt (savedMonthKey, month);
			PlayerPrefs.SetInt (savedYearKey, year);
			PlayerPrefs.SetString(genderKey, gender);
			PlayerPrefs.SetString(babyNameKey, babyName);

			PlayerPrefs.Save ();

			GetBornDate ();

		}
	}

	void GetBornDate(){
		// SetBornDate writes all five keys together, so only a complete record is shown; otherwise
		// the texts and the overlay are left as they are.
		if (PlayerPrefs.HasKey (savedDayKey) && PlayerPrefs.HasKey (savedMonthKey) && PlayerPrefs.HasKey (savedYearKey) && PlayerPrefs.HasKey(genderKey) && PlayerPrefs.HasKey(babyNameKey)) {
			savedDay = PlayerPrefs.GetInt (savedDayKey);
			savedMonth = PlayerPrefs.GetInt (savedMonthKey);
			savedYear = PlayerPrefs.GetInt (savedYearKey);
			babyName = PlayerPrefs.GetString(babyNameKey);

			CountDays ();

			GetGender ();
		}
	}

	void CountDays(){
		// daysCurrentYear and daysOtherYear grow with +=, so clearing them keeps a second run from
		// adding to the first.
		day = 0;
		days = 0;
		daysBornYear = 0;
		daysCurrentYear = 0;
		daysOtherYear = 0;

		// DateTime.DaysInMonth throws if the saved month is outside 1-12 or the year is outside
		// 1-9999. SetBornDate stores only dates that exist.
		int daysInMonth = DateTime.DaysInMonth (savedYear, savedMonth);
		// Days left in the birth month after the birth day, plus today's day. For example,
		// born on the 20th of a 30-day month and today is the 5th: 5 + (30 - 20) = 15.
		int daysLeft = DateTime.Now.Day + (daysInMonth - savedDay);

		if (DateTime.Now.Month > savedMonth) {
			year = DateTime.Now.Year - savedYear;
			// Born the 20th of month 4 (30 days), today the 5th of month 6: daysLeft = 15, month =
			// 6 - 5 + 0 = 1, day = 15 % 30 + 1 = 16.
			month = DateTime.Now.Month - (savedMonth + 1) + Math.Abs(daysLeft / daysInMonth);
			day = ((daysLeft % daysInMonth) + daysInMonth) % daysInMonth + 1;										// modulo always positive
		} else if (DateTime.Now.Month == savedMonth) {
			// Born the 10th, today the 14th: 0 months and day = 5. Born the 20th of a 30-day
			// month, today the 5th: 11 months, day = 30 - 15 + 1 = 16, and the year is one lower.
			if (DateTime.Now.Day >= savedDay) {
				year = DateTime.Now.Year - savedYear;
				month = 0;
				day = DateTime.Now.Day - savedDay + 1;
			} else {
				year = DateTime.Now.Year - 1 - savedYear;
				month = 11;
				day = daysInMonth - (savedDay - DateTime.Now.Day) + 1;
			}
		} else {
			year = DateTime.Now.Year - 1 - savedYear;
			month = DateTime.Now.Month + (11 - savedMonth) + Math.Abs(daysLeft / daysInMonth);
			day = ((daysLeft % daysInMonth) + daysInMonth) % daysInMonth + 1;										// modulo always positive
		}

		// days counts both the birth day and today. Born March 30, today May 2 of the same year:
		// 31 - 30 + 1 = 2, plus 30 for April, plus 2 gives 34.
		if (savedYear == DateTime.Now.Year) {
			for (int i = savedMonth; i < DateTime.Now.Month; i++) {
				if (i == savedMonth) {
					days = DateTime.DaysInMonth (savedYear, i) - savedDay + 1;
				} else {
					days = days + DateTime.DaysInMonth (savedYear, i);
				}
			}
			if (savedMonth == DateTime.Now.Month) {
				days = 1 - savedDay;
			}
			days = days + DateTime.Now.Day;
		} else {
			// The birth year counts from the birth day through December, the years between add
			// every month, and the current year adds the months before this one. DaysInMonth is
			// given each year i, so leap years are counted.
			for (int i = savedYear; i <= DateTime.Now.Year; i++) {
				if (i == savedYear) {
					for (int j = savedMonth; j <= 12; j++) {
						if (j == savedMonth) {
							daysBornYear = DateTime.DaysInMonth (i, j) - savedDay + 1;
						} else {
							daysBornYear = daysBornYear + DateTime.DaysInMonth (i, j);
						}
					}
				} else if (i == DateTime.Now.Year) {
					for (int j = 1; j < DateTime.Now.Month; j++) {
						daysCurrentYear = daysCurrentYear + DateTime.DaysInMonth (i, j);
					}
				} else {
					for (int j = 1; j <= 12; j++) {
						daysOtherYear = daysOtherYear + DateTime.DaysInMonth (i, j);
					}
				}
			}
			days = daysBornYear + daysCurrentYear + daysOtherYear + DateTime.Now.Day;
		}
	}


	public void SetGender(){
		// The choice depends on which button is showing. Both arrays need at least two entries.
		if (genderButton [0].activeSelf == true) {
			gender = "Girl";
			genderButton [0].SetActive (false);
			genderButton [1].SetActive (true);
			genderIcon [0].SetActive (false);
			genderIcon [1].SetActive (true);
		} else {
			gender = "Boy";
			genderButton [0].SetActive (true);
			genderButton [1].SetActive (false);
			genderIcon [0].SetActive (true);
			genderIcon [1].SetActive (false);
		}
	}

	void GetGender(){
		gender = PlayerPrefs.GetString(genderKey);
		// Any stored value other than Boy shows the second icon.
		if (gender == "Boy") {
			genderIcon [0].SetActive (true);
			genderIcon [1].SetActive (false);
		} else {
			genderIcon [0].SetActive (false);
			genderIcon [1].SetActive (true);
		}
		nameText.text = babyName;
		ageText.text = year.ToString ()+ " years, "+month.ToString()+ " months and "+ day.ToString()+ " days";
		daysText.text = days.ToString () + " days";
		panelOverlay.SetActive (true);

	}


	/// <summary>
	/// Returns to the input form, filled with the saved values so they can be stored again.
	/// </summary>
	public void Edit(){
		days = 0;
		day = 0;
		babyNameInputField.text = babyName;
		dayInputField.text = savedDay.ToString ();
		monthInputField.text = savedMonth.ToString ();
		yearInputField.text = savedYear.ToString ();
		if (gender == "Boy") {
			genderIcon [0].SetActive (true);
			genderIcon [1].SetActive (false);
			genderButton [0].SetActive (true);
			genderButton [1].SetActive (false);
		} else {
			genderIcon [0].SetActive (false);
			genderIcon [1].SetActive (true);
			genderButton [0].SetActive (false);
			genderButton [1].SetActive (true);
		}
		panelOverlay.SetActive (false);
	}
}
