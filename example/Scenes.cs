using System.Linq;
using Assets.Scripts;
using Assets.Scripts.mde;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built in code with the objects and field values that Unity's
/// scene and prefab files would hold, and registered with the engine stand-in. Art is left blank.
/// </summary>
public static class Scenes
{
    private static bool _registered;

    public static void Register()
    {
        if (_registered)
            return;
        _registered = true;

        Engine.AddScene("Splash", () => Add<Splash>("Splash"));
        Engine.AddScene("Menu", Menu);
        for (var n = 1; n <= 10; n++)
        {
            var level = n;
            Engine.AddScene("Level" + level, () => Level(level));
        }

        Engine.AddPrefab("Prefabs/GreedDot", () => Circle(Add<Dot>("GreedDot").gameObject, 0.1f, true));
        foreach (var kind in System.Enum.GetValues<PowerUps>())
        {
            var name = char.ToLower(kind.ToString()[0]) + kind.ToString().Substring(1) + "PowerUp";
            Engine.AddPrefab("Prefabs/PowerUps/" + name, () => PowerUpPrefab(name, kind));
        }

        Engine.AddPrefab("Prefabs/Ghosts/GhostBlue", () => GhostPrefab("GhostBlue", 1, 1));
        Engine.AddPrefab("Prefabs/Ghosts/GhostGreen", () => GhostPrefab("GhostGreen", 10, 1));
        Engine.AddPrefab("Prefabs/Ghosts/GhostPing", () => GhostPrefab("GhostPing", 1, 16));
        Engine.AddPrefab("Prefabs/Ghosts/GhostRed", () => GhostPrefab("GhostRed", 10, 16));
    }

    private static void Menu()
    {
        Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
        Add<StoreSystem>("StoreSystem");
        var store = Add<Store>("Store");
        store.armorText = Add<Text>("ArmorText", store.transform);
        store.fastText = Add<Text>("FastText", store.transform);
        store.superText = Add<Text>("SuperText", store.transform);
        store.goldText = Add<Text>("GoldText", store.transform);
        Add<ScoreManager>("ScoreManager").scoreText = Add<Text>("ScoreText");
        Add<RateGame>("RateGamePanel");
        Add<Button>("RewardedVideoButton").gameObject.AddComponent<RewardedVideo>();
    }

    private static void Level(int level)
    {
        var manager = Add<GameManager>("GameManager");
        manager.CurrentLevel = level;
        manager.snackMans = new[] {Snake("SnakMan0"), Snake("SnakMan1")};
        Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
        Add<AudioSource>("DotSound").gameObject.tag = "DotSound";
        new GameObject("[Dots]");
        new GameObject("[Ghosts]");
        new GameObject("[PowerUps]");

        var tutorial = Add<Tutorial>("Tutorial");
        tutorial.tips = new[] {"Tutorial1Tip", "Tutorial2Tip", "Tutorial3Tip", "PowerUpTip", "GoldTip"}
            .Select(name => Hidden(name, tutorial.transform)).ToArray();

        var ui = Add<UIManager>("UIManager");
        ui.GameOverPanel = Hidden("GameOverPanel", ui.transform);
        ui.WinPanel = Hidden("WinPanel", ui.transform);
        ui.HealthSprites = Enumerable.Range(1, 4).Select(i => Add<SpriteRenderer>("Heart" + i, ui.transform).gameObject)
            .ToArray();
        ui.PowerUpText = Add<Text>("PowerUpText", ui.transform);
        ui.PowerUpTimers = new[] {PowerUps.Fast, PowerUps.Slow, PowerUps.Armor, PowerUps.Super}.Select(kind =>
        {
            var badge = Add<UIPowerUp>(kind + "Badge", ui.transform);
            badge.PowerUp = kind;
            Add<Text>(kind + "Time", badge.transform);
            return badge;
        }).ToArray();
    }

    /// <summary>
    /// A character: the head and its 14 body parts.
    /// </summary>
    private static GameObject Snake(string name)
    {
        var player = Add<Player>(name);
        player.gameObject.AddComponent<Rigidbody2D>();
        player.BodyLenght = 1;
        player._minSwipeDistX = player._minSwipeDistY = 50;
        for (var i = 0; i < 14; i++)
            player.bodyParts.Add(Add<SpriteRenderer>("Body", player.transform).gameObject);
        return Circle(player.gameObject, 0.3f, false);
    }

    private static GameObject PowerUpPrefab(string name, PowerUps kind)
    {
        var powerUp = Add<PowerUp>(name);
        powerUp.PowerUps = kind;
        powerUp.gameObject.AddComponent<Animator>();
        return Circle(powerUp.gameObject, 0.3f, true);
    }

    private static GameObject GhostPrefab(string name, int column, int row)
    {
        var ghost = Add<Ghost>(name);
        ghost.StartPosition = new Vector2(column, row);
        ghost.gameObject.AddComponent<Rigidbody2D>();
        return Circle(ghost.gameObject, 0.3f, false);
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject.AddComponent<T>();
    }

    private static GameObject Hidden(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// A sprite with a circle collider.
    /// </summary>
    private static GameObject Circle(GameObject gameObject, float radius, bool isTrigger)
    {
        var collider = gameObject.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
        gameObject.AddComponent<SpriteRenderer>();
        return gameObject;
    }
}
