using UnityEngine;

/// <summary>
/// Parent of a fleet: moves its EnemyFleetObjectScript members down and leaves once all have died.
/// </summary>
public class EnemyMaster6Script : MonoBehaviour, IRemoteProgrammable
{
    public float Speed = 5f;
    public int MembersLeft;
    public GameObject MCP;

    private IGameDirector director;
    private bool fleetGone;

    private void Awake()
    {
        if (MCP == null)
        {
            MCP = GameObject.Find("MCP");
        }
        director = MCP.GetComponent<IGameDirector>();

        MembersLeft = GetComponentsInChildren<EnemyFleetObjectScript>().Length;
    }

    private void Update()
    {
        // The members are children, so moving the master moves the whole fleet.
        transform.position += Vector3.down * Speed * Time.deltaTime;
    }

    public void RemoteProgram(int speedIn)
    {
        Speed = speedIn;
    }

    public void SubObjectHasDied()
    {
        MembersLeft--;
        if (MembersLeft > 0 || fleetGone)
        {
            return;
        }

        // The master took one slot of the wave's quota, so it reports its own death once.
        fleetGone = true;
        director.EnemyDead();
        Destroy(gameObject);
    }
}
