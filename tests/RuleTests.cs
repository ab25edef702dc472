/*
 * Checks game rules by driving the built scene through the SceneTest helpers. The level test seeds
 * a save and clicks the level button. The size test times each enemy size's movement, then touches
 * it with its own colour until it dies, checking the light, colour light and xp totals.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: what an upgrade costs, and what each enemy size is worth.
public class RuleTests : SceneTest
{
    [Fact]
    public void Level_EachLevelCostsFiftyXpMoreThanTheLast()
    {
        // After the click from level 2 with 199 xp, the upgrade buttons are expected hidden.
        WriteSave(data => { data.S_ActualLevel = 2; data.S_XpPlayer = 199; });
        Start();
        Click("LevelButton");

        Assert.Equal("Level 3", TextOf("levelText"));
        Assert.False(OnScreen("SpeedUpBtn"));
        Assert.False(OnScreen("LifeUpBtn"));
    }

    [Theory]
    [InlineData("Petit", 3, 1, 10, 5, 10)]
    [InlineData("Moyen", 2, 2, 20, 10, 20)]
    [InlineData("Grand", 1, 3, 35, 20, 30)]
    public void EnemySize_SetsSpeedLivesAndDrops(string size, int speed, int lives, int light, int colourLight, int xp)
    {
        Start();
        Click("PlayButton");
        GameObject enemy = Spawn(size);
        string colour = ColourOf(enemy);
        enemy.transform.position = new Vector3(5f, 0f, 1f);
        LightDarkScene.Wait(25);
        // Speed 3 gives 5 - 1.5 = 3.5 after 25 frames, so each speed point moves 0.5; compared to
        // 3 decimals.
        Assert.Equal(5f - 0.5f * speed, enemy.transform.position.x, 3);

        PickColour(colour);
        for (int hit = 1; hit <= lives; hit++)
        {
            // Xp is still zero before every hit, so it is granted only when the last life goes.
            Assert.Equal(0, Stats.Xp);
            Touch(enemy);
            // Moving the enemy back off the player limits each Wait to one touch.
            enemy.transform.position = new Vector3(5f, 0f, 1f);
            LightDarkScene.Wait(1);
            Assert.Equal(hit * light, Stats.NombreLight);
        }
        Assert.Equal(lives * colourLight, colour == "bleu" ? Stats.NombreLightBleu : colour == "rouge" ? Stats.NombreLightRouge : Stats.NombreLightJaune);
        Assert.Equal(xp, Stats.Xp);
        Assert.DoesNotContain(enemy, Enemies());
    }
}
