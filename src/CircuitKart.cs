using UnityEngine;

/// <summary>
/// A kart on the circuit, whose nodes are the children of circuit in order. Reaching the active node
/// makes the next one active; after the last one a lap is counted and the first is active again. A
/// kart with a speed drives itself to its active node; the player's kart has none, its controls
/// drive it.
/// </summary>
public class CircuitKart : MonoBehaviour
{
    int node;
    int lap;
    bool racing;
    bool finished;

    [SerializeField]
    Transform circuit;

    [SerializeField]
    int laps = 1;

    [SerializeField]
    float speed;

    [SerializeField]
    float reach = 2f;

    public int place = 1;

    public Clock clock;

    public Transform ActiveNode { get { return circuit.GetChild(node); } }
    public bool Racing { get { return racing && !finished; } }
    public bool Finished { get { return finished; } }
    public Vector3 position { get { return transform.position; } set { transform.position = value; } }

    float Distance { get { return (ActiveNode.position - position).magnitude; } }
    int Progress { get { return lap * circuit.childCount + node; } }

    public void Race()
    {
        racing = true;
    }

    void FixedUpdate()
    {
        if (!Racing) return;

        clock.ToMinAndSecs(clock.time + Time.deltaTime);

        if (speed > 0f)
        {
            position = Vector3.MoveTowards(position, ActiveNode.position, speed * Time.deltaTime);
        }

        if (Distance <= reach)
        {
            node = (node + 1) % circuit.childCount;
            if (node == 0) lap++;
        }

        // Rank among all karts: finished ones first, then by laps and nodes passed, then by the
        // distance to the next node.
        place = 1;
        foreach (CircuitKart kart in FindObjectsOfType<CircuitKart>())
        {
            if (kart != this && kart.Ahead(this)) place++;
        }

        // After the last lap the clock and the place stay as they are.
        finished = lap == laps;
    }

    bool Ahead(CircuitKart kart)
    {
        return finished || Progress > kart.Progress || (Progress == kart.Progress && Distance < kart.Distance);
    }
}
