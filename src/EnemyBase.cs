/*
 * Shared base for enemies. On Awake it resolves the director and score board from the MCP and
 * ScoreObject objects, finding them by name when the fields are unassigned, and caches the
 * director's tuning. Subclasses supply hit and blast handling, using TryBeginDeath so death work
 * runs once, BelowGround to test the kill line and SpawnAtSelf to place effects.
 */
using UnityEngine;

public abstract class EnemyBase : MonoBehaviour, IShootable, IBlastable, IRemoteProgrammable
{
	public int DamageDoneOnImpact;
	public int PointValue = 100;
	public int PointsAwarded = 100;
	public GameObject ExplosionPreFab;
	public GameObject SmartBombExplosion;
	public GameObject MCP;
	public GameObject ScoreObject;

	protected IGameDirector director;
	protected IScoreBoard scoreBoard;
	protected GameTuning tuning;
	protected bool deathBegun;

	public abstract void YouHaveBeenHit();
	public abstract void DeathByNumberBlast();

	protected virtual void Awake()
	{
		if (MCP == null)
		{
			MCP = GameObject.Find("MCP");
		}
		// Throws if neither the field nor a scene object named MCP exists, since MCP is
		// dereferenced unchecked.
		director = MCP.GetComponent<IGameDirector>();

		if (ScoreObject == null)
		{
			ScoreObject = GameObject.Find("ScoreObject");
		}
		scoreBoard = ScoreObject.GetComponent<IScoreBoard>();

		tuning = director.Tuning;
	}

	/// <summary>
	/// Virtual so that a subclass can test against another line, such as groundLineYLarge or
	/// groundLineYSpikey.
	/// </summary>
	protected virtual float GroundLineY { get { return tuning.groundLineY; } }

	protected bool BelowGround()
	{
		return transform.position.y < GroundLineY;
	}

	/// <summary>
	/// One-shot death guard: returns true only the first time it is called on
	/// this instance.
	/// </summary>
	protected bool TryBeginDeath()
	{
		if (deathBegun)
		{
			return false;
		}
		deathBegun = true;
		return true;
	}

	protected GameObject SpawnAtSelf(GameObject prefab)
	{
		return Instantiate(prefab, transform.position, transform.rotation);
	}

	public virtual void RemoteProgram(int speedIn)
	{
	}
}
