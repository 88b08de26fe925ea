/*
 * Moves a spinning enemy between fixed points by lerping from startingPosition to target, and
 * picks a new target each time it comes within GoalRange. It spawns aimed at a random point near
 * the top, switches to a random mid target when RemoteProgram runs, and then keeps diving toward
 * random end targets. Hits award points and report to the director, while floor contact damages
 * the shield instead.
 */
using UnityEngine;

public class BlueDiagonolScript : EnemyBase
{
    public int DeathCount = 9;
    public float Speed = 30f;
    public float JourneyDistance = 15f;
    public int TurnCount;
    public Vector2Int SpinZRange = new Vector2Int(-240,240);
    public Vector2Int StartXRange = new Vector2Int(-20, 20);
    public Vector2Int StartYRange = new Vector2Int(17,18);
    public float GoalRange = 0.1f;
    public float LaneZ = 20;
    public Vector3[] MidTargets =
    {
        new Vector3(-15, 2, 20),
        new Vector3(-12, 2, 20),
        new Vector3(-9, 2, 20),
        new Vector3(-6, 2, 20),
        new Vector3(0, 2, 20),
        new Vector3(3, 2, 20),
        new Vector3(9, 2, 20),
        new Vector3(12, 2, 20),
        new Vector3(15, 2, 20)
    };
    public Vector3[] EndTargets =
    {
        new Vector3(-15, -14, 20),
        new Vector3(0, -14, 20),
        new Vector3(15, -14, 20)
    };
    public int RandomNum;
    
    private float internalSpeed = 30;
    private Vector3 target;
    private Vector3 startingPosition;
    private Vector3 rotatDir;
    private float pos;

    protected override void Awake()
    {
        base.Awake();

        rotatDir = new Vector3(0,0,RandomCompat.RangeInt(SpinZRange.x,SpinZRange.y));
        
        float targetX = RandomCompat.RangeInt(StartXRange.x, StartXRange.y);
        float targetY = RandomCompat.RangeInt(StartYRange.x, StartYRange.y);

        target = new Vector3(targetX, targetY, LaneZ);
        // Replaces any inspector value, so with TurnCount not negative the first arrival skips the
        // mid-target branch and goes straight to an end target.
        DeathCount = 0;
    }

    private void Update()
    {
        transform.Rotate((rotatDir) * Time.deltaTime);

        if (BelowGround())
        {
            DeathFromFloorHit();
        }

        // Until RemoteProgram runs, startingPosition is the zero vector, so early frames move from
        // the world origin toward the spawn target at the initial internalSpeed of 30.
        transform.position = Vector3.Lerp(startingPosition, target, pos);
        // pos is the fraction of the current leg; Vector3.Lerp clamps it, so overshooting 1 holds
        // the object on target.
        pos += internalSpeed * Time.deltaTime;

        if (Vector3.Distance(target, transform.position) < GoalRange)
        {
            if (TurnCount < DeathCount)
            {
                SwitchTargetRandom();
                TurnCount++;
            }
            else
            {
                FindRandomDeath();
            }
        }
    }


    private void SwitchTargetRandom()
    {
        startingPosition = target;
        pos = 0;

        // Index runs 1 to Length, as the integer range call excludes its upper bound.
        RandomNum = RandomCompat.RangeInt(1, MidTargets.Length + 1);
        if (RandomNum >= 1 && RandomNum <= MidTargets.Length)
        {
            target = MidTargets[RandomNum - 1];
        }
        
        JourneyDistance = Vector3.Distance(target, startingPosition);
        // Divides by leg length so pos advances at Speed world units per second: Speed 30 over a
        // 15 unit leg gives 2 per second, finishing in half a second.
        internalSpeed = (Speed * (1 / JourneyDistance));
        // Advances one frame at once, so the next Update already shows movement instead of holding
        // at the start.
        pos += (internalSpeed * Time.deltaTime);
    }

    private void FindRandomDeath()
    {
        startingPosition = target;

        pos = 0;
        // The roll indexes end targets, so the dive always gets a new target.
        RandomNum = RandomCompat.RangeInt(1, EndTargets.Length + 1);
        if (RandomNum >= 1 && RandomNum <= EndTargets.Length)
        {
            target = EndTargets[RandomNum - 1];
        }
        JourneyDistance = Vector3.Distance(target, startingPosition);
        internalSpeed = (Speed * (1 / JourneyDistance));
    }

    public override void RemoteProgram(int speedIn)
    {
        Speed = speedIn;
        SwitchTargetRandom();
    }

    public override void YouHaveBeenHit()
    {
        // Returning here before SpawnAtSelf stops a repeated hit from spawning a second explosion
        // once death has begun.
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
        // TryBeginDeath gates teardown, so when it returns false no score is added and the
        // director hears nothing.
        if (!TryBeginDeath())
        {
            return;
        }

        scoreBoard.AddToScore(PointsAwarded);
        director.EnemyDead();
        Destroy(gameObject);
    }

    private void DeathFromFloorHit()
    {
        if (!TryBeginDeath())
        {
            return;
        }

        // A floor death scores nothing and charges DamageDoneOnImpact to the shield through the
        // director.
        SpawnAtSelf(ExplosionPreFab);
        director.EnemyDead();
        director.ShieldImpact(DamageDoneOnImpact);
        Destroy(gameObject);
    }


}
