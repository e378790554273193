// The adventure: the map and the base that Level1 to Level4 share, with each level's own objects.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void LevelSelect()
    {
        Make("/Player", typeof(Animator));
        var map = Add<AnimationAndMovement>("/LevelSelect");
        map.player_go = Find("/Player");
        map.player_anim = map.player_go.GetComponent<Animator>();
        map.Hero = Art<RuntimeAnimatorController>("Hero");
        map.HeroEnBedaine = Art<RuntimeAnimatorController>("HeroEnBedaine");
        for (int i = 1; i <= 4; i++) Add<SpriteRenderer>("/Medals/Medal" + i).enabled = false;
        Add<SpriteRenderer>("/shift");
        Add<SpriteRenderer>("/Square");
        Add<AudioSource>("/sfx/move");
        Add<InputManager>("/InputManager");
    }

    static readonly string[] SoundNames = { "pouet", "ouch", "jump_0", "jump_1", "jump_2", "dames", "spikeJump", "ultramar",
        "thwompDames", "heart_damaged", "boss_saw", "boss_beam", "boss_bzz" };

    /// <summary>The Movement player at root/Character, with its camera, its ground and head checks
    /// for Damage, and the floor.</summary>
    static Movement Player(string root)
    {
        GameObject player = Make(root + "/Character", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
            typeof(SpriteRenderer), typeof(AudioSource));
        player.tag = "Player";
        Camera camera = Add<Camera>(root + "/Character/Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(2, 2, -1);
        Add<GroundCheck>(root + "/Character/GroundCheck").transform.localPosition = new Vector3(0, -0.5f, 0);
        Add<BoxCollider2D>(root + "/Character/GroundCheck").isTrigger = true;
        var movement = player.AddComponent<Movement>();
        movement.groundCheck = Find(root + "/Character/GroundCheck").transform;
        movement.checkRadius = 0.2f;
        movement.whatIsGround = LayerMask.GetMask("Floor");
        movement.whatIsDamage = LayerMask.GetMask("Damager");
        Make(root + "/Character/HeadCheck").transform.localPosition = new Vector3(0, 0.5f, 0);
        var damage = player.AddComponent<Damage>();
        damage.groundCheck = movement.groundCheck;
        damage.headCheck = Find(root + "/Character/HeadCheck").transform;
        damage.checkRadius = 0.2f;
        damage.whatIsDamage = movement.whatIsDamage;
        BackgroundAndFloor();
        return movement;
    }

    /// <summary>The parallax background, and a floor whose top is at y -0.5.</summary>
    static void BackgroundAndFloor()
    {
        Make("/Background");
        Make("/Floor", typeof(BoxCollider2D)).layer = LayerMask.NameToLayer("Floor");
        Find("/Floor").GetComponent<BoxCollider2D>().size = new Vector2(1000, 1);
        Find("/Floor").transform.position = new Vector3(0, -1, 0);
    }

    /// <summary>The death menu (retry or title) and the sounds the scripts play.</summary>
    static void RetryMenuAndSounds()
    {
        foreach (string item in new[] { "Retry", "Title", "Background" }) Add<Image>("/UI/Menu/" + item).enabled = false;
        Add<LevelRetry>("/UI/Menu");
        foreach (string sound in SoundNames) Add<AudioSource>("/SfxManager/" + sound);
        Add<SoundEffect>("/SfxManager");
        Add<InputManager>("/InputManager");
        Make("/MapObject");
    }

    /// <summary>What every level holds: the player and its camera, the UI, music, sounds and the
    /// level's setup. currentLevel 0 is the home-run contest.</summary>
    static GameObject LevelBase(int currentLevel)
    {
        Add<LevelSetup>("/LevelSetup").currentLevel = currentLevel;
        GameObject player = Player("/Player").gameObject;

        Add<Image>("/UI/Health/Image");
        var health = Add<Health>("/UI/Health");
        (health.life_3, health.life_2, health.life_1, health.life_0) = (Art<Sprite>("life_3"), Art<Sprite>("life_2"), Art<Sprite>("life_1"), Art<Sprite>("life_0"));
        for (int i = 0; i < 3; i++) Add<Image>("/UI/Timer/" + i);
        var timer = Add<Timer>("/UI/Timer");
        timer.timeRemaining = 300;
        (timer.number_0, timer.number_1, timer.number_2, timer.number_3, timer.number_4) = (Art<Sprite>("0"), Art<Sprite>("1"), Art<Sprite>("2"), Art<Sprite>("3"), Art<Sprite>("4"));
        (timer.number_5, timer.number_6, timer.number_7, timer.number_8, timer.number_9) = (Art<Sprite>("5"), Art<Sprite>("6"), Art<Sprite>("7"), Art<Sprite>("8"), Art<Sprite>("9"));
        Add<Image>("/UI/Level/LevelComplete").enabled = false;
        Add<AudioSource>("/Music/music_dead").clip = Art<AudioClip>("music_dead");
        Add<AudioSource>("/Music/music_boss").clip = Art<AudioClip>("music_boss");
        RetryMenuAndSounds();
        CustomModeUI();
        return player;
    }

    static void Level(int n)
    {
        LevelBase(n);
        Hazard("/MapObject/Spike", -10, -0.5f).AddComponent<CustomDamager>();
        Dames("/MapObject/Enemy", -20, 0);
        Soap("/MapObject/LifeSoap", -30, 1);
        if (n == 1) Movers();
        if (n == 2) Jumpers();
        if (n == 3) Shooters();
        if (n == 4) CloudPuzzle();
        if (n == 4) Boss();
        Add<LevelComplete>("/LevelComplete").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Find("/LevelComplete").transform.position = new Vector3(380, 0, 0);
    }

    /// <summary>Level 1: an enemy walking left and right, a platform going up and down that carries
    /// what lands on it, a spiked wheel and a spiked ball.</summary>
    static void Movers()
    {
        Walker("/MapObject/Walker/Enemy", 50, 0);
        Lift("/MapObject/Lift", 60, 2, typeof(MoveUpDown)).GetComponent<MoveUpDown>().distance = 2;
        Hazard("/MapObject/SpikeWheel", 70, 1).AddComponent<Rotate360>();
        SpikeBallProp("/MapObject/SpikeBall", 80, 3);
    }

    /// <summary>Level 2: a jumping spike and a ninja that throws stars.</summary>
    static void Jumpers()
    {
        Hazard("/MapObject/SpikeJump", 90, 0).AddComponent<SpikeJump>().gameObject.AddComponent<Rigidbody2D>();
        NinjaProp("/MapObject/Ninja", 100, 0);
    }

    /// <summary>Level 3: a homing shot and a platform that sinks once touched.</summary>
    static void Shooters()
    {
        UltramarProp("/MapObject/Ultramar", 110, 8);
        FallingPlatformProp("/MapObject/FallingPlatform", 120, 2);
    }

    /// <summary>Level 4: a dropping trap, then the cloud puzzle: two balls to roll under the first
    /// door, a spike wall that rises behind the player, and a ball to drop in the water.</summary>
    static void CloudPuzzle()
    {
        ThwompProp("/MapObject/ThwompDames", 130, 6);
        var triggers = Add<Triggers>("/Triggers");
        triggers.firstBall = Make("/CloudPlatformPuzzle/Ball1", typeof(Rigidbody2D), typeof(BoxCollider2D));
        triggers.secondBall = Make("/CloudPlatformPuzzle/Ball2", typeof(Rigidbody2D), typeof(BoxCollider2D));
        triggers.thirdBall = Make("/CloudPlatformPuzzle/Ball3", typeof(Rigidbody2D), typeof(BoxCollider2D));
        triggers.firstBall.transform.position = new Vector3(150, 10, 0);
        triggers.secondBall.transform.position = new Vector3(140, 10, 0);
        triggers.thirdBall.transform.position = new Vector3(220, 40, 0);
        Make("/Door1").transform.position = new Vector3(166, 3, 0);
        Make("/Door2").transform.position = new Vector3(230, 3, 0);
        Make("/Grid Movable/RaisingSpike").transform.position = new Vector3(185, 30, 0);
    }

    /// <summary>Level 4's arena: the boss (its saw, triple laser and bat wave), the launcher
    /// trigger, the soaps it removes, the cave wall, three hearts, the HP bar and the flash image.</summary>
    static void Boss()
    {
        Make("/MapObject/Boss").transform.position = new Vector3(317, 0, 0);
        GameObject core = Make("/MapObject/Boss/Core", typeof(BoxCollider2D), typeof(Rigidbody2D));
        core.GetComponent<Rigidbody2D>().isKinematic = true;
        core.transform.position = new Vector3(334.22f, 8.17f, 0);
        Make("/MapObject/Boss/Core/Saw", typeof(SpriteRenderer), typeof(BoxCollider2D)).tag = "Enemy";
        Make("/MapObject/Boss/Core/TripleLaser", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().isTrigger = true;
        var boss = core.AddComponent<Boss>();
        boss.DAMAttack = Make("/MapObject/Boss/DAMAttack");
        boss.DAMAttack.transform.position = new Vector3(500, 2, 0);
        Make("/MapObject/Boss/DAMAttack/LittleDames (3)", typeof(BoxCollider2D), typeof(Boss_DAMAttack)).tag = "Enemy";
        Add<AudioSource>("/MapObject/Boss/DAMAttack/LittleDames (10) SFX");
        boss.crashRight = Make("/MapObject/Boss/CrashRight");
        boss.crashLeft = Make("/MapObject/Boss/CrashLeft");
        (boss.crashRight.transform.position, boss.crashLeft.transform.position) = (new Vector3(325, 3, 0), new Vector3(309, 3, 0));
        Make("/MapObject/AntiCave", typeof(PolygonCollider2D), typeof(SpriteRenderer));
        Find("/MapObject/AntiCave").GetComponent<PolygonCollider2D>().enabled = false;
        Find("/MapObject/AntiCave").GetComponent<SpriteRenderer>().enabled = false;
        for (int i = 1; i <= 4; i++) Soap($"/MapObject/LifeSoap ({i})", 300 + 3 * i, 2);
        Add<BossLauncher>("/MapObject/BossLauncher").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Find("/MapObject/BossLauncher").transform.position = new Vector3(300, 4, 0);
        for (int i = 1; i <= 3; i++)
        {
            GameObject heart = Make("/MapObject/Heart" + i, typeof(BoxCollider2D), typeof(BossHeart));
            heart.GetComponent<BoxCollider2D>().isTrigger = true;
            heart.transform.position = new Vector3(305 + 8 * i, 12, 0);
        }
        Add<Image>("/UI/DamageDisplayer/Image");
        Make("/UI/BossHP/Image/Bar", typeof(RectTransform));
    }

    /// <summary>The closing credits: the hero walks on, jumps twice and the screen fades out.</summary>
    static void Credit()
    {
        Player("/Player").transform.position = new Vector3(30, 0, 0);
        Add<Credit>("/Credit");
        Make("/UI");
        Add<Image>("/DamageDisplayer/Image");
        Add<Image>("/DamageDisplayer/thankYouForPlaying").enabled = false;
        Add<AudioSource>("/SfxManager/jump_0");
        Add<AudioSource>("/SfxManager/jump_1");
    }
}
