/*
 * Checks where each cloner script places copies of a tagged, inactive prefab after one or more
 * frames. Found returns only the active copies, so the prefab itself is never counted. Each
 * expected sequence is ordered as the copies are spawned and compared with positions rounded by
 * Place.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClonerTests : EngineTest
{
    [Fact]
    public void BrickWallBuildsFiveByFiveFromTheOrigin()
    {
        // The wall sits at (10, 10, 10), yet the bricks fill x and y from 0 to 4 at z 0, so the
        // wall's own position plays no part.
        var wall = Make("wall", position: new Vector3(10, 10, 10)).AddComponent<BrickWallCloner>();
        wall.brick = Prefab("brick", "brick").transform;
        Engine.Frame(Step);
        var expected = from y in Enumerable.Range(0, 5) from x in Enumerable.Range(0, 5) select ((double)x, (double)y, 0.0);
        Assert.Equal(expected, Found("brick").Select(Place));
    }

    [Fact]
    public void GridSpreadsTowardNegativeXAndZ()
    {
        var grid = Make("grid", position: new Vector3(1, 2, 3)).AddComponent<GridCloner>();
        grid.prefab = Prefab("cell", "cell");
        grid.gridX = 3;
        grid.gridY = 2;
        Engine.Frame(Step);
        // Copies step 2 units toward -x along each row and 2 units toward -z per row, starting
        // from the grid's position. For x = 2, y = 1 that gives (-3, 2, 1).
        var expected = from y in Enumerable.Range(0, 2) from x in Enumerable.Range(0, 3) select (1.0 - 2 * x, 2.0, 3.0 - 2 * y);
        Assert.Equal(expected, Found("cell").Select(Place));
    }

    [Fact]
    public void LineStepsTwoUnitsAlongNegativeZ()
    {
        var line = Make("line", position: new Vector3(1, 0, 5)).AddComponent<LineCloner>();
        line.prefab = Prefab("link", "link").transform;
        line.clones = 3;
        Engine.Frame(Step);
        // Three links step 2 units each along -z from z 5: 5, 3, 1.
        Assert.Equal(new[] { (1.0, 0.0, 5.0), (1.0, 0.0, 3.0), (1.0, 0.0, 1.0) }, Found("link").Select(Place));
    }

    [Fact]
    public void CircleSpacesObjectsEvenlyAroundThePosition()
    {
        var circle = Make("circle", position: new Vector3(0, 1, 0)).AddComponent<CircleCloner>();
        circle.prefab = Prefab("dot", "dot");
        circle.numberOfObjects = 4;
        Engine.Frame(Step);
        // Four objects sit at radius 5 in the x-z plane at the circle's height of 1, starting at
        // -x and turning a quarter each time.
        Assert.Equal(new[] { (-5.0, 1.0, 0.0), (0.0, 1.0, -5.0), (5.0, 1.0, 0.0), (0.0, 1.0, 5.0) }, Found("dot").Select(Place));
    }

    [Fact]
    public void RandomClonerSpawnsOneBlueEveryClonerateSeconds()
    {
        var cloner = Make("cloner", position: new Vector3(100, 0, 0)).AddComponent<RandomCloner>();
        cloner.blue = Prefab("blue", "blue");
        // 3.5 seconds yield four blues, each inside the box AssertOffset checks around the cloner
        // at x 100.
        Run(3.5f);
        var blues = Found("blue");
        Assert.Equal(4, blues.Length);
        Assert.All(blues, b => AssertOffset(b.transform.position - new Vector3(100, 0, 0), 0, 2));
    }

    [Fact]
    public void BubbleClonerSpawnsBlueAndGoldTogetherAndAnotherGoldPastFullProgress()
    {
        var gui = Player();
        var cloner = Make("cloner").AddComponent<BubbleCloner>();
        cloner.blue = Prefab("blue", "blue");
        cloner.gold = Prefab("gold", "gold");
        cloner.bluebub = cloner.goldbub = true;
        // The first frame spawns one blue and one gold at the same spot, 2 to 4 units above the
        // origin.
        Engine.Frame(Step);
        var blue = Assert.Single(Found("blue"));
        Assert.Equal(Place(blue), Place(Assert.Single(Found("gold"))));
        AssertOffset(blue.transform.position, 2, 4);
        // With progress past full, 1.1 more seconds add one blue but two golds.
        gui.progressval = 1.5f;
        Run(1.1f);
        Assert.Equal(2, Found("blue").Length);
        Assert.Equal(3, Found("gold").Length);
    }

    /// <summary>
    /// These are the bounds for a spawn offset from its spawner: x within ±10, y between the given
    /// limits, and z from 5 to 10.
    /// </summary>
    static void AssertOffset(Vector3 offset, float lowY, float highY)
    {
        Assert.InRange(offset.x, -10, 10);
        Assert.InRange(offset.y, lowY, highY);
        Assert.InRange(offset.z, 5, 10);
    }
}
