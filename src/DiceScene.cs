/*
 * Builds the dice demo at run time. A startup hook subscribes to scene loads, and a load of "dice"
 * creates a camera, a pawn, a table, an inactive die template and a controller wired to them, plus
 * Roll and Menu buttons. Objects that carry scripts are created inactive, wired, and switched on
 * together at the end of build, so their scripts start with their fields already set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the dice demo scene's objects when the engine loads "dice". The die template and the
/// table are also used by the game scene.
/// </summary>
public static class DiceScene
{
    // Face detectors sit on the faces opposite their numbers, so the face on the table names the top.
    static readonly Vector3[] sidePositions =
    {
        new Vector3(0, -0.5f, 0), new Vector3(0, 0, -0.5f), new Vector3(-0.5f, 0, 0),
        new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0.5f), new Vector3(0, 0.5f, 0)
    };

    /// <summary>
    /// Runs once at startup and only subscribes; the objects themselves are built on each load in
    /// sceneLoaded.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void register()
    {
        SceneManager.sceneLoaded += sceneLoaded;
    }

    static void sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "dice")
            build();
    }

    /// <summary>
    /// Returns the die with six child face detectors, Side1 to Side6, each holding its number and a
    /// link back to the die's Dice component. Each face gets a trigger BoxCollider, which reports
    /// overlaps without blocking motion. The die stays inactive, so its scripts do not wake until
    /// it or a copy of it is activated.
    /// </summary>
    public static GameObject makeDieTemplate()
    {
        GameObject die = new GameObject("Dice");
        die.SetActive(false);
        Dice dice = die.AddComponent<Dice>();
        die.AddComponent<AudioSource>();
        SoundFX soundFX = die.AddComponent<SoundFX>();
        soundFX.impactLimit = 1;
        soundFX.defaultVolume = 1;
        soundFX.sfx = MenuScene.blankClip("DiceImpact");
        die.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        for (int i = 1; i <= 6; i++)
        {
            GameObject side = new GameObject("Side" + i);
            side.transform.SetParent(die.transform);
            // sidePositions is indexed from 0, so face i uses entry i - 1.
            side.transform.localPosition = sidePositions[i - 1];
            SideDetector detector = side.AddComponent<SideDetector>();
            detector.sideNr = i;
            detector.dice = dice;
            side.AddComponent<BoxCollider>().isTrigger = true;
        }
        return die;
    }

    /// <summary>
    /// Tagged "Dice Table" and given the BoxCollider that callers hand to DiceController.table. The
    /// dice scene keeps this position, while GameScene moves the table under its own die template.
    /// </summary>
    public static GameObject makeTable()
    {
        GameObject table = new GameObject("Table");
        table.tag = "Dice Table";
        table.transform.localPosition = new Vector3(0, -6, 10);
        table.AddComponent<BoxCollider>();
        return table;
    }

    /// <summary>
    /// The controller gets its DiceController, player and dice settings while the board object is
    /// inactive. Activation at the end then starts camera, pawn, board and buttons in that order.
    /// The title label stays active from creation, since it carries no script.
    /// </summary>
    static void build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.SetActive(false);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        label("Title", "Dice board", new Vector3(0, 4, 0));

        GameObject pawn = new GameObject("BGPlayer");
        pawn.SetActive(false);
        pawn.transform.localPosition = new Vector3(-5, -3, 0);
        pawn.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        BGPlayer player = pawn.AddComponent<BGPlayer>();

        GameObject table = makeTable();
        GameObject dieTemplate = makeDieTemplate();
        dieTemplate.transform.localPosition = new Vector3(0, -2, 0);

        GameObject board = new GameObject("BGController");
        board.SetActive(false);
        BGController controller = board.AddComponent<BGController>();
        DiceController diceController = board.AddComponent<DiceController>();
        diceController.diceTemplate = dieTemplate;
        diceController.table = table.GetComponent<BoxCollider>();
        controller.player = player;
        controller.diceType = 1;
        controller.diceColor = 1;
        controller.howManyDice = 2;
        controller.diceController = diceController;

        GameObject rollButton = button("RollButton", "Roll", new Vector3(-2, 2, 0));
        rollButton.GetComponent<Button>().onClick.AddListener(controller.Roll);
        GameObject menuButton = button("MenuButton", "Menu", new Vector3(2, 2, 0));
        // A lambda is used because onClick listeners take no arguments and ChangeScene needs one.
        menuButton.GetComponent<Button>().onClick.AddListener(() => controller.ChangeScene(0));

        camera.SetActive(true);
        pawn.SetActive(true);
        board.SetActive(true);
        rollButton.SetActive(true);
        menuButton.SetActive(true);
    }

    static GameObject label(string name, string text, Vector3 position)
    {
        GameObject item = new GameObject(name);
        item.transform.localPosition = position;
        item.AddComponent<TextMesh>().text = text;
        return item;
    }

    /// <summary>
    /// A label is switched inactive before it gets its collider and Button, and build activates it
    /// later along with the others.
    /// </summary>
    static GameObject button(string name, string text, Vector3 position)
    {
        GameObject item = label(name, text, position);
        item.SetActive(false);
        item.AddComponent<BoxCollider>();
        item.AddComponent<Button>();
        return item;
    }
}
