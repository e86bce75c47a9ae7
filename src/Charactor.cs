using UnityEngine;
using UnityEngine.AI;

public enum CharactorStates
{
    Wondering,
    Idel,
    Chaseing,
    Attacking,
    LookUp
}

/// <summary>
/// Base of the NPCs. Update runs CustomUpdate, and ChangeState applies the current state to the
/// NavMeshAgent and the animator. The NPC walks to the sounds LevelManager reports and halts while
/// the game is paused.
/// </summary>
public class Charactor : MonoBehaviour
{
    public CharactorStates charactorStates;
    public GameObject target;
    public GameObject[] wanderPoints;
    public int CurrentWaveNumber;
    public float walkingSpeed = 2;
    public float ChaseingSpeed = 4;
    public float animationOffsetSpeed = 2;
    [HideInInspector]
    public float animationWalkingSpeed;
    [HideInInspector]
    public float animationChaseingSpeed;
    public bool isWalking;
    public bool isAttaking;
    public bool isDie;
    public bool isPlayerInView;
    public bool isNormalIdel;
    public bool isLookUpComplete;
    public float timeForIdelState;
    public float timeToPlayerRangeToggle;
    protected NavMeshAgent nav;
    protected Animator animator;
    protected GameObject player;
    private bool isPaused;

    void OnEnable()
    {
        Singleton<LevelManager>.Instance.SoundPlayed += OnSoundPlayed;
        Singleton<LevelManager>.Instance.TogglePause += OnTogglePause;
    }

    void OnDisable()
    {
        Singleton<LevelManager>.Instance.SoundPlayed -= OnSoundPlayed;
        Singleton<LevelManager>.Instance.TogglePause -= OnTogglePause;
    }

    void Update()
    {
        if (isPaused)
            return;
        // Whether the player is in view is checked again once a second, or at once after the
        // toggle time is reset to 0.
        if (timeToPlayerRangeToggle <= Time.time)
        {
            timeToPlayerRangeToggle = Time.time + 1;
            isPlayerInView = Singleton<LevelManager>.Instance.isplayerInHouse;
        }
        CustomUpdate();
    }

    public virtual void CustomUpdate()
    {
    }

    public void ChangeState()
    {
        switch (charactorStates)
        {
            case CharactorStates.Wondering:
            case CharactorStates.LookUp:
                Move(walkingSpeed, animationWalkingSpeed);
                break;
            case CharactorStates.Chaseing:
                Move(ChaseingSpeed, animationChaseingSpeed);
                break;
            default:
                nav.isStopped = true;
                animator.speed = 1;
                isWalking = false;
                break;
        }
        isAttaking = charactorStates == CharactorStates.Attacking;
        animator.SetBool("isWalking", isWalking);
        animator.SetBool("isAttaking", isAttaking);
        Singleton<LevelManager>.Instance.isNPCFollowing = charactorStates == CharactorStates.Chaseing || charactorStates == CharactorStates.Attacking;
    }

    void Move(float speed, float animationSpeed)
    {
        nav.speed = speed;
        nav.isStopped = isPaused;
        animator.speed = animationSpeed;
        isWalking = true;
    }

    public void PlayerOutFromRange()
    {
        isPlayerInView = false;
        Singleton<LevelManager>.Instance.isNPCFollowing = false;
    }

    void OnSoundPlayed(GameObject go)
    {
        target = go;
        isLookUpComplete = false;
        charactorStates = CharactorStates.LookUp;
        ChangeState();
    }

    /// <summary>
    /// LevelManager passes false to pause and true to resume.
    /// </summary>
    void OnTogglePause(bool value)
    {
        isPaused = !value;
        if (isPaused)
        {
            nav.isStopped = true;
            animator.speed = 0;
        }
        else
        {
            ChangeState();
        }
    }
}
