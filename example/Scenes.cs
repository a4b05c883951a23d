using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, built in code with the objects and references that the scripts use.
/// Sprites and clips are placeholders that carry a name and no art.
/// </summary>
public static class Scenes
{
    public static readonly AudioMixer mixer = new AudioMixer { name = "AudioMixer" };
    static readonly AudioMixerGroup master = new AudioMixerGroup { name = "Master" };
    static readonly float[] lanes = { -3.2f, -1.6f, 0f, 1.6f, 3.2f };

    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Shop", Shop);
        Host.RegisterScene("LevelOne", LevelOne);
        Host.RegisterScene("GameOver1", GameOver);
    }

    static void MainMenu()
    {
        AddAudioManager();

        GameObject menu = Make("MainMenuBtn");
        MainMenuBtn mainMenu = menu.AddComponent<MainMenuBtn>();
        mainMenu.loadingScreen = Make("LoadingScreen", menu);
        mainMenu.slider = Make("LoadingBar", mainMenu.loadingScreen).AddComponent<Slider>();
        mainMenu.progressText = MakeText("Progress", mainMenu.loadingScreen);
        mainMenu.loadingScreen.SetActive(false);

        GameObject settings = Make("SettingsPanel");
        SettingMenu settingMenu = settings.AddComponent<SettingMenu>();
        settingMenu.audioMixer = mixer;
        settingMenu.slider = Make("Volume", settings).AddComponent<Slider>();
        settingMenu.slider.onValueChanged.AddListener(settingMenu.SetVolume);
        MakeButton("Back", settings, settingMenu.backBtn, () => settings.SetActive(false));
        settings.SetActive(false);

        MakeButton("Play", menu, mainMenu.PlayGame);
        MakeButton("Shop", menu, mainMenu.DisplayShop);
        MakeButton("Setting", menu, mainMenu.DisplaySetting, () => settings.SetActive(true));
        MakeButton("Quit", menu, mainMenu.QuitGame);
    }

    static void Shop()
    {
        AddAudioManager();

        GameObject shop = Make("ShopMenu");
        ShopMenu shopMenu = shop.AddComponent<ShopMenu>();
        shopMenu.coinAmountText = MakeText("CoinAmount", shop);
        shopMenu.permaHeartText = MakeText("HeartPrice", shop);
        shopMenu.permaHeartButton = MakeButton("Heart", shop, shopMenu.buyPermaHeart);
        shopMenu.shieldButton = MakeButton("Shield", shop, shopMenu.buyShield);
        shopMenu.speedButton = MakeButton("Speed", shop, shopMenu.buySpeed);
        shopMenu.healthButton = MakeButton("Health", shop, shopMenu.buyHealth);
        MakeButton("Exit", shop, shopMenu.exitShop);
    }

    static void GameOver()
    {
        AddAudioManager();

        GameObject gameOver = Make("GameOverMenu");
        GameOverMenu gameOverMenu = gameOver.AddComponent<GameOverMenu>();
        gameOverMenu.resultText = MakeText("Result", gameOver);
        MakeButton("Retry", gameOver, gameOverMenu.Retry);
        MakeButton("MainMenu", gameOver, gameOverMenu.ReturnMainMenu);

        GameObject facebook = Make("FacebookScript");
        MakeButton("Share", facebook, facebook.AddComponent<FacebookScript>().ShareButton);
    }

    static void LevelOne()
    {
        AddAudioManager();
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);

        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.transform.localPosition = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();

        GameObject player = Make("Player", null, "Player", 0f, -3.5f);
        player.AddComponent<PlayerInfo>();
        player.AddComponent<PlayerControl>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();

        Make("Terrain", null, "terrain", 0f, -4.5f).AddComponent<Collider2D>();

        ObjectPooler pooler = Make("ObjectPooler").AddComponent<ObjectPooler>();
        pooler.pools = new List<ObjectPooler.Pool>();
        void Pool(GameObject prefab, int size)
        {
            pooler.pools.Add(new ObjectPooler.Pool { tag = prefab.name, prefab = prefab, size = size });
        }
        GameObject Prefab(string name, string tag = "Untagged", bool trigger = true)
        {
            GameObject prefab = Make(name, prefabs, tag);
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent<Collider2D>().isTrigger = trigger;
            return prefab;
        }

        Pool(With<burgerBehaviour>(Prefab("burger", "enemies")), 10);
        GameObject bigBurger = With<burgerBehaviour>(Prefab("bigBurger", "enemies"));
        bigBurger.transform.localScale = new Vector3(2f, 2f, 1f);
        Pool(bigBurger, 3);
        Pool(Effect<deactivateShadow>("shadow", prefabs), 15);
        Pool(With<CoinBehaviour>(Prefab("coin", "Untagged", false)), 20);
        Pool(With<watermelonBehaviour>(Prefab("watermelon")), 3);
        Pool(With<ChickenBehaviour>(Prefab("chicken")), 3);
        Pool(With<TomatoBehaviour>(Prefab("tomato")), 3);
        Pool(With<EggplantBehaviour>(Prefab("eggplant")), 3);
        Pool(With<fruitBehaviour>(Prefab("fruit")), 5);

        GameObject tank = With<Rigidbody2D>(With<tankCollisonCheck>(Prefab("tank", "Untagged", false)));
        tank.AddComponent<Collider2D>().isTrigger = true;
        GameObject turret = Make("turret", tank);
        turret.AddComponent<tankTurretRotate>().shotPoint = Make("shotPoint", turret, "Untagged", 0f, 0.5f).transform;
        Pool(tank, 3);

        foreach (string effect in new[] { "smoke", "waterSplash", "bloodSplash", "healthEffect", "shieldEffect", "speedEffect", "turrentEffect", "tankExplode" })
        {
            Pool(Effect<deactivateObject>(effect, prefabs), 5);
        }

        Pool(With<Rigidbody2D>(With<Projectiles>(Prefab("bossBullet", "enemies"))), 40);
        GameObject tankBullet = With<tankBulletShots>(Prefab("tankBullet", "tankBullet", false));
        Effect<tankBulletTrails>("trail", tankBullet);
        Pool(tankBullet, 3);

        ObjectSpawner spawner = Make("ObjectSpawner").AddComponent<ObjectSpawner>();
        spawner.spawnPoints = lanes.Select(x => Make("SpawnPoint", spawner.gameObject, "Untagged", x, 6f).transform).ToArray();
        spawner.shadowSpawnPoints = lanes.Select(x => Make("ShadowPoint", spawner.gameObject, "Untagged", x, -4f).transform).ToArray();

        shieldPowerUps shieldPickup = Prefab("shieldPowerUp").AddComponent<shieldPowerUps>();
        shieldPickup.shield = With<shieldRotate>(Prefab("shield", "shield"));
        speedUpPowerUps speedPickup = Prefab("speedPowerUp").AddComponent<speedUpPowerUps>();
        speedPickup.speedUp = Make("speedUp", prefabs);
        healthPowerUps healthPickup = Prefab("healthPowerUp").AddComponent<healthPowerUps>();
        spawner.powerUps = new[] { shieldPickup.gameObject, speedPickup.gameObject, healthPickup.gameObject };

        spawner.panel = Make("RevivePanel");
        spawner.coinText = MakeText("ReviveCoins", spawner.panel);
        spawner.payAmountText = MakeText("RevivePrice", spawner.panel);
        MakeButton("Ads", spawner.panel, spawner.AdsButton);
        MakeButton("Coin", spawner.panel, spawner.coinButton);
        MakeButton("Back", spawner.panel, spawner.backButton);
        spawner.panel.SetActive(false);

        spawner.watermelonText = MakeText("WatermelonCount");
        spawner.chickenText = MakeText("ChickenCount");
        spawner.tomatoText = MakeText("TomatoCount");
        spawner.eggplantText = MakeText("EggplantCount");
        spawner.totalFoodText = MakeText("TotalFood");
        spawner.rewardText = MakeText("RewardText");
        spawner.rewardTextObject = spawner.rewardText.gameObject;
        spawner.rewardParticle = Make("RewardParticle");
        spawner.iconParticle = Make("IconParticle");
        spawner.rewardTextObject.SetActive(false);
        spawner.rewardParticle.SetActive(false);
        spawner.iconParticle.SetActive(false);

        spawner.dialouge = Make("Dialogue");
        spawner.tutorialText = MakeText("TutorialText", spawner.dialouge);
        Text warning = MakeText("WarningText");
        warning.text = "WARNING";
        spawner.warningText = warning.gameObject;
        spawner.warningText.AddComponent<FlashingText>();
        spawner.arrowIndicator = MakeImage("ArrowIndicator").gameObject;

        GameObject boss = Make("Boss", null, "boss", 0f, 3f);
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<Collider2D>();
        Boss bossScript = boss.AddComponent<Boss>();
        bossScript.spawnPosition = Make("BossSpawnPoint", null, "Untagged", 0f, 3f).transform;
        bossScript.health = Make("BossHealth", boss);
        bossScript.healthFill = MakeImage("BossHealthFill", bossScript.health);
        spawner.boss = boss;

        levelUIcontrol ui = Make("levelUIcontrol").AddComponent<levelUIcontrol>();
        ui.hearts = new[] { 1, 2, 3 }.Select(i => MakeImage("Heart" + i, ui.gameObject)).ToArray();
        ui.healthyMeter = MakeImage("HealthyMeter", ui.gameObject);
        ui.fullHeart = new Sprite { name = "fullHeart" };
        ui.emptyHeart = new Sprite { name = "emptyHeart" };
        ui.coinText = MakeText("Coins", ui.gameObject);
        ui.timerText = MakeText("Timer", ui.gameObject);

        SkillController skill = Make("SkillController").AddComponent<SkillController>();
        skill.skillBtn = MakeButton("Skill", skill.gameObject);
        skill.imgCooldown = MakeImage("Cooldown", skill.gameObject);
        skill.imgCooldown.fillAmount = 0f;
        GameObject umbrella = Make("umbrella", null, "shield", 0f, -3.5f);
        umbrella.AddComponent<Collider2D>().isTrigger = true;
        UmbrellaSkill umbrellaSkill = umbrella.AddComponent<UmbrellaSkill>();
        umbrellaSkill.umbrellaSkillIcon = MakeImage("UmbrellaIcon", skill.gameObject).gameObject;
        umbrellaSkill.defendCountText = MakeText("DefendCount", skill.gameObject);
        umbrellaSkill.defendCountObject = umbrellaSkill.defendCountText.gameObject;
        umbrellaSkill.umbrellaSkillIcon.SetActive(false);
        umbrellaSkill.defendCountObject.SetActive(false);
        umbrella.SetActive(false);
        skill.umbrellaShield = umbrella;
    }

    static void AddAudioManager()
    {
        AudioManager audioManager = Make("AudioManager").AddComponent<AudioManager>();
        audioManager.audioMixer = master;
        audioManager.sounds = new[] { "theme", "button", "burger", "fruit", "water", "reward", "powerup", "tank" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1f, pitch = 1f, loop = n == "theme" })
            .ToArray();
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        return gameObject;
    }

    static GameObject With<T>(GameObject gameObject) where T : Component, new()
    {
        gameObject.AddComponent<T>();
        return gameObject;
    }

    static GameObject Effect<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        GameObject effect = Make(name, parent);
        effect.AddComponent<SpriteRenderer>();
        effect.AddComponent<T>();
        return effect;
    }

    static Text MakeText(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Image MakeImage(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    static Button MakeButton(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }
}
