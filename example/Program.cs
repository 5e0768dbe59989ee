// The host's part that the Unity editor and engine play: builds the level that the scene would hold,
// then plays it from typed lines "KEY FRAMES" (KEY: left, right, space or none) at 60 frames a second.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Builds a named, tagged object centred at (x, y) whose size is its touch box. With prefab
    /// true it stays out of the scene and only serves as a template for Instantiate.
    /// </summary>
    static GameObject Make(string name, string tag, float x, float y, float width, float height, bool prefab = false)
    {
        var made = new GameObject(name, tag, prefab) { size = new Vector3(width, height) };
        made.transform.position = new Vector3(x, y);
        return made;
    }

    public static void Build()
    {
        var ship = Make("Spaceship", "Player", 0, -4, 0.8f, 0.4f);
        ship.AddComponent<AudioSource>();
        var movePlayer = ship.AddComponent<MovePlayer>();
        // Because the laser is a prefab, its Lazer gets no Awake here; each copy made by
        // Instantiate carries its own copied Lazer, and Awake runs on that.
        movePlayer.lazer = Make("Lazer", "lazer", 0, 0, 0.1f, 0.3f, true);
        movePlayer.lazer.AddComponent<Lazer>();
        movePlayer.lazerAudio = new AudioClip { name = "lazer" };

        Make("LeftWall", "Untagged", -5, 0, 0.2f, 20);
        Make("RightWall", "Untagged", 5, 0, 0.2f, 20);

        var enemyLazer = Make("EnemyLazer", "enemyLazer", 0, 0, 0.1f, 0.3f, true);
        enemyLazer.AddComponent<EnemyLazer>();
        // 5 rows of 11 make 55 invaders, x from (0 − 5) × 0.6 = −3 to 3 and y from 2.5 down to
        // 0.5. Neighbours are 0.6 and 0.5 apart, so their 0.5 × 0.3 boxes never overlap (0.6 × 2 =
        // 1.2 is not below 1.0).
        for (int row = 0; row < 5; row++)
            for (int column = 0; column < 11; column++)
            {
                var invader = Make("Invader", "invaders", (column - 5) * 0.6f, 2.5f - row * 0.5f, 0.5f, 0.3f);
                invader.AddComponent<AudioSource>();
                var ai = invader.AddComponent<Invader_ai>();
                ai.enemyLazer = enemyLazer;
                ai.lazerAudio = new AudioClip { name = "enemyLazer" };
            }

        var ufo = Make("UFO", "ufo", 0, 0, 0.6f, 0.3f, true);
        ufo.AddComponent<Ufo>().ufoExplosion = new AudioClip { name = "ufoExplosion" };
        var spawnUfo = new GameObject("UFO_Manager").AddComponent<Spawn_UFO>();
        spawnUfo.ufo = ufo;
        // Two spawn points at x = ±5.5 and y = 4, outside the walls at ±5; these Transforms belong
        // to no object.
        spawnUfo.spawnPositions = new[] { -5.5f, 5.5f }.Select(x => new Transform { position = new Vector3(x, 4) }).ToArray();

        new GameObject("UIHubCanvas");
        // Text goes on before the script because AddComponent runs Awake at once, so the script
        // already finds it; the AudioSources are added first for the same reason.
        new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<ScoreBoard>();
        new GameObject("Message").AddComponent<Text>().gameObject.AddComponent<InvaderManager>();
        for (int life = 1; life <= 3; life++) new GameObject("SpaceshipLife" + life);

        new GameObject("Music").AddComponent<AudioSource>().gameObject.AddComponent<PlayIngameMusic>();
    }

    public static string Status()
    {
        // Find gives null once the ship is gone, which shows as "no ship". Score and Message have
        // no such check and must exist.
        var ship = GameObject.Find("Spaceship")?.transform.position;
        return string.Join(" | ", GameObject.Find("Score").GetComponent<Text>().text.Replace("\n", " "),
            GameObject.Find("Message").GetComponent<Text>().text,
            ship == null ? "no ship" : $"ship {ship.Value.x:0.00} {ship.Value.y:0.00}",
            "invaders " + InvaderManager.numberInvaders, "health " + MovePlayer.playerHealth,
            "lives " + Engine.scene.Count(g => g.name.StartsWith("SpaceshipLife")));
    }

    public static void Main()
    {
        // Load calls the build registered under this name, and so does every reload through
        // LoadScene("Level").
        SceneManager.builds["Level"] = Build;
        Engine.Load("Level");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Lines with fewer than two words are skipped and extra words are ignored; a count
            // that is not a number makes int.Parse throw.
            if (words.Length < 2) continue;
            for (int frame = int.Parse(words[1]); frame > 0; frame--)
                Engine.Frame(1 / 60f, words[0] == "none" ? new string[0] : new[] { words[0] });
            Console.WriteLine(Status());
        }
    }
}
