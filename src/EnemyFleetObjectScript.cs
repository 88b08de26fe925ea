/*
 * A spinning fleet member that sits under a parent carrying EnemyMaster6Script and follows its
 * parent's transform, with no movement of its own. It adds itself to the director's enemy count in
 * Awake, and on either death path it tells the master before scoring or reporting.
 */
using UnityEngine;

public class EnemyFleetObjectScript : EnemyBase
{
    public Vector2Int SpinRange = new Vector2Int(-120,120);
    public GameObject MasterObject;
    private EnemyMaster6Script master;

    protected override void Awake()
    {
        base.Awake();
        // Needs a parent at Awake, because both the master object and its script come from
        // transform.parent.
        MasterObject = transform.parent.gameObject;
        master = transform.parent.GetComponent<EnemyMaster6Script>();

        director.AddEnemyToCount();

        rotatDir = new Vector3(RandomCompat.RangeInt(SpinRange.x, SpinRange.y), 
            RandomCompat.RangeInt(SpinRange.x, SpinRange.y), 
            RandomCompat.RangeInt(SpinRange.x, SpinRange.y));
    }

    Vector3 rotatDir;


    private void Update()
    {
        transform.Rotate((rotatDir) * Time.deltaTime);

        if (BelowGround())
        {
            DeathFromFloorHit();
        }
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

        // Runs only after TryBeginDeath passes, before the score and director updates.
        master.SubObjectHasDied();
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

        master.SubObjectHasDied();
        SpawnAtSelf(ExplosionPreFab);
        director.EnemyDead();
        director.ShieldImpact(DamageDoneOnImpact);
        Destroy(gameObject);
    }
}
