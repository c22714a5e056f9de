using UnityEngine;
using UnityEngine.Networking;
using static Build;

/// <summary>
/// The prefabs a Unity project keeps as assets: planes (also in Resources by short name),
/// missiles, explosion, pickups and clouds. Art is a blank placeholder sprite.
/// </summary>
class Prefabs
{
    /// <summary>
    /// Indexed as PlaneSpecs, which also orders the engine loops, home pictures and store products
    /// built in Scenes.
    /// </summary>
    public GameObject[] planes;
    public GameObject homingMissile, fastHomingMissile, simpleMissile, explosion, star, shield, boost;
    public GameObject[] clouds;

    /// <summary>Short name, shown name, loop sound, speed, turn rate and price of each plane.</summary>
    public static readonly (string small, string shown, string sound, float speed, float turn, int price)[] PlaneSpecs =
    {
        ("default", "Sparrow", "plane", 1.5f, 1.2f, 0),
        ("jet", "Swift Jet", "jet", 2f, 1.5f, 300),
        ("heavy", "Thunder", "heavy", 1.2f, 2f, 1000),
    };

    public Prefabs()
    {
        EngineHost.BuildAssets(() =>
        {
            planes = new GameObject[PlaneSpecs.Length];
            for (int i = 0; i < planes.Length; i++) planes[i] = Plane(PlaneSpecs[i]);
            // The arguments after the name are speed, turn rate, time to live and unlock when
            // visible.
            homingMissile = Missile("HomingMissile", 15, 150, 20, false);
            fastHomingMissile = Missile("FastHomingMissile", 20, 200, 15, false);
            simpleMissile = Missile("SimpleMissile", 25, 150, 10, true);
            explosion = Obj("Explosion", null);
            Add<ExplodeManager>(explosion,
                "particleSystem", Obj("Particles", explosion.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
                "missileExplosion", Obj("Blast", explosion.transform, typeof(Animator), typeof(SpriteRenderer)).GetComponent<Animator>());
            star = Obj("Star", null, typeof(Star), typeof(BoxCollider2D), typeof(SpriteRenderer));
            shield = Obj("Shield", null, typeof(Shield), typeof(BoxCollider2D), typeof(SpriteRenderer));
            boost = Obj("Boost", null, typeof(Speed), typeof(BoxCollider2D), typeof(SpriteRenderer));
            // The same two cloud prefabs feed both HomeCloudManager and CloudManager.
            clouds = new[] { Cloud("Cloud1"), Cloud("Cloud2") };
        });
        // Registered after the build under each plane's name, its short name, so
        // Resources.Load("jet") in OnlineSession gets the second plane.
        foreach (GameObject plane in planes) EngineHost.RegisterResource(plane.name, plane);
    }

    static GameObject Plane((string small, string shown, string sound, float speed, float turn, int price) spec)
    {
        GameObject plane = Obj(spec.small, null);
        plane.tag = "Player";
        Add<PlayerInfo>(plane, "myName", spec.shown, "smallName", spec.small, "audioSourceName", spec.sound,
            "speed", spec.speed, "rotationSpeed", spec.turn, "price", spec.price);
        GameObject propeller = Obj("Propeller", plane.transform, typeof(SpriteRenderer));
        Add<PlayerMovement>(plane, "propellers", new[] { propeller },
            "boomSound1", new AudioClip("boom1"), "boomSound2", new AudioClip("boom2"));
        plane.AddComponent<Rigidbody2D>();
        plane.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        plane.AddComponent<SpriteRenderer>();
        plane.AddComponent<Animator>();
        // OnlineSession sets isLocalPlayer on this component, so every plane needs one.
        plane.AddComponent<NetworkIdentity>();
        Obj("ShieldBorder", plane.transform, typeof(SpriteRenderer));
        Obj("ExplosionSmoke", plane.transform, typeof(ParticleSystem));
        Obj("PlayerExplosion", plane.transform, typeof(Animator), typeof(SpriteRenderer));
        return plane;
    }

    static GameObject Missile(string name, float speed, float turn, float timeToLive, bool unlockWhenVisible)
    {
        GameObject missile = Obj(name, null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
        missile.tag = "Missile";
        missile.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        Obj("MissileExplosion", missile.transform, typeof(Animator), typeof(SpriteRenderer));
        // One Transform is given to both Missile and Arrow as centeredTransform.
        Transform centre = Obj("Centre", missile.transform).transform;
        ParticleSystem trail = Obj("Trail", missile.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        trail.loop = true;
        ParticleSystem blast = Obj("Explosion", missile.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        Transform arrowImage = Obj("ArrowImage", missile.transform, typeof(SpriteRenderer)).transform;
        Add<Missile>(missile, "speed", speed, "rotatingSpeed", turn, "timeToLive", timeToLive,
            "unlockWhenVisible", unlockWhenVisible, "trails", new[] { trail }, "explosion", blast,
            "centeredTransform", centre, "boomSound1", new AudioClip("boom1"), "boomSound2", new AudioClip("boom2"));
        Add<Arrow>(missile, "myImage", arrowImage, "centeredTransform", centre);
        return missile;
    }

    static GameObject Cloud(string name) => Obj(name, null, typeof(CloudUnit), typeof(SpriteRenderer));
}
