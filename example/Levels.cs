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

    /// <summary>What every level holds: the player and its camera, the UI, music, sounds and the
    /// level's setup. currentLevel 0 is the home-run contest.</summary>
    static GameObject LevelBase(int currentLevel, string playerRoot = "/Player")
    {
        Add<LevelSetup>("/LevelSetup").currentLevel = currentLevel;
        GameObject player = Make(playerRoot + "/Character", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
            typeof(SpriteRenderer), typeof(AudioSource));
        player.tag = "Player";
        Camera camera = Add<Camera>(playerRoot + "/Character/Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(2, 2, -1);
        Add<GroundCheck>(playerRoot + "/Character/GroundCheck").transform.localPosition = new Vector3(0, -0.5f, 0);
        Add<BoxCollider2D>(playerRoot + "/Character/GroundCheck").isTrigger = true;
        Make(playerRoot + "/Character/HeadCheck").transform.localPosition = new Vector3(0, 0.5f, 0);
        var movement = player.AddComponent<Movement>();
        movement.groundCheck = Find(playerRoot + "/Character/GroundCheck").transform;
        movement.checkRadius = 0.2f;
        movement.whatIsGround = LayerMask.GetMask("Floor");
        movement.whatIsDamage = LayerMask.GetMask("Damager");
        var damage = player.AddComponent<Damage>();
        damage.groundCheck = movement.groundCheck;
        damage.headCheck = Find(playerRoot + "/Character/HeadCheck").transform;
        damage.checkRadius = 0.2f;
        damage.whatIsDamage = movement.whatIsDamage;
        Make("/Background");
        Make("/Floor", typeof(BoxCollider2D)).layer = LayerMask.NameToLayer("Floor");
        Find("/Floor").GetComponent<BoxCollider2D>().size = new Vector2(1000, 1);
        Find("/Floor").transform.position = new Vector3(0, -1, 0);

        Add<Image>("/UI/Health/Image");
        var health = Add<Health>("/UI/Health");
        (health.life_3, health.life_2, health.life_1, health.life_0) = (Art<Sprite>("life_3"), Art<Sprite>("life_2"), Art<Sprite>("life_1"), Art<Sprite>("life_0"));
        for (int i = 0; i < 3; i++) Add<Image>("/UI/Timer/" + i);
        var timer = Add<Timer>("/UI/Timer");
        timer.timeRemaining = 300;
        (timer.number_0, timer.number_1, timer.number_2, timer.number_3, timer.number_4) = (Art<Sprite>("0"), Art<Sprite>("1"), Art<Sprite>("2"), Art<Sprite>("3"), Art<Sprite>("4"));
        (timer.number_5, timer.number_6, timer.number_7, timer.number_8, timer.number_9) = (Art<Sprite>("5"), Art<Sprite>("6"), Art<Sprite>("7"), Art<Sprite>("8"), Art<Sprite>("9"));
        Add<Image>("/UI/Level/LevelComplete").enabled = false;
        foreach (string item in new[] { "Retry", "Title", "Background" }) Add<Image>("/UI/Menu/" + item).enabled = false;
        Add<LevelRetry>("/UI/Menu");
        Add<AudioSource>("/Music/music_dead").clip = Art<AudioClip>("music_dead");
        Add<AudioSource>("/Music/music_boss").clip = Art<AudioClip>("music_boss");
        foreach (string sound in SoundNames) Add<AudioSource>("/SfxManager/" + sound);
        Add<SoundEffect>("/SfxManager");
        Add<InputManager>("/InputManager");
        Make("/MapObject");
        return player;
    }

    static void Level(int n)
    {
        LevelBase(n);
        Hazard("/MapObject/Spike", -10, -0.5f);
        Make("/MapObject/Enemy", typeof(BoxCollider2D)).tag = "Enemy";
        Find("/MapObject/Enemy").transform.position = new Vector3(-20, 0, 0);
        Soap("/MapObject/LifeSoap", -30, 1);
        Add<LevelComplete>("/LevelComplete").gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Find("/LevelComplete").transform.position = new Vector3(380, 0, 0);
    }

    static GameObject Hazard(string path, float x, float y)
    {
        GameObject hazard = Make(path, typeof(BoxCollider2D));
        hazard.layer = LayerMask.NameToLayer("Damager");
        hazard.transform.position = new Vector3(x, y, 0);
        return hazard;
    }

    static GameObject Soap(string path, float x, float y)
    {
        GameObject soap = Make(path, typeof(BoxCollider2D), typeof(LifeSoap));
        soap.GetComponent<BoxCollider2D>().isTrigger = true;
        soap.transform.position = new Vector3(x, y, 0);
        return soap;
    }
}
