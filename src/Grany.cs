/*
 * A NavMeshAgent resident that wanders between wanderPoints, idles, and attacks or chases when the
 * NPCDetection trigger meets it while isPlayerInView. CustomUpdate re-aims the agent once a second
 * while walking and faces the player while attacking. It also drops a chase once the player leaves
 * the house and resumes wandering when the idle timers run out. The child collider's enabled flag
 * marks a dropped chase: it is disabled on giving up and re-enabled when wandering resumes.
 * Trigger callbacks reroll wander targets and toggle doors through Door.OpenDoor.
 */
using UnityEngine;
using UnityEngine.AI;

public class Grany : Charactor
{

    /// <summary>
    /// Next Time.time at which CustomUpdate may call SetDestination.
    /// </summary>
    float time;
    float Staytime;
    float playerStaytime;
    /// <summary>
    /// Last WavePoint entered, compared by name in OnTriggerStay.
    /// </summary>
    GameObject lastPoint;

    // Use this for initialization
    void Start()
    {

    }
    private void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
        animator = transform.GetChild(0).GetComponent<Animator>();
        player = Singleton<ReferanceManager>.Instance.FPSplayer;
        // Animator speeds scale with movement speed: walkingSpeed 3 with animationOffsetSpeed 2
        // gives 1.5.
        animationWalkingSpeed = (1 / animationOffsetSpeed) * walkingSpeed;
        animationChaseingSpeed = (1 / animationOffsetSpeed) * ChaseingSpeed;

        // lastPoint starts as whatever target holds after ChangeState.
        ChangeState();
        lastPoint = target;
    }

    public override void CustomUpdate()
    {
        if (isWalking && time < Time.time)
        {
            time = Time.time + 1;
            SetDestination();
        }
        if (isAttaking)
        {
            LookAt();
        }
        // A chase or attack ends once the player is out of the house: the collider marker is
        // disabled and the resident idles for 2 seconds.
        if (charactorStates == CharactorStates.Chaseing || charactorStates == CharactorStates.Attacking)
        {
            if (!Singleton<LevelManager>.Instance.isplayerInHouse)
            {
                transform.GetChild(0).GetComponent<Collider>().enabled = false;
                timeForIdelState = Time.time + 2;
                timeToPlayerRangeToggle = 0;
                PlayerOutFromRange();
                charactorStates = CharactorStates.Idel;
                ChangeState();
            }
        }
        // Wandering resumes after that pause, or at once if the player is back inside. Re-enabling
        // the collider makes this run once. The next point follows CurrentWaveNumber, wrapping:
        // index 3 of 4 points gives 0.
        if (timeForIdelState <= Time.time || (Singleton<LevelManager>.Instance.isplayerInHouse && !isNormalIdel))
        {
            if (!transform.GetChild(0).GetComponent<Collider>().enabled)
            {
                target = wanderPoints[(CurrentWaveNumber + 1) % wanderPoints.Length];
                charactorStates = CharactorStates.Wondering;
                ChangeState();
                transform.GetChild(0).GetComponent<Collider>().enabled = true;
            }
        }
        // After an ordinary 60-second idle at a wander point, wandering resumes the same way.
        if (timeForIdelState <= Time.time && isNormalIdel && transform.GetChild(0).GetComponent<Collider>().enabled)
        {
            if (charactorStates == CharactorStates.Idel)
            {
                target = wanderPoints[(CurrentWaveNumber + 1) % wanderPoints.Length];
                charactorStates = CharactorStates.Wondering;
                ChangeState();
                isNormalIdel = false;
            }
        }
    }
    void LookAt()
    {
        if (!isDie)
        {
            transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
        }

    }
    /// <summary>
    /// An inactive agent is only enabled here; its destination is set on the next call, a second
    /// later.
    /// </summary>
    void SetDestination()
    {
        if (nav.isActiveAndEnabled)
        {
            if (charactorStates == CharactorStates.Wondering)
            {
                // The ground gap on X and Z is measured, squared, so arrival is within 2 units.
                float dist = transform.position.z - target.transform.position.z;
                float distX = transform.position.x - target.transform.position.x;
                dist = dist * dist + distX * distX;
                if (dist <= 4)
                {
                    timeForIdelState = Time.time + 60;
                    isNormalIdel = true;
                    charactorStates = CharactorStates.Idel;
                    ChangeState();
                }
            }
            // LookUp heads to LevelManager.empty; within 4 units, a true distance here, it ends,
            // disables the collider marker and idles 3 to 5 seconds.
            if (charactorStates == CharactorStates.LookUp)
            {
                float dist = Vector3.Distance(transform.position, Singleton<LevelManager>.Instance.empty.transform.position);
                if (dist <= 4)
                {
                    isLookUpComplete = true;
                    transform.GetChild(0).GetComponent<Collider>().enabled = false;
                    timeForIdelState = Time.time + Random.Range(3f, 5);
                    timeToPlayerRangeToggle = 0;
                    PlayerOutFromRange();
                    charactorStates = CharactorStates.Idel;
                    ChangeState();
                }
                else
                    target = Singleton<LevelManager>.Instance.empty;
            }

            nav.SetDestination(target.transform.position);
        }
        else
        {
            nav.enabled = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("NPCDetection"))
        {
            charactorStates = CharactorStates.Attacking;
            ChangeState();
        }
        if (charactorStates == CharactorStates.Wondering && other.CompareTag("WavePoint"))
        {
            // Steps past a repeat of the current point: with 4 points and current 2, a roll of 2
            // becomes 3.
            int index = Random.Range(0, wanderPoints.Length);
            if (index == CurrentWaveNumber)
            {
                index = (index + 1) % wanderPoints.Length;
            }
            CurrentWaveNumber = index;
            target = wanderPoints[CurrentWaveNumber];
            lastPoint = other.gameObject;
        }
        // OpenDoor toggles, so closed doors open on entry and open ones toggle back on exit.
        if (other.GetComponent<Door>() && !other.GetComponent<Door>().isOpen)
        {
            other.GetComponent<Door>().OpenDoor();
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // The player's detection is checked at most once per second.
        if (playerStaytime < Time.time && other.CompareTag("NPCDetection"))
        {
            playerStaytime = Time.time + 1;
            if (isPlayerInView)
            {
                charactorStates = CharactorStates.Attacking;
                ChangeState();
            }
        }
        if (charactorStates == CharactorStates.Wondering)
        {
            if (Staytime < Time.time)
            {
                Staytime = Time.time + 2.5f;
                // Rerolls the target when the resident is stuck inside the trigger of the last
                // point it entered, at most every 2.5 seconds.
                if (other.name == lastPoint.name && other.CompareTag("WavePoint"))
                {
                    int index = Random.Range(0, wanderPoints.Length);
                    if (index == CurrentWaveNumber)
                    {
                        index = (index + 1) % wanderPoints.Length;
                    }
                    CurrentWaveNumber = index;
                    target = wanderPoints[CurrentWaveNumber];
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Losing the detection trigger while still in view turns the attack into a chase with the
        // player as target.
        if (other.CompareTag("NPCDetection") && isPlayerInView)
        {
            charactorStates = CharactorStates.Chaseing;
            target = player;
            ChangeState();
        }
        if (other.GetComponent<Door>() && other.GetComponent<Door>().isOpen)
        {
            other.GetComponent<Door>().OpenDoor();
        }

    }

}
