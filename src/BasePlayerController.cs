/*
 * Base MonoBehaviour for a player runner. Awake loads its look (skin material, country kit, gender
 * animator) from Prefs, and UIPanelSelectPlayer events keep that look up to date while the player
 * is enabled. Movement runs through a state machine: subclasses fill startState, runState,
 * finishState and endState, Start enters startState, and each Update runs the current state and
 * then writes currentSpeedFactor to the animator. Button input goes unchanged to whichever state
 * is current.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public abstract class BasePlayerController : MonoBehaviour
{
    public bool isPlayer2;

    public SpriteRenderer bodyRenderer;
    public SpriteRenderer shirtRenderer;
    public SpriteRenderer shortsRenderer;
    [HideInInspector] public CountryScriptable countryScriptable;

    public Animator animator;
    public RuntimeAnimatorController animMale;
    public RuntimeAnimatorController animFemale;
    public Gender gender;
    public Transform meta;

    [SerializeField] public float baseSpeed = 1f;
    [SerializeField] public float minSpeed = 0.5f;
    [SerializeField] public float speedFactor = 1f;
    [SerializeField] public float currentSpeedFactor = 1f;
    [SerializeField] public float accelerationFactor;
    [SerializeField] public float dragFactor;
    [SerializeField] public float breakingtime;
    [HideInInspector] public float playerSpeed;
    [HideInInspector] public float pastPosition;
    [HideInInspector] public float reaction;
    [HideInInspector] public float result;


    IPlayerState currentState;
    [HideInInspector] public IPlayerState startState;
    [HideInInspector] public IPlayerState runState;
    [HideInInspector] public IPlayerState finishState;
    [HideInInspector] public IPlayerState endState;

    public IPlayerState CurrentState
    {
        get { return currentState; }

        set
        {
            // Assigning the state that is already current is ignored, so EnterState does not run
            // twice. Otherwise the old state exits before the new one enters. Assigning null over
            // a state calls ExitState and then throws.
            if (currentState == value) { return; }
            if (currentState != null) { currentState.ExitState(); }

            currentState = value;
            currentState.EnterState();
        }
    }
    protected virtual void Awake()
    {
        // Player 2 reads the _2 keys and passes true, so the isPlayer2 guard in each setter
        // matches. Player 1 relies on the false default.
        if (isPlayer2)
        {
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor_2"), true);
            SetCountry((Country)Prefs.GetInt("Country_2"), true);
            SetGender((Gender)Prefs.GetInt("Gender_2"), true);
        }
        else
        {
            SetSkinColor((SkinColor)Prefs.GetInt("SkinColor"));
            SetCountry((Country)Prefs.GetInt("Country"));
            SetGender((Gender)Prefs.GetInt("Gender"));
        }
    }

    private void OnEnable()
    {
        // Both players subscribe to the same events. Each setter drops calls whose isPlayer2
        // argument differs from this player's flag. These subscriptions are paired with the
        // removals in OnDisable.
        UIPanelSelectPlayer.OnCountryChanged += SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged += SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged += SetGender;
    }
    private void OnDisable()
    {
        UIPanelSelectPlayer.OnCountryChanged -= SetCountry;
        UIPanelSelectPlayer.OnSkinColorChanged -= SetSkinColor;
        UIPanelSelectPlayer.OnGenderChanged -= SetGender;
    }

    void Start()
    {
        // Seeding pastPosition here means speed measured as (x - pastPosition) / deltaTime starts
        // from the spawn position.
        pastPosition = transform.position.x;
        // startState must already be set, for example by a subclass Awake, because Update calls
        // currentState without a null check.
        CurrentState = startState;
    }
    void Update()
    {      
        currentState.UpdateState();
        SetAnimSpeed();
    }
    void SetAnimSpeed() { animator.SetFloat(AnimHash.ParamSpeed, currentSpeedFactor); }

    public void SetCountry(Country country, bool isPlayer2 = false)
    {
        if (this.isPlayer2 != isPlayer2) return;

        countryScriptable = ResourcesHolder.Instance.GetCountryScriptable(country);

        // In swimming, shirt and shorts materials are swapped for every type except
        // PlayerGameOver. The check compares exact types, so a subclass of PlayerGameOver also
        // gets the swap.
        if (GameState.CurrentDiscipline == Discipline.Swimming && GetType() != typeof(PlayerGameOver))
        {
            shirtRenderer.material = countryScriptable.ShortsMaterial;
            shortsRenderer.material = countryScriptable.ShirtMaterial;
        }
        else
        {
            shirtRenderer.material = countryScriptable.ShirtMaterial;
            shortsRenderer.material = countryScriptable.ShortsMaterial;
        }
    }
    public void SetSkinColor(SkinColor color, bool isPlayer2 = false)
    {
        if (this.isPlayer2 != isPlayer2) return;

        bodyRenderer.material = ResourcesHolder.Instance.GetBodyMaterial(color);
    }
    public void SetGender(Gender gender, bool isPlayer2 = false)
    {
        if (this.isPlayer2 != isPlayer2) return;

        this.gender = gender;
        // Any gender value other than Female uses the male animator controller.
        if (gender == Gender.Female)
        {
            animator.runtimeAnimatorController = animFemale;
        }
        else
        {
            animator.runtimeAnimatorController = animMale;
        }
    }
    /// <summary>
    /// These buttons do whatever the current state does, so the same press acts differently in each
    /// phase of the race.
    /// </summary>
    public void OnButtonClicked(bool isLeftButton) { currentState.OnButtonClicked(isLeftButton); }
    public void OnButtonDown(bool isLeftButton) { currentState.OnButtonDown(isLeftButton); }
    public void OnButtonUp() { currentState.OnButtonUp(); }
}
