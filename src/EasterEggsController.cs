using UnityEngine;

/// <summary>
/// Holds the easter eggs and their prefabs, kept across scenes. Each discipline's scene assigns
/// its egg, which then gets its update every frame.
/// </summary>
public class EasterEggsController : MonoBehaviour
{
    public static EasterEggsController Instance;

    public GameObject NakedMan;
    public GameObject Parrot;
    public GameObject Shark;
    public GameObject Jaguar;

    public NakedManEasterEgg NakedManEasterEgg;
    public ParrotEasterEgg ParrotEasterEgg;
    public SharkEasterEgg SharkEasterEgg;
    public JaguarEasterEgg JaguarEasterEgg;
    public LongJumpFailEasterEgg LongJumpFailEasterEgg;

    private BaseEasterEgg activeEgg;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Resets every egg and makes the discipline's own the active one; the menu passes None.
    /// </summary>
    public void AssignEasterEggs(Discipline discipline)
    {
        NakedManEasterEgg.ResetData();
        ParrotEasterEgg.ResetData();
        SharkEasterEgg.ResetData();
        JaguarEasterEgg.ResetData();
        LongJumpFailEasterEgg.ResetData();

        switch (discipline)
        {
            case Discipline.Sprint:
            case Discipline.MiddleDistanceRunning:
                activeEgg = JaguarEasterEgg;
                break;
            case Discipline.Hurdles:
                activeEgg = NakedManEasterEgg;
                break;
            case Discipline.Swimming:
                activeEgg = SharkEasterEgg;
                break;
            case Discipline.Javelin:
                activeEgg = ParrotEasterEgg;
                break;
            case Discipline.LongJump:
                activeEgg = LongJumpFailEasterEgg;
                break;
            default:
                activeEgg = null;
                break;
        }
    }

    private void Update()
    {
        if (activeEgg != null)
        {
            activeEgg.OnUpdate();
        }
    }
}
