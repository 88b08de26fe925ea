/*
 * Flies a spinning bonus enemy from one side edge to the other, and lays MiniSplitters copies on a
 * timer while inside a middle band of X. It holds a vote on the shared audio player's first loop
 * from Awake until one of its three teardown paths runs, so that loop keeps playing while it
 * lives. Reaching the exit line removes it with no score or shield damage, hits score, and floor
 * contact damages the shield.
 */
using System.Collections;
using UnityEngine;

public class BonusMonster1Script : EnemyBase
{

    //Scriptable value
    public int DeathCount = 9;

    public float Speed = 30f;
	public float JourneyDistance = 15f;
    public int TurnCount;
    public float SpinZ = 60;
    public GameObject MiniSplitters;
    public GameObject AudioPlayer;
    public Vector2Int StartYRange = new Vector2Int(0,5);
    public Vector2Int EndYRange = new Vector2Int(0, 5);
    public float EdgeX = 20f;
    public float ExitX = 19.5f;
    public float EggNumerator = 10f;
    public float EggMinX = -12f;
    public float EggMaxX = 15f;
    public int TravelDirection;
    public float GoalRange = 0.1f;
    public float LaneZ = 20;
    public int RandomNum;

    //Internal use

    private float internalSpeed = 30f;
    private IGameAudio audioPlayer;
    private Vector3 target;
    private Vector3 startingPosition;
    private Vector3 rotatDir;
    private float pos;

    protected override void Awake()
    {
        base.Awake();
        if (AudioPlayer == null)
        {
            // Falls back to a scene object named AudioPlayer, which needs an IGameAudio component
            // for the vote below.
            AudioPlayer = GameObject.Find("AudioPlayer");
        }

        audioPlayer = AudioPlayer.GetComponent<IGameAudio>();
        audioPlayer.ObjectOneVoteUp();

        rotatDir = new Vector3(0, 0, SpinZ);
        
        // 1 spawns at the left edge, -EdgeX, and heads right; any other value spawns at the right
        // edge and heads left.
        TravelDirection = RandomCompat.RangeInt(1, 3);
        float targetX;
        if (TravelDirection == 1)
        {
            targetX = -EdgeX;
        }
        else
        {
            targetX = EdgeX;
        }

        float targetY = RandomCompat.RangeInt(StartYRange.x, StartYRange.y);

        target = new Vector3(targetX, targetY, LaneZ);
        DeathCount = 0;

        StartCoroutine(ProduceMiniSplitter());
    }

    void RestartMiniSplitterCountdown()
    {
        StartCoroutine(ProduceMiniSplitter());
    }

    IEnumerator ProduceMiniSplitter()
    {
        // Speed is read on every wait, so RemoteProgram retunes the cadence: 10 over 30 gives
        // about a third of a second between eggs.
        yield return new WaitForSeconds(EggNumerator / Speed);
        if (transform.position.x > EggMinX && transform.position.x < EggMaxX)
        {
            SpawnAtSelf(MiniSplitters);
        }

        // Restarts itself after each wait, so eggs keep coming until the object is destroyed,
        // which stops its coroutines.
        RestartMiniSplitterCountdown();
    }

    private void Update()
    {
        transform.Rotate((rotatDir) * Time.deltaTime);

        if (BelowGround())
        {
            DeathFromFloorHit();
        }
        
        switch (TravelDirection)
        {
            case 1:
                // With EdgeX 20 and ExitX 19.5, the enemy is removed half a unit before the far
                // edge.
                if (transform.position.x > ExitX)
                {
                    CourseRun();
                }
                break;
            case 2:
                if (transform.position.x < -ExitX)
                {
                    CourseRun();
                }
                break;
        }

        transform.position = Vector3.Lerp(startingPosition, target, pos);
        pos += internalSpeed * Time.deltaTime;

        if (Vector3.Distance(target, transform.position) < GoalRange)
        {
            // Both branches pick the same kind of target; the comparison only decides whether
            // TurnCount grows.
            if (TurnCount < DeathCount)
            {

                FindRandomDeath();
                TurnCount++;
            }
            else
            {
                FindRandomDeath();
            }
        }
    }
    
    private void FindRandomDeath()
    {
        startingPosition = target;
        float targetEndX;
        if (TravelDirection == 1)
        {
            targetEndX = EdgeX;
        }
        else
        {
            targetEndX = -EdgeX;
        }

        pos = 0;
        float targetY = RandomCompat.RangeInt(EndYRange.x, EndYRange.y);

        target = new Vector3(targetEndX, targetY, LaneZ);
        JourneyDistance = Vector3.Distance(target, startingPosition);
        // pos advances at Speed world units per second: a level 40 unit edge-to-edge leg at Speed
        // 30 gives 0.75 per second, about 1.3 seconds.
        internalSpeed = (Speed * (1 / JourneyDistance));
    }

    public override void RemoteProgram(int speedIn)
    {
        Speed = speedIn;
        // Starts the crossing from the spawn point, which Awake stored as target, toward the
        // opposite edge.
        FindRandomDeath();
    }

    public override void YouHaveBeenHit()
    {
        if (deathBegun) { return; }
        SpawnAtSelf(ExplosionPreFab);
        ShutDownAndDestruct();
    }

    public override void DeathByNumberBlast()
    {
        if (deathBegun) { return; }
        SpawnAtSelf(SmartBombExplosion);
        ShutDownAndDestruct();
    }

    // Used to self destruct
    private void ShutDownAndDestruct()
    {
        if (!TryBeginDeath())
        {
            return;
        }

        // Pairs with the up vote from Awake; each teardown path casts it only after TryBeginDeath
        // passes.
        audioPlayer.ObjectOneVoteDown();
        scoreBoard.AddToScore(PointsAwarded);
        director.EnemyDead();
        Destroy(gameObject);
    }

    private void CourseRun()
    {
        if (!TryBeginDeath())
        {
            return;
        }

        audioPlayer.ObjectOneVoteDown();
        director.EnemyDead();
        Destroy(gameObject);
    }

    private void DeathFromFloorHit()
    {
        if (!TryBeginDeath())
        {
            return;
        }

        audioPlayer.ObjectOneVoteDown();
        SpawnAtSelf(ExplosionPreFab);
        director.EnemyDead();
        director.ShieldImpact(DamageDoneOnImpact);
        Destroy(gameObject);
    }
}
