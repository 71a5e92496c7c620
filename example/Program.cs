/*
 * Runs a console simulation of one ship near one planet. Each input line becomes one frame: the
 * key names it contains are the held keys, and its numbers are mouse movement. The ship and then
 * the planet update, the host moves the ship by its velocity and tells the planet when the ship
 * enters or leaves its zone, and then prints the state.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

GameObject planet = new GameObject(), ship = new GameObject();
SphereCollider zone = planet.AddComponent<SphereCollider>();
typeof(Planet).GetField("gravityFalloffCurve", BindingFlags.Instance | BindingFlags.NonPublic)
    .SetValue(planet.AddComponent<Planet>(), AnimationCurve.Linear(0, 1, 1, 0));
Rigidbody body = ship.AddComponent<Rigidbody>();
SphereCollider shipCollider = ship.AddComponent<SphereCollider>();
ship.AddComponent<Ship>();
ship.transform.position = new Vector3(6, 9, 0);
bool quit = false, inGravity = false;
Application.quitting += () => quit = true;
planet.SendMessage("Start");
ship.SendMessage("Start");
Time.deltaTime = 0.1f;
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Missing mouse values are filled by the two appended zeros, so "W 3" gives X 3 and Y 0.
    float[] mouse = [.. words.Where(word => float.TryParse(word, out _)).Select(float.Parse), 0, 0];
    Input.SetFrame(words.Where(word => Enum.IsDefined(typeof(KeyCode), word)).Select(Enum.Parse<KeyCode>), mouse[0], mouse[1]);
    ship.SendMessage("Update");
    planet.SendMessage("Update");
    ship.transform.position += body.velocity * Time.deltaTime;
    // The old flag is read before the new one is stored, so a message goes out only on the frame
    // the ship crosses the zone's edge.
    if (inGravity != (inGravity = ship.transform.position.magnitude < zone.radius))
    {
        planet.SendMessage(inGravity ? "OnTriggerEnter" : "OnTriggerExit", shipCollider);
    }
    Console.WriteLine($"{ship.transform.position} {body.velocity} {body.angularVelocity}{(inGravity ? " in gravity" : "")}");
}
