/*
 * Lets one or two players pick a country, skin color and gender for their character, keeping six
 * private selections (three per player) that LoadValues reads from Prefs on Init and SaveValues
 * writes back after changes. Each arrow button updates the matching selection and raises a static
 * event carrying the value and an isPlayer2 flag, so listeners can redraw that player's character;
 * it also refreshes the flag or gender label. Randomize runs as a MovementEffects coroutine: it
 * jumps to random values, then steps through the arrow handlers to animate a shuffle, and it has a
 * small chance of ending on the easter-egg character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MovementEffects;

public class UIPanelSelectPlayer : MonoBehaviour
{
	public RectTransform lockersLeft;
	public RectTransform lockersRight;

	public GameObject singlePlayer;
	public GameObject doublePlayer;

	public Image flagImage;
	public Image flagImageP1;
	public Image flagImageP2;

	public TextMeshProUGUI maleFemale;
	public TextMeshProUGUI maleFemaleP1;
	public TextMeshProUGUI maleFemaleP2;

	private Country selectedCountry;
	private SkinColor selectedSkinColor;
	private Gender selectedGender;

	private Country selectedCountryP2;
	private SkinColor selectedSkinColorP2;
	private Gender selectedGenderP2;

	/// <summary>
	/// The events are static, so a listener can subscribe without a reference to this panel. Calls
	/// for player 1 leave out isPlayer2, which defaults to false.
	/// </summary>
	public delegate void SkinColorChanged(SkinColor color, bool isPlayer2 = false);
	public static event SkinColorChanged OnSkinColorChanged;

	public delegate void CountryChanged(Country country, bool isPlayer2 = false);
	public static event CountryChanged OnCountryChanged;

	public delegate void GenderChanged(Gender gender, bool isPlayer2 = false);
	public static event GenderChanged OnGenderChanged;

	//******************************************************************************

	public void Init()
	{
		if (GameState.Is2PlayerGame)
		{
			singlePlayer.SetActive(false);
			doublePlayer.SetActive(true);

			// The two-player layout pushes the locker art further out on both sides (-666/710)
			// than the single-player layout (-555/620).
			lockersLeft.anchoredPosition = new Vector2(-666f, -50f);
			lockersRight.anchoredPosition = new Vector2(710f, -50f);
		}
		else
		{
			singlePlayer.SetActive(true);
			doublePlayer.SetActive(false);

			lockersLeft.anchoredPosition = new Vector2(-555f, -50f);
			lockersRight.anchoredPosition = new Vector2(620f, -50f);
		}
		
		// LoadValues must run first, because the event, flag and label calls below read the fields
		// it restores or the Prefs it mirrors.
		LoadValues();
		SetMenuPlayers();
		SetFlag();
		SetFlag(true);
		SetGender();
		SetGender(true);
	}

	private void SetMenuPlayers()
	{
		// Each event is raised for both players even in single-player mode. Each is guarded by a
		// null check because a static event with no subscribers is null.
		if (OnSkinColorChanged != null)
		{
			OnSkinColorChanged(selectedSkinColor);
			OnSkinColorChanged(selectedSkinColorP2, true);
		}
		if (OnGenderChanged != null)
		{
			OnGenderChanged(selectedGender);
			OnGenderChanged(selectedGenderP2, true);
		}
		if (OnCountryChanged != null)
		{
			OnCountryChanged(selectedCountry);
			OnCountryChanged(selectedCountryP2, true);
		}
	}

	//******************************************************************************
	// BUTTONS
	//******************************************************************************

	public void ButtonBack()
	{
		// Saving before switching panels keeps Prefs current for the next Init.
		SaveValues();
		UIMainMenu.Instance.ShowSelectMode();
	}

	public void ButtonConfirm()
	{
		SaveValues();
		UIMainMenu.Instance.ShowSelectDiscipline();
	}

	public void ButtonSkinPrev(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			// When player 1 is the easter-egg character, a skin arrow leaves it: the country
			// becomes Independent and a fresh randomize takes over. The early return skips
			// SaveValues here, and the coroutine saves when it ends.
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			else
			{
				// Steps backward through the skins from White to Latino, wrapping White round to
				// Latino. EasterEgg is never reached by stepping.
				if (selectedSkinColor == SkinColor.White)
				{
					selectedSkinColor = SkinColor.Latino;
				}
				else
				{
					selectedSkinColor--;
				}
				if (OnSkinColorChanged != null)
				{
					OnSkinColorChanged(selectedSkinColor, isPlayer2);
				}
			}
		}
		else
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			else
			{
				if (selectedSkinColorP2 == SkinColor.White)
				{
					selectedSkinColorP2 = SkinColor.Latino;
				}
				else
				{
					selectedSkinColorP2--;
				}
				if (OnSkinColorChanged != null)
				{
					OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
				}
			}
		}
		SaveValues();
	}

	public void ButtonSkinNext(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			else
			{
				// EasterEgg also wraps to White, so an easter-egg skin rejoins the normal cycle on
				// the next press.
				if (selectedSkinColor == SkinColor.Latino || selectedSkinColor == SkinColor.EasterEgg)
				{
					selectedSkinColor = SkinColor.White;
				}
				else
				{
					selectedSkinColor++;
				}
				if (OnSkinColorChanged != null)
				{
					OnSkinColorChanged(selectedSkinColor, isPlayer2);
				}
			}
		}
		else
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			else
			{
				if (selectedSkinColorP2 == SkinColor.Latino || selectedSkinColorP2 == SkinColor.EasterEgg)
				{
					selectedSkinColorP2 = SkinColor.White;
				}
				else
				{
					selectedSkinColorP2++;
				}
				if (OnSkinColorChanged != null)
				{
					OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
				}
			}
		}
		SaveValues();
	}

	public void ButtonGenderPrev(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			// Gender is flipped against the stored value, not the field: a stored 0 selects Female
			// and anything else selects Male. Prev and Next do the same thing, and SaveValues
			// writes the new value each time, so repeated presses alternate.
			if (Prefs.GetInt("Gender") == 0)
			{
				selectedGender = Gender.Female;
			}
			else
			{
				selectedGender = Gender.Male;
			}
			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGender, isPlayer2);
			}
		}
		else
		{
			if (Prefs.GetInt("Gender_2") == 0)
			{
				selectedGenderP2 = Gender.Female;
			}
			else
			{
				selectedGenderP2 = Gender.Male;
			}
			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGenderP2, isPlayer2);
			}
		}
		// SaveValues must come before SetGender, because SetGender reads the label's value from
		// Prefs, not from the field.
		SaveValues();
		SetGender(isPlayer2);
	}

	public void ButtonGenderNext(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			if (Prefs.GetInt("Gender") == 0)
			{
				selectedGender = Gender.Female;
			}
			else
			{
				selectedGender = Gender.Male;
			}
			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGender, isPlayer2);
			}
		}
		else
		{

			if (Prefs.GetInt("Gender_2") == 0)
			{
				selectedGenderP2 = Gender.Female;
			}
			else
			{
				selectedGenderP2 = Gender.Male;
			}
			if (OnGenderChanged != null)
			{
				OnGenderChanged(selectedGenderP2, isPlayer2);
			}
		}
		SaveValues();
		SetGender(isPlayer2);
	}

	public void ButtonCountryPrev(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			// Pressing a country arrow while on the easter-egg country starts a new randomize
			// instead of stepping.
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				ButtonRandomize(false);
				return;
			}
			else
			{
				// ResourcesHolder decides the country order and how it wraps.
				selectedCountry = ResourcesHolder.Instance.GetPrevCountry(selectedCountry);
				if (OnCountryChanged != null)
				{
					OnCountryChanged(selectedCountry, isPlayer2);
				}
			}
		}
		else
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			else
			{
				selectedCountryP2 = ResourcesHolder.Instance.GetPrevCountry(selectedCountryP2);
				if (OnCountryChanged != null)
				{
					OnCountryChanged(selectedCountryP2, isPlayer2);
				}
			}
		}
		SetFlag(isPlayer2);
		SaveValues();
	}

	public void ButtonCountryNext(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			if (selectedCountry == Country.ZzzEasterEgg)
			{
				selectedCountry = Country.Independent;
				ButtonRandomize(false);
				return;
			}
			else
			{
				selectedCountry = ResourcesHolder.Instance.GetNextCountry(selectedCountry);
				if (OnCountryChanged != null)
				{
					OnCountryChanged(selectedCountry, isPlayer2);
				}
			}
		}
		else
		{
			if (selectedCountryP2 == Country.ZzzEasterEgg)
			{
				selectedCountryP2 = Country.Independent;
				ButtonRandomize(true);
				return;
			}
			else
			{
				selectedCountryP2 = ResourcesHolder.Instance.GetNextCountry(selectedCountryP2);
				if (OnCountryChanged != null)
				{
					OnCountryChanged(selectedCountryP2, isPlayer2);
				}
			}
		}

		SetFlag(isPlayer2);
		SaveValues();
	}

	/// <summary>
	/// Player 1's flag is written to both flagImage and flagImageP1, so it shows in whichever
	/// layout is active.
	/// </summary>
	private void SetFlag(bool isPlayer2 = false)
	{
		if (isPlayer2)
		{
			flagImageP2.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountryP2);
		}
		else
		{
			flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountry);
			flagImageP1.sprite = ResourcesHolder.Instance.GetFlagForCountry(selectedCountry);
		}
	}

	/// <summary>
	/// Labels come from Prefs, where 0 means Male, so the text matches what was last saved.
	/// </summary>
	private void SetGender(bool isPlayer2 = false)
	{
		if (isPlayer2)
		{
			if (Prefs.GetInt("Gender_2") == 0)
				maleFemaleP2.text = "Male";
			else
				maleFemaleP2.text = "Female";
		}
		else
		{
			if (Prefs.GetInt("Gender") == 0)
			{
				maleFemale.text = "Male";
				maleFemaleP1.text = "Male";
			}
			else
			{

				maleFemale.text = "Female";
				maleFemaleP1.text = "Female";
			}
		}
	}

	public void ButtonRandomize(bool isPlayer2)
	{
		// The coroutine runs through Timing, so the shuffle plays out over frames while the button
		// handler returns at once.
		Timing.RunCoroutine(Randomize(isPlayer2));
	}

	private IEnumerator<float> Randomize(bool isPlayer2)
	{
		if (!isPlayer2)
		{
			// Random.Range with ints excludes its upper bound, so this picks any skin before
			// EasterEgg, gender 0 or 1, and any country before ZzzEasterEgg.
			selectedSkinColor = (SkinColor)Random.Range(0, (int)SkinColor.EasterEgg);
			selectedGender = (Gender)Random.Range(0, 2);
			selectedCountry = (Country)Random.Range(0, (int)Country.ZzzEasterEgg);
		}
		else
		{
			selectedSkinColorP2 = (SkinColor)Random.Range(0, (int)SkinColor.EasterEgg);
			selectedGenderP2 = (Gender)Random.Range(0, 2);
			selectedCountryP2 = (Country)Random.Range(0, (int)Country.ZzzEasterEgg);
		}

		// The shuffle lasts 10 to 24 steps. With rand 10, the loop sees 9 down to 0 after its
		// decrement: gender flips at 9, 6, 3 and 0 (four times), skin advances at 8, 6, 4, 2 and 0
		// (five times), and country advances all ten times. Each step plays a swipe sound and
		// waits 0.05 s.
		int rand = Random.Range(10, 25);
		while (rand > 0)
		{
			rand--;

			if (rand % 3 == 0)
			{
				ButtonGenderNext(isPlayer2);
			}
			if (rand % 2 == 0)
			{
				ButtonSkinNext(isPlayer2);
			}
			ButtonCountryNext(isPlayer2);

			AudioController.Instance.PlayRandomSwipe();
			yield return Timing.WaitForSeconds(0.05f);
		}

		// Random.value above 0.96 gives roughly a 4% chance of the easter-egg character.
		if (Random.value > 0.96f)
		{
			Debug.Log("Randomized Easter Egg");
			SetEasterEggCharacter(isPlayer2);
		}

		SaveValues();
	}

	/// <summary>
	/// Puts the easter-egg country and skin on one player, plays its sound, raises both events and
	/// refreshes the flag. Gender stays as the shuffle left it, and the caller saves afterwards.
	/// </summary>
	private void SetEasterEggCharacter(bool isPlayer2)
	{
		AudioController.Instance.PlayAlienEasterEgg();
		if (!isPlayer2)
		{
			selectedCountry = Country.ZzzEasterEgg;
			selectedSkinColor = SkinColor.EasterEgg;

			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountry, isPlayer2);
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColor, isPlayer2);
			}
		}
		else
		{
			selectedCountryP2 = Country.ZzzEasterEgg;
			selectedSkinColorP2 = SkinColor.EasterEgg;

			if (OnCountryChanged != null)
			{
				OnCountryChanged(selectedCountryP2, isPlayer2);
			}
			if (OnSkinColorChanged != null)
			{
				OnSkinColorChanged(selectedSkinColorP2, isPlayer2);
			}
		}
		SetFlag(isPlayer2);
	}

	private void LoadValues()
	{
		// Restores all six selections, for both players whatever the mode, from the same keys that
		// SaveValues writes.
		selectedCountry = (Country)Prefs.GetInt("Country");
		selectedSkinColor = (SkinColor)Prefs.GetInt("SkinColor");
		selectedGender = (Gender)Prefs.GetInt("Gender");

		selectedCountryP2 = (Country)Prefs.GetInt("Country_2");
		selectedSkinColorP2 = (SkinColor)Prefs.GetInt("SkinColor_2");
		selectedGenderP2 = (Gender)Prefs.GetInt("Gender_2");
	}

	private void SaveValues()
	{
		Prefs.SetInt("Country", (int)selectedCountry);
		Prefs.SetInt("SkinColor", (int)selectedSkinColor);
		Prefs.SetInt("Gender", (int)selectedGender);

		Prefs.SetInt("Country_2", (int)selectedCountryP2);
		Prefs.SetInt("SkinColor_2", (int)selectedSkinColorP2);
		Prefs.SetInt("Gender_2", (int)selectedGenderP2);
	}
}
