/*
 * Checks level 1's props and hazards. Each test enters the level through Play.Level, starts and
 * ends contacts between two named objects with touch and part, lets time pass with wait, then
 * reads Animator states, positions, parents and active flags. InState reports the current state on
 * Animator layer 0. At compares an object with a prop's Start or End marker.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests
{
    static bool InState(string name, string state)
    {
        return Play.Find(name).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    /// <summary>
    /// Unity's Vector3 == allows only a tiny tolerance, so this passes only once the mover has
    /// fully arrived at the marker.
    /// </summary>
    static bool At(string name, string prop, string end)
    {
        return Play.Find(name).transform.position == Play.Find(prop).transform.Find(end).position;
    }

    [Fact]
    public void PlateMovesItsLadderUntilTheLastOneLeaves()
    {
        Play.Level(1);
        // Both players stand on the plate, and 3.1 s gives the ladder time to reach End. The
        // ladder stays while either player remains, and only the last one leaving sends it back to
        // Start.
        Play.Run("touch BlueFeet OPEN1", "touch RedFeet OPEN1", "wait 3.1");
        Assert.True(InState("OpenProp1", "Show"));
        Assert.True(At("ladder", "LadderProp", "End"));
        Play.Run("part BlueFeet OPEN1", "wait 0.5");
        Assert.True(InState("OpenProp1", "Show"));
        Assert.True(At("ladder", "LadderProp", "End"));
        Play.Run("part RedFeet OPEN1", "wait 3.1");
        Assert.True(InState("OpenProp1", "Hide"));
        Assert.True(At("ladder", "LadderProp", "Start"));
    }

    [Fact]
    public void ABoxHoldsThePlateOfTheIronBricks()
    {
        Play.Level(1);
        // A box resting on the plate works like a player, moving both iron bricks.
        Play.Run("touch Box OPEN1Bricks", "wait 3.1");
        Assert.True(At("iron1", "iron_brickProp1", "End"));
        Assert.True(At("iron2", "iron_brickProp2", "End"));
        Play.Run("part Box OPEN1Bricks", "wait 3.1");
        Assert.True(At("iron1", "iron_brickProp1", "Start"));
    }

    [Fact]
    public void LeversToggleTheirFiresAndIronBrick()
    {
        Play.Level(1);
        // Each press of OPEN2 toggles the fires: Red's press hides both, and Blue's press brings
        // them back.
        Play.Run("touch RedFeet OPEN2", "part RedFeet OPEN2");
        Assert.False(Play.Find("fire1") || Play.Find("fire2"));
        Play.Run("touch BlueFeet OPEN2", "part BlueFeet OPEN2");
        Assert.True(Play.Find("fire1") && Play.Find("fire2"));
        Play.Run("touch BlueFeet OPEN2Brick", "wait 3.1");
        Assert.True(At("iron3", "iron_brickProp3", "End"));
    }

    [Fact]
    public void AutoMoversGoBackAndForthAndTheMonsterFacesItsWay()
    {
        Play.Level(1);
        // The monster faces left at 1.5 s, right at 4.5 s and left again at 7.5 s. The ladder is
        // back at the same height, to one decimal, 3 s after the first reading and lower 0.1 s
        // later.
        Transform ladder = Play.Find("ladderAuto").transform;
        Play.Run("wait 1.5");
        Assert.Equal(-0.7f, Play.Find("monster").transform.localScale.x);
        float up = ladder.position.y;
        Play.Run("wait 3");
        Assert.Equal(0.7f, Play.Find("monster").transform.localScale.x);
        Assert.Equal(up, ladder.position.y, 1);
        Play.Run("wait 0.1");
        Assert.True(ladder.position.y < up);
        Play.Run("wait 3");
        Assert.Equal(-0.7f, Play.Find("monster").transform.localScale.x);
    }

    [Fact]
    public void PlayersRideFloatingBoxesAndLadders()
    {
        Play.Level(1);
        // A player touching Box becomes its child and rides it, and leaving returns the player to
        // Map_1. Red riding ladderAuto ends up about 1 unit high after 1 s.
        Assert.True(InState("Box", "box"));
        Play.Run("touch Blue Box");
        Assert.Equal("Box", Play.Find("Blue").transform.parent.name);
        Play.Run("part Blue Box", "touch Red ladderAuto", "wait 1");
        Assert.Equal("Map_1", Play.Find("Blue").transform.parent.name);
        Assert.Equal("ladderAuto", Play.Find("Red").transform.parent.name);
        Assert.InRange(Play.Find("Red").transform.position.y, 0.9f, 1.1f);
    }

    [Fact]
    public void BulletsFlyLeftEvery3SecondsAndABoxStopsThem()
    {
        Play.Level(1);
        GameObject bullet = Play.Find("bullet(Clone)");
        // A bullet already exists at level start, moving left at 5 units per second.
        Assert.Equal(-5, bullet.GetComponent<Rigidbody2D>().velocity.x);
        Play.Run("wait 3");
        // BulletProp has four children after 3 s, two more than this count subtracts.
        Assert.Equal(2, Play.Find("BulletProp").transform.childCount - 2);
        Play.Run("touch bullet(Clone) Box", "wait 0.9");
        // A destroyed GameObject tests false in Unity, so this checks that the bullet lives
        // through its Show animation for 0.9 s and is gone by 1.1 s.
        Assert.True(bullet);
        Assert.True(InState("bullet(Clone)", "Show"));
        Play.Run("wait 0.2");
        Assert.False(bullet);
        Play.Run("touch Blue bullet(Clone)");
        // A bullet hitting a player opens Revive.
        Assert.True(Play.Find("Revive"));
    }

    [Fact]
    public void AFireDropIsReusedAfterItHid()
    {
        Play.Level(1);
        GameObject drop = Play.Find("drop(Clone)");
        // The drop plays Show on the ground and is hidden by 0.85 s. About 3 s after the hit the
        // same object is active again in IDLE, and the dropper holds exactly one drop clone, so it
        // is reused and not re-created.
        Play.Run("touch drop(Clone) Ground", "part drop(Clone) Ground");
        Assert.True(InState("drop(Clone)", "Show"));
        Play.Run("wait 0.85");
        Assert.False(drop.activeSelf);
        Play.Run("wait 2.2");
        Assert.True(drop.activeSelf);
        Assert.True(InState("drop(Clone)", "IDLE"));
        Transform dropper = Play.Find("FireDropProp").transform;
        Assert.Equal(1, Enumerable.Range(0, dropper.childCount).Count(i => dropper.GetChild(i).name == "drop(Clone)"));
    }

    [Fact]
    public void BubblesRiseAndPopOnAWall()
    {
        Play.Level(1);
        // The first bubble appears by 2.6 s, rising at 1.5 and placed between the from and to
        // markers. A wall stops it in Hide, and Ondes destroys it.
        Play.Run("wait 2.6");
        GameObject bubble = Play.Find("bubble(Clone)");
        Assert.Equal(1.5f, bubble.GetComponent<Rigidbody2D>().velocity.y);
        Assert.InRange(bubble.transform.position.x, Play.Find("from").transform.position.x, Play.Find("to").transform.position.x);
        Play.Run("touch bubble(Clone) wall", "wait 0.05");
        Assert.True(InState("bubble(Clone)", "Hide"));
        Assert.Equal(0, bubble.GetComponent<Rigidbody2D>().velocity.y);
        Play.Run("send bubble(Clone) Ondes");
        Assert.False(bubble);
    }

    [Fact]
    public void ACrystalAnswersOnlyThePlayerOfItsColour()
    {
        Play.Level(1);
        // Crossed colours leave both crystals out of Show.
        Play.Run("touch Red crystalblue", "touch Blue crystalred");
        Assert.False(InState("CrystalBlue", "Show") || InState("CrystalRed", "Show"));
        Play.Run("touch Blue crystalblue", "touch Red crystalred");
        Assert.True(InState("CrystalBlue", "Show") && InState("CrystalRed", "Show"));
    }
}
