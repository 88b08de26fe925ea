/*
 * Drops a tumbling enemy from a random point near the top toward a low point across the screen
 * center, and moves it by lerping between startingPosition and target. Each arrival within
 * GoalRange picks a fresh end point the same way. Hits award points, while floor contact damages
 * the shield without scoring.
 */
using UnityEngine;

public class CubeEnemyScript : EnemyBase
{
    public int DeathCount = 9;
    public float Speed = 30f;
    public float JourneyDistance = 15f;
    public int TurnCount;
    public Vector2Int SpinRange = new Vector2Int(-60,60);
    public Vector2 StartXRange = new Vector2(-28,28);
    public Vector2Int StartYRange = new Vector2Int(17,19);
    public Vector2Int DeathXRange = new Vector2Int(5,15);
    public float DeathY = -14;
    public float LaneZ = 20;
    public float GoalRange = 0.1f;
    public int RandomNum;
    
    private float internalSpeed = 30;
    private Vector3 target;
    private Vector3 startingPosition;
    private Vector3 rotatDir;
    private float startX;
    private float randomXPos;
    private float pos;

    protected override void Awake()
    {
        base.Awake();

        // Each axis gets its own random spin rate from SpinRange, in degrees per second once
        // scaled by frame time.
        rotatDir = new Vector3(RandomCompat.RangeInt(SpinRange.x,SpinRange.y),
            RandomCompat.RangeInt(SpinRange.x, SpinRange.y),
            RandomCompat.RangeInt(SpinRange.x, SpinRange.y));
        
        randomXPos = RandomCompat.RangeFloat(StartXRange.x, StartXRange.y);
        float targetY = RandomCompat.RangeInt(StartYRange.x, StartYRange.y);
        startX = randomXPos;
        target = new Vector3(randomXPos, targetY, LaneZ);
        // Zeroed here, so any inspector value is replaced and the TurnCount comparison in Update
        // only changes the counter.
        DeathCount = 0;
    }

    private void Update()
    {
        transform.Rotate((rotatDir) * Time.deltaTime);

        if (BelowGround())
        {
            DeathFromFloorHit();
        }

        transform.position = Vector3.Lerp(startingPosition, target, pos);
        pos += internalSpeed * Time.deltaTime;

        if (Vector3.Distance(target, transform.position) < GoalRange)
        {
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

        pos = 0;
        // Aims across the center from startX: a negative start such as -10 takes X from
        // DeathXRange, near 5 to 15, and a positive start mirrors it. At exactly 0 neither branch
        // runs, so randomXPos keeps its value, which on the first call is the spawn X.
        if (startX > 0)
        {
            randomXPos = RandomCompat.RangeInt(-DeathXRange.x, -DeathXRange.y);
        }
        else if (startX < 0)
        {
            randomXPos = RandomCompat.RangeInt(DeathXRange.x, DeathXRange.y);
        }
        
        target = new Vector3(randomXPos, DeathY, LaneZ);
        JourneyDistance = Vector3.Distance(target, startingPosition);
        // pos advances at Speed world units per second, so a 30 unit leg at Speed 30 takes one
        // second.
        internalSpeed = (Speed * (1 / JourneyDistance));
    }

    public override void RemoteProgram(int speedIn)
    {
        Speed = speedIn;
        FindRandomDeath();
    }

    public override void YouHaveBeenHit()
    {
        // Checking deathBegun first stops a repeated hit from spawning a second explosion.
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

        SpawnAtSelf(ExplosionPreFab);
        director.EnemyDead();
        director.ShieldImpact(DamageDoneOnImpact);
        Destroy(gameObject);
    }
}
