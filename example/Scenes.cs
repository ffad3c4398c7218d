// The game's scenes as the editor would hold them, built in code with their inspector values.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are the scenes the host's load command accepts; Build turns each one into objects.
    /// </summary>
    public static readonly string[] names = { "Loader", "MenuChooseBike", "SkatePark" };

    /// <summary>
    /// Every name other than Loader and MenuChooseBike builds the park.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "Loader")
            Loader();
        else if (level == "MenuChooseBike")
            Menu();
        else
            Park();
    }

    /// <summary>
    /// Makes an object of the same name holding a T besides its Transform. Inside Engine.Load, that
    /// component is woken only after the whole scene exists.
    /// </summary>
    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A label meant to be inactive is switched off while the scene is still being built. Load
    /// therefore skips waking its behaviours until the label is first activated.
    /// </summary>
    static GameObject Label(string name, string text, bool active = true)
    {
        Text label = Make<Text>(name);
        label.text = text;
        label.gameObject.SetActive(active);
        return label.gameObject;
    }

    static void Loader()
    {
        Make<XPBannerAds>("Ads");
        Make<LoadingCountDown>("Loader").upgradePanel = Label("UpgradePanel", "Upgrade to the full version", false);
    }

    static void Menu()
    {
        Make<XPTimeNagging>("TimeNagging");
        XPRewardVid reward = Make<XPRewardVid>("Reward");
        reward.rewardAmount = 50;
        reward.timeToWaitForNextReward = 30;
        reward.rewardCompleteText = Label("RewardComplete", "");
        reward.rewardNotAvailableText = Label("RewardNotAvailable", "");
        reward.rewardReadyPanel = Label("RewardReady", "Watch a video to earn $50", false);

        GameObject newGames = new GameObject("NewGames");
        newGames.AddComponent<GUITexture>().pixelInset = new Rect { x = 10, y = 10, width = 128, height = 128 };
        newGames.AddComponent<XPNewGamesLoadLink>();
        newGames.AddComponent<XPNewGamesLoadImage>();
    }

    static void Park()
    {
        // The board is named F1, and the host's hit command looks it up by that name, so renaming
        // it breaks the command.
        GameObject board = new GameObject("F1");
        board.AddComponent<Rigidbody>();
        board.AddComponent<Collider>();
        board.AddComponent<VehicleParent>();
        board.AddComponent<StuntDetect>();
        SkateTest skate = board.AddComponent<SkateTest>();
        skate.skateSound = Make<AudioSource>("SkateSound");
        skate.rocks = Make<AudioSource>("GrindSound");
        skate.ollieClip = Make<AudioSource>("OllieSound");
        skate.crashClip = Make<AudioSource>("CrashSound");
        skate.sparks = Make<ParticleEmitter>("Sparks");
        skate.sp = new GameObject("SpawnPoint").transform;
        Make<Collider>("NoseTrigger");
        // These objects carry nothing but their Transform.
        foreach (string name in new[] { "olliepos1", "olliepos2", "kickFlipLeft", "Pipe", "Wall" })
            new GameObject(name);
        // Only their tags set these objects apart from bare objects.
        new GameObject("Rail").tag = "Slider";
        new GameObject("Pad").tag = "SpeedUp";
        new GameObject("Pad2").tag = "SpeedUp2";

        // One object carries both XPPostAch and GameManager.
        Make<XPPostAch>("GameManager").gameObject.AddComponent<GameManager>();
        UIManager ui = Make<UIManager>("UIManager");
        ui.hudPanel = Label("Hud", "Hold Start to push, swipe the board for tricks", false);
        ui.pausePanel = Label("Pause", "Paused", false);
        ui.gameOverPanel = Label("GameOver", "Game Over", false);
        ui.helpPanel = Label("Help", "", false);
        // RandomHelpText sits on the hidden help panel, so it is woken only when that panel is
        // first shown.
        ui.helpPanel.AddComponent<RandomHelpText>().helpText = new List<string> {
            "Swipe up on the middle of the board to jump",
            "Swipe the tail in the air to spin",
            "Grind a rail while in the air" };
        ui.scoreText = Label("Score", "").GetComponent<Text>();
        ui.bestScoreText = Label("BestScore", "").GetComponent<Text>();
        ui.infoText = Label("Info", "").GetComponent<Text>();
        // CountDown sits on the active Time label, so it wakes as soon as the scene finishes
        // loading.
        Label("Time", "").AddComponent<CountDown>();
        Make<AdColonyTest>("VIDS");

        // Tail, Maf, Nose and Start are the names the host's press, release and swipe commands
        // use.
        Make<DragTail>("Tail");
        Make<DragMaf>("Maf");
        Make<DragNose>("Nose");
        Make<TouchStart>("Start");
    }
}
