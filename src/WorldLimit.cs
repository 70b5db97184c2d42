/*
 * Brings karts back after they leave this trigger. On exit, a kart with the Kart tag has its
 * rigidbody made kinematic and is queued with its active node. Each physics step moves it toward a
 * point half a unit above that node, and once it arrives gravity is restored and it leaves the
 * queue. The three lists are parallel and must stay the same length.
 */
using UnityEngine;

public class WorldLimit : MonoBehaviour
{
    private CircuitKart kart= null;
    private System.Collections.Generic.List<CircuitKart> circuitKart = new System.Collections.Generic.List<CircuitKart>();
    private System.Collections.Generic.List<float> time = new System.Collections.Generic.List<float>();
    private System.Collections.Generic.List<Transform> node = new System.Collections.Generic.List<Transform>();

    private void FixedUpdate()
    {
        for (int i = 0; i < circuitKart.Count; i++)
        {
            kart = circuitKart[i];
            // The step grows each tick because deltaTime is the fixed step inside FixedUpdate: at
            // 0.02 s the allowed move is 0.01, then 0.02, then 0.03 units.
            time[i] += Time.deltaTime/2;
            Vector3 nodeInPlane = node[i].position + Vector3.up * 0.5f;
            kart.position = Vector3.MoveTowards(kart.position, nodeInPlane, time[i]);

            // The kart only turns toward the node while it is more than 10 units away, and the
            // Slerp factor is the same growing value, which Slerp clamps at 1.
            if (10*10 < (nodeInPlane - kart.position).sqrMagnitude)
            {
                Quaternion rotation = Quaternion.LookRotation(node[i].position - kart.position);
                kart.transform.rotation = Quaternion.Slerp(kart.transform.rotation, rotation, time[i]);
            }

            if ((nodeInPlane - kart.position).sqrMagnitude == 0.0f)
            {
                // MoveTowards returns the target exactly once it is within range, so testing for
                // exactly zero ends the trip, and i-- keeps the loop on the next entry after
                // removal.
                circuitKart.RemoveAt(i);
                time.RemoveAt(i);
                node.RemoveAt(i);
                i--;
                UseGravity(kart.GetComponentInParent<Rigidbody>());
            }
        }
    }

    private void OnTriggerExit(Collider o)
    {
        if (!o.CompareTag("Kart"))
            return;

        AddCircuitKart(o.GetComponentInParent<CircuitKart>());
    }

    private void AddCircuitKart(CircuitKart newKart)
    {
        if (!newKart)
            return;

        Kinematic(newKart.GetComponentInParent<Rigidbody>());
        circuitKart.Add(newKart);
        time.Add(0.0f);
        node.Add(newKart.ActiveNode.transform);
    }

    private void Kinematic(Rigidbody rigidbody)
    {
        if (!rigidbody)
            return;

        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

    private void UseGravity(Rigidbody rigidbody)
    {
        if (!rigidbody)
            return;

        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }
}
