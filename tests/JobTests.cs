/*
 * Checks how the Ship and Planet scripts react to scripted frames on the stub engine. Each test
 * gets a fresh planet, whose zone collider and linear falloff curve are set through reflection,
 * and a ship at (0, 5, 0). Frame sets the held keys and mouse movement, then updates the ship
 * before the planet. Input, Time and Application are static, so their state carries from one test
 * into the next.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class JobTests
{
    GameObject planet = new GameObject(), ship = new GameObject();
    Rigidbody body;
    SphereCollider shipCollider;

    public JobTests()
    {
        planet.AddComponent<SphereCollider>();
        typeof(Planet).GetField("gravityFalloffCurve", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(planet.AddComponent<Planet>(), AnimationCurve.Linear(0, 1, 1, 0));
        body = ship.AddComponent<Rigidbody>();
        shipCollider = ship.AddComponent<SphereCollider>();
        ship.AddComponent<Ship>();
        ship.transform.position = new Vector3(0, 5, 0);
        Time.deltaTime = 0.1f;
        planet.SendMessage("Start");
        ship.SendMessage("Start");
    }

    void Frame(float mouseX, float mouseY, params KeyCode[] keys)
    {
        Input.SetFrame(keys, mouseX, mouseY);
        ship.SendMessage("Update");
        planet.SendMessage("Update");
    }

    [Fact]
    public void Thrust()
    {
        Frame(0, 0, KeyCode.W, KeyCode.D, KeyCode.Space);
        Assert.Equal(new Vector3(10, 10, 10), body.velocity);
        Frame(0, 0, KeyCode.S, KeyCode.A, KeyCode.LeftShift);
        Assert.Equal(new Vector3(0, 0, 0), body.velocity);
    }

    [Fact]
    public void Turning()
    {
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Time.deltaTime = 0.25f;
        Frame(2, 1, KeyCode.Q);
        Frame(0, 0, KeyCode.E);
        Frame(0, 0, KeyCode.E);
        // The stub's AddTorque only sums, so this is the total torque that the three frames added.
        Assert.Equal(new Vector3(-10, 20, -2.5f), body.angularVelocity);
    }

    [Fact]
    public void EscapeQuitsOnTheFrameItGoesDown()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        Frame(0, 0, KeyCode.Escape);
        // Escape is still held, so GetKeyDown is false and Quit must not be called a second time.
        Frame(0, 0, KeyCode.Escape);
        Assert.Equal(1, quits);
    }

    [Fact]
    public void GravityPullsShipsOnlyWhileInTheZone()
    {
        Assert.True(planet.GetComponent<SphereCollider>() is { isTrigger: true, radius: 10 });
        GameObject rock = new GameObject();
        Rigidbody rockBody = rock.AddComponent<Rigidbody>();
        planet.SendMessage("OnTriggerEnter", shipCollider);
        // The rock has no Ship component, and its velocity must stay zero even though it entered
        // the zone.
        planet.SendMessage("OnTriggerEnter", rock.AddComponent<SphereCollider>());
        Frame(0, 0);
        planet.SendMessage("OnTriggerExit", shipCollider);
        Frame(0, 0);
        // Only the frame before the exit may pull the ship down toward the planet at the origin.
        Assert.Equal(new Vector3(0, -0.5f, 0), body.velocity);
        Assert.Equal(new Vector3(0, 0, 0), rockBody.velocity);
    }

    [Fact]
    public void RightingOnlyOutsideTheDeadzone()
    {
        ship.transform.up = new Vector3(1, 0, 0);
        planet.SendMessage("OnTriggerEnter", shipCollider);
        Frame(0, 0);
        ship.transform.up = new Vector3(0.28f, 0.96f, 0);
        Frame(0, 0);
        // (0, 0, 1) is Cross((1, 0, 0), (0, 1, 0)). The second up is a unit vector about 16
        // degrees off vertical, and it must add nothing.
        Assert.Equal(new Vector3(0, 0, 1), body.angularVelocity);
    }
}
