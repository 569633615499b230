// The scene that the engine would load, built in code from blank placeholder objects: no art ships.
// Each public field of the game's scripts is set here as the inspector would set it.
using System;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole object graph in its constructor. The readonly fields keep the parts that Host
/// drives directly.
/// </summary>
public class Scene
{
    public readonly GameObject player;
    public readonly BabyController baby;
    public readonly VirtualJoystick joystick;
    public readonly Camera camera;
    public readonly CameraController cameraController;
    public readonly CameraShake cameraShake;
    public readonly LevelManager levelManager;
    public readonly GooglePlay googlePlay;
    public readonly PurchaseManager purchaseManager;
    public readonly PlatformGen platformGen;

    public Scene()
    {
        // A new start: an empty engine and a signed-out Play Games.
        Engine.Reset();
        // This is set after Engine.Reset, so a sign-in from an earlier Scene does not carry over.
        PlayGamesPlatform.Instance = new PlayGamesPlatform();

        // This is made first because the baby, the camera, the spawner and every monster below
        // share this one instance.
        levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();

        // The baby: every plain GameObject field gets an object named as the field, hidden until
        // the scripts show it; the fighting pose holds the arms, which hold the weapons.
        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider2D>();
        baby = player.AddComponent<BabyController>();
        // Reflection fills every public GameObject field of BabyController, whatever their number.
        // Fields of other types are set by hand below.
        foreach (FieldInfo field in typeof(BabyController).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                var part = new GameObject(field.Name);
                part.SetActive(false);
                field.SetValue(baby, part);
            }
        }
        // Only these five parts are made active. They sit under fightingBaby, which stays
        // inactive, so they still count as inactive in the hierarchy until it is shown.
        foreach (GameObject part in new[] { baby.fightingBody, baby.arms, baby.body, baby.head, baby.cape })
        {
            part.SetActive(true);
            part.transform.parent = baby.fightingBaby.transform;
        }
        // Each weapon gets the tag that MonsterMoveTowards takes damage from and a collider, so a
        // touch reaches the monster. It goes under the arms with a chain of two children named
        // after it, such as Fire1Shot holding Fire1Shield.
        foreach (GameObject weapon in new[] { baby.Fire1, baby.Fire2, baby.Laser1, baby.Laser2, baby.StunGun })
        {
            weapon.tag = "Original Power 2";
            weapon.AddComponent<Collider2D>();
            weapon.transform.parent = baby.arms.transform;
            Child(Child(weapon, weapon.name + "Shot"), weapon.name + "Shield");
        }
        // The text starts at "0", matching ScoreCount's starting value.
        baby.ScoreText = new GameObject("ScoreText").AddComponent<Text>();
        baby.ScoreText.text = "0";
        baby.theLevelManager = levelManager;

        joystick = new GameObject("Joystick").AddComponent<VirtualJoystick>();
        joystick.bgImg = new GameObject("JoystickBackground").AddComponent<Image>();
        joystick.bgImg.rectTransform.sizeDelta = new Vector2(100, 100);
        joystick.joystickImg = new GameObject("JoystickKnob").AddComponent<Image>();
        joystick.Glyphs = new GameObject("Glyphs");
        joystick.holdText = new GameObject("holdText");
        joystick.slideText = new GameObject("slideText");
        joystick.slideText.SetActive(false);
        joystick.theBabyController = baby;
        // The joystick and the baby refer to each other, so both links are set.
        baby.theVirtualJoyStick = joystick;

        var cameraObject = new GameObject("Camera");
        camera = cameraObject.AddComponent<Camera>();
        // A camera here starts at 0, so the zoom is set explicitly. Host prints this value on
        // every show.
        camera.orthographicSize = 5;
        cameraController = cameraObject.AddComponent<CameraController>();
        cameraController.camera = camera;
        cameraController.theLevelManager = levelManager;
        cameraController.theBabyController = baby;
        cameraController.theVirtualJoyStick = joystick;
        cameraController.babyJoy = player;
        cameraController.mul = 1;
        cameraController.rain = new GameObject("Rain");
        cameraController.snow = new GameObject("Snow");
        cameraController.Obfuscate = new GameObject("Obfuscate");
        // Each weather object gets a SpriteRenderer, so GetComponent<SpriteRenderer>() on it finds
        // one instead of null.
        foreach (GameObject weather in new[] { cameraController.rain, cameraController.snow, cameraController.Obfuscate })
        {
            weather.AddComponent<SpriteRenderer>();
        }
        cameraController.PreweatherXsition = 100;
        cameraShake = cameraObject.AddComponent<CameraShake>();
        // While disabled, Engine.Frame skips its LateUpdate, so nothing shakes until a script
        // enables it.
        cameraShake.enabled = false;
        baby.theCameraShake = cameraShake;
        joystick.theCameraController = cameraController;

