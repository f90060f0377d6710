/*
 * Shows a customizable character in the menu for player 1 or player 2. On Awake it loads skin,
 * country and gender from stored preferences, with player 2 using the keys that have the _2
 * suffix. While enabled, it follows changes broadcast by the player selection panel. Each setter
 * ignores calls whose player flag differs from this instance, so one broadcast updates only the
 * matching character.
 */
using UnityEngine;

using UnityEngine.UI;

public class PlayerMainMenu : MonoBehaviour {
    public bool isPlayer2 = false;

    public Image bodyRenderer;
    public Image shirtRenderer;
    public Image shortsRenderer;

    public Animator animator;

    public RuntimeAnimatorController animMale;
    public RuntimeAnimatorController animFemale;

    [HideInInspector] public CountryScriptable countryScriptable;

    protected virtual void Awake() {
        if (isPlayer2) {
            // Passes this instance's own flag so the guard in each setter lets the stored values
            // through.
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor_2"), true);
            SetCountry((Country)Prefs.GetInt("Country_2"), true);
            SetGender((Gender)Prefs.GetInt("Gender_2"), true);
        } else {
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor"), false);
            SetCountry((Country)Prefs.GetInt("Country"), false);
            SetGender((Gender)Prefs.GetInt("Gender"), false);
        }
    }

    private void OnEnable() {
        UIPanelSelectPlayer.OnCountryChanged += SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged += SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged += SetGender;
    }

    private void OnDisable() {
        UIPanelSelectPlayer.OnCountryChanged -= SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged -= SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged -= SetGender;
    }

    public void SetCountry(Country country, bool isPlayer2 = false) {
        // Example: a change sent with isPlayer2 true is skipped by the player 1 character and
        // applied by the player 2 character.
        if (this.isPlayer2 != isPlayer2) return;

        // The shirt and shorts materials both come from the country's asset.
        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);

        shirtRenderer.material = countryScriptable.ShirtMaterial;
        shortsRenderer.material = countryScriptable.ShortsMaterial;
    }

    public void SetSkinColor(SkinColor color, bool isPlayer2 = false) {
        if (this.isPlayer2 != isPlayer2) return;
        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }

    public void SetGender(Gender gender, bool isPlayer2 = false) {
        if (this.isPlayer2 != isPlayer2) return;

        // Any value other than Female selects the male animator controller.
        if (gender == Gender.Female) {
            animator.runtimeAnimatorController = animFemale;
        }
        else {
            animator.runtimeAnimatorController = animMale;
        }
    }
}
