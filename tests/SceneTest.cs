using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene as the start does, with the save file in a folder of its own.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// A new GUID per test keeps each test's save file apart from the others.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "lightdark-" + Guid.NewGuid());

    protected SceneTest()
    {
        // Set in the constructor, before Build, so the scene loads and writes its save in this
        // folder.
        Application.persistentDataPath = folder;
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    protected string SavePath { get { return Path.Combine(Application.persistentDataPath, "LightDarkRPG.hdw"); } }

    protected void WriteSave(Action<LightDarkData> set)
    {
        // The defaults are set before the callback, so a test sets only the fields it cares about.
        // Each skin array holds ten entries.
        LightDarkData data = new LightDarkData { S_SpeedPlayer = 1.5f, S_lifePlayer = 1,
            S_SkinsUnlockedBlanc = new bool[10], S_SkinsUnlockedBleu = new bool[10], S_SkinsUnlockedRouge = new bool[10], S_SkinsUnlockedJaune = new bool[10] };
        set(data);
        File.WriteAllText(SavePath, JsonUtility.ToJson(data));
    }

    protected LightDarkData ReadSave()
    {
        return JsonUtility.FromJson<LightDarkData>(File.ReadAllText(SavePath));
    }

    protected static void Start()
    {
        LightDarkScene.Build();
        // One frame passes so the scene's start-up code has run before the test checks anything.
        LightDarkScene.Wait(1);
    }

    protected static void Click(string name)
    {
        Assert.Null(LightDarkScene.Click(name));
    }

    protected static GameObject Find(string name) { return Engine.Find(name); }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static bool OnScreen(string name) { return Find(name).activeInHierarchy; }
    protected static PlayerManager Player { get { return Find("Player").GetComponent<PlayerManager>(); } }
    protected static StatsPlayer Stats { get { return Find("GameManager").GetComponent<StatsPlayer>(); } }

    protected static GameObject[] Enemies()
    {
        return Engine.Objects.Where(obj => obj.GetComponent<MouvementEnnemis>() != null).ToArray();
    }

    // An enemy of one size, as the spawner makes it, far from the player; it takes its colour in the next frame.
    protected static GameObject Spawn(string size)
    {
        RandomSpawn spawn = Find("RandomSpawner").GetComponent<RandomSpawn>();
        GameObject prefab = size == "Petit" ? spawn.EnnemiPetit : size == "Moyen" ? spawn.EnnemiMoyen : spawn.EnnemiGrand;
        // Placed at (30, 30) so it touches nothing until the test moves it.
        GameObject enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(30f, 30f, 1f), Quaternion.identity);
        LightDarkScene.Wait(1);
        return enemy;
    }

    protected static string ColourOf(GameObject enemy)
    {
        string sprite = enemy.GetComponent<SpriteRenderer>().sprite.name;
        // The colour is the part of the sprite name after the first underscore, as in "x_bleu"
        // giving "bleu". A name with no underscore comes back whole.
        return sprite.Substring(sprite.IndexOf('_') + 1);
    }

    // The right joystick picks a colour: up blue, down left red, down right yellow.
    protected static void PickColour(string colour)
    {
        // Any colour other than red or yellow leaves the stick centred sideways, and any colour
        // but blue pushes it down.
        CrossPlatformInputManager.SetAxis("Horizontal_Color", colour == "rouge" ? -1f : colour == "jaune" ? 1f : 0f);
        CrossPlatformInputManager.SetAxis("Vertical_Color", colour == "bleu" ? 1f : -1f);
        LightDarkScene.Wait(1);
        // The stick goes back to the centre so later frames see no colour input.
        CrossPlatformInputManager.SetAxis("Horizontal_Color", 0f);
        CrossPlatformInputManager.SetAxis("Vertical_Color", 0f);
    }

    // The enemy comes onto the player, and the frame in which they touch passes.
    protected static void Touch(GameObject enemy)
    {
        enemy.transform.position = Find("Player").transform.position;
        LightDarkScene.Wait(1);
    }
}
