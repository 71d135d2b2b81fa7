/*
 * Checks level scripts on hand-built scenes: each test puts the script under test on a trigger
 * box, adds a unit box body as the food, runs time with Host.Wait or Host.Frame and asserts on the
 * body's velocity, position or joints. Only the laser test plays the level through Begin and Drop,
 * because it needs the food that MainCtrl holds up.
 */
using UnityEngine;
using Xunit;

/// <summary>What some levels hold: needle, planet, wind, suction, laser.</summary>
public class LevelObjectTests : GameTest
{
    [Fact]
    public void FoodTouchingTheNeedleEndIsPinnedByAHinge()
    {
        var needle = new GameObject("needle").AddComponent<Needle>();
        var needleBody = needle.gameObject.AddComponent<Rigidbody>();
        needleBody.isKinematic = true;
        NeedleCollider end = Trigger<NeedleCollider>(new Vector3(0, 1, 0), new Vector3(0.5f, 0.5f, 1));
        end._type = "end";
        end.needleCtr = needle;
        needle.needleEnd = end.gameObject;
        Rigidbody food = Body(new Vector3(0, 3, 0), gravity: true);

        // The end box spans y 0.75 to 1.25, so the food falling from 3 reaches it after about half
        // a second; the second wait must then leave its height unchanged.
        Host.Wait(1f);
        float y = food.position.y;
        Host.Wait(1f);

        Assert.False(MainCtrl.ifStayCanWin);
        Assert.Same(needleBody, food.GetComponent<HingeJoint>().connectedBody);
        Assert.Equal(y, food.position.y);
        Assert.True(y > 0.5f);
    }

    [Fact]
    public void APlanetPullsFoodTowardsItInsteadOfGravity()
    {
        Trigger<PlanetGravity>(Vector3.zero, new Vector3(20, 20, 2)).gravity = 10f;
        Rigidbody food = Body(new Vector3(3, 0, 0), gravity: true);
        // Differing from the food only by layer 11, this body must keep world gravity, while the
        // food's downward speed must stay under 0.2, against about 4.9 from half a second of world
        // gravity.
        Rigidbody other = Body(new Vector3(-3, 0, 0), 11, true);
        Host.Wait(0.5f);

        Assert.False(food.useGravity);
        Assert.True(food.velocity.x < 0);
        Assert.True(food.velocity.y > -0.2f);
        Assert.True(other.useGravity);
    }

    [Fact]
    public void TheWindFieldPushesWhatIsInIt()
    {
        Trigger<WindField>(Vector3.zero, new Vector3(4, 4, 2)).wind = new Vector3(5, 0, 0);
        Rigidbody food = Body(Vector3.zero);
        Host.Wait(0.2f);
        Assert.True(food.velocity.x > 0.9f);
    }

    [Fact]
    public void RandomWindWrapsItsDecorationsAndPushesFoodSideways()
    {
        GameCameraSet._W_half = 4.5f;
        GameCameraSet._H_half = 8f;
        var leaf = new GameObject("leaf");
        Resources.Add("leaf", leaf);
        RandomWind wind = Trigger<RandomWind>(Vector3.zero, new Vector3(200, 200, 2));
        wind.flyingObj = leaf;
        wind.objCount = 3;
        wind.windStr = 0.5f;
        wind.maxSpeed = wind.minSpeed = new Vector3(20, 30, 0);
        Rigidbody food = Body(Vector3.zero);
        Host.Frame();
        Vector3 start = wind.objArray[0].transform.position;
        // At 20 and 30 units a second the leaves would cross the ±4.5 by ±8 range asserted below
        // in under a second, so being inside it after 3 s yet moved means they wrap.
        Host.Wait(3f);

        foreach (GameObject o in wind.objArray)
        {
            Assert.InRange(o.transform.position.x, -4.5f, 4.5f);
            Assert.InRange(o.transform.position.y, -8f, 8f);
        }
        Assert.NotEqual(start, wind.objArray[0].transform.position);
        Assert.Equal(30f, food.velocity.x, 1);
        Assert.Equal(0f, food.velocity.y);
    }

    [Fact]
    public void SuctionPullsTowardsItsCentreWithDepthScaledDown()
    {
        Trigger<lv36_suck>(Vector3.zero, new Vector3(10, 10, 20)).forcePower = 1f;
        Rigidbody food = Body(new Vector3(2, 0, 5));
        Host.Frame();
        Host.Frame();
        // The offset to the centre is (-2, 0, -5); a velocity ratio of 5 rather than 0.4 means the
        // depth part counts 0.08 times as much as the sideways part.
        Assert.Equal(5f, food.velocity.x / food.velocity.z, 2);
        Assert.True(food.velocity.x < 0);
    }

    [Fact]
    public void TheLaserShrinksFoodWhileOnAndItsExitRemovesTheFood()
    {
        Begin();
        var lv49 = new GameObject("Lv49").AddComponent<Lv49>();
        lv49.laser = MainScene.Child(lv49.gameObject, "laser");
        lv49.laserTime = 2f;
        lv49_laserDestroyer beam = Trigger<lv49_laserDestroyer>(new Vector3(0, 3.5f, 0), new Vector3(20, 1, 2));
        beam.gameObject.AddComponent<AudioSource>();
        beam._lv49Ctr = lv49;
        // With laserTime 2 the laser is off at 1 s, on at 2.1 s and off again at about 5.1 s,
        // consistent with switching every 2 s.
        Host.Wait(1f);
        Assert.False(lv49.laser.activeSelf);
        Host.Wait(1.1f);
        Assert.True(lv49.laser.activeSelf);

        SingleFood first = MainCtrl.nowFood;
        Drop(0);
        Host.Wait(1f);

        Assert.Equal(Vector3.zero, first.baseRigi.transform.localScale);
        Assert.Equal(1, Count("[sound] " + beam.name));
        Assert.Equal(2, Count("[animation] disapearVFX: boom"));
        Assert.False(first);
        Assert.True(MainCtrl.nowFood);
        Host.Wait(2f);
        Assert.False(lv49.laser.activeSelf);
    }
}