        googlePlay = new GameObject("GooglePlay").AddComponent<GooglePlay>();
        googlePlay.connectedMenu = new GameObject("connectedMenu");
        googlePlay.disconnectedMenu = new GameObject("disconnectedMenu");
        googlePlay.FirstTimeLoginButton = new GameObject("FirstTimeLoginButton");
        purchaseManager = new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
        purchaseManager.NoAds = new GameObject("NoAds");

        // Prefabs wait under an inactive holder while their copies run.
        var prefabs = new GameObject("Prefabs");
        // The inactive holder makes every prefab inactive in the hierarchy, so the frame never
        // runs their scripts. Instantiate copies a prefab without its parent and keeps its own
        // active flag, so the copies do run.
        prefabs.SetActive(false);
        GameObject explosion = Child(prefabs, "Explosion");
        DestroySplosion splosion = explosion.AddComponent<DestroySplosion>();
        // myself points into the prefab. When the prefab is copied, Engine.Copy points the copy's
        // field at the copy itself.
        splosion.myself = explosion;
        splosion.ExplosionSound = Child(explosion, "ExplosionSound");

        // Eight spawn points around the baby, each with its warning sign.
        platformGen = new GameObject("PlatformGen").AddComponent<PlatformGen>();
        platformGen.theLevelManager = levelManager;
        platformGen.theBabyController = baby;
        baby.thePlatformGen = platformGen;
        // The signs sit on a circle of radius 6, one every 45 degrees: i = 2 gives about (0, 6), i
        // = 4 about (-6, 0) and i = 8 about (6, 0).
        for (int i = 1; i <= 8; i++)
        {
            var sign = new GameObject("WS" + i);
            sign.SetActive(false);
            sign.transform.position = new Vector3(6 * (float)Math.Cos(i * Math.PI / 4), 6 * (float)Math.Sin(i * Math.PI / 4), 0);
            // Fields are looked up by name, so PlatformGen needs public fields WS1 to WS8 and
            // spawnPoint1 to spawnPoint8. If one is missing, GetField returns null and the
            // constructor throws. Each spawn point is its sign's own transform.
            typeof(PlatformGen).GetField("WS" + i).SetValue(platformGen, sign);
            typeof(PlatformGen).GetField("spawnPoint" + i).SetValue(platformGen, sign.transform);
        }

        // The pools, as generateMobs indexes them: 1 to 5 the power-ups, 8 the bomb, monsters else.
        string[] powerUps = { "PUx2", "PUupDmg", "PUdownDmg", "PUsleep", "PUscreenXform" };
        var pools = new GameObject("Pools");
        // Index i picks the prefab: 1 to 5 take powerUps[i - 1], 8 is Bomb, and every other index
        // up to 27 becomes Mob plus the index, such as Mob0, Mob6 or Mob27.
        platformGen.thePlatformPoolings = new PlatformPooling[28];
        for (int i = 0; i < 28; i++)
        {
            GameObject prefab = Child(prefabs, i >= 1 && i <= 5 ? powerUps[i - 1] : i == 8 ? "Bomb" : "Mob" + i);
            prefab.AddComponent<Collider2D>();
            if (i >= 1 && i <= 5)
            {
                // A power-up is tagged with its own name, such as PUx2, while the monsters and the
                // bomb share the Monster tag.
                prefab.tag = prefab.name;
                PUController powerUp = prefab.AddComponent<PUController>();
                powerUp.theBabyController = baby;
                powerUp.target = player;
                powerUp.deathsplosion = explosion;
                powerUp.speed = .5f;
            }
            else
            {
                prefab.tag = "Monster";
                // The bomb is also a monster: it carries both scripts, and its BombShell is handed
                // that same MonsterMoveTowards.
                BombShell bomb = i == 8 ? prefab.AddComponent<BombShell>() : null;
                MonsterMoveTowards monster = prefab.AddComponent<MonsterMoveTowards>();
                monster.theBabyController = baby;
                monster.theLevelManager = levelManager;
                monster.ScoreCountText = baby.ScoreText;
                monster.target = player;
                monster.deathsplosion = explosion;
                monster.speed = 1;
                // With a dmgMultiplier of 1, health goes from 2 to 1 to 0 over two touches of the
                // shot, or from 2 to 0 in one touch with double damage.
                monster.healthPoint = monster.maxhealthPoint = 2;
                if (bomb != null)
                {
                    bomb.ScoreCountText = baby.ScoreText;
                    bomb.deathsplosion = explosion;
                    bomb.theLevelManager = levelManager;
                    bomb.theMonsterMoveTowards = monster;
                }
            }
            // All 28 pools are components on the one Pools object. Entry i of thePlatformPoolings
            // holds prefab i, and pooledAmount is 1 for every pool.
            PlatformPooling pool = pools.AddComponent<PlatformPooling>();
            pool.pooledPlatform = prefab;
            pool.pooledAmount = 1;
            platformGen.thePlatformPoolings[i] = pool;
        }
    }

    /// <summary>
    /// Makes an active object under the parent. Its position stays at the origin, because a child
    /// does not follow its parent here.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
