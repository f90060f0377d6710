/*
 * Drives a ghost runner through a state machine and gives it a random look when it wakes. Awake
 * picks random skin and country IDs, reads the gender from Prefs, and applies materials and an
 * animator controller through ResourcesHolder. Subclasses then build startState, runState and
 * finishState after calling base.Awake. Start enters startState through CurrentState, and Update
 * forwards every frame to the current state, so the states must exist before Start runs.
 */
using UnityEngine;

public abstract class BaseGhostController : MonoBehaviour
{
    private IGhostState currentState;

    [HideInInspector] public IGhostState startState;
    [HideInInspector] public IGhostState runState;
    [HideInInspector] public IGhostState finishState;

    [HideInInspector] public int SkinColorID;
    [HideInInspector] public int CountryID;
    [HideInInspector] public int GenderID;

    public SpriteRenderer bodyRenderer;
    public SpriteRenderer shirtRenderer;
    public SpriteRenderer shortsRenderer;

    [HideInInspector] public CountryScriptable countryScriptable;

    public Animator animator;
    public RuntimeAnimatorController animMale;
    public RuntimeAnimatorController animFemale;

    public float baseSpeed = 0.5f;

    public IGhostState CurrentState
    {
        get => currentState;

        set
        {
            // Assigning the state that is already current does nothing, so that state is neither
            // exited nor entered again.
            if (currentState == value) return;

            currentState?.ExitState();

            currentState = value;
            currentState.EnterState();
        }
    }


    protected virtual void Awake()
    {
        // Unity's integer Random.Range leaves out its upper bound, so the EasterEgg skin and the
        // ZzzEasterEgg country values are never picked here.
        SkinColorID = Random.Range(0, (int)SkinColor.EasterEgg);
        CountryID = Random.Range(0, (int)Country.ZzzEasterEgg);
        GenderID = Prefs.GetInt("Gender");

        SetSkinColor((SkinColor)SkinColorID);
        SetCountry((Country)CountryID);
        SetGender((Gender)GenderID);
    }

    public void SetCountry(Country country)
    {
        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);
        shirtRenderer.material = countryScriptable.ShirtMaterial;
        shortsRenderer.material = countryScriptable.ShortsMaterial;
    }

    public void SetSkinColor(SkinColor color)
    {
        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }

    public void SetGender(Gender gender)
    {
        // Any gender value other than Female gets the male animator controller.
        if (gender == Gender.Female)
        {
            animator.runtimeAnimatorController = animFemale;
        }
        else
        {
            animator.runtimeAnimatorController = animMale;
        }
    }

    void Start()
    {
        CurrentState = startState;
    }

    void Update()
    {
        currentState.UpdateState();
    }
}
