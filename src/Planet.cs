/*
 * Pulls ships that are inside a trigger sphere toward this object's centre and turns each ship's
 * up axis to point away from it. The trigger callbacks keep a list of ship rigidbodies in range.
 * Each frame, Update walks that list and adds a speed change scaled by a falloff curve sampled at
 * the ship's fraction of the range. It also adds a torque whenever the ship's up axis leans
 * further than the deadzone allows.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class Planet : MonoBehaviour
{
    SphereCollider sphereCollider;

    [SerializeField]
    float gravityRange = 10f;
    [SerializeField]
    float gravityPower = 10f;
    [SerializeField]
    [Range(0f, 1f)]
    float shipRotationDeadzoneSize = 0.2f;
    [SerializeField]
    float shipRotationPower = 10f;
    [SerializeField]
    AnimationCurve gravityFalloffCurve;

    List<Rigidbody> shipRigidbodies = new List<Rigidbody>();

    void Start()
    {
        sphereCollider = GetComponent<SphereCollider>();
        sphereCollider.isTrigger = true;

        sphereCollider.radius = gravityRange;
    }

    void Update()
    {
        foreach (Rigidbody shipRigidbody in shipRigidbodies)
        {
            Vector3 toPlanetVector = transform.position - shipRigidbody.transform.position;
            Vector3 direction = toPlanetVector.normalized;
            // 0 at the centre and 1 at the edge of the range; a ship 5 units away with a range of
            // 10 samples the curve at 0.5.
            float distance01 = toPlanetVector.magnitude / gravityRange;

            float gravityMod = gravityFalloffCurve.Evaluate(distance01);

            // VelocityChange ignores mass, and deltaTime makes this a rate: with power 10 and a
            // curve value of 1, speed toward the planet grows by 10 units per second.
            shipRigidbody.AddForce(direction * (gravityPower * gravityMod * Time.deltaTime), ForceMode.VelocityChange);

            // The dot product is 1 when the ship's up axis points straight away from the planet
            // and -1 when it points toward it.
            float rotationDot = Vector3.Dot(shipRigidbody.transform.up, -direction);

            // With a deadzone of 0.2, torque applies only while the dot product is below 0.8.
            if (rotationDot < 1 - shipRotationDeadzoneSize)
            {
                // The cross product's axis turns up away from the planet and its length shrinks as
                // they align; it is zero when the ship faces fully away.
                Vector3 torqueDirectionVector = Vector3.Cross(shipRigidbody.transform.up, -direction);
                shipRigidbody.AddTorque(torqueDirectionVector * (shipRotationPower * Time.deltaTime), ForceMode.VelocityChange);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Ship ship = other.GetComponent<Ship>();

        if (ship)
        {
            shipRigidbodies.Add(ship.GetComponent<Rigidbody>());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Colliders that were never added, such as non-ships, leave the list unchanged because
        // Remove finds no match.
        shipRigidbodies.Remove(other.GetComponent<Rigidbody>());
    }
}
