/*
 * Covers three helpers, each hosted in a small scene: the static screen shake on a camera child,
 * the arrow-key ball with its list of collision callbacks, and a coroutine that moves a gel toward
 * a target and turns back at a wall named by the caller.
 */
using UnityEngine;
using Xunit;

/// <summary>The helpers nothing in the game calls, each through a small scene as a script would use it.</summary>
public class HelperTests
{
    [Fact]
    public void ScreenShakeMovesTheObjectByTheRadiusThenBackToRest()
    {
        GameObject shaker = null;
        TestScene.Load(() =>
        {
            GameObject cam = new GameObject("Main Camera");
            cam.transform.position = new Vector3(39.5f, 6.5f, -10);
            shaker = new GameObject("Shaker");
            // The shaker is a child of the camera, so its localPosition is its offset from the
            // camera.
            shaker.transform.parent = cam.transform;
            shaker.AddComponent<ScreenShakeEffect>();
        });
        Engine.Frame();

        ScreenShakeEffect.Shake(0.5f, 0.25f);
        // Right after the call, the offset's length equals the second argument, 0.25.
        Assert.Equal(0.25f, shaker.transform.localPosition.magnitude, 3);
        Engine.Frames(40);
        Assert.Equal(Vector3.zero, shaker.transform.localPosition);
    }

    [Fact]
    public void FunBallAcceleratesWithTheArrowKeysAndCallsEveryCollisionCallback()
    {
        GameObject ball = null;
        TestScene.Load(() =>
        {
            TestScene.Box("Tile_WALL", new Vector3(3, 0, 0));
            ball = TestScene.Box("Ball", Vector3.zero);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<EECS494FunBallController>().acceleration = 60;
        });
        var seen = new System.Collections.Generic.List<string>();
        EECS494FunBallController controller = ball.GetComponent<EECS494FunBallController>();
        // Both callbacks fire once each, in the order they were added.
        controller.collision_callbacks.Add(c => seen.Add("first " + c.gameObject.name));
        controller.collision_callbacks.Add(c => seen.Add("second " + c.gameObject.name));

        Engine.Hold(KeyCode.RightArrow);
        Engine.Frames(60);

        Assert.Equal(new[] { "first Tile_WALL", "second Tile_WALL" }, seen);
        // The ball starts at 0 with the wall centred at 3, so stopping between 1.5 and 2 means it
        // was held short of the wall.
        Assert.InRange(ball.transform.position.x, 1.5f, 2f);
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, ball.GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void MoveGelOverTimeTurnsBackAtTheNamedWall()
    {
        GameObject gel = null;
        TestScene.Load(() =>
        {
            TestScene.Box("GelWall", new Vector3(3, 0, 0));
            gel = new GameObject("Gel");
            gel.AddComponent<Stalfos>();
        });
        // Any MonoBehaviour can host the coroutine; the gel's target is x 6 and the wall is at x
        // 3. It gets no further than 2.5 and ends back exactly at its start.
        gel.GetComponent<Stalfos>().StartCoroutine(CoroutineUtilities.MoveGelOverTime(gel.transform, Vector3.zero, new Vector3(6, 0, 0), 1f, "GelWall"));
        float farthest = 0;
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            farthest = System.Math.Max(farthest, gel.transform.position.x);
        }
        Assert.InRange(farthest, 2f, 2.5f);
        Assert.Equal(Vector3.zero, gel.transform.position);
    }
}
