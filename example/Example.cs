// The start: does the host's part that the engine would. It builds the scenes in code, the way
// the scene files would lay them out, runs the frames and feeds the keyboard from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    const string Usage = "usage: start | music DB | sfx DB | quit | restart | up N | down N | left N | right N | fire | wait N";

    static AudioMixer mixer;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(Status());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    public static void Start()
    {
        mixer = new AudioMixer();
        foreach (string parameter in new[] { "musicVol", "finalMusic", "sfxVol" })
            mixer.SetFloat(parameter, 0);
        Runtime.Start(Menu, Game);
    }

    /// <summary>
    /// Runs one typed command and answers with the status line, or with the usage when the
    /// command is unknown or its number is bad.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
            return Usage;
        int frames = (int)number;
        bool isFrames = frames == number && frames >= 0;
        switch (words.Length == 2 ? words[0] + " N" : words[0])
        {
            case "start":
                Click("Start Button", () => Runtime.Find("Menu").GetComponent<StartOptions>().StartButtonClicked());
                break;
            case "music N":
                Runtime.Find("Options").GetComponent<SetAudioLevels>().SetMusicLevel(number);
                break;
            case "sfx N":
                Runtime.Find("Options").GetComponent<SetAudioLevels>().SetSfxLevel(number);
                break;
            case "quit":
                Runtime.Find("Quit Button").GetComponent<QuitApplication>().Quit();
                break;
            case "restart":
                Click("Restart Button", () => GameObjectives.singleton.ReloadScene());
                break;
            case "fire":
                Input.pressed.Add("Fire1");
                Runtime.Frame();
                break;
            case "up N" when isFrames:
                Hold("Vertical", 1, frames);
                break;
            case "down N" when isFrames:
                Hold("Vertical", -1, frames);
                break;
            case "left N" when isFrames:
                Hold("Horizontal", -1, frames);
                break;
            case "right N" when isFrames:
                Hold("Horizontal", 1, frames);
                break;
            case "wait N" when isFrames:
                Hold("Vertical", 0, frames);
                break;
            default:
                return Usage;
        }
        return Status();
    }

    static void Click(string button, Action onClick)
    {
        if (Runtime.Find(button)?.activeInHierarchy == true)
            onClick();
        Runtime.Frame();
    }

    static void Hold(string axis, float value, int frames)
    {
        Input.axes[axis] = value;
        for (int i = 0; i < frames; i++)
            Runtime.Frame();
        Input.axes[axis] = 0;
    }

    static string Status()
    {
        string status = "scene " + SceneManager.GetActiveScene().buildIndex;
        GameObject ship = Runtime.Find("Ship");
        if (ship != null)
        {
            FuelTank tank = Runtime.Find("Fuel Tank").GetComponent<FuelTank>();
            int lights = new[] { tank.light1, tank.light2, tank.light3 }.Count(l => l.activeSelf);
            status += $" | ship {ship.transform.position} fuel {ship.GetComponent<PlayerFuel>().fuelGauge.localScale.y:0.000}"
                + $" | tank {tank.fuelGauge.localScale.y:0.000} lights {lights} | biomatter {Runtime.Find("Biomatter Mask").transform.localScale.x:0.00}"
                + $" | rocks {DespawnOutOfBounds.asteroidCount} | camera {Runtime.Find("Main Camera").transform.position}"
                + $" | game over {Runtime.Find("Game Over").activeSelf} | victory {Runtime.Find("Victory").activeSelf}";
        }
        mixer.GetFloat("musicVol", out float music);
        mixer.GetFloat("finalMusic", out float finalMusic);
        mixer.GetFloat("sfxVol", out float sfx);
        GameObject selected = EventSystemChecker.menuEventSystem?.currentSelectedGameObject;
        return status + $" | mixer musicVol {music} finalMusic {finalMusic} sfxVol {sfx} | selected {selected?.name ?? "none"}";
    }

    static void Menu()
    {
        FlexibleUIData skin = new FlexibleUIData
        {
            imageColor = new Color(0.1f, 0.1f, 0.2f, 0.8f),
            sliderColorBlock = new ColorBlock { normalColor = new Color(0.6f, 0.8f, 1), highlightedColor = Color.white },
            buttonColorBlock = new ColorBlock { normalColor = new Color(0.3f, 0.5f, 0.9f), highlightedColor = Color.white },
            font = new Font { name = "Main Font" },
            textColor = new Color(0.9f, 0.9f, 0.6f)
        };

        GameObject menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        menu.AddComponent<CanvasGroup>();
        menu.AddComponent<DontDestroy>();
        menu.AddComponent<PlayMusic>().menuMusic = new AudioClip { name = "Menu Music" };
        GameObject fade = Make("Fade Image", Vector3.zero, menu.transform);
        StartOptions startOptions = menu.AddComponent<StartOptions>();
        startOptions.menuSettingsData = new MenuSettings { musicLoopToChangeTo = new AudioClip { name = "Level Loop" } };
        startOptions.fadeImage = fade.AddComponent<Image>();
        startOptions.fadeOutImageCanvasGroup = fade.AddComponent<CanvasGroup>();
        startOptions.fadeOutImageCanvasGroup.alpha = 0;

        GameObject panel = Make("Menu Panel", Vector3.zero, menu.transform);
        panel.AddComponent<Image>();
        panel.AddComponent<FlexibleUIImage>().flexibleUIData = skin;
        menu.AddComponent<ShowPanels>().menuPanel = panel;
        GameObject title = Make("Title", Vector3.zero, panel.transform);
        title.AddComponent<Text>().font = new Font { name = "Title Font" };
        FlexibleUIText titleSkin = title.AddComponent<FlexibleUIText>();
        titleSkin.flexibleUIData = skin;
        titleSkin.useMainFont = false;
        panel.AddComponent<MenuObject>().firstSelectedObject = Button(panel, "Start Button", skin);
        Button(panel, "Quit Button", skin).AddComponent<QuitApplication>();
        GameObject options = Make("Options", Vector3.zero, panel.transform);
        options.AddComponent<SetAudioLevels>().mainMixer = mixer;
        foreach (string slider in new[] { "Music Slider", "Sfx Slider" })
        {
            GameObject made = Make(slider, Vector3.zero, options.transform);
            made.AddComponent<Slider>();
            made.AddComponent<FlexibleUISlider>().flexibleUIData = skin;
        }
    }

    static GameObject Button(GameObject panel, string name, FlexibleUIData skin)
    {
        GameObject button = Make(name, Vector3.zero, panel.transform);
        button.AddComponent<Button>();
        button.AddComponent<FlexibleUIButton>().flexibleUIData = skin;
        GameObject label = Make(name + " Text", Vector3.zero, button.transform);
        label.AddComponent<Text>();
        label.AddComponent<FlexibleUIText>().flexibleUIData = skin;
        return button;
    }

    static void Game()
    {
        GameObject planet = Make("Planet", Vector3.zero);
        Circle(planet, 5, false);
        Circle(planet, 15, true);
        planet.AddComponent<DestroyOnCollision>();
        Transform mask = Make("Biomatter Mask", Vector3.zero, planet.transform).transform;
        mask.localScale = Vector3.zero;
        planet.AddComponent<PlanetTerraforming>().Set("biomatterMask", mask);

        GameObject funnel = Make("Funnel", new Vector3(14, 20));
        Circle(funnel, 1.5f, true);
        funnel.AddComponent<Animator>();
        funnel.AddComponent<AudioSource>();
        Funnel funnelParts = funnel.AddComponent<Funnel>();
        funnelParts.smokeEfx = Effect(funnel, "Funnel Smoke");
        funnelParts.asteroidCrunch = Effect(funnel, "Asteroid Crunch");
        funnelParts.fuelCrunch = Effect(funnel, "Fuel Crunch");
        funnelParts.matterCrunch = Effect(funnel, "Matter Crunch");

        GameObject tank = Make("Fuel Tank", new Vector3(17, 23));
        FuelTank fuelTank = tank.AddComponent<FuelTank>();
        fuelTank.fuelGauge = Make("Tank Gauge", tank.transform.position, tank.transform).transform;
        fuelTank.fuelGauge.localScale = new Vector3(1, 0, 1);
        GameObject[] lights = Enumerable.Range(1, 3).Select(i => Make("Light " + i, tank.transform.position, tank.transform)).ToArray();
        Array.ForEach(lights, l => l.SetActive(false));
        fuelTank.light1 = lights[0];
        fuelTank.light2 = lights[1];
        fuelTank.light3 = lights[2];

        GameObject pad = Make("Landing Pad", new Vector3(20, 20));
        pad.tag = "Landing Pad";
        Circle(pad, 1, false);
        Circle(pad, 2, true);
        pad.AddComponent<AudioSource>();
        pad.AddComponent<LandingPad>().fuelTank = fuelTank;

        GameObject ship = Make("Ship", new Vector3(20, 16));
        ship.tag = "Player";
        ship.layer = 8;
        Rigidbody2D shipBody = ship.AddComponent<Rigidbody2D>();
        Circle(ship, 0.5f, false);
        ship.AddComponent<Animator>();
        ship.AddComponent<AudioSource>();
        PlayerMovement movement = ship.AddComponent<PlayerMovement>();
        ParticleSystem rear = Effect(ship, "Rear Thrust"), left = Effect(ship, "Left Thrust"), right = Effect(ship, "Right Thrust");
        movement.Set("rearThrust", rear).Set("leftThrust", left).Set("rightThrust", right)
            .Set("rearThrustAudio", rear.GetComponent<AudioSource>()).Set("leftThrustAudio", left.GetComponent<AudioSource>())
            .Set("rightThrustAudio", right.GetComponent<AudioSource>())
            .Set("forkCenter", Make("Fork Center", new Vector3(20, 17), ship.transform).transform);
        movement.forkExtend = new AudioClip { name = "Fork Extend" };
        movement.forkRetract = new AudioClip { name = "Fork Retract" };
        movement.grabbedAsteroid = new AudioClip { name = "Grabbed Asteroid" };
        movement.forkAudio = Make("Fork", ship.transform.position, ship.transform).AddComponent<AudioSource>();
        PlayerFuel playerFuel = ship.AddComponent<PlayerFuel>();
        playerFuel.fuelGauge = Make("Ship Fuel Gauge", Vector3.zero).transform;
        playerFuel.fuelGauge.localScale = new Vector3(1, 0.88f, 1);
        playerFuel.playerLayer = 1 << ship.layer;
        planet.AddComponent<PlanetGravity>().Set("player", shipBody);

        GameObject arrow = Make("Arrow", ship.transform.position, ship.transform);
        arrow.AddComponent<RotateTowardsPlanet>().Set("planet", planet.transform);
        Make("Arrow Sprite", ship.transform.position, arrow.transform).AddComponent<SpriteRenderer>();

        GameObject victory = Make("Victory", Vector3.zero);
        GameObject camera = Make("Main Camera", new Vector3(0, 0, -10));
        camera.AddComponent<FollowPlayer>().target = ship.transform;
        camera.AddComponent<VictoryCinematic>().Set("victoryObject", victory).Set("audioMixer", mixer);

        new GameObject("Game Objectives").AddComponent<GameObjectives>();
        GameObject gameOver = new GameObject("Game Over");
        gameOver.AddComponent<ActivateOnGameOver>().Set("audioMixer", mixer);
        Make("Restart Button", Vector3.zero, gameOver.transform).AddComponent<Button>();

        victory.AddComponent<RocketScatter>().center = victory.transform;
        for (int i = 0; i < 7; i++)
            Make("Rocket", new Vector3(MathF.Cos(i), MathF.Sin(i)) * 3, victory.transform).AddComponent<Rigidbody2D>();
        for (int i = 0; i < 2; i++)
        {
            GameObject animal = Make("Party Animal", new Vector3(i * 2 - 1, -6), victory.transform);
            animal.AddComponent<Animator>();
            animal.AddComponent<PartyAnimalAnimOffset>();
        }
        victory.SetActive(false);

        GameObject star = new GameObject("Shooting Star");
        star.AddComponent<AudioSource>();
        star.AddComponent<ShootingStarTimer>();

        GameObject effects = new GameObject("Particle Effects");
        ParticleEffects particleEffects = effects.AddComponent<ParticleEffects>();
        particleEffects.smokeEffect = Pool(Effect(effects, "Smoke Effect").gameObject);
        particleEffects.asteroidDestruction = Pool(Effect(effects, "Asteroid Destruction").gameObject);
        particleEffects.fuelDestruction = Pool(Effect(effects, "Fuel Destruction").gameObject);
        particleEffects.biomassDestruction = Pool(Effect(effects, "Biomass Destruction").gameObject);

        foreach ((string kind, int fuel, int material) in new[] { ("Asteroid", 0, 0), ("Fuel", 25, 0), ("Terraforming Mat", 0, 20) })
        {
            GameObject rock = new GameObject(kind) { tag = kind };
            rock.AddComponent<Rigidbody2D>();
            Circle(rock, 1, false);
            rock.AddComponent<AudioSource>();
            Asteroid asteroid = rock.AddComponent<Asteroid>();
            asteroid.fuel = fuel;
            asteroid.material = material;
            rock.AddComponent<DespawnOutOfBounds>();
            Pool(rock).gameObject.AddComponent<AsteroidSpawner>();
        }
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.position = position;
        return made;
    }

    static void Circle(GameObject owner, float radius, bool isTrigger)
    {
        Collider2D circle = owner.AddComponent<Collider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
    }

    static ParticleSystem Effect(GameObject owner, string name)
    {
        GameObject effect = Make(name, owner.transform.position, owner.transform);
        effect.AddComponent<AudioSource>();
        return effect.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Makes a pool of the prefab, which is kept inactive like a prefab asset.
    /// </summary>
    static ObjectPool Pool(GameObject prefab)
    {
        prefab.SetActive(false);
        ObjectPool pool = new GameObject(prefab.name + " Pool").AddComponent<ObjectPool>();
        pool.prefab = prefab;
        return pool;
    }
}
